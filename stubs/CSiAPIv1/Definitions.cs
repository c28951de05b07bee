// Stand-in for the analysis program's API (CSiAPIv1), which can't be had here. This file: the
// model's named definitions (materials, sections, load patterns and cases, combinations, labels,
// grid systems, stories, towers, …) and their enumerations, numbered as the callers name them.
using System.Linq;

namespace CSiAPIv1
{
    /// <summary>Numbered as DefineMaterialProperties' MyType input lists them; 0 in GetNameList means every type.</summary>
    public enum eMatType { Steel = 1, Concrete = 2, NoDesign = 3, Aluminum = 4, ColdFormed = 5, Rebar = 6, Tendon = 7, Masonry = 8 }

    /// <summary>Numbered as the slab components' ShellType input lists them.</summary>
    public enum eShellType { ShellThin = 1, ShellThick = 2, Membrane = 3, Layered = 6 }

    /// <summary>Numbered as the slab component's SlabType input lists them.</summary>
    public enum eSlabType { Slab = 0, Drop = 1, Ribbed = 3, Waffle = 4, Mat = 5, Footing = 6 }

    /// <summary>The callers name no numbers: in the order of the deck component's modes.</summary>
    public enum eDeckType { Filled = 0, Unfilled = 1, SolidSlab = 2 }

    /// <summary>Numbered as DefineLoadCombinations' CNameType input describes them.</summary>
    public enum eCNameType { LoadCase = 0, LoadCombo = 1 }

    /// <summary>Numbered as DefineLoadPatterns' MyType input lists them.</summary>
    public enum eLoadPatternType
    {
        Dead = 1, SuperDead = 2, Live = 3, ReduceLive = 4, Quake = 5, Wind = 6, Snow = 7, Other = 8,
        Move = 9, Temperature = 10, Rooflive = 11, Notional = 12, PatternLive = 13, Wave = 14,
        Braking = 15, Centrifugal = 16, Friction = 17, Ice = 18, WindOnLiveLoad = 19, HorizontalEarthPressure = 20,
        VerticalEarthPressure = 21, EarthSurcharge = 22, DownDrag = 23, VehicleCollision = 24,
        VesselCollision = 25, TemperatureGradient = 26, Settlement = 27, Shrinkage = 28, Creep = 29,
        WaterloadPressure = 30, LiveLoadSurcharge = 31, LockedInForces = 32, PedestrianLL = 33,
        Prestress = 34, Hyperstatic = 35, Bouyancy = 36, StreamFlow = 37, Impact = 38, Construction = 39,
        DeadWearing = 40, DeadWater = 41, DeadManufacture = 42, EarthHydrostatic = 43,
        PassiveEarthPressure = 44, ActiveEarthPressure = 45, PedestrianLLReduced = 46,
        SnowHighAltitude = 47, EuroLm1Char = 48, EuroLm1Freq = 49, EuroLm2 = 50, EuroLm3 = 51,
        EuroLm4 = 52, SeaState = 53, Permit = 54, MoveFatigue = 55, MoveFatiguePermit = 56,
        MoveDeflection = 57
    }

    /// <summary>
    /// Definitions with settings: each setting of a definition is a "Kind.Thing" record of the
    /// definition's name (e.g. "PropMaterial.OSteel"), holding the Set call's arguments after the name.
    /// </summary>
    public abstract class cDefinitionsWithSettings : cDefinitions
    {
        protected cDefinitionsWithSettings(cSapModel model, string kind) : base(model, kind) { }

        /// <summary>Stores a setting of a known definition; 1 where the definition is unknown.</summary>
        protected int StoreSetting(string thing, string name, params object[] values)
        {
            if (!M.Has(Kind, name)) return 1;
            M.Set(Kind + "." + thing, name, values);
            return 0;
        }

        /// <summary>The setting's record; one with no values where it was never set.</summary>
        protected Record Setting(string thing, string name)
        {
            return M.Get(Kind + "." + thing, name) ?? new Record(Kind + "." + thing, name, new string[0]);
        }

        /// <summary>The rows of a setting that holds several (one a story, a case, …), in record order.</summary>
        protected Record[] Rows(string thing, string name) { return M.Find(Kind + "." + thing, name).ToArray(); }

        /// <summary>Stores the definition itself under a usable name; 1 where the name is empty.</summary>
        protected int Define(string name, params object[] values)
        {
            if (string.IsNullOrEmpty(name)) return 1;
            M.Set(Kind, name, values);
            return 0;
        }
    }

    public class cPropMaterial : cDefinitionsWithSettings
    {
        internal cPropMaterial(cSapModel model) : base(model, "PropMaterial") { }

        /// <summary>
        /// Adds a material of that type, named UserName where that is free, else "1", "2", …; the
        /// name is handed back. Record "PropMaterial": type, region, standard, grade.
        /// </summary>
        public int AddMaterial(ref string Name, eMatType MatType, string Region, string Standard, string Grade, string UserName = "")
        {
            Name = M.NewName(Kind, UserName);
            M.Add(Kind, Name, MatType, Region, Standard, Grade);
            return 0;
        }

