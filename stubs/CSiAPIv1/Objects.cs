// Stand-in for the analysis program's API (CSiAPIv1), which can't be had here. This file: point,
// frame, cable, tendon, link and solid objects, groups and point elements. Objects are records of
// their kind ("Point": x, y, z; "Frame" and "Cable": the two point names), assignments are
// "<Kind>.<Thing>" records holding the Set call's arguments in order, loads are rows of
// "<Kind>.Load…" records (pattern first). Tendons come from the model file or the tendon table;
// stories, groups and point elements from the model file. Assignments never set read back as
// zeros and empty text.
using System;
using System.Collections.Generic;
using System.Linq;

namespace CSiAPIv1
{
    /// <summary>
    /// The design orientation of a frame object. The callers name no values and only print them;
    /// the members are the kinds of frame the library draws ("Draw Beam/ Column/ Brace Objects").
    /// </summary>
    public enum eFrameDesignOrientation { Beam = 1, Column = 2, Brace = 3 }

    /// <summary>What the object parts share in reading and writing their assignment records.</summary>
    internal static class ObjectValues
    {
        /// <summary>The values, or that many zeros where none were set.</summary>
        public static double[] OrZeros(this double[] values, int count) { return values.Length == 0 ? new double[count] : values; }

        /// <summary>The value at that index, 0 past the end.</summary>
        public static double At(this double[] values, int i) { return i < values.Length ? values[i] : 0; }
    }

    public class cPointObj : cObjects
    {
        internal cPointObj(cSapModel model) : base(model, "Point") { }

        public int DeleteSpecialPoint(string Name, eItemType ItemType = eItemType.Objects) { return Delete(Name, ItemType); }

        /// <summary>Adds the point, or finds the one at those coordinates already (its name is then returned).</summary>
        public int AddCartesian(double X, double Y, double Z, ref string Name, string UserName = "", string CSys = "Global")
        {
            Name = AddPoint(X, Y, Z, UserName);
            return 0;
        }

        /// <summary>The point's coordinates as stored (global: no other coordinate system is kept).</summary>
        public int GetCoordCartesian(string Name, ref double X, ref double Y, ref double Z, string CSys = "Global")
        {
            var xyz = M.Coordinates(Name);
            if (xyz == null) return 1;
            X = xyz[0]; Y = xyz[1]; Z = xyz[2];
            return 0;
        }

        /// <summary>Every "Point" record with its coordinates, in the order they were made.</summary>
        public int GetAllPoints(ref int NumberNames, ref string[] MyName, ref double[] X, ref double[] Y, ref double[] Z, string CSys)
        {
            var points = M.All(Kind).ToArray();
            MyName = points.Select(p => p.Name).ToArray();
            X = points.Select(p => p.D(0)).ToArray();
            Y = points.Select(p => p.D(1)).ToArray();
            Z = points.Select(p => p.D(2)).ToArray();
            NumberNames = MyName.Length;
            return 0;
        }

        /// <summary>
        /// The points at the story's elevation. Reads the "Story" record (name, values [elevation,
        /// height, …]); 1 where there is no such story.
        /// </summary>
        public int GetNameListOnStory(string Name, ref int NumberNames, ref string[] MyName)
        {
            var elevation = M.Elevation(Name);
            if (elevation == null) return 1;
            MyName = M.All(Kind).Where(p => M.IsAt(p.Name, elevation.Value)).Select(p => p.Name).ToArray();
            NumberNames = MyName.Length;
            return 0;
        }

        public int SetRestraint(string Name, ref bool[] Value, eItemType ItemType = eItemType.Objects) { return Assign("Restraint", Name, ItemType, Value); }

        /// <summary>The six restraint flags (U1, U2, U3, R1, R2, R3); six false where none were set.</summary>
        public int GetRestraint(string Name, ref bool[] Value)
        {
            if (!M.Has(Kind, Name)) return 1;
            var held = Assigned("Restraint", Name).Bs(0);
            Value = held.Length == 0 ? new bool[6] : held;
            return 0;
        }

        /// <summary>Stores the six stiffnesses and IsLocalCSys; without Replace they are added to the point's springs.</summary>
        public int SetSpring(string Name, ref double[] K, eItemType ItemType, bool IsLocalCSys, bool Replace)
        {
            return Accumulate("Spring", Name, ItemType, Replace, K, IsLocalCSys);
        }

