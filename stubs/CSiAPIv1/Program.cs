// Stand-in for the analysis program's API (CSiAPIv1), which can't be had here: the helper that
// attaches to or starts the program, the program object and its model. It runs in-process: the
// program counts as running when the environment variable CSIAPI_MODEL names the model file it
// has open (an empty file is a blank model). Written for this project from how src/ calls it.
using System;
using System.Collections.Generic;
using System.IO;

namespace CSiAPIv1
{
    public interface cHelper
    {
        cOAPI GetObject(string typeName);
        cOAPI CreateObject(string fullPath);
    }

    public class Helper : cHelper
    {
        /// <summary>The running programs, one for each model file, so that every attach finds the same model.</summary>
        private static readonly Dictionary<string, cOAPI> running = new Dictionary<string, cOAPI>();

        /// <summary>The running program whose model CSIAPI_MODEL names; null where none runs.</summary>
        public cOAPI GetObject(string typeName)
        {
            string path = Environment.GetEnvironmentVariable("CSIAPI_MODEL");
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
            path = Path.GetFullPath(path);
            if (!running.TryGetValue(path, out cOAPI program))
            {
                program = new cOAPI(ModelStore.Load(path));
                running.Add(path, program);
            }
            return program;
        }

        /// <summary>Starts the program at that path with a blank model; null where no such file exists.</summary>
        public cOAPI CreateObject(string fullPath)
        {
            return File.Exists(fullPath) ? new cOAPI(new ModelStore()) : null;
        }
    }

    public class cOAPI
    {
        internal cOAPI(ModelStore store) { SapModel = new cSapModel(store); }

        public cSapModel SapModel { get; }
    }

    /// <summary>Base of the API's parts: each reads and writes the records of one model.</summary>
    public abstract class cApiPart
    {
        protected cApiPart(cSapModel model) { Model = model; }
        protected cSapModel Model { get; }
        protected ModelStore M => Model.Store;
    }

    public class cSapModel
    {
        internal cSapModel(ModelStore store)
        {
            Store = store;
            Analyze = new cAnalyze(this);
            AreaElm = new cAreaElm(this);
            AreaObj = new cAreaObj(this);
            CableObj = new cCableObj(this);
            ConstraintDef = new cConstraintDef(this);
            DatabaseTables = new cDatabaseTables(this);
            DesignCompositeBeam = new cDesignCompositeBeam(this);
            DesignConcrete = new cDesignConcrete(this);
            DesignConcreteSlab = new cDesignConcreteSlab(this);
            DesignShearWall = new cDesignShearWall(this);
            DesignSteel = new cDesignSteel(this);
            Diaphragm = new cDiaphragm(this);
            File = new cFile(this);
            FrameObj = new cFrameObj(this);
            Func = new cFunction(this);
            GDispl = new cGenDispl(this);
            GridSys = new cGridSys(this);
            GroupDef = new cGroup(this);
            LinkObj = new cLinkObj(this);
            LoadCases = new cLoadCases(this);
            LoadPatterns = new cLoadPatterns(this);
            PierLabel = new cPierLabel(this);
            PointElm = new cPointElm(this);
            PointObj = new cPointObj(this);
            PropArea = new cPropArea(this);
            PropAreaSpring = new cPropAreaSpring(this);
            PropCable = new cPropCable(this);
            PropFrame = new cPropFrame(this);
            PropLineSpring = new cPropLineSpring(this);
            PropLink = new cPropLink(this);
            PropMaterial = new cPropMaterial(this);
            PropPointSpring = new cPropPointSpring(this);
            PropTendon = new cPropTendon(this);
            RespCombo = new cCombo(this);
            Results = new cAnalysisResults(this);
            SectCut = new cSectCut(this);
            SolidObj = new cSolidObj(this);
            SpandrelLabel = new cSpandrelLabel(this);
            Story = new cStory(this);
            TendonObj = new cTendonObj(this);
            Tower = new cTower(this);
            View = new cView(this);
        }

        /// <summary>The model's records.</summary>
        public ModelStore Store { get; }

        public cAnalyze Analyze { get; }
        public cAreaElm AreaElm { get; }
        public cAreaObj AreaObj { get; }
        public cCableObj CableObj { get; }
        public cConstraintDef ConstraintDef { get; }
        public cDatabaseTables DatabaseTables { get; }
        public cDesignCompositeBeam DesignCompositeBeam { get; }
        public cDesignConcrete DesignConcrete { get; }
        public cDesignConcreteSlab DesignConcreteSlab { get; }
        public cDesignShearWall DesignShearWall { get; }
        public cDesignSteel DesignSteel { get; }
        public cDiaphragm Diaphragm { get; }
        public cFile File { get; }
        public cFrameObj FrameObj { get; }
        public cFunction Func { get; }
        public cGenDispl GDispl { get; }
        public cGridSys GridSys { get; }
        public cGroup GroupDef { get; }
        public cLinkObj LinkObj { get; }
        public cLoadCases LoadCases { get; }
        public cLoadPatterns LoadPatterns { get; }
        public cPierLabel PierLabel { get; }
        public cPointElm PointElm { get; }
        public cPointObj PointObj { get; }
        public cPropArea PropArea { get; }
        public cPropAreaSpring PropAreaSpring { get; }
        public cPropCable PropCable { get; }
        public cPropFrame PropFrame { get; }
        public cPropLineSpring PropLineSpring { get; }
        public cPropLink PropLink { get; }
        public cPropMaterial PropMaterial { get; }
        public cPropPointSpring PropPointSpring { get; }
        public cPropTendon PropTendon { get; }
        public cCombo RespCombo { get; }
        public cAnalysisResults Results { get; }
        public cSectCut SectCut { get; }
        public cSolidObj SolidObj { get; }
        public cSpandrelLabel SpandrelLabel { get; }
        public cStory Story { get; }
        public cTendonObj TendonObj { get; }
        public cTower Tower { get; }
        public cView View { get; }

        private eUnits presentUnits;

        public eUnits GetPresentUnits() { return presentUnits; }

        public int SetPresentUnits(eUnits units)
        {
            presentUnits = units;
            return 0;
        }

        public string GetPresentCoordSystem() { return "Global"; }

        /// <summary>Marks the model locked or unlocked.</summary>
        public int SetModelIsLocked(bool lockIt)
        {
            Store.Set("Status", "Locked", lockIt);
            return 0;
        }
    }

    public class cFile : cApiPart
    {
        internal cFile(cSapModel model) : base(model) { }

        /// <summary>Writes the model file; 1 where it can't be written.</summary>
        public int Save(string fileName = "")
        {
            try
            {
                M.Save(fileName);
                return 0;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                return 1;
            }
        }
    }

    public class cView : cApiPart
    {
        internal cView(cSapModel model) : base(model) { }

        /// <summary>No windows here: the view of an attached model is always up to date.</summary>
        public int RefreshView(int window = 0, bool zoom = true) { return 0; }
    }

    public class cAnalyze : cApiPart
    {
        internal cAnalyze(cSapModel model) : base(model) { }

        /// <summary>No analysis is computed: the model is marked analysed.</summary>
        public int RunAnalysis()
        {
            M.Set("Status", "Analyzed", true);
            return 0;
        }

        /// <summary>The analysis model is the model's elements ("AreaElm", "PointElm", … records): nothing to create.</summary>
        public int CreateAnalysisModel() { return 0; }
    }
}