        /// <summary>The materials of that type; 0 lists them all.</summary>
        public int GetNameList(ref int NumberNames, ref string[] MyName, eMatType MatType)
        {
            MyName = M.All(Kind).Where(r => MatType == 0 || r.I(0) == (int)MatType).Select(r => r.Name).Distinct().ToArray();
            NumberNames = MyName.Length;
            return 0;
        }

        /// <summary>Reads "PropMaterial": type, region, standard, grade, then color, notes, GUID where the model file holds them.</summary>
        public int GetMaterial(string Name, ref eMatType MatType, ref int Color, ref string Notes, ref string GUID)
        {
            var r = M.Get(Kind, Name);
            if (r == null) return 1;
            MatType = (eMatType)r.I(0);
            Color = r.I(4);
            Notes = r.S(5);
            GUID = r.S(6);
            return 0;
        }

        /// <summary>MyOption 1 gives the weight, 2 the mass, per unit volume. "PropMaterial.WeightAndMass": option, value, temperature.</summary>
        public int SetWeightAndMass(string Name, int MyOption, double Value, double Temp = 0)
        {
            return StoreSetting("WeightAndMass", Name, MyOption, Value, Temp);
        }

        /// <summary>The one that was set (option 1 weight, 2 mass); the other is 0, as no gravity is applied.</summary>
        public int GetWeightAndMass(string Name, ref double W, ref double Mass, double Temp = 0)
        {
            if (!M.Has(Kind, Name)) return 1;
            var r = Setting("WeightAndMass", Name);
            W = r.I(0) == 1 ? r.D(1) : 0;
            Mass = r.I(0) == 2 ? r.D(1) : 0;
            return 0;
        }

        /// <summary>"PropMaterial.MPIsotropic": E, U, A, temperature.</summary>
        public int SetMPIsotropic(string Name, double E, double U, double A, double Temp = 0)
        {
            return StoreSetting("MPIsotropic", Name, E, U, A, Temp);
        }

        /// <summary>E, U and A as set; G = E / (2 (1 + U)), the isotropic shear modulus.</summary>
        public int GetMPIsotropic(string Name, ref double E, ref double U, ref double A, ref double G, double Temp = 0)
        {
            if (!M.Has(Kind, Name)) return 1;
            var r = Setting("MPIsotropic", Name);
            E = r.D(0);
            U = r.D(1);
            A = r.D(2);
            G = E / (2 * (1 + U));
            return 0;
        }

        /// <summary>"PropMaterial.OSteel": the arguments after the name, in order.</summary>
        public int SetOSteel_1(string Name, double Fy, double Fu, double EFy, double EFu, int SSType, int SSHysType, double StrainAtHardening, double StrainAtMaxStress, double StrainAtRupture, double FinalSlope, double Temp = 0)
        {
            return StoreSetting("OSteel", Name, Fy, Fu, EFy, EFu, SSType, SSHysType, StrainAtHardening, StrainAtMaxStress, StrainAtRupture, FinalSlope, Temp);
        }

        public int GetOSteel_1(string Name, ref double Fy, ref double Fu, ref double EFy, ref double EFu, ref int SSType, ref int SSHysType, ref double StrainAtHardening, ref double StrainAtMaxStress, ref double StrainAtRupture, ref double FinalSlope, double Temp = 0)
        {
            if (!M.Has(Kind, Name)) return 1;
            var r = Setting("OSteel", Name);
            Fy = r.D(0); Fu = r.D(1); EFy = r.D(2); EFu = r.D(3);
            SSType = r.I(4); SSHysType = r.I(5);
            StrainAtHardening = r.D(6); StrainAtMaxStress = r.D(7); StrainAtRupture = r.D(8); FinalSlope = r.D(9);
            return 0;
        }

        /// <summary>"PropMaterial.OConcrete": the arguments after the name, in order.</summary>
        public int SetOConcrete_1(string Name, double Fc, bool IsLightweight, double FcsFactor, int SSType, int SSHysType, double StrainAtFc, double StrainUltimate, double FinalSlope, double FrictionAngle, double DilatationalAngle, double Temp = 0)
        {
            return StoreSetting("OConcrete", Name, Fc, IsLightweight, FcsFactor, SSType, SSHysType, StrainAtFc, StrainUltimate, FinalSlope, FrictionAngle, DilatationalAngle, Temp);
        }

