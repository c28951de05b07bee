// Stand-in for the analysis program's API (CSiAPIv1), which can't be had here. This file: the
// design parts. No design is computed: summaries return the design records the model holds.
using System.Collections.Generic;
using System.Linq;

namespace CSiAPIv1
{
    /// <summary>
    /// A frame design (steel, concrete, composite beam). Its records are kinds "Design.&lt;Part&gt;…"
    /// (e.g. "Design.Steel.Section"), summaries one record a row, name = frame.
    /// </summary>
    public abstract class cFrameDesign : cApiPart
    {
        protected cFrameDesign(cSapModel model, string part) : base(model) { Part = part; }

        /// <summary>"Steel", "Concrete" or "CompositeBeam".</summary>
        protected string Part { get; }

        protected string Kind => "Design." + Part;

        /// <summary>Keeps the code: "Design.&lt;Part&gt;" record "Code", values code name.</summary>
        public int SetCode(string CodeName)
        {
            M.Set(Kind, "Code", CodeName);
            return 0;
        }

        /// <summary>No design is computed: marks the model designed ("Status" record "&lt;Part&gt;Designed").</summary>
        public int StartDesign()
        {
            M.Set("Status", Part + "Designed", true);
            return 0;
        }

        /// <summary>Keeps "Design.&lt;Part&gt;.Section" records: name = frame, values PropName, LastAnalysis.</summary>
        public int SetDesignSection(string Name, string PropName, bool LastAnalysis, eItemType ItemType = eItemType.Objects)
        {
            return M.Each("Frame", Name, ItemType, frame => M.Set(Kind + ".Section", frame, PropName, LastAnalysis));
        }

        /// <summary>The rows of "Design.&lt;Part&gt;.&lt;what&gt;" for the frames asked for; null where the frame or group is unknown.</summary>
        private protected ResultRows Summary(string what, string name, eItemType itemType)
        {
            var frames = M.Targets("Frame", name, itemType);
            if (frames == null) return null;
            return new ResultRows(M.All(Kind + "." + what).Where(r => frames.Contains(r.Name)));
        }

        protected void RemoveAll(string kind)
        {
            foreach (var name in M.Names(kind)) M.Remove(kind, name);
        }
    }

    /// <summary>
    /// A frame design with design groups and combinations and checks (steel, composite beam); its
    /// summary "Design.&lt;Part&gt;.SummaryResults" holds the design section and the overall ratio at the positions given.
    /// </summary>
    public abstract class cFrameDesignChecks : cFrameDesign
    {
        protected cFrameDesignChecks(cSapModel model, string part, int sectionAt, int ratioAt) : base(model, part)
        {
            this.sectionAt = sectionAt;
            this.ratioAt = ratioAt;
        }

        private readonly int sectionAt, ratioAt;

        private string SummaryKind => Kind + ".SummaryResults";

        /// <summary>Keeps "Design.&lt;Part&gt;.Group" records (name = group) for the groups selected for design.</summary>
        public int SetGroup(string Name, bool Selected) { return Choose("Group", "Group", Name, Selected); }

        /// <summary>Keeps "Design.&lt;Part&gt;.ComboStrength" records (name = combination) for the strength combinations.</summary>
        public int SetComboStrength(string Name, bool Selected) { return Choose("RespCombo", "ComboStrength", Name, Selected); }

        /// <summary>Keeps "Design.&lt;Part&gt;.ComboDeflection" records (name = combination) for the deflection combinations.</summary>
        public int SetComboDeflection(string Name, bool Selected) { return Choose("RespCombo", "ComboDeflection", Name, Selected); }

        private int Choose(string kind, string what, string name, bool selected)
        {
            if (name == null || !M.Has(kind, name)) return 1;
            M.Remove(Kind + "." + what, name);
            if (selected) M.Add(Kind + "." + what, name);
            return 0;
        }

        /// <summary>Keeps "Design.&lt;Part&gt;.AutoSelectNull" records: name = frame whose auto select section is made null.</summary>
        public int SetAutoSelectNull(string Name, eItemType ItemType = eItemType.Objects)
        {
            return M.Each("Frame", Name, ItemType, frame => M.Set(Kind + ".AutoSelectNull", frame));
        }

        /// <summary>Removes the "Design.&lt;Part&gt;.Overwrite" records (name = frame, values item, value) the model holds.</summary>
        public int ResetOverwrites()
        {
            RemoveAll(Kind + ".Overwrite");
            return 0;
        }