        /// <summary>The six stiffnesses; six zeros where none were set.</summary>
        public int GetSpring(string Name, ref double[] K)
        {
            if (!M.Has(Kind, Name)) return 1;
            K = Assigned("Spring", Name).Ds(0).OrZeros(6);
            return 0;
        }

        /// <summary>Stores the six masses and IsLocalCSys; without Replace they are added to the point's masses.</summary>
        public int SetMass(string Name, ref double[] Mass, eItemType ItemType, bool IsLocalCSys, bool Replace)
        {
            return Accumulate("Mass", Name, ItemType, Replace, Mass, IsLocalCSys);
        }

        /// <summary>The six masses; six zeros where none were set.</summary>
        public int GetMass(string Name, ref double[] Mass)
        {
            if (!M.Has(Kind, Name)) return 1;
            Mass = Assigned("Mass", Name).Ds(0).OrZeros(6);
            return 0;
        }

        public int SetDiaphragm(string Name, eDiaphragmOption DiaphragmOption, string DiaphragmName)
        {
            return Assign("Diaphragm", Name, eItemType.Objects, DiaphragmOption, DiaphragmName);
        }

        public int GetDiaphragm(string Name, ref eDiaphragmOption DiaphragmOption, ref string DiaphragmName)
        {
            if (!M.Has(Kind, Name)) return 1;
            var r = Assigned("Diaphragm", Name);
            DiaphragmOption = (eDiaphragmOption)r.I(0);
            DiaphragmName = r.S(1);
            return 0;
        }

        public int SetPanelZone(string Name, int PropType, double Thickness, double K1, double K2, string LinkProp, int Connectivity, int LocalAxisFrom, double LocalAxisAngle, eItemType ItemType = eItemType.Objects)
        {
            return Assign("PanelZone", Name, ItemType, PropType, Thickness, K1, K2, LinkProp, Connectivity, LocalAxisFrom, LocalAxisAngle);
        }

        public int GetPanelZone(string Name, ref int PropType, ref double Thickness, ref double K1, ref double K2, ref string LinkProp, ref int Connectivity, ref int LocalAxisFrom, ref double LocalAxisAngle)
        {
            if (!M.Has(Kind, Name)) return 1;
            var r = Assigned("PanelZone", Name);
            PropType = r.I(0);
            Thickness = r.D(1);
            K1 = r.D(2);
            K2 = r.D(3);
            LinkProp = r.S(4);
            Connectivity = r.I(5);
            LocalAxisFrom = r.I(6);
            LocalAxisAngle = r.D(7);
            return 0;
        }

        /// <summary>Adds a "Point.LoadForce" row: pattern, the six values, CSys. Replace first removes the point's rows of that pattern.</summary>
        public int SetLoadForce(string Name, string LoadPat, ref double[] Value, bool Replace, string CSys, eItemType ItemType)
        {
            return AddLoad("LoadForce", Name, ItemType, LoadPat, Replace, Value, CSys);
        }

        /// <summary>The "Point.LoadForce" rows of the point(s), one item per row (load case step 0: no steps here).</summary>
        public int GetLoadForce(string Name, ref int NumberItems, ref string[] PointName, ref string[] LoadPat, ref int[] LcStep, ref string[] CSys,
            ref double[] F1, ref double[] F2, ref double[] F3, ref double[] M1, ref double[] M2, ref double[] M3, eItemType ItemType = eItemType.Objects)
        {
            return SixValueLoads("LoadForce", Name, ItemType, ref NumberItems, ref PointName, ref LoadPat, ref LcStep, ref CSys, ref F1, ref F2, ref F3, ref M1, ref M2, ref M3);
        }

        /// <summary>Adds a "Point.LoadDispl" row: pattern, the six values, CSys. Replace first removes the point's rows of that pattern.</summary>
        public int SetLoadDispl(string Name, string LoadPat, ref double[] Value, bool Replace, string CSys, eItemType ItemType)
        {
            return AddLoad("LoadDispl", Name, ItemType, LoadPat, Replace, Value, CSys);
        }