        public int GetOConcrete_1(string Name, ref double Fc, ref bool IsLightweight, ref double FcsFactor, ref int SSType, ref int SSHysType, ref double StrainAtFc, ref double StrainUltimate, ref double FinalSlope, ref double FrictionAngle, ref double DilatationalAngle, double Temp = 0)
        {
            if (!M.Has(Kind, Name)) return 1;
            var r = Setting("OConcrete", Name);
            Fc = r.D(0); IsLightweight = r.B(1); FcsFactor = r.D(2);
            SSType = r.I(3); SSHysType = r.I(4);
            StrainAtFc = r.D(5); StrainUltimate = r.D(6); FinalSlope = r.D(7); FrictionAngle = r.D(8); DilatationalAngle = r.D(9);
            return 0;
        }

        /// <summary>
        /// Reads "PropMaterial.ORebar": Fy, Fu, EFy, EFu, SSType, SSHysType, StrainAtHardening,
        /// StrainUltimate, FinalSlope, UseCaltransSSDefaults, temperature.
        /// </summary>
        public int GetORebar_1(string Name, ref double Fy, ref double Fu, ref double EFy, ref double EFu, ref int SSType, ref int SSHysType, ref double StrainAtHardening, ref double StrainUltimate, ref double FinalSlope, ref bool UseCaltransSSDefaults, double Temp = 0)
        {
            if (!M.Has(Kind, Name)) return 1;
            var r = Setting("ORebar", Name);
            Fy = r.D(0); Fu = r.D(1); EFy = r.D(2); EFu = r.D(3);
            SSType = r.I(4); SSHysType = r.I(5);
            StrainAtHardening = r.D(6); StrainUltimate = r.D(7); FinalSlope = r.D(8); UseCaltransSSDefaults = r.B(9);
            return 0;
        }

        /// <summary>Reads "PropMaterial.OTendon": Fy, Fu, SSType, SSHysType, FinalSlope, temperature.</summary>
        public int GetOTendon_1(string Name, ref double Fy, ref double Fu, ref int SSType, ref int SSHysType, ref double FinalSlope, double Temp = 0)
        {
            if (!M.Has(Kind, Name)) return 1;
            var r = Setting("OTendon", Name);
            Fy = r.D(0); Fu = r.D(1); SSType = r.I(2); SSHysType = r.I(3); FinalSlope = r.D(4);
            return 0;
        }

        /// <summary>
        /// The model's mass source, one record "PropMaterial.MassSource" of empty name: include
        /// elements, include added mass, include loads, the first NumberLoads patterns, their factors.
        /// </summary>
        public int SetMassSource_1(ref bool IncludeElements, ref bool IncludeAddedMass, ref bool IncludeLoads, int NumberLoads, ref string[] LoadPat, ref double[] SF)
        {
            M.Set(Kind + ".MassSource", "", IncludeElements, IncludeAddedMass, IncludeLoads, LoadPat.Take(NumberLoads), SF.Take(NumberLoads));
            return 0;
        }
    }

    /// <summary>
    /// Frame sections: record "PropFrame" holds the shape ("Rectangle", "Circle", "Tee", "ISection",
    /// "Channel", "Tube", "Pipe", "NonPrismatic", "AutoSelectSteel", "General"), then the Set call's
    /// arguments after the name, in order. Setting a name again replaces its shape.
    /// </summary>
    public class cPropFrame : cDefinitionsWithSettings
    {
        internal cPropFrame(cSapModel model) : base(model, "PropFrame") { }

        public int SetRectangle(string Name, string MatProp, double T3, double T2, int Color, string Notes, string GUID)
        {
            return Define(Name, "Rectangle", MatProp, T3, T2, Color, Notes, GUID);
        }

        public int SetCircle(string Name, string MatProp, double T3, int Color, string Notes, string GUID)
        {
            return Define(Name, "Circle", MatProp, T3, Color, Notes, GUID);
        }

        public int SetTee(string Name, string MatProp, double T3, double T2, double Tf, double Tw, int Color, string Notes, string GUID)
        {
            return Define(Name, "Tee", MatProp, T3, T2, Tf, Tw, Color, Notes, GUID);
        }

        public int SetISection(string Name, string MatProp, double T3, double T2, double Tf, double Tw, double T2b, double Tfb, int Color, string Notes, string GUID)
        {
            return Define(Name, "ISection", MatProp, T3, T2, Tf, Tw, T2b, Tfb, Color, Notes, GUID);
        }

        public int SetChannel(string Name, string MatProp, double T3, double T2, double Tf, double Tw, int Color, string Notes, string GUID)
        {
            return Define(Name, "Channel", MatProp, T3, T2, Tf, Tw, Color, Notes, GUID);
        }

        public int SetTube(string Name, string MatProp, double T3, double T2, double Tf, double Tw, int Color, string Notes, string GUID)
        {
            return Define(Name, "Tube", MatProp, T3, T2, Tf, Tw, Color, Notes, GUID);
        }

        public int SetPipe(string Name, string MatProp, double T3, double TW, int Color, string Notes, string GUID)
        {
            return Define(Name, "Pipe", MatProp, T3, TW, Color, Notes, GUID);
        }