        /// <summary>Removes the summary records and the mark that the model is designed.</summary>
        public int DeleteResults()
        {
            RemoveAll(SummaryKind);
            M.Remove("Status", Part + "Designed");
            return 0;
        }

        /// <summary>
        /// The frames whose design section (their "Design.&lt;Part&gt;.Section" record unless it says LastAnalysis,
        /// else their summary's) differs from their analysis section ("Frame.Section" value 0).
        /// </summary>
        public int VerifySections(ref int NumberItems, ref string[] MyName)
        {
            var differ = new List<string>();
            foreach (var frame in M.Names("Frame"))
            {
                var analysis = M.Get("Frame.Section", frame);
                var set = M.Get(Kind + ".Section", frame);
                var summary = M.Find(SummaryKind, frame).FirstOrDefault();
                string design = set != null && !set.B(1) ? set.S(0) : summary?.S(sectionAt) ?? "";
                if (analysis != null && design != "" && design != analysis.S(0)) differ.Add(frame);
            }
            MyName = differ.ToArray();
            NumberItems = MyName.Length;
            return 0;
        }

        /// <summary>
        /// Reports from the records held: a frame fails (N1) where a summary row's ratio exceeds 1, and is not
        /// checked (N2) where it has a "Design.&lt;Part&gt;.Section" record but no summary row. MyName lists both.
        /// </summary>
        public int VerifyPassed(ref int NumberItems, ref int N1, ref int N2, ref string[] MyName)
        {
            var failed = M.All(SummaryKind).Where(r => r.D(ratioAt) > 1).Select(r => r.Name).Distinct().ToList();
            var notChecked = M.Names(Kind + ".Section").Where(frame => !M.Has(SummaryKind, frame)).ToList();
            N1 = failed.Count;
            N2 = notChecked.Count;
            MyName = failed.Concat(notChecked).ToArray();
            NumberItems = MyName.Length;
            return 0;
        }
    }

    public class cDesignSteel : cFrameDesignChecks
    {
        internal cDesignSteel(cSapModel model) : base(model, "Steel", 1, 4) { }

        /// <summary>
        /// Reads "Design.Steel.SummaryResults" records: name = frame, values FrameType, DesignSect, Status, PMMCombo,
        /// PMMRatio, PRatio, MMajRatio, MMinRatio, VMajCombo, VMajRatio, VMinCombo, VMinRatio.
        /// </summary>
        public int GetSummaryResults_2(string Name, ref int NumberItems, ref string[] FrameType, ref string[] DesignSect, ref string[] Status,
            ref string[] PMMCombo, ref double[] PMMRatio, ref double[] PRatio, ref double[] MMajRatio, ref double[] MMinRatio,
            ref string[] VMajCombo, ref double[] VMajRatio, ref string[] VMinCombo, ref double[] VMinRatio, eItemType ItemType = eItemType.Objects)
        {
            var r = Summary("SummaryResults", Name, ItemType);
            if (r == null) return 1;
            NumberItems = r.Count; FrameType = r.S(0); DesignSect = r.S(1); Status = r.S(2); PMMCombo = r.S(3);
            PMMRatio = r.D(4); PRatio = r.D(5); MMajRatio = r.D(6); MMinRatio = r.D(7);
            VMajCombo = r.S(8); VMajRatio = r.D(9); VMinCombo = r.S(10); VMinRatio = r.D(11);
            return 0;
        }
    }

    public class cDesignCompositeBeam : cFrameDesignChecks
    {
        internal cDesignCompositeBeam(cSapModel model) : base(model, "CompositeBeam", 0, 12) { }