        /// <summary>The "Point.LoadDispl" rows of the point(s), one item per row (load case step 0: no steps here).</summary>
        public int GetLoadDispl(string Name, ref int NumberItems, ref string[] PointName, ref string[] LoadPat, ref int[] LcStep, ref string[] CSys,
            ref double[] U1, ref double[] U2, ref double[] U3, ref double[] R1, ref double[] R2, ref double[] R3, eItemType ItemType = eItemType.Objects)
        {
            return SixValueLoads("LoadDispl", Name, ItemType, ref NumberItems, ref PointName, ref LoadPat, ref LcStep, ref CSys, ref U1, ref U2, ref U3, ref R1, ref R2, ref R3);
        }

        private int SixValueLoads(string thing, string name, eItemType itemType, ref int numberItems, ref string[] pointName, ref string[] loadPat, ref int[] lcStep, ref string[] cSys,
            ref double[] v1, ref double[] v2, ref double[] v3, ref double[] v4, ref double[] v5, ref double[] v6)
        {
            var rows = Loads(thing, name, itemType);
            if (rows == null) return 1;
            var values = rows.Select(r => r.Ds(1)).ToArray();
            pointName = rows.Select(r => r.Name).ToArray();
            loadPat = rows.Select(r => r.S(0)).ToArray();
            lcStep = new int[rows.Length];
            cSys = rows.Select(r => r.S(2)).ToArray();
            v1 = values.Select(v => v.At(0)).ToArray();
            v2 = values.Select(v => v.At(1)).ToArray();
            v3 = values.Select(v => v.At(2)).ToArray();
            v4 = values.Select(v => v.At(3)).ToArray();
            v5 = values.Select(v => v.At(4)).ToArray();
            v6 = values.Select(v => v.At(5)).ToArray();
            numberItems = rows.Length;
            return 0;
        }
    }

    public class cFrameObj : cLineAndAreaObjects
    {
        internal cFrameObj(cSapModel model) : base(model, "Frame") { }

        /// <summary>Adds a frame between two points (made or found there) with the section given.</summary>
        public int AddByCoord(double XI, double YI, double ZI, double XJ, double YJ, double ZJ, ref string Name, string PropName = "Default", string UserName = "", string CSys = "Global")
        {
            Name = M.NewName(Kind, UserName);
            M.Add(Kind, Name, AddPoint(XI, YI, ZI), AddPoint(XJ, YJ, ZJ));
            M.Set("Frame.Section", Name, PropName);
            return 0;
        }

        /// <summary>The names of the frame's end points (its "Frame" record).</summary>
        public int GetPoints(string Name, ref string Point1, ref string Point2)
        {
            var frame = M.Get(Kind, Name);
            if (frame == null) return 1;
            Point1 = frame.S(0);
            Point2 = frame.S(1);
            return 0;
        }