        /// <summary>Segments as given, one array item each.</summary>
        public int SetNonPrismatic(string Name, int NumberItems, ref string[] StartSec, ref string[] EndSec, ref double[] MyLength, ref int[] MyType, ref int[] EI33, ref int[] EI22, int Color, string Notes, string GUID)
        {
            return Define(Name, "NonPrismatic", NumberItems, StartSec, EndSec, MyLength, MyType, EI33, EI22, Color, Notes, GUID);
        }

        public int SetAutoSelectSteel(string Name, int NumberItems, ref string[] SectName, string AutoStartSection, string Notes, string GUID)
        {
            return Define(Name, "AutoSelectSteel", NumberItems, SectName, AutoStartSection, Notes, GUID);
        }

        public int SetGeneral(string Name, string MatProp, double T3, double T2, double Area, double As2, double As3, double Torsion, double I22, double I33, double S22, double S33, double Z22, double Z33, double R22, double R33, int Color, string Notes, string GUID)
        {
            return Define(Name, "General", MatProp, T3, T2, Area, As2, As3, Torsion, I22, I33, S22, S33, Z22, Z33, R22, R33, Color, Notes, GUID);
        }

        /// <summary>"PropFrame.RebarColumn": the arguments after the name, in order; 1 where the section is unknown.</summary>
        public int SetRebarColumn(string Name, string MatPropLong, string MatPropConfine, int Pattern, int ConfineType, double Cover, int NumberCBars, int NumberR3Bars, int NumberR2Bars, string RebarSize, string TieSize, double TieSpacingLongit, int Number2DirTieBars, int Number3DirTieBars, bool ToBeDesigned)
        {
            return StoreSetting("RebarColumn", Name, MatPropLong, MatPropConfine, Pattern, ConfineType, Cover, NumberCBars, NumberR3Bars, NumberR2Bars, RebarSize, TieSize, TieSpacingLongit, Number2DirTieBars, Number3DirTieBars, ToBeDesigned);
        }

        /// <summary>"PropFrame.RebarBeam": the arguments after the name, in order; 1 where the section is unknown.</summary>
        public int SetRebarBeam(string Name, string MatPropLong, string MatPropConfine, double CoverTop, double CoverBot, double TopLeftArea, double TopRightArea, double BotLeftArea, double BotRightArea)
        {
            return StoreSetting("RebarBeam", Name, MatPropLong, MatPropConfine, CoverTop, CoverBot, TopLeftArea, TopRightArea, BotLeftArea, BotRightArea);
        }
    }

    /// <summary>
    /// Area sections: record "PropArea" holds "Slab" (then slab type, shell type, material,
    /// thickness, color, notes, GUID) or "Deck" (then deck type and the same); a model file may
    /// hold other kinds (e.g. "Wall"). Ribs, waffles and deck details are "PropArea.&lt;Thing&gt;" settings.
    /// </summary>
    public class cPropArea : cDefinitionsWithSettings
    {
        internal cPropArea(cSapModel model) : base(model, "PropArea") { }

        /// <summary>Every area section: PropType 0, the only value the callers pass, lists them all.</summary>
        public int GetNameList(ref int NumberNames, ref string[] MyName, int PropType)
        {
            return GetNameList(ref NumberNames, ref MyName);
        }

        public int SetSlab(string Name, eSlabType SlabType, eShellType ShellType, string MatProp, double Thickness, int color, string notes, string GUID)
        {
            return Define(Name, "Slab", SlabType, ShellType, MatProp, Thickness, color, notes, GUID);
        }

        /// <summary>1 where the section is unknown or no slab.</summary>
        public int GetSlab(string Name, ref eSlabType SlabType, ref eShellType ShellType, ref string MatProp, ref double Thickness, ref int color, ref string notes, ref string GUID)
        {
            var r = M.Get(Kind, Name);
            if (r == null || r.S(0) != "Slab") return 1;
            SlabType = (eSlabType)r.I(1);
            ShellType = (eShellType)r.I(2);
            MatProp = r.S(3); Thickness = r.D(4); color = r.I(5); notes = r.S(6); GUID = r.S(7);
            return 0;
        }

        /// <summary>"PropArea.SlabRibbed": the arguments after the name, in order.</summary>
        public int SetSlabRibbed(string Name, double OverallDepth, double SlabThickness, double StemWidthTop, double StemWidthBot, double RibSpacing, int RibsParallelTo)
        {
            return StoreSetting("SlabRibbed", Name, OverallDepth, SlabThickness, StemWidthTop, StemWidthBot, RibSpacing, RibsParallelTo);
        }

        /// <summary>"PropArea.SlabWaffle": the arguments after the name, in order.</summary>
        public int SetSlabWaffle(string Name, double OverallDepth, double SlabThickness, double StemWidthTop, double StemWidthBot, double RibSpacingDir1, double RibSpacingDir2)
        {
            return StoreSetting("SlabWaffle", Name, OverallDepth, SlabThickness, StemWidthTop, StemWidthBot, RibSpacingDir1, RibSpacingDir2);
        }