        /// <summary>
        /// Reads "Design.CompositeBeam.SummaryResults" records: name = frame, values DesignSect, BeamFy, StudDia,
        /// StudLayout, BeamShored, BeamCamber, PassFail, ReacLeft, ReacRt, MMaxNeg, MMaxPos, PCC, OverallRatio, StudRatio,
        /// StrPMRat, ConstPMRat, StrShrRat, ConShrRat, PCDLDfRat, SDLDfRat, LLDfRat, TotCamDfRat, FreqRat, MDampRat.
        /// </summary>
        public int GetSummaryResults(string Name, ref int NumberItems, ref string[] DesignSect, ref double[] BeamFy, ref double[] StudDia,
            ref string[] StudLayout, ref bool[] BeamShored, ref double[] BeamCamber, ref string[] PassFail, ref double[] ReacLeft, ref double[] ReacRt,
            ref double[] MMaxNeg, ref double[] MMaxPos, ref double[] PCC, ref double[] OverallRatio, ref double[] StudRatio,
            ref double[] StrPMRat, ref double[] ConstPMRat, ref double[] StrShrRat, ref double[] ConShrRat, ref double[] PCDLDfRat,
            ref double[] SDLDfRat, ref double[] LLDfRat, ref double[] TotCamDfRat, ref double[] FreqRat, ref double[] MDampRat,
            eItemType ItemType = eItemType.Objects)
        {
            var r = Summary("SummaryResults", Name, ItemType);
            if (r == null) return 1;
            NumberItems = r.Count; DesignSect = r.S(0); BeamFy = r.D(1); StudDia = r.D(2); StudLayout = r.S(3); BeamShored = r.B(4);
            BeamCamber = r.D(5); PassFail = r.S(6); ReacLeft = r.D(7); ReacRt = r.D(8); MMaxNeg = r.D(9); MMaxPos = r.D(10);
            PCC = r.D(11); OverallRatio = r.D(12); StudRatio = r.D(13); StrPMRat = r.D(14); ConstPMRat = r.D(15);
            StrShrRat = r.D(16); ConShrRat = r.D(17); PCDLDfRat = r.D(18); SDLDfRat = r.D(19); LLDfRat = r.D(20);
            TotCamDfRat = r.D(21); FreqRat = r.D(22); MDampRat = r.D(23);
            return 0;
        }
    }

    public class cDesignConcrete : cFrameDesign
    {
        internal cDesignConcrete(cSapModel model) : base(model, "Concrete") { }

        /// <summary>
        /// Reads "Design.Concrete.SummaryResultsBeam" records: name = frame, values Location, TopCombo, TopArea,
        /// TopAreaReq, TopAreaMin, TopAreaProvided, BotCombo, BotArea, BotAreaReq, BotAreaMin, BotAreaProvided,
        /// VMajorCombo, VMajorArea, VMajorAreaReq, VMajorAreaMin, VMajorAreaProvided, TLCombo, TLArea, TTCombo, TTArea,
        /// ErrorSummary, WarningSummary.
        /// </summary>
        public int GetSummaryResultsBeam_2(string Name, ref int NumberItems, ref string[] FrameName, ref double[] Location,
            ref string[] TopCombo, ref double[] TopArea, ref double[] TopAreaReq, ref double[] TopAreaMin, ref double[] TopAreaProvided,
            ref string[] BotCombo, ref double[] BotArea, ref double[] BotAreaReq, ref double[] BotAreaMin, ref double[] BotAreaProvided,
            ref string[] VMajorCombo, ref double[] VMajorArea, ref double[] VMajorAreaReq, ref double[] VMajorAreaMin, ref double[] VMajorAreaProvided,
            ref string[] TLCombo, ref double[] TLArea, ref string[] TTCombo, ref double[] TTArea, ref string[] ErrorSummary, ref string[] WarningSummary,
            eItemType ItemType = eItemType.Objects)
        {
            var r = Summary("SummaryResultsBeam", Name, ItemType);
            if (r == null) return 1;
            NumberItems = r.Count; FrameName = r.Names; Location = r.D(0);
            TopCombo = r.S(1); TopArea = r.D(2); TopAreaReq = r.D(3); TopAreaMin = r.D(4); TopAreaProvided = r.D(5);
            BotCombo = r.S(6); BotArea = r.D(7); BotAreaReq = r.D(8); BotAreaMin = r.D(9); BotAreaProvided = r.D(10);
            VMajorCombo = r.S(11); VMajorArea = r.D(12); VMajorAreaReq = r.D(13); VMajorAreaMin = r.D(14); VMajorAreaProvided = r.D(15);
            TLCombo = r.S(16); TLArea = r.D(17); TTCombo = r.S(18); TTArea = r.D(19); ErrorSummary = r.S(20); WarningSummary = r.S(21);
            return 0;
        }

        /// <summary>
        /// Reads "Design.Concrete.SummaryResultsColumn" records: name = frame, values MyOption, Location, PMMCombo,
        /// PMMArea, PMMRatio, VMajorCombo, VMajorArea, VMinorCombo, VMinorArea, ErrorSummary, WarningSummary.
        /// </summary>
        public int GetSummaryResultsColumn(string Name, ref int NumberItems, ref string[] FrameName, ref int[] MyOption, ref double[] Location,
            ref string[] PMMCombo, ref double[] PMMArea, ref double[] PMMRatio, ref string[] VMajorCombo, ref double[] VMajorArea,
            ref string[] VMinorCombo, ref double[] VMinorArea, ref string[] ErrorSummary, ref string[] WarningSummary, eItemType ItemType = eItemType.Objects)
        {
            var r = Summary("SummaryResultsColumn", Name, ItemType);
            if (r == null) return 1;
            NumberItems = r.Count; FrameName = r.Names; MyOption = r.I(0); Location = r.D(1);
            PMMCombo = r.S(2); PMMArea = r.D(3); PMMRatio = r.D(4); VMajorCombo = r.S(5); VMajorArea = r.D(6);
            VMinorCombo = r.S(7); VMinorArea = r.D(8); ErrorSummary = r.S(9); WarningSummary = r.S(10);
            return 0;
        }
    }