        /// <summary>
        /// Every frame with its section, story, end points, local axis angle, insertion point
        /// offsets (I end, J end) and cardinal point. The story is the one whose elevation the J
        /// end lies at ("Story" records: name, values [elevation, height, …]), else empty.
        /// 1 where a frame names a point the model doesn't hold.
        /// </summary>
        public int GetAllFrames(ref int NumberNames, ref string[] MyName, ref string[] PropName, ref string[] StoryName, ref string[] PointName1, ref string[] PointName2,
            ref double[] Point1X, ref double[] Point1Y, ref double[] Point1Z, ref double[] Point2X, ref double[] Point2Y, ref double[] Point2Z, ref double[] Angle,
            ref double[] Offset1X, ref double[] Offset2X, ref double[] Offset1Y, ref double[] Offset2Y, ref double[] Offset1Z, ref double[] Offset2Z, ref int[] CardinalPoint,
            string CSys)
        {
            var frames = M.All(Kind).ToArray();
            var i = frames.Select(f => M.Coordinates(f.S(0))).ToArray();
            var j = frames.Select(f => M.Coordinates(f.S(1))).ToArray();
            if (i.Contains(null) || j.Contains(null)) return 1;
            var insertion = frames.Select(f => Assigned("InsertionPoint", f.Name)).ToArray();
            var offset1 = insertion.Select(r => r.Ds(3).OrZeros(3)).ToArray();
            var offset2 = insertion.Select(r => r.Ds(4).OrZeros(3)).ToArray();
            var stories = M.All("Story").ToArray();
            MyName = frames.Select(f => f.Name).ToArray();
            PropName = MyName.Select(n => Assigned("Section", n).S(0)).ToArray();
            StoryName = frames.Select(f => stories.FirstOrDefault(s => M.IsAt(f.S(1), s.D(0)))?.Name ?? "").ToArray();
            PointName1 = frames.Select(f => f.S(0)).ToArray();
            PointName2 = frames.Select(f => f.S(1)).ToArray();
            Point1X = i.Select(p => p[0]).ToArray();
            Point1Y = i.Select(p => p[1]).ToArray();
            Point1Z = i.Select(p => p[2]).ToArray();
            Point2X = j.Select(p => p[0]).ToArray();
            Point2Y = j.Select(p => p[1]).ToArray();
            Point2Z = j.Select(p => p[2]).ToArray();
            Angle = MyName.Select(n => Assigned("LocalAxes", n).D(0)).ToArray();
            Offset1X = offset1.Select(o => o.At(0)).ToArray();
            Offset1Y = offset1.Select(o => o.At(1)).ToArray();
            Offset1Z = offset1.Select(o => o.At(2)).ToArray();
            Offset2X = offset2.Select(o => o.At(0)).ToArray();
            Offset2Y = offset2.Select(o => o.At(1)).ToArray();
            Offset2Z = offset2.Select(o => o.At(2)).ToArray();
            CardinalPoint = insertion.Select(r => r.I(0)).ToArray();
            NumberNames = MyName.Length;
            return 0;
        }

        /// <summary>
        /// The frames whose J end point lies at the story's elevation (so a column belongs to the
        /// story at its top). Reads the "Story" record (name, values [elevation, height, …]);
        /// 1 where there is no such story.
        /// </summary>
        public int GetNameListOnStory(string Name, ref int NumberNames, ref string[] MyName)
        {
            var elevation = M.Elevation(Name);
            if (elevation == null) return 1;
            MyName = M.All(Kind).Where(f => M.IsAt(f.S(1), elevation.Value)).Select(f => f.Name).ToArray();
            NumberNames = MyName.Length;
            return 0;
        }

        /// <summary>Reads "Frame.DesignOrientation": the orientation by number (from the model file; 0 where it holds none).</summary>
        public int GetDesignOrientation(string Name, ref eFrameDesignOrientation DesignOrientation)
        {
            if (!M.Has(Kind, Name)) return 1;
            DesignOrientation = (eFrameDesignOrientation)Assigned("DesignOrientation", Name).I(0);
            return 0;
        }

        public int SetSection(string Name, string PropName, eItemType ItemType, double SVarRelStartLoc, double SVarTotalLength)
        {
            return Assign("Section", Name, ItemType, PropName, SVarRelStartLoc, SVarTotalLength);
        }

        /// <summary>The frame's section; SAuto (an auto select list) is empty: none is assigned here.</summary>
        public int GetSection(string Name, ref string PropName, ref string SAuto)
        {
            if (!M.Has(Kind, Name)) return 1;
            PropName = Assigned("Section", Name).S(0);
            SAuto = "";
            return 0;
        }

        public int SetReleases(string Name, ref bool[] II, ref bool[] JJ, ref double[] StartValue, ref double[] EndValue, eItemType ItemType = eItemType.Objects)
        {
            return Assign("Releases", Name, ItemType, II, JJ, StartValue, EndValue);
        }

        /// <summary>The releases and partial fixities of each end (U1 … R3); six false and six zeros where none were set.</summary>
        public int GetReleases(string Name, ref bool[] II, ref bool[] JJ, ref double[] StartValue, ref double[] EndValue)
        {
            if (!M.Has(Kind, Name)) return 1;
            var r = Assigned("Releases", Name);
            II = r.Bs(0).Length == 0 ? new bool[6] : r.Bs(0);
            JJ = r.Bs(1).Length == 0 ? new bool[6] : r.Bs(1);
            StartValue = r.Ds(2).OrZeros(6);
            EndValue = r.Ds(3).OrZeros(6);
            return 0;
        }

        public int SetEndLengthOffset(string Name, bool AutoOffset, double Length1, double Length2, double RZ, eItemType ItemType = eItemType.Objects)
        {
            return Assign("EndLengthOffset", Name, ItemType, AutoOffset, Length1, Length2, RZ);
        }