        public int SetDeck(string Name, eDeckType DeckType, eShellType ShellType, string MatProp, double Thickness, int color, string notes, string GUID)
        {
            return Define(Name, "Deck", DeckType, ShellType, MatProp, Thickness, color, notes, GUID);
        }

        /// <summary>1 where the section is unknown or no deck.</summary>
        public int GetDeck(string Name, ref eDeckType DeckType, ref eShellType ShellType, ref string MatProp, ref double Thickness, ref int color, ref string notes, ref string GUID)
        {
            var r = M.Get(Kind, Name);
            if (r == null || r.S(0) != "Deck") return 1;
            DeckType = (eDeckType)r.I(1);
            ShellType = (eShellType)r.I(2);
            MatProp = r.S(3); Thickness = r.D(4); color = r.I(5); notes = r.S(6); GUID = r.S(7);
            return 0;
        }

        /// <summary>"PropArea.DeckFilled": the arguments after the name, in order.</summary>
        public int SetDeckFilled(string Name, double SlabDepth, double RibDepth, double RibWidthTop, double RibWidthBot, double RibSpacing, double ShearThickness, double UnitWeight, double ShearStudDia, double ShearStudHt, double ShearStudFu)
        {
            return StoreSetting("DeckFilled", Name, SlabDepth, RibDepth, RibWidthTop, RibWidthBot, RibSpacing, ShearThickness, UnitWeight, ShearStudDia, ShearStudHt, ShearStudFu);
        }

        /// <summary>"PropArea.DeckUnfilled": the arguments after the name, in order.</summary>
        public int SetDeckUnfilled(string Name, double RibDepth, double RibWidthTop, double RibWidthBot, double RibSpacing, double ShearThickness, double UnitWeight)
        {
            return StoreSetting("DeckUnfilled", Name, RibDepth, RibWidthTop, RibWidthBot, RibSpacing, ShearThickness, UnitWeight);
        }

        /// <summary>"PropArea.DeckSolidSlab": the arguments after the name, in order.</summary>
        public int SetDeckSolidSlab(string Name, double SlabDepth, double ShearStudDia, double ShearStudHt, double ShearStudFu)
        {
            return StoreSetting("DeckSolidSlab", Name, SlabDepth, ShearStudDia, ShearStudHt, ShearStudFu);
        }
    }

    /// <summary>Record "LoadPattern": type, self weight multiplier.</summary>
    public class cLoadPatterns : cDefinitions
    {
        internal cLoadPatterns(cSapModel model) : base(model, "LoadPattern") { }

        /// <summary>
        /// Adds the pattern, and where asked a linear static load case of that name applying it
        /// ("LoadCase": "LinearStatic", pattern); 1 where the name is empty or taken.
        /// </summary>
        public int Add(string Name, eLoadPatternType MyType, double SelfWTMultiplier = 0, bool AddAnalysisCase = true)
        {
            if (string.IsNullOrEmpty(Name) || M.Has(Kind, Name)) return 1;
            M.Add(Kind, Name, MyType, SelfWTMultiplier);
            if (AddAnalysisCase) M.Set("LoadCase", Name, "LinearStatic", Name);
            return 0;
        }
    }

    public class cLoadCases : cDefinitions
    {
        internal cLoadCases(cSapModel model) : base(model, "LoadCase") { }
    }

    /// <summary>Record "RespCombo": combo type; its rows "RespCombo.Case": name type (eCNameType), case or combo name, scale factor.</summary>
    public class cCombo : cDefinitionsWithSettings
    {
        internal cCombo(cSapModel model) : base(model, "RespCombo") { }

        /// <summary>Adds the combination; 1 where the name is empty or taken (the one there is kept).</summary>
        public int Add(string Name, int ComboType)
        {
            if (string.IsNullOrEmpty(Name) || M.Has(Kind, Name)) return 1;
            M.Add(Kind, Name, ComboType);
            return 0;
        }

        /// <summary>Adds the case or combination to the combination, or sets its factor where it is there.</summary>
        public int SetCaseList(string Name, ref eCNameType CNameType, string CName, double SF)
        {
            if (!M.Has(Kind, Name)) return 1;
            var type = CNameType;
            M.Remove(Kind + ".Case", Name, r => r.I(0) == (int)type && r.S(1) == CName);
            M.Add(Kind + ".Case", Name, type, CName, SF);
            return 0;
        }
    }

    public class cPierLabel : cDefinitionsWithSettings
    {
        internal cPierLabel(cSapModel model) : base(model, "PierLabel") { }

        /// <summary>0 where the pier label is defined, else 1.</summary>
        public int GetPier(string Name) { return M.Has(Kind, Name) ? 0 : 1; }

        public int SetPier(string Name) { return Define(Name); }