    public class cDesignShearWall : cApiPart
    {
        internal cDesignShearWall(cSapModel model) : base(model) { }

        /// <summary>
        /// Reads every "Design.ShearWall.PierSummaryResults" record: name = pier label, values Story, Station,
        /// DesignType, PierSecType, EdgeBar, EndBar, BarSpacing, ReinfPercent, CurrPercent, DCRatio, PierLeg, LegX1,
        /// LegY1, LegX2, LegY2, EdgeLeft, EdgeRight, AsLeft, AsRight, ShearAv, StressCompLeft, StressCompRight,
        /// StressLimitLeft, StressLimitRight, CDepthLeft, CLimitLeft, CDepthRight, CLimitRight, InelasticRotDemand,
        /// InelasticRotCapacity, NormCompStress, NormCompStressLimit, CDepth, BZoneL, BZoneR, BZoneLength, WarnMsg, ErrMsg.
        /// </summary>
        public int GetPierSummaryResults(ref string[] Story, ref string[] PierLabel, ref string[] Station, ref string[] DesignType, ref string[] PierSecType,
            ref string[] EdgeBar, ref string[] EndBar, ref double[] BarSpacing, ref double[] ReinfPercent, ref double[] CurrPercent, ref double[] DCRatio,
            ref string[] PierLeg, ref double[] LegX1, ref double[] LegY1, ref double[] LegX2, ref double[] LegY2,
            ref double[] EdgeLeft, ref double[] EdgeRight, ref double[] AsLeft, ref double[] AsRight, ref double[] ShearAv,
            ref double[] StressCompLeft, ref double[] StressCompRight, ref double[] StressLimitLeft, ref double[] StressLimitRight,
            ref double[] CDepthLeft, ref double[] CLimitLeft, ref double[] CDepthRight, ref double[] CLimitRight,
            ref double[] InelasticRotDemand, ref double[] InelasticRotCapacity, ref double[] NormCompStress, ref double[] NormCompStressLimit,
            ref double[] CDepth, ref double[] BZoneL, ref double[] BZoneR, ref double[] BZoneLength, ref string[] WarnMsg, ref string[] ErrMsg)
        {
            var r = new ResultRows(M.All("Design.ShearWall.PierSummaryResults"));
            Story = r.S(0); PierLabel = r.Names; Station = r.S(1); DesignType = r.S(2); PierSecType = r.S(3);
            EdgeBar = r.S(4); EndBar = r.S(5); BarSpacing = r.D(6); ReinfPercent = r.D(7); CurrPercent = r.D(8); DCRatio = r.D(9);
            PierLeg = r.S(10); LegX1 = r.D(11); LegY1 = r.D(12); LegX2 = r.D(13); LegY2 = r.D(14);
            EdgeLeft = r.D(15); EdgeRight = r.D(16); AsLeft = r.D(17); AsRight = r.D(18); ShearAv = r.D(19);
            StressCompLeft = r.D(20); StressCompRight = r.D(21); StressLimitLeft = r.D(22); StressLimitRight = r.D(23);
            CDepthLeft = r.D(24); CLimitLeft = r.D(25); CDepthRight = r.D(26); CLimitRight = r.D(27);
            InelasticRotDemand = r.D(28); InelasticRotCapacity = r.D(29); NormCompStress = r.D(30); NormCompStressLimit = r.D(31);
            CDepth = r.D(32); BZoneL = r.D(33); BZoneR = r.D(34); BZoneLength = r.D(35); WarnMsg = r.S(36); ErrMsg = r.S(37);
            return 0;
        }

