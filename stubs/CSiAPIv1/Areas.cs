// Stand-in for the analysis program's API (CSiAPIv1), which can't be had here. This file: area
// objects and elements, and section cuts.
namespace CSiAPIv1
{
    public class cAreaObj : cObjects
    {
        internal cAreaObj(cSapModel model) : base(model, "Area") { }
    }

    public class cAreaElm : cApiPart
    {
        internal cAreaElm(cSapModel model) : base(model) { }
    }

    public class cSectCut : cDefinitions
    {
        internal cSectCut(cSapModel model) : base(model, "SectCut") { }

        /// <summary>Adds (or replaces) the section cut through the four corners.</summary>
        public int AddQuad(string Name, ref double[] X, ref double[] Y, ref double[] Z)
        {
            if (string.IsNullOrEmpty(Name) || X.Length != 4 || Y.Length != 4 || Z.Length != 4) return 1;
            M.Set(Kind, Name, X, Y, Z);
            return 0;
        }
    }
}