        public int GetEndLengthOffset(string Name, ref bool AutoOffset, ref double Length1, ref double Length2, ref double RZ)
        {
            if (!M.Has(Kind, Name)) return 1;
            var r = Assigned("EndLengthOffset", Name);
            AutoOffset = r.B(0);
            Length1 = r.D(1);
            Length2 = r.D(2);
            RZ = r.D(3);
            return 0;
        }

        public int SetInsertionPoint(string Name, int CardinalPoint, bool Mirror2, bool StiffTransform, ref double[] Offset1, ref double[] Offset2, string CSys = "Global", eItemType ItemType = eItemType.Objects)
        {
            return Assign("InsertionPoint", Name, ItemType, CardinalPoint, Mirror2, StiffTransform, Offset1, Offset2, CSys);
        }

        /// <summary>The insertion point; the offsets (x, y, z of each end) are three zeros where none were set.</summary>
        public int GetInsertionPoint(string Name, ref int CardinalPoint, ref bool Mirror2, ref bool StiffTransform, ref double[] Offset1, ref double[] Offset2, ref string CSys)
        {
            if (!M.Has(Kind, Name)) return 1;
            var r = Assigned("InsertionPoint", Name);
            CardinalPoint = r.I(0);
            Mirror2 = r.B(1);
            StiffTransform = r.B(2);
            Offset1 = r.Ds(3).OrZeros(3);
            Offset2 = r.Ds(4).OrZeros(3);
            CSys = r.S(5);
            return 0;
        }

        public int SetOutputStations(string Name, int MyType, double MaxSegSize, int MinSections, bool NoOutputAndDesignAtElementEnds, bool NoOutputAndDesignAtPointLoads, eItemType ItemType = eItemType.Objects)
        {
            return Assign("OutputStations", Name, ItemType, MyType, MaxSegSize, MinSections, NoOutputAndDesignAtElementEnds, NoOutputAndDesignAtPointLoads);
        }

        public int GetOutputStations(string Name, ref int MyType, ref double MaxSegSize, ref int MinSections, ref bool NoOutputAndDesignAtElementEnds, ref bool NoOutputAndDesignAtPointLoads)
        {
            if (!M.Has(Kind, Name)) return 1;
            var r = Assigned("OutputStations", Name);
            MyType = r.I(0);
            MaxSegSize = r.D(1);
            MinSections = r.I(2);
            NoOutputAndDesignAtElementEnds = r.B(3);
            NoOutputAndDesignAtPointLoads = r.B(4);
            return 0;
        }

        public int SetTCLimits(string Name, bool LimitCompressionExists, double LimitCompression, bool LimitTensionExists, double LimitTension, eItemType ItemType = eItemType.Objects)
        {
            return Assign("TCLimits", Name, ItemType, LimitCompressionExists, LimitCompression, LimitTensionExists, LimitTension);
        }

        public int GetTCLimits(string Name, ref bool LimitCompressionExists, ref double LimitCompression, ref bool LimitTensionExists, ref double LimitTension)
        {
            if (!M.Has(Kind, Name)) return 1;
            var r = Assigned("TCLimits", Name);
            LimitCompressionExists = r.B(0);
            LimitCompression = r.D(1);
            LimitTensionExists = r.B(2);
            LimitTension = r.D(3);
            return 0;
        }

        /// <summary>Stores the mass per length; without Replace it is added to the frame's.</summary>
        public int SetMass(string Name, double MassOverL, bool Replace, eItemType ItemType = eItemType.Objects)
        {
            return Accumulate("Mass", Name, ItemType, Replace, new[] { MassOverL });
        }

        public int GetMass(string Name, ref double MassOverL)
        {
            if (!M.Has(Kind, Name)) return 1;
            MassOverL = Assigned("Mass", Name).Ds(0).At(0);
            return 0;
        }

        public int SetColumnSpliceOverwrite(string Name, int SpliceOption, double Height, eItemType ItemType = eItemType.Objects)
        {
            return Assign("ColumnSpliceOverwrite", Name, ItemType, SpliceOption, Height);
        }

