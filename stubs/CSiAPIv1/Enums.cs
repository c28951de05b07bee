// Stand-in for the analysis program's API (CSiAPIv1), which can't be had here. This file: the
// enumerations that several parts of the API share, numbered as the callers name them.
namespace CSiAPIv1
{
    public enum eItemType { Objects = 0, Group = 1, SelectedObjects = 2 }

    public enum eItemTypeElm { ObjectElm = 0, Element = 1, GroupElm = 2, SelectionElm = 3 }

    /// <summary>Present units; the stand-in keeps them and stores values as given.</summary>
    public enum eUnits { lb_in_F, N_mm_C }

    public enum eDiaphragmOption { Disconnect = 1, FromShellObject = 2, DefinedDiaphragm = 3 }
}
