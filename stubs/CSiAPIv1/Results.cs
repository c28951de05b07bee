// Stand-in for the analysis program's API (CSiAPIv1), which can't be had here. This file: the
// analysis results. No analysis is computed: results are the result records the model holds for
// the cases and combinations selected for output.
using System;
using System.Collections.Generic;
using System.Linq;

namespace CSiAPIv1
{
    /// <summary>
    /// Result records (one record a row) read as columns: the record names, and value i of each
    /// row as text, numbers, integers or booleans.
    /// </summary>
    internal class ResultRows
    {
        private readonly List<Record> rows;

        public ResultRows(IEnumerable<Record> rows) { this.rows = rows.ToList(); }

        public int Count => rows.Count;
        public string[] Names => rows.Select(r => r.Name).ToArray();
        public string[] S(int i) => rows.Select(r => r.S(i)).ToArray();
        public double[] D(int i) => rows.Select(r => r.D(i)).ToArray();
        public int[] I(int i) => rows.Select(r => r.I(i)).ToArray();
        public bool[] B(int i) => rows.Select(r => r.B(i)).ToArray();
    }

    public class cAnalysisResults : cApiPart
    {
        internal cAnalysisResults(cSapModel model) : base(model) { Setup = new cAnalysisResultsSetup(model); }

        public cAnalysisResultsSetup Setup { get; }

        /// <summary>
        /// The rows of "Result.&lt;call&gt;" whose case or combination (value caseAt; -1 for the
        /// record name) is selected for output and that the test picks; null where there is no test.
        /// </summary>
        private ResultRows Read(string call, int caseAt, Func<Record, bool> which = null)
        {
            var selected = new HashSet<string>(M.Names("Result.Selected"));
            return new ResultRows(M.All("Result." + call).Where(r =>
                selected.Contains(caseAt < 0 ? r.Name : r.S(caseAt)) && (which == null || which(r))));
        }

        /// <summary>
        /// Which rows belong to the objects asked for: ObjectElm the object (the record name),
        /// Element the element (value elmAt), GroupElm the group's objects of that kind,
        /// SelectionElm none. Null where the group is unknown.
        /// </summary>
        private Func<Record, bool> Objects(string kind, string name, eItemTypeElm itemType, int elmAt)
        {
            switch (itemType)
            {
                case eItemTypeElm.ObjectElm: return r => r.Name == name;
                case eItemTypeElm.Element: return r => r.S(elmAt) == name;
                case eItemTypeElm.GroupElm:
                    if (!M.Has("Group", name)) return null;
                    var members = new HashSet<string>(M.Find("GroupMember", name).Where(g => g.S(0) == kind).Select(g => g.S(1)));
                    return r => members.Contains(r.Name);
                default: return r => false;
            }
        }

        /// <summary>Reads "Result.JointReact" records: name = point object, values Elm, LoadCase, StepType, StepNum, F1, F2, F3, M1, M2, M3.</summary>
        public int JointReact(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] F1, ref double[] F2, ref double[] F3, ref double[] M1, ref double[] M2, ref double[] M3)
        {
            return JointSix("JointReact", Name, ItemTypeElm, ref NumberResults, ref Obj, ref Elm, ref LoadCase, ref StepType, ref StepNum, ref F1, ref F2, ref F3, ref M1, ref M2, ref M3);
        }