        public int GetColumnSpliceOverwrite(string Name, ref int SpliceOption, ref double Height)
        {
            if (!M.Has(Kind, Name)) return 1;
            var r = Assigned("ColumnSpliceOverwrite", Name);
            SpliceOption = r.I(0);
            Height = r.D(1);
            return 0;
        }

        public int SetDesignProcedure(string Name, int MyType, eItemType ItemType = eItemType.Objects) { return Assign("DesignProcedure", Name, ItemType, MyType); }

        public int SetLateralBracing(string Name, int MyType, int Loc, double Dist1, double Dist2, bool RelDist, eItemType ItemType = eItemType.Objects)
        {
            return Assign("LateralBracing", Name, ItemType, MyType, Loc, Dist1, Dist2, RelDist);
        }

        /// <summary>Adds a "Frame.LoadPoint" row: pattern, MyType, Dir, Dist, Val, CSys, RelDist. Replace first removes the frame's rows of that pattern.</summary>
        public int SetLoadPoint(string Name, string LoadPat, int MyType, int Dir, double Dist, double Val, string CSys, bool RelDist, bool Replace, eItemType ItemType = eItemType.Objects)
        {
            return AddLoad("LoadPoint", Name, ItemType, LoadPat, Replace, MyType, Dir, Dist, Val, CSys, RelDist);
        }

        /// <summary>The "Frame.LoadPoint" rows of the frame(s); each distance both actual and relative to the frame's length.</summary>
        public int GetLoadPoint(string Name, ref int NumberItems, ref string[] FrameName, ref string[] LoadPat, ref int[] MyType, ref string[] CSys, ref int[] Dir,
            ref double[] Dist, ref double[] RelDist, ref double[] Val, eItemType ItemType = eItemType.Objects)
        {
            var rows = Loads("LoadPoint", Name, ItemType);
            if (rows == null) return 1;
            FrameName = rows.Select(r => r.Name).ToArray();
            LoadPat = rows.Select(r => r.S(0)).ToArray();
            MyType = rows.Select(r => r.I(1)).ToArray();
            Dir = rows.Select(r => r.I(2)).ToArray();
            Dist = rows.Select(r => Distance(r, 3, 6, false)).ToArray();
            RelDist = rows.Select(r => Distance(r, 3, 6, true)).ToArray();
            Val = rows.Select(r => r.D(4)).ToArray();
            CSys = rows.Select(r => r.S(5)).ToArray();
            NumberItems = rows.Length;
            return 0;
        }

        /// <summary>Adds a "Frame.LoadDistributed" row: pattern, MyType, Dir, Dist1, Dist2, Val1, Val2, CSys, RelDist. Replace first removes the frame's rows of that pattern.</summary>
        public int SetLoadDistributed(string Name, string LoadPat, int MyType, int Dir, double Dist1, double Dist2, double Val1, double Val2, string CSys, bool RelDist, bool Replace, eItemType ItemType = eItemType.Objects)
        {
            return AddLoad("LoadDistributed", Name, ItemType, LoadPat, Replace, MyType, Dir, Dist1, Dist2, Val1, Val2, CSys, RelDist);
        }

        /// <summary>The "Frame.LoadDistributed" rows of the frame(s); each distance both actual and relative to the frame's length.</summary>
        public int GetLoadDistributed(string Name, ref int NumberItems, ref string[] FrameName, ref string[] LoadPat, ref int[] MyType, ref string[] CSys, ref int[] Dir,
            ref double[] RD1, ref double[] RD2, ref double[] Dist1, ref double[] Dist2, ref double[] Val1, ref double[] Val2, eItemType ItemType = eItemType.Objects)
        {
            var rows = Loads("LoadDistributed", Name, ItemType);
            if (rows == null) return 1;
            FrameName = rows.Select(r => r.Name).ToArray();
            LoadPat = rows.Select(r => r.S(0)).ToArray();
            MyType = rows.Select(r => r.I(1)).ToArray();
            Dir = rows.Select(r => r.I(2)).ToArray();
            RD1 = rows.Select(r => Distance(r, 3, 8, true)).ToArray();
            RD2 = rows.Select(r => Distance(r, 4, 8, true)).ToArray();
            Dist1 = rows.Select(r => Distance(r, 3, 8, false)).ToArray();
            Dist2 = rows.Select(r => Distance(r, 4, 8, false)).ToArray();
            Val1 = rows.Select(r => r.D(5)).ToArray();
            Val2 = rows.Select(r => r.D(6)).ToArray();
            CSys = rows.Select(r => r.S(7)).ToArray();
            NumberItems = rows.Length;
            return 0;
        }

