// Stand-in for the analysis program's API (CSiAPIv1), which can't be had here. This file: point,
// frame, cable, tendon, link and solid objects, groups and point elements.
namespace CSiAPIv1
{
    public class cPointObj : cObjects
    {
        internal cPointObj(cSapModel model) : base(model, "Point") { }

        public int DeleteSpecialPoint(string Name, eItemType ItemType = eItemType.Objects) { return Delete(Name, ItemType); }
    }

    public class cFrameObj : cObjects
    {
        internal cFrameObj(cSapModel model) : base(model, "Frame") { }

        /// <summary>Adds a frame between two points (made or found there) with the section given.</summary>
        public int AddByCoord(double XI, double YI, double ZI, double XJ, double YJ, double ZJ, ref string Name, string PropName = "Default", string UserName = "", string CSys = "Global")
        {
            Name = M.NewName(Kind, UserName);
            M.Add(Kind, Name, AddPoint(XI, YI, ZI), AddPoint(XJ, YJ, ZJ));
            M.Set("Frame.Section", Name, PropName, "");
            return 0;
        }
    }

    public class cCableObj : cObjects
    {
        internal cCableObj(cSapModel model) : base(model, "Cable") { }

        /// <summary>Adds a cable between two points (made or found there) with the property given.</summary>
        public int AddByCoord(double XI, double YI, double ZI, double XJ, double YJ, double ZJ, ref string Name, string PropName = "Default", string UserName = "", string CSys = "Global")
        {
            Name = M.NewName(Kind, UserName);
            M.Add(Kind, Name, AddPoint(XI, YI, ZI), AddPoint(XJ, YJ, ZJ));
            M.Set("Cable.Property", Name, PropName);
            return 0;
        }
    }

    public class cTendonObj : cObjects
    {
        internal cTendonObj(cSapModel model) : base(model, "Tendon") { }
    }

    public class cLinkObj : cObjects
    {
        internal cLinkObj(cSapModel model) : base(model, "Link") { }
    }

    public class cSolidObj : cObjects
    {
        internal cSolidObj(cSapModel model) : base(model, "Solid") { }
    }

    public class cPointElm : cApiPart
    {
        internal cPointElm(cSapModel model) : base(model) { }
    }

    public class cGroup : cDefinitions
    {
        internal cGroup(cSapModel model) : base(model, "Group") { }
    }
}