        /// <summary>Reads "Result.JointDispl" records: name = point object, values Elm, LoadCase, StepType, StepNum, U1, U2, U3, R1, R2, R3.</summary>
        public int JointDispl(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] U1, ref double[] U2, ref double[] U3, ref double[] R1, ref double[] R2, ref double[] R3)
        {
            return JointSix("JointDispl", Name, ItemTypeElm, ref NumberResults, ref Obj, ref Elm, ref LoadCase, ref StepType, ref StepNum, ref U1, ref U2, ref U3, ref R1, ref R2, ref R3);
        }

        /// <summary>Reads "Result.JointVel" records: name = point object, values Elm, LoadCase, StepType, StepNum, U1, U2, U3, R1, R2, R3.</summary>
        public int JointVel(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] U1, ref double[] U2, ref double[] U3, ref double[] R1, ref double[] R2, ref double[] R3)
        {
            return JointSix("JointVel", Name, ItemTypeElm, ref NumberResults, ref Obj, ref Elm, ref LoadCase, ref StepType, ref StepNum, ref U1, ref U2, ref U3, ref R1, ref R2, ref R3);
        }

        /// <summary>Reads "Result.JointAcc" records: name = point object, values Elm, LoadCase, StepType, StepNum, U1, U2, U3, R1, R2, R3.</summary>
        public int JointAcc(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] U1, ref double[] U2, ref double[] U3, ref double[] R1, ref double[] R2, ref double[] R3)
        {
            return JointSix("JointAcc", Name, ItemTypeElm, ref NumberResults, ref Obj, ref Elm, ref LoadCase, ref StepType, ref StepNum, ref U1, ref U2, ref U3, ref R1, ref R2, ref R3);
        }

        /// <summary>The joint calls: six components a row after Elm, LoadCase, StepType, StepNum.</summary>
        private int JointSix(string call, string name, eItemTypeElm itemType, ref int n, ref string[] obj, ref string[] elm, ref string[] loadCase, ref string[] stepType, ref double[] stepNum, ref double[] a1, ref double[] a2, ref double[] a3, ref double[] b1, ref double[] b2, ref double[] b3)
        {
            var which = Objects("Point", name, itemType, 0);
            if (which == null) return 1;
            var r = Read(call, 1, which);
            n = r.Count; obj = r.Names; elm = r.S(0); loadCase = r.S(1); stepType = r.S(2); stepNum = r.D(3);
            a1 = r.D(4); a2 = r.D(5); a3 = r.D(6); b1 = r.D(7); b2 = r.D(8); b3 = r.D(9);
            return 0;
        }

        /// <summary>Reads "Result.FrameForce" records: name = frame object, values ObjSta, Elm, ElmSta, LoadCase, StepType, StepNum, P, V2, V3, T, M2, M3.</summary>
        public int FrameForce(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref double[] ObjSta, ref string[] Elm, ref double[] ElmSta, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] P, ref double[] V2, ref double[] V3, ref double[] T, ref double[] M2, ref double[] M3)
        {
            var which = Objects("Frame", Name, ItemTypeElm, 1);
            if (which == null) return 1;
            var r = Read("FrameForce", 3, which);
            NumberResults = r.Count; Obj = r.Names; ObjSta = r.D(0); Elm = r.S(1); ElmSta = r.D(2);
            LoadCase = r.S(3); StepType = r.S(4); StepNum = r.D(5);
            P = r.D(6); V2 = r.D(7); V3 = r.D(8); T = r.D(9); M2 = r.D(10); M3 = r.D(11);
            return 0;
        }

        /// <summary>Reads "Result.FrameJointForce" records: name = frame object, values Elm, PointElm, LoadCase, StepType, StepNum, F1, F2, F3, M1, M2, M3.</summary>
        public int FrameJointForce(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] PointElm, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] F1, ref double[] F2, ref double[] F3, ref double[] M1, ref double[] M2, ref double[] M3)
        {
            return PointSix("FrameJointForce", "Frame", Name, ItemTypeElm, ref NumberResults, ref Obj, ref Elm, ref PointElm, ref LoadCase, ref StepType, ref StepNum, ref F1, ref F2, ref F3, ref M1, ref M2, ref M3);
        }

        /// <summary>Reads "Result.LinkForce" records: name = link object, values Elm, PointElm, LoadCase, StepType, StepNum, P, V2, V3, T, M2, M3.</summary>
        public int LinkForce(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] PointElm, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] P, ref double[] V2, ref double[] V3, ref double[] T, ref double[] M2, ref double[] M3)
        {
            return PointSix("LinkForce", "Link", Name, ItemTypeElm, ref NumberResults, ref Obj, ref Elm, ref PointElm, ref LoadCase, ref StepType, ref StepNum, ref P, ref V2, ref V3, ref T, ref M2, ref M3);
        }

        /// <summary>Reads "Result.AreaJointForceShell" records: name = area object, values Elm, PointElm, LoadCase, StepType, StepNum, F1, F2, F3, M1, M2, M3.</summary>
        public int AreaJointForceShell(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] PointElm, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] F1, ref double[] F2, ref double[] F3, ref double[] M1, ref double[] M2, ref double[] M3)
        {
            return PointSix("AreaJointForceShell", "Area", Name, ItemTypeElm, ref NumberResults, ref Obj, ref Elm, ref PointElm, ref LoadCase, ref StepType, ref StepNum, ref F1, ref F2, ref F3, ref M1, ref M2, ref M3);
        }

        /// <summary>The calls at point elements: six components a row after Elm, PointElm, LoadCase, StepType, StepNum.</summary>
        private int PointSix(string call, string kind, string name, eItemTypeElm itemType, ref int n, ref string[] obj, ref string[] elm, ref string[] pointElm, ref string[] loadCase, ref string[] stepType, ref double[] stepNum, ref double[] a1, ref double[] a2, ref double[] a3, ref double[] b1, ref double[] b2, ref double[] b3)
        {
            var which = Objects(kind, name, itemType, 0);
            if (which == null) return 1;
            var r = Read(call, 2, which);
            n = r.Count; obj = r.Names; elm = r.S(0); pointElm = r.S(1); loadCase = r.S(2); stepType = r.S(3); stepNum = r.D(4);
            a1 = r.D(5); a2 = r.D(6); a3 = r.D(7); b1 = r.D(8); b2 = r.D(9); b3 = r.D(10);
            return 0;
        }

        /// <summary>
        /// Reads "Result.AreaForceShell" records: name = area object, values Elm, PointElm, LoadCase, StepType, StepNum,
        /// F11, F22, F12, FMax, FMin, FAngle, FVM, M11, M22, M12, MMax, MMin, MAngle, V13, V23, VMax, VAngle.
        /// </summary>
        public int AreaForceShell(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] PointElm, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum,
            ref double[] F11, ref double[] F22, ref double[] F12, ref double[] FMax, ref double[] FMin, ref double[] FAngle, ref double[] FVM,
            ref double[] M11, ref double[] M22, ref double[] M12, ref double[] MMax, ref double[] MMin, ref double[] MAngle,
            ref double[] V13, ref double[] V23, ref double[] VMax, ref double[] VAngle)
        {
            var which = Objects("Area", Name, ItemTypeElm, 0);
            if (which == null) return 1;
            var r = Read("AreaForceShell", 2, which);
            NumberResults = r.Count; Obj = r.Names; Elm = r.S(0); PointElm = r.S(1); LoadCase = r.S(2); StepType = r.S(3); StepNum = r.D(4);
            F11 = r.D(5); F22 = r.D(6); F12 = r.D(7); FMax = r.D(8); FMin = r.D(9); FAngle = r.D(10); FVM = r.D(11);
            M11 = r.D(12); M22 = r.D(13); M12 = r.D(14); MMax = r.D(15); MMin = r.D(16); MAngle = r.D(17);
            V13 = r.D(18); V23 = r.D(19); VMax = r.D(20); VAngle = r.D(21);
            return 0;
        }

        /// <summary>
        /// Reads "Result.AreaStressShell" records: name = area object, values Elm, PointElm, LoadCase, StepType, StepNum,
        /// S11Top, S22Top, S12Top, SMaxTop, SMinTop, SAngleTop, SVMTop, S11Bot, S22Bot, S12Bot, SMaxBot, SMinBot, SAngleBot, SVMBot,
        /// S13Avg, S23Avg, SMaxAvg, SAngleAvg.
        /// </summary>
        public int AreaStressShell(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] PointElm, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum,
            ref double[] S11Top, ref double[] S22Top, ref double[] S12Top, ref double[] SMaxTop, ref double[] SMinTop, ref double[] SAngleTop, ref double[] SVMTop,
            ref double[] S11Bot, ref double[] S22Bot, ref double[] S12Bot, ref double[] SMaxBot, ref double[] SMinBot, ref double[] SAngleBot, ref double[] SVMBot,
            ref double[] S13Avg, ref double[] S23Avg, ref double[] SMaxAvg, ref double[] SAngleAvg)
        {
            var which = Objects("Area", Name, ItemTypeElm, 0);
            if (which == null) return 1;
            var r = Read("AreaStressShell", 2, which);
            NumberResults = r.Count; Obj = r.Names; Elm = r.S(0); PointElm = r.S(1); LoadCase = r.S(2); StepType = r.S(3); StepNum = r.D(4);
            S11Top = r.D(5); S22Top = r.D(6); S12Top = r.D(7); SMaxTop = r.D(8); SMinTop = r.D(9); SAngleTop = r.D(10); SVMTop = r.D(11);
            S11Bot = r.D(12); S22Bot = r.D(13); S12Bot = r.D(14); SMaxBot = r.D(15); SMinBot = r.D(16); SAngleBot = r.D(17); SVMBot = r.D(18);
            S13Avg = r.D(19); S23Avg = r.D(20); SMaxAvg = r.D(21); SAngleAvg = r.D(22);
            return 0;
        }

        /// <summary>Reads "Result.PierForce" records: name = pier, values Story, LoadCase, Location, P, V2, V3, T, M2, M3.</summary>
        public int PierForce(ref int NumberResults, ref string[] StoryName, ref string[] PierName, ref string[] LoadCase, ref string[] Location, ref double[] P, ref double[] V2, ref double[] V3, ref double[] T, ref double[] M2, ref double[] M3)
        {
            return StoryForce("PierForce", ref NumberResults, ref StoryName, ref PierName, ref LoadCase, ref Location, ref P, ref V2, ref V3, ref T, ref M2, ref M3);
        }

        /// <summary>Reads "Result.SpandrelForce" records: name = spandrel, values Story, LoadCase, Location, P, V2, V3, T, M2, M3.</summary>
        public int SpandrelForce(ref int NumberResults, ref string[] StoryName, ref string[] SpandrelName, ref string[] LoadCase, ref string[] Location, ref double[] P, ref double[] V2, ref double[] V3, ref double[] T, ref double[] M2, ref double[] M3)
        {
            return StoryForce("SpandrelForce", ref NumberResults, ref StoryName, ref SpandrelName, ref LoadCase, ref Location, ref P, ref V2, ref V3, ref T, ref M2, ref M3);
        }

        /// <summary>The pier and spandrel calls: every pier or spandrel held.</summary>
        private int StoryForce(string call, ref int n, ref string[] story, ref string[] label, ref string[] loadCase, ref string[] location, ref double[] p, ref double[] v2, ref double[] v3, ref double[] t, ref double[] m2, ref double[] m3)
        {
            var r = Read(call, 1);
            n = r.Count; story = r.S(0); label = r.Names; loadCase = r.S(1); location = r.S(2);
            p = r.D(3); v2 = r.D(4); v3 = r.D(5); t = r.D(6); m2 = r.D(7); m3 = r.D(8);
            return 0;
        }

        /// <summary>Reads "Result.StoryDrifts" records: name = story, values LoadCase, StepType, StepNum, Direction, Drift, Label, X, Y, Z.</summary>
        public int StoryDrifts(ref int NumberResults, ref string[] Story, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref string[] Direction, ref double[] Drift, ref string[] Label, ref double[] X, ref double[] Y, ref double[] Z)
        {
            var r = Read("StoryDrifts", 0);
            NumberResults = r.Count; Story = r.Names; LoadCase = r.S(0); StepType = r.S(1); StepNum = r.D(2);
            Direction = r.S(3); Drift = r.D(4); Label = r.S(5); X = r.D(6); Y = r.D(7); Z = r.D(8);
            return 0;
        }

        /// <summary>
        /// Reads "Result.BaseReact" records: name = load case, values StepType, StepNum, FX, FY, FZ, MX, MY, MZ, GlobalX,
        /// GlobalY, GlobalZ; the reporting point (GlobalX, GlobalY, GlobalZ) is the first row's.
        /// </summary>
        public int BaseReact(ref int NumberResults, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] FX, ref double[] FY, ref double[] FZ, ref double[] MX, ref double[] MY, ref double[] MZ, ref double GlobalX, ref double GlobalY, ref double GlobalZ)
        {
            var r = Read("BaseReact", -1);
            NumberResults = r.Count; LoadCase = r.Names; StepType = r.S(0); StepNum = r.D(1);
            FX = r.D(2); FY = r.D(3); FZ = r.D(4); MX = r.D(5); MY = r.D(6); MZ = r.D(7);
            GlobalX = r.D(8).FirstOrDefault(); GlobalY = r.D(9).FirstOrDefault(); GlobalZ = r.D(10).FirstOrDefault();
            return 0;
        }

        /// <summary>
        /// Reads "Result.ModalParticipatingMassRatios" records: name = modal case, values StepType, StepNum, Period,
        /// UX, UY, UZ, SumUX, SumUY, SumUZ, RX, RY, RZ, SumRX, SumRY, SumRZ.
        /// </summary>
        public int ModalParticipatingMassRatios(ref int NumberResults, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] Period,
            ref double[] UX, ref double[] UY, ref double[] UZ, ref double[] SumUX, ref double[] SumUY, ref double[] SumUZ,
            ref double[] RX, ref double[] RY, ref double[] RZ, ref double[] SumRX, ref double[] SumRY, ref double[] SumRZ)
        {
            var r = Read("ModalParticipatingMassRatios", -1);
            NumberResults = r.Count; LoadCase = r.Names; StepType = r.S(0); StepNum = r.D(1); Period = r.D(2);
            UX = r.D(3); UY = r.D(4); UZ = r.D(5); SumUX = r.D(6); SumUY = r.D(7); SumUZ = r.D(8);
            RX = r.D(9); RY = r.D(10); RZ = r.D(11); SumRX = r.D(12); SumRY = r.D(13); SumRZ = r.D(14);
            return 0;
        }
    }

    /// <summary>
    /// The cases and combinations selected for output, kept as "Result.Selected" records:
    /// name = case or combination, values "Case" or "Combo".
    /// </summary>
    public class cAnalysisResultsSetup : cApiPart
    {
        internal cAnalysisResultsSetup(cSapModel model) : base(model) { }

        public int DeselectAllCasesAndCombosForOutput()
        {
            foreach (var name in M.Names("Result.Selected")) M.Remove("Result.Selected", name);
            return 0;
        }

        /// <summary>Selects or deselects a load case ("LoadCase" record); 1 where there is none of that name.</summary>
        public int SetCaseSelectedForOutput(string Name, bool Selected = true) { return Select("LoadCase", "Case", Name, Selected); }

        /// <summary>Selects or deselects a combination ("RespCombo" record); 1 where there is none of that name.</summary>
        public int SetComboSelectedForOutput(string Name, bool Selected = true) { return Select("RespCombo", "Combo", Name, Selected); }

        private int Select(string kind, string what, string name, bool selected)
        {
            if (name == null || !M.Has(kind, name)) return 1;
            M.Remove("Result.Selected", name, r => r.S(0) == what);
            if (selected) M.Add("Result.Selected", name, what);
            return 0;
        }
    }
}
