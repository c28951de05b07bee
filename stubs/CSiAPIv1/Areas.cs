// Stand-in for the analysis program's API (CSiAPIv1), which can't be had here. This file: area
// objects and elements, and section cuts. No component creates areas: the "Area", "AreaElm",
// "Point" and "PointElm" records come from the model file.
using System;
using System.Collections.Generic;
using System.Linq;

namespace CSiAPIv1
{
    /// <summary>
    /// The design orientation of an area object. The callers name no values and only print them;
    /// the two members are the kinds of area the library meshes (floors and walls).
    /// </summary>
    public enum eAreaDesignOrientation { Wall = 1, Floor = 2 }

    public class cAreaObj : cLineAndAreaObjects
    {
        internal cAreaObj(cSapModel model) : base(model, "Area") { }

        /// <summary>
        /// Reads the "Area" records: name, values [point names joined by ';'], each point a "Point"
        /// record (x, y, z), and each area's design orientation ("Area.DesignOrientation": number).
        /// PointDelimiter holds the index of each area's last point in the flat point arrays.
        /// 1 where an area names a point the model doesn't hold.
        /// </summary>
        public int GetAllAreas(ref int NumberNames, ref string[] MyName, ref eAreaDesignOrientation[] DesignOrientation,
            ref int NumberBoundaryPts, ref int[] PointDelimiter, ref string[] PointNames,
            ref double[] PointX, ref double[] PointY, ref double[] PointZ)
        {
            var areas = M.All(Kind).ToArray();
            var points = areas.SelectMany(a => a.Ss(0)).ToArray();
            var coordinates = new List<double[]>();
            foreach (var point in points)
            {
                var xyz = M.Coordinates(point);
                if (xyz == null) return 1;
                coordinates.Add(xyz);
            }
            MyName = areas.Select(a => a.Name).ToArray();
            NumberNames = MyName.Length;
            DesignOrientation = MyName.Select(n => (eAreaDesignOrientation)Assigned("DesignOrientation", n).I(0)).ToArray();
            int last = -1;
            PointDelimiter = areas.Select(a => last += a.Ss(0).Length).ToArray();
            PointNames = points;
            NumberBoundaryPts = points.Length;
            PointX = coordinates.Select(c => c[0]).ToArray();
            PointY = coordinates.Select(c => c[1]).ToArray();
            PointZ = coordinates.Select(c => c[2]).ToArray();
            return 0;
        }

        /// <summary>Reads the area's "Area" record: name, values [point names joined by ';'].</summary>
        public int GetPoints(string Name, ref int NumberPoints, ref string[] Point)
        {
            var area = M.Get(Kind, Name);
            if (area == null) return 1;
            Point = area.Ss(0);
            NumberPoints = Point.Length;
            return 0;
        }

        /// <summary>
        /// The areas whose points all lie at the story's elevation. Reads the "Story" record
        /// (name, values [elevation, height]), the "Area" records and their "Point" records (x, y, z).
        /// </summary>
        public int GetNameListOnStory(string Name, ref int NumberNames, ref string[] MyName)
        {
            var story = M.Get("Story", Name);
            if (story == null) return 1;
            double elevation = story.D(0);
            MyName = M.All(Kind)
                .Where(a => a.Ss(0).Length > 0 && a.Ss(0).All(p => M.IsAt(p, elevation)))
                .Select(a => a.Name).ToArray();
            NumberNames = MyName.Length;
            return 0;
        }

        /// <summary>
        /// The elements of the area's analysis mesh: the "AreaElm" records whose first value is the
        /// area's name (layout: name, values [area object name, point element names joined by ';']).
        /// </summary>
        public int GetElm(string Name, ref int NElm, ref string[] Elm)
        {
            if (!M.Has(Kind, Name)) return 1;
            Elm = M.All("AreaElm").Where(r => r.S(0) == Name).Select(r => r.Name).ToArray();
            NElm = Elm.Length;
            return 0;
        }

        /// <summary>Reads "Area.DesignOrientation": the orientation by number (from the model file).</summary>
        public int GetDesignOrientation(string Name, ref eAreaDesignOrientation DesignOrientation)
        {
            if (!M.Has(Kind, Name)) return 1;
            DesignOrientation = (eAreaDesignOrientation)Assigned("DesignOrientation", Name).I(0);
            return 0;
        }

        public int SetProperty(string Name, string PropName, eItemType ItemType = eItemType.Objects) { return Assign("Property", Name, ItemType, PropName); }

        public int GetProperty(string Name, ref string PropName)
        {
            if (!M.Has(Kind, Name)) return 1;
            PropName = Assigned("Property", Name).S(0);
            return 0;
        }

        public int SetOpening(string Name, bool IsOpening, eItemType ItemType = eItemType.Objects) { return Assign("Opening", Name, ItemType, IsOpening); }

        public int GetOpening(string Name, ref bool IsOpening)
        {
            if (!M.Has(Kind, Name)) return 1;
            IsOpening = Assigned("Opening", Name).B(0);
            return 0;
        }

        public int SetDiaphragm(string Name, string DiaphragmName) { return Assign("Diaphragm", Name, eItemType.Objects, DiaphragmName); }

        public int GetDiaphragm(string Name, ref string DiaphragmName)
        {
            if (!M.Has(Kind, Name)) return 1;
            DiaphragmName = Assigned("Diaphragm", Name).S(0);
            return 0;
        }