        /// <summary>Adds a "Frame.LoadTemperature" row: pattern, MyType, Val, PatternName. Replace first removes the frame's rows of that pattern.</summary>
        public int SetLoadTemperature(string Name, string LoadPat, int MyType, double Val, string PatternName, bool Replace, eItemType ItemType = eItemType.Objects)
        {
            return AddLoad("LoadTemperature", Name, ItemType, LoadPat, Replace, MyType, Val, PatternName);
        }

        /// <summary>The "Frame.LoadTemperature" rows of the frame(s).</summary>
        public int GetLoadTemperature(string Name, ref int NumberItems, ref string[] FrameName, ref string[] LoadPat, ref int[] MyType, ref double[] Val, ref string[] PatternName, eItemType ItemType = eItemType.Objects)
        {
            var rows = Loads("LoadTemperature", Name, ItemType);
            if (rows == null) return 1;
            FrameName = rows.Select(r => r.Name).ToArray();
            LoadPat = rows.Select(r => r.S(0)).ToArray();
            MyType = rows.Select(r => r.I(1)).ToArray();
            Val = rows.Select(r => r.D(2)).ToArray();
            PatternName = rows.Select(r => r.S(3)).ToArray();
            NumberItems = rows.Length;
            return 0;
        }

        /// <summary>
        /// A load row's distance (value at index) as actual or relative, whichever is asked, from
        /// how it was given (the RelDist flag at flagIndex) and the frame's length (0 where it has none).
        /// </summary>
        private double Distance(Record row, int index, int flagIndex, bool relative)
        {
            double dist = row.D(index);
            bool given = row.B(flagIndex);
            if (given == relative) return dist;
            double length = Length(row.Name);
            if (relative) return length > 0 ? dist / length : 0;
            return dist * length;
        }

        /// <summary>The distance between the frame's end points; 0 where one is unknown.</summary>
        private double Length(string frame)
        {
            var f = M.Get(Kind, frame);
            var i = f == null ? null : M.Coordinates(f.S(0));
            var j = f == null ? null : M.Coordinates(f.S(1));
            if (i == null || j == null) return 0;
            return Math.Sqrt(Math.Pow(j[0] - i[0], 2) + Math.Pow(j[1] - i[1], 2) + Math.Pow(j[2] - i[2], 2));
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

        /// <summary>
        /// The cable's shape as the model holds it: its two end points (the "Cable" record's point
        /// names, each a "Point" record), with zero displacements (no analysis is computed).
        /// </summary>
        public int GetCableGeometry(string Name, ref int NumberPoints, ref double[] X, ref double[] Y, ref double[] Z, ref double[] U1, ref double[] U2, ref double[] U3, string CSys)
        {
            var cable = M.Get(Kind, Name);
            if (cable == null) return 1;
            var points = new[] { M.Coordinates(cable.S(0)), M.Coordinates(cable.S(1)) };
            if (points.Contains(null)) return 1;
            X = points.Select(p => p[0]).ToArray();
            Y = points.Select(p => p[1]).ToArray();
            Z = points.Select(p => p[2]).ToArray();
            U1 = new double[2];
            U2 = new double[2];
            U3 = new double[2];
            NumberPoints = 2;
            return 0;
        }

        public int SetCableData(string Name, int CableType, int NumSegs, double Weight, double ProjectedLoad, double Value, bool UseDeformedGeom, bool ModelUsingFrames)
        {
            return Assign("CableData", Name, eItemType.Objects, CableType, NumSegs, Weight, ProjectedLoad, Value, UseDeformedGeom, ModelUsingFrames);
        }

        public int SetProperty(string Name, string PropName, eItemType ItemType = eItemType.Objects) { return Assign("Property", Name, ItemType, PropName); }

        public int SetModifiers(string Name, ref double[] Value, eItemType ItemType = eItemType.Objects) { return Assign("Modifiers", Name, ItemType, Value); }

        public int SetOutputStations(string Name, int MyType, double MaxSegSize, int MinSections, bool NoOutputAndDesignAtElementEnds, bool NoOutputAndDesignAtPointLoads, eItemType ItemType = eItemType.Objects)
        {
            return Assign("OutputStations", Name, ItemType, MyType, MaxSegSize, MinSections, NoOutputAndDesignAtElementEnds, NoOutputAndDesignAtPointLoads);
        }

        /// <summary>Stores the mass per length; without Replace it is added to the cable's.</summary>
        public int SetMass(string Name, double MassOverL, bool Replace, eItemType ItemType = eItemType.Objects)
        {
            return Accumulate("Mass", Name, ItemType, Replace, new[] { MassOverL });
        }

        public int SetMaterialOverwrite(string Name, string PropName, eItemType ItemType = eItemType.Objects) { return Assign("MaterialOverwrite", Name, ItemType, PropName); }
    }