        /// <summary>
        /// Reads the rows "PierLabel.Section", one a story, in record order: story, axis angle,
        /// area objects, line objects, width bottom, thickness bottom, width top, thickness top,
        /// material, then the section's end points x1, y1, z1, x2, y2, z2.
        /// </summary>
        public int GetSectionProperties(string Name, ref int NumberStories, ref string[] StoryName, ref double[] AxisAngle, ref int[] NumAreaObjs, ref int[] NumLineObjs, ref double[] WidthBot, ref double[] ThickBot, ref double[] WidthTop, ref double[] ThickTop, ref string[] MatProp, ref double[] X1, ref double[] Y1, ref double[] Z1, ref double[] X2, ref double[] Y2, ref double[] Z2)
        {
            if (!M.Has(Kind, Name)) return 1;
            var rows = Rows("Section", Name);
            NumberStories = rows.Length;
            StoryName = rows.Select(r => r.S(0)).ToArray();
            AxisAngle = rows.Select(r => r.D(1)).ToArray();
            NumAreaObjs = rows.Select(r => r.I(2)).ToArray();
            NumLineObjs = rows.Select(r => r.I(3)).ToArray();
            WidthBot = rows.Select(r => r.D(4)).ToArray();
            ThickBot = rows.Select(r => r.D(5)).ToArray();
            WidthTop = rows.Select(r => r.D(6)).ToArray();
            ThickTop = rows.Select(r => r.D(7)).ToArray();
            MatProp = rows.Select(r => r.S(8)).ToArray();
            X1 = rows.Select(r => r.D(9)).ToArray();
            Y1 = rows.Select(r => r.D(10)).ToArray();
            Z1 = rows.Select(r => r.D(11)).ToArray();
            X2 = rows.Select(r => r.D(12)).ToArray();
            Y2 = rows.Select(r => r.D(13)).ToArray();
            Z2 = rows.Select(r => r.D(14)).ToArray();
            return 0;
        }
    }

    public class cSpandrelLabel : cDefinitionsWithSettings
    {
        internal cSpandrelLabel(cSapModel model) : base(model, "SpandrelLabel") { }

        /// <summary>
        /// Reads the rows "SpandrelLabel.Section", one a story, in record order: story, area
        /// objects, line objects, length, depth left, thickness left, depth right, thickness right,
        /// material, then the points x1, y1, z1, x2, y2, z2.
        /// </summary>
        public int GetSectionProperties(string Name, ref int NumberStories, ref string[] StoryName, ref int[] NumAreaObjs, ref int[] NumLineObjs, ref double[] Length, ref double[] DepthLeft, ref double[] ThickLeft, ref double[] DepthRight, ref double[] ThickRight, ref string[] MatProp, ref double[] X1, ref double[] Y1, ref double[] Z1, ref double[] X2, ref double[] Y2, ref double[] Z2)
        {
            if (!M.Has(Kind, Name)) return 1;
            var rows = Rows("Section", Name);
            NumberStories = rows.Length;
            StoryName = rows.Select(r => r.S(0)).ToArray();
            NumAreaObjs = rows.Select(r => r.I(1)).ToArray();
            NumLineObjs = rows.Select(r => r.I(2)).ToArray();
            Length = rows.Select(r => r.D(3)).ToArray();
            DepthLeft = rows.Select(r => r.D(4)).ToArray();
            ThickLeft = rows.Select(r => r.D(5)).ToArray();
            DepthRight = rows.Select(r => r.D(6)).ToArray();
            ThickRight = rows.Select(r => r.D(7)).ToArray();
            MatProp = rows.Select(r => r.S(8)).ToArray();
            X1 = rows.Select(r => r.D(9)).ToArray();
            Y1 = rows.Select(r => r.D(10)).ToArray();
            Z1 = rows.Select(r => r.D(11)).ToArray();
            X2 = rows.Select(r => r.D(12)).ToArray();
            Y2 = rows.Select(r => r.D(13)).ToArray();
            Z2 = rows.Select(r => r.D(14)).ToArray();
            return 0;
        }
    }

    /// <summary>
    /// Grid systems are the rows of the two grid tables, as Edit Grid Systems writes them and
    /// applies them: what the tables hold is what GridSys reads and deletes. Cells by position.
    /// "Grid Definitions - General", a row a system: Tower, Name, Type ("Cartesian" or
    /// "Cylindrical"), Ux, Uy, Rz, StoryRange ("Default" or "User"), TopStory, BotStory,
    /// BubbleSize, GridColor, GUID. "Grid Definitions - Grid Lines", a row a line: Name (the
    /// system's, or "Tower-Name"), LineType ("X (Cartesian)", "Y (Cartesian)", "General
    /// (Cartesian)", "R (Cylindrical)", "T (Cylindrical)"), ID, Ordinate, Angle (T lines), X1, Y1,
    /// X2, Y2 (general lines), BubbleLoc, Visible ("Yes" or "No"). A system's lines come in row order.
    /// </summary>
    public class cGridSys : cApiPart
    {
        internal cGridSys(cSapModel model) : base(model) { }