        /// <summary>Stores the mass per area; without Replace it adds to the mass the area holds.</summary>
        public int SetMass(string Name, double MassOverL2, bool Replace = false, eItemType ItemType = eItemType.Objects)
        {
            return M.Each(Kind, Name, ItemType, name =>
                M.Set(Kind + ".Mass", name, Replace ? MassOverL2 : Assigned("Mass", name).D(0) + MassOverL2));
        }

        public int GetMass(string Name, ref double MassOverL2)
        {
            if (!M.Has(Kind, Name)) return 1;
            MassOverL2 = Assigned("Mass", Name).D(0);
            return 0;
        }

        public int SetEdgeConstraint(string Name, bool ConstraintExists, eItemType ItemType = eItemType.Objects) { return Assign("EdgeConstraint", Name, ItemType, ConstraintExists); }

        public int GetEdgeConstraint(string Name, ref bool ConstraintExists)
        {
            if (!M.Has(Kind, Name)) return 1;
            ConstraintExists = Assigned("EdgeConstraint", Name).B(0);
            return 0;
        }

        /// <summary>Adds a row to "Area.LoadUniform": pattern, value, dir, csys. Replace first drops the area's rows of that pattern.</summary>
        public int SetLoadUniform(string Name, string LoadPat, double Value, int Dir, bool Replace = true, string CSys = "Global", eItemType ItemType = eItemType.Objects)
        {
            return AddLoad("LoadUniform", Name, ItemType, LoadPat, Replace, Value, Dir, CSys);
        }

        public int GetLoadUniform(string Name, ref int NumberItems, ref string[] AreaName, ref string[] LoadPat, ref string[] CSys, ref int[] Dir, ref double[] Value, eItemType ItemType = eItemType.Objects)
        {
            var rows = Loads("LoadUniform", Name, ItemType);
            if (rows == null) return 1;
            NumberItems = rows.Length;
            AreaName = rows.Select(r => r.Name).ToArray();
            LoadPat = rows.Select(r => r.S(0)).ToArray();
            Value = rows.Select(r => r.D(1)).ToArray();
            Dir = rows.Select(r => r.I(2)).ToArray();
            CSys = rows.Select(r => r.S(3)).ToArray();
            return 0;
        }

        /// <summary>Adds a row to "Area.LoadUniformToFrame": pattern, value, dir, dist type, csys. Replace first drops the area's rows of that pattern.</summary>
        public int SetLoadUniformToFrame(string Name, string LoadPat, double Value, int Dir, int DistType, bool Replace = true, string CSys = "Global", eItemType ItemType = eItemType.Objects)
        {
            return AddLoad("LoadUniformToFrame", Name, ItemType, LoadPat, Replace, Value, Dir, DistType, CSys);
        }

        public int GetLoadUniformToFrame(string Name, ref int NumberItems, ref string[] AreaName, ref string[] LoadPat, ref string[] CSys, ref int[] Dir, ref double[] Value, ref int[] DistType, eItemType ItemType = eItemType.Objects)
        {
            var rows = Loads("LoadUniformToFrame", Name, ItemType);
            if (rows == null) return 1;
            NumberItems = rows.Length;
            AreaName = rows.Select(r => r.Name).ToArray();
            LoadPat = rows.Select(r => r.S(0)).ToArray();
            Value = rows.Select(r => r.D(1)).ToArray();
            Dir = rows.Select(r => r.I(2)).ToArray();
            DistType = rows.Select(r => r.I(3)).ToArray();
            CSys = rows.Select(r => r.S(4)).ToArray();
            return 0;
        }

        /// <summary>Adds a row to "Area.LoadTemperature": pattern, type, value, joint pattern. Replace first drops the area's rows of that pattern.</summary>
        public int SetLoadTemperature(string Name, string LoadPat, int MyType, double Value, string PatternName = "", bool Replace = true, eItemType ItemType = eItemType.Objects)
        {
            return AddLoad("LoadTemperature", Name, ItemType, LoadPat, Replace, MyType, Value, PatternName);
        }

        public int GetLoadTemperature(string Name, ref int NumberItems, ref string[] AreaName, ref string[] LoadPat, ref int[] MyType, ref double[] Value, ref string[] PatternName, eItemType ItemType = eItemType.Objects)
        {
            var rows = Loads("LoadTemperature", Name, ItemType);
            if (rows == null) return 1;
            NumberItems = rows.Length;
            AreaName = rows.Select(r => r.Name).ToArray();
            LoadPat = rows.Select(r => r.S(0)).ToArray();
            MyType = rows.Select(r => r.I(1)).ToArray();
            Value = rows.Select(r => r.D(2)).ToArray();
            PatternName = rows.Select(r => r.S(3)).ToArray();
            return 0;
        }
    }

    public class cAreaElm : cApiPart
    {
        internal cAreaElm(cSapModel model) : base(model) { }

        /// <summary>
        /// Reads the "AreaElm" record (from the model file): name, values [area object name, point
        /// element names joined by ';'], each point element a "PointElm" record (x, y, z).
        /// </summary>
        public int GetPoints(string Name, ref int NumberPoints, ref string[] Point)
        {
            var element = M.Get("AreaElm", Name);
            if (element == null) return 1;
            Point = element.Ss(1);
            NumberPoints = Point.Length;
            return 0;
        }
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