    public class cTendonObj : cObjects
    {
        internal cTendonObj(cSapModel model) : base(model, "Tendon") { }

        /// <summary>
        /// The drawing points of the tendon(s), in order. Reads "Tendon" records (from the model
        /// file or the applied tendon table): name, values [point names joined by ';'], each point a "Point" record (x, y, z).
        /// Connectivity holds each point's tendon, PointTag its point name. 1 where the tendon or
        /// group is unknown or a tendon names a point the model doesn't hold.
        /// </summary>
        public int GetDrawingPoint(string Name, ref int NumberPoints, ref string[] Connectivity, ref string[] PointTag,
            ref double[] X, ref double[] Y, ref double[] Z, eItemType ItemType = eItemType.Objects)
        {
            var tendons = M.Targets(Kind, Name, ItemType);
            if (tendons == null) return 1;
            var points = tendons.SelectMany(t => (M.Get(Kind, t)?.Ss(0) ?? new string[0]).Select(p => new { Tendon = t, Point = p, Xyz = M.Coordinates(p) })).ToArray();
            if (points.Any(p => p.Xyz == null)) return 1;
            Connectivity = points.Select(p => p.Tendon).ToArray();
            PointTag = points.Select(p => p.Point).ToArray();
            X = points.Select(p => p.Xyz[0]).ToArray();
            Y = points.Select(p => p.Xyz[1]).ToArray();
            Z = points.Select(p => p.Xyz[2]).ToArray();
            NumberPoints = points.Length;
            return 0;
        }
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

        /// <summary>Reads the "PointElm" record (from the model file): name, values [x, y, z].</summary>
        public int GetCoordCartesian(string Name, ref double X, ref double Y, ref double Z, string CSys = "Global")
        {
            var r = Name == null ? null : M.Get("PointElm", Name);
            if (r == null) return 1;
            X = r.D(0); Y = r.D(1); Z = r.D(2);
            return 0;
        }
    }

    /// <summary>
    /// Groups are "Group" records (from the model file; their values are not read here), their
    /// members "GroupMember" records: name = group, values [object kind, object name].
    /// </summary>
    public class cGroup : cDefinitions
    {
        internal cGroup(cSapModel model) : base(model, "Group") { }

        /// <summary>Object type numbers as the callers name them.</summary>
        private static readonly string[] TypeKinds = { "", "Point", "Frame", "Cable", "Tendon", "Area", "Solid", "Link" };

        /// <summary>Removes the group and its memberships (the objects stay).</summary>
        public new int Delete(string Name)
        {
            if (M.Remove(Kind, Name) == 0) return 1;
            M.Remove("GroupMember", Name);
            return 0;
        }

        /// <summary>
        /// The group's members: ObjectType 1 point, 2 frame, 3 cable, 4 tendon, 5 area, 6 solid,
        /// 7 link, with their names.
        /// </summary>
        public int GetAssignments(string Name, ref int NumberItems, ref int[] ObjectType, ref string[] ObjectName)
        {
            if (!M.Has(Kind, Name)) return 1;
            var members = M.Find("GroupMember", Name).ToArray();
            ObjectType = members.Select(r => Array.IndexOf(TypeKinds, r.S(0))).ToArray();
            ObjectName = members.Select(r => r.S(1)).ToArray();
            NumberItems = members.Length;
            return 0;
        }
    }
}