        private const string General = "Grid Definitions - General", Lines = "Grid Definitions - Grid Lines";

        private Record[] Systems(string name) => M.Find("TableRow", General).Where(r => r.S(1) == name).ToArray();

        private static bool Owns(Record system, Record line) => line.S(0) == system.S(1) || line.S(0) == system.S(0) + "-" + system.S(1);

        private Record[] LinesOf(Record system, string type) => M.Find("TableRow", Lines).Where(r => Owns(system, r) && r.S(1) == type).ToArray();

        /// <summary>Removes the system's rows and its lines' rows; 1 where there is no such system.</summary>
        public int Delete(string Name)
        {
            var systems = Systems(Name);
            if (systems.Length == 0) return 1;
            foreach (var system in systems) M.Remove("TableRow", Lines, r => Owns(system, r));
            M.Remove("TableRow", General, r => r.S(1) == Name);
            return 0;
        }

        public int GetNameList(ref int NumberNames, ref string[] MyName)
        {
            MyName = M.Find("TableRow", General).Select(r => r.S(1)).Distinct().ToArray();
            NumberNames = MyName.Length;
            return 0;
        }

        public int GetGridSysType(string Name, ref string GridSysType)
        {
            var r = Systems(Name).FirstOrDefault();
            if (r == null) return 1;
            GridSysType = r.S(2);
            return 0;
        }

        /// <summary>1 where the grid system is unknown or not Cartesian.</summary>
        public int GetGridSysCartesian(string Name, ref double Xo, ref double Yo, ref double RZ, ref bool StoryRangeIsDefault, ref string TopStory, ref string BottomStory, ref double BubbleSize, ref int GridColor, ref int NumXLines, ref string[] GridLineIDX, ref double[] OrdinateX, ref bool[] VisibleX, ref string[] BubbleLocX, ref int NumYLines, ref string[] GridLineIDY, ref double[] OrdinateY, ref bool[] VisibleY, ref string[] BubbleLocY, ref int NumGenLines, ref string[] GridLineIDGen, ref double[] GenOrdX1, ref double[] GenOrdY1, ref double[] GenOrdX2, ref double[] GenOrdY2, ref bool[] VisibleGen, ref string[] BubbleLocGen)
        {
            var r = Systems(Name).FirstOrDefault();
            if (r == null || r.S(2) != "Cartesian") return 1;
            ReadCommon(r, ref Xo, ref Yo, ref RZ, ref StoryRangeIsDefault, ref TopStory, ref BottomStory, ref BubbleSize, ref GridColor);
            ReadLines(LinesOf(r, "X (Cartesian)"), 3, ref NumXLines, ref GridLineIDX, ref OrdinateX, ref VisibleX, ref BubbleLocX);
            ReadLines(LinesOf(r, "Y (Cartesian)"), 3, ref NumYLines, ref GridLineIDY, ref OrdinateY, ref VisibleY, ref BubbleLocY);
            var gen = LinesOf(r, "General (Cartesian)");
            ReadLines(gen, 5, ref NumGenLines, ref GridLineIDGen, ref GenOrdX1, ref VisibleGen, ref BubbleLocGen);
            GenOrdY1 = gen.Select(l => l.D(6)).ToArray(); GenOrdX2 = gen.Select(l => l.D(7)).ToArray(); GenOrdY2 = gen.Select(l => l.D(8)).ToArray();
            return 0;
        }

        /// <summary>1 where the grid system is unknown or not cylindrical. T lines give their Angle.</summary>
        public int GetGridSysCylindrical(string Name, ref double Xo, ref double Yo, ref double RZ, ref bool StoryRangeIsDefault, ref string TopStory, ref string BottomStory, ref double BubbleSize, ref int GridColor, ref int NumRLines, ref string[] GridLineIDR, ref double[] OrdinateR, ref bool[] VisibleR, ref string[] BubbleLocR, ref int NumTLines, ref string[] GridLineIDT, ref double[] OrdinateT, ref bool[] VisibleT, ref string[] BubbleLocT)
        {
            var r = Systems(Name).FirstOrDefault();
            if (r == null || r.S(2) != "Cylindrical") return 1;
            ReadCommon(r, ref Xo, ref Yo, ref RZ, ref StoryRangeIsDefault, ref TopStory, ref BottomStory, ref BubbleSize, ref GridColor);
            ReadLines(LinesOf(r, "R (Cylindrical)"), 3, ref NumRLines, ref GridLineIDR, ref OrdinateR, ref VisibleR, ref BubbleLocR);
            ReadLines(LinesOf(r, "T (Cylindrical)"), 4, ref NumTLines, ref GridLineIDT, ref OrdinateT, ref VisibleT, ref BubbleLocT);
            return 0;
        }