        /// <summary>
        /// Reads every "Design.ShearWall.SpandrelSummaryResults" record: name = spandrel, values Story, Station,
        /// TopRebar, TopRebarRatio, TopRebarCombo, MuTop, BotRebar, BotRebarRatio, BotRebarCombo, MuBot, AVert, AHorz,
        /// ShearCombo, Vu, ADiag, ShearDiagCombo, VuDiag, WarnMsg, ErrMsg.
        /// </summary>
        public int GetSpandrelSummaryResults(ref string[] Story, ref string[] Spandrel, ref string[] Station,
            ref double[] TopRebar, ref double[] TopRebarRatio, ref string[] TopRebarCombo, ref double[] MuTop,
            ref double[] BotRebar, ref double[] BotRebarRatio, ref string[] BotRebarCombo, ref double[] MuBot,
            ref double[] AVert, ref double[] AHorz, ref string[] ShearCombo, ref double[] Vu,
            ref double[] ADiag, ref string[] ShearDiagCombo, ref double[] VuDiag, ref string[] WarnMsg, ref string[] ErrMsg)
        {
            var r = new ResultRows(M.All("Design.ShearWall.SpandrelSummaryResults"));
            Story = r.S(0); Spandrel = r.Names; Station = r.S(1);
            TopRebar = r.D(2); TopRebarRatio = r.D(3); TopRebarCombo = r.S(4); MuTop = r.D(5);
            BotRebar = r.D(6); BotRebarRatio = r.D(7); BotRebarCombo = r.S(8); MuBot = r.D(9);
            AVert = r.D(10); AHorz = r.D(11); ShearCombo = r.S(12); Vu = r.D(13);
            ADiag = r.D(14); ShearDiagCombo = r.S(15); VuDiag = r.D(16); WarnMsg = r.S(17); ErrMsg = r.S(18);
            return 0;
        }
    }

    public class cDesignConcreteSlab : cApiPart
    {
        internal cDesignConcreteSlab(cSapModel model) : base(model) { DesignStrip = new cDesignStrip(model); }

        public cDesignStrip DesignStrip { get; }

        /// <summary>
        /// Reads every "Design.ConcreteSlab.FlexureAndShear" record: name = design strip, values Story, Station,
        /// Width, FTopCombo, FTopMoment, FTopArea, FTopAMin, FBotCombo, FBotMoment, FBotArea, FBotAMin, AxialForce,
        /// VCombo, VForce, VArea, Status, GlobalY, GlobalZ, GUID.
        /// </summary>
        public int GetFlexureAndShear(ref string[] Story, ref string[] Strip, ref double[] Station, ref double[] Width,
            ref string[] FTopCombo, ref double[] FTopMoment, ref double[] FTopArea, ref double[] FTopAMin,
            ref string[] FBotCombo, ref double[] FBotMoment, ref double[] FBotArea, ref double[] FBotAMin, ref double[] AxialForce,
            ref string[] VCombo, ref double[] VForce, ref double[] VArea, ref string[] Status, ref double[] GlobalY, ref double[] GlobalZ, ref string[] GUID)
        {
            var r = new ResultRows(M.All("Design.ConcreteSlab.FlexureAndShear"));
            Story = r.S(0); Strip = r.Names; Station = r.D(1); Width = r.D(2);
            FTopCombo = r.S(3); FTopMoment = r.D(4); FTopArea = r.D(5); FTopAMin = r.D(6);
            FBotCombo = r.S(7); FBotMoment = r.D(8); FBotArea = r.D(9); FBotAMin = r.D(10); AxialForce = r.D(11);
            VCombo = r.S(12); VForce = r.D(13); VArea = r.D(14); Status = r.S(15); GlobalY = r.D(16); GlobalZ = r.D(17); GUID = r.S(18);
            return 0;
        }
    }

    public class cDesignStrip : cDefinitions
    {
        internal cDesignStrip(cSapModel model) : base(model, "DesignStrip") { }

        /// <summary>
        /// Reads the "DesignStrip" record: name = strip, values (one entry a strip point, joined by ';')
        /// PointName, X, Y, Z, R, WMin, WMax, W, Openings. Applying "Strip Object Connectivity" rows sets
        /// the first four (cDatabaseTables.PointFields).
        /// </summary>
        public int GetDesignStrip_1(string Name, ref int NumberPoints, ref string[] PointName, ref double[] X, ref double[] Y, ref double[] Z,
            ref double[] R, ref double[] WMin, ref double[] WMax, ref double[] W, ref bool[] Openings)
        {
            var strip = M.Get(Kind, Name);
            if (strip == null) return 1;
            PointName = strip.Ss(0); X = strip.Ds(1); Y = strip.Ds(2); Z = strip.Ds(3); R = strip.Ds(4);
            WMin = strip.Ds(5); WMax = strip.Ds(6); W = strip.Ds(7); Openings = strip.Bs(8);
            NumberPoints = PointName.Length;
            return 0;
        }
    }
}