        private static void ReadCommon(Record r, ref double xo, ref double yo, ref double rz, ref bool rangeIsDefault, ref string topStory, ref string bottomStory, ref double bubbleSize, ref int color)
        {
            xo = r.D(3); yo = r.D(4); rz = r.D(5);
            rangeIsDefault = r.S(6) != "User"; topStory = r.S(7); bottomStory = r.S(8);
            bubbleSize = r.D(9); color = r.I(10);
        }

        /// <summary>The lines' IDs, the value in that cell, visible and bubble locations.</summary>
        private static void ReadLines(Record[] lines, int cell, ref int count, ref string[] ids, ref double[] values, ref bool[] visible, ref string[] bubbleLoc)
        {
            count = lines.Length;
            ids = lines.Select(l => l.S(2)).ToArray();
            values = lines.Select(l => l.D(cell)).ToArray();
            visible = lines.Select(l => l.S(10) == "Yes").ToArray();
            bubbleLoc = lines.Select(l => l.S(9)).ToArray();
        }
    }

    public class cStory : cDefinitions
    {
        internal cStory(cSapModel model) : base(model, "Story") { }

        /// <summary>
        /// Reads "Story" records: elevation, height, is master story, similar to story, splice
        /// above, splice height. They come ordered by elevation, the lowest first: that one is the
        /// base level, which NumberStories doesn't count (the arrays hold NumberStories + 1 items).
        /// </summary>
        public int GetStories(ref int NumberStories, ref string[] StoryNames, ref double[] StoryElevations, ref double[] StoryHeights, ref bool[] IsMasterStory, ref string[] SimilarToStory, ref bool[] SpliceAbove, ref double[] SpliceHeight)
        {
            var rows = M.All(Kind).OrderBy(r => r.D(0)).ToArray();
            NumberStories = System.Math.Max(rows.Length - 1, 0);
            StoryNames = rows.Select(r => r.Name).ToArray();
            StoryElevations = rows.Select(r => r.D(0)).ToArray();
            StoryHeights = rows.Select(r => r.D(1)).ToArray();
            IsMasterStory = rows.Select(r => r.B(2)).ToArray();
            SimilarToStory = rows.Select(r => r.S(3)).ToArray();
            SpliceAbove = rows.Select(r => r.B(4)).ToArray();
            SpliceHeight = rows.Select(r => r.D(5)).ToArray();
            return 0;
        }
    }

    /// <summary>
    /// Towers: "Tower" records (name only); the active one is the record "Tower.Active" of empty
    /// name (value: tower name), else the first tower; "Tower.AllowMultiple" of empty name holds
    /// AllowMultipleTowers' arguments.
    /// </summary>
    public class cTower : cDefinitions
    {
        internal cTower(cSapModel model) : base(model, "Tower") { }

        /// <summary>Stores the option; the towers themselves are left as they are.</summary>
        public int AllowMultipleTowers(bool AllowMultTowers, string RetainedTower = "", bool Combine = true)
        {
            M.Set(Kind + ".AllowMultiple", "", AllowMultTowers, RetainedTower, Combine);
            return 0;
        }

        /// <summary>1 where the model holds no tower.</summary>
        public int GetActiveTower(ref string TowerName)
        {
            var active = M.Get(Kind + ".Active", "");
            string name = active != null && M.Has(Kind, active.S(0)) ? active.S(0) : M.Names(Kind).FirstOrDefault();
            if (name == null) return 1;
            TowerName = name;
            return 0;
        }

        public int SetActiveTower(string TowerName)
        {
            if (!M.Has(Kind, TowerName)) return 1;
            M.Set(Kind + ".Active", "", TowerName);
            return 0;
        }
    }

    public class cDiaphragm : cDefinitions
    {
        internal cDiaphragm(cSapModel model) : base(model, "Diaphragm") { }
    }

    public class cFunction : cDefinitions
    {
        internal cFunction(cSapModel model) : base(model, "Func") { }
    }

    public class cGenDispl : cDefinitions
    {
        internal cGenDispl(cSapModel model) : base(model, "GDispl") { }
    }

    public class cConstraintDef : cDefinitions
    {
        internal cConstraintDef(cSapModel model) : base(model, "ConstraintDef") { }
    }

    public class cPropLink : cDefinitions
    {
        internal cPropLink(cSapModel model) : base(model, "PropLink") { }
    }

    public class cPropTendon : cDefinitions
    {
        internal cPropTendon(cSapModel model) : base(model, "PropTendon") { }
    }

    public class cPropPointSpring : cDefinitions
    {
        internal cPropPointSpring(cSapModel model) : base(model, "PropPointSpring") { }
    }

    public class cPropLineSpring : cDefinitions
    {
        internal cPropLineSpring(cSapModel model) : base(model, "PropLineSpring") { }
    }

    public class cPropAreaSpring : cDefinitions
    {
        internal cPropAreaSpring(cSapModel model) : base(model, "PropAreaSpring") { }
    }

    public class cPropCable : cDefinitions
    {
        internal cPropCable(cSapModel model) : base(model, "PropCable") { }
    }
}
