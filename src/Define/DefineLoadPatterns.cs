/*
 * Grasshopper component that replaces a load pattern in the attached CSi model. When Run is true
 * and a model is attached, it deletes any load case and any load pattern with the given name. It
 * then adds a new pattern of the chosen type with a self-weight multiplier, and optionally a
 * matching linear static load case. The type input is built by Param_MyType and inserted at input
 * index 2, so the indices read in SolveInstance follow the registration order. The add call's
 * return code goes to Utilities.CheckRet and to the Ret output, and the name is echoed on the
 * second output.
 */
using System;
using System.Drawing;
using CSiAPIv1;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

namespace Kudu.Define
{
    public class DefineLoadPatterns : GH_Component
    {
        public DefineLoadPatterns() : base("Define Load Patterns", "DfnLdPttrns", "CSiAPIv1.SapModel.LoadPattern.Add(). Adds a new load pattern.", "Kudu", "%Define")
        {
        }

        public override GH_Exposure Exposure => GH_Exposure.senary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
			//Run componenent
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
			
			//CSiAPIv1 method
            pManager.AddTextParameter("Name", "N", "The name for the new load pattern.", GH_ParamAccess.item);
			// Inserting at index 2 puts MyType between Name and SelfWtMultiplier, giving Run 0,
			// Name 1, MyType 2, SelfWtMultiplier 3 and AddAnalysisCase 4. These are the indices
			// SolveInstance reads.
			Params.RegisterInputParam(Param_MyType(), 2);
            // A multiplier of 0 adds no self weight to the pattern unless the user supplies one.
            pManager.AddNumberParameter("SelfWtMultiplier", "SWM", "The self weight multiplier for the new load pattern.", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("AddAnalysisCase ", "AAC", "If this item is True, a linear static load case corresponding to the new load pattern is added.", GH_ParamAccess.item, true);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Ret", "R", "Returns 0 if the load pattern is successfully added; otherwise it returns nonzero.", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "The name for the new load pattern.", GH_ParamAccess.item);
        }
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
        }
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool _run = false;
            
			// SolveInstance returns without output when Run can't be read or is false, or when no
			// model is attached.
			if (!DA.GetData(0, ref _run))		{			return;		}			if (!_run)		{			return;		}			if (!Utilities.IsAttached())		{			return;		}
            
			string Name = null;
			int MyType = 0;
			double SelfWtMultiplier = 0;
			bool AddAnalysisCase = false;
			
			DA.GetData(1, ref Name);
			DA.GetData(2, ref MyType);
			DA.GetData(3, ref SelfWtMultiplier);
			DA.GetData(4, ref AddAnalysisCase);
			
			// Both deletions run before the add and their return codes are ignored, so a name that
			// doesn't exist yet does not stop the add. Any existing load case with this name is
			// removed as well, even one not tied to the pattern.
			Utilities.SapModel.LoadCases.Delete(Name);
			Utilities.SapModel.LoadPatterns.Delete(Name);
			
			// The integer from MyType is cast straight to eLoadPatternType; for example, 3 is
			// passed as the value the list below labels Live.
			int ret = Utilities.SapModel.LoadPatterns.Add(Name, (eLoadPatternType)MyType, SelfWtMultiplier, AddAnalysisCase);
			
			Utilities.CheckRet(ret);
			
			DA.SetData(0, ret);
			DA.SetData(1, Name);
        }
        protected override Bitmap Icon
        {
            get
            {
                Bitmap bitmap = Properties.Resources.DrawJointObjects;
                bitmap.MakeTransparent();
                return bitmap;
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("282075fc-6a44-4f72-8886-a3a048751ceb"); }
        }
		
		//Providing input parameter
		internal static IGH_Param Param_MyType()
		{ 
			// Builds the integer input for the pattern type as a required item. It carries a menu
			// of named values, and each label repeats its number so the user sees the integer
			// actually sent.
			Param_Integer param = new Param_Integer();
		
			param.Name = "MyType";
		
			param.NickName = "MT";
		
			param.Description = "This is one of the items in the eLoadPatternType enumeration.";
		
			param.Access = GH_ParamAccess.item;
		
			param.Optional = false;
		
			// The named values run from 1 to 57 in order, and each integer is the one passed to
			// the cast in SolveInstance.
			param.AddNamedValue("Dead, 1", 1);
			param.AddNamedValue("SuperDead, 2", 2);
			param.AddNamedValue("Live, 3", 3);
			param.AddNamedValue("ReduceLive, 4", 4);
			param.AddNamedValue("Quake, 5", 5);
			param.AddNamedValue("Wind, 6", 6);
			param.AddNamedValue("Snow, 7", 7);
			param.AddNamedValue("Other, 8", 8);
			param.AddNamedValue("Move, 9", 9);
			param.AddNamedValue("Temperature, 10", 10);
			param.AddNamedValue("Rooflive, 11", 11);
			param.AddNamedValue("Notional, 12", 12);
			param.AddNamedValue("PatternLive, 13", 13);
			param.AddNamedValue("Wave, 14", 14);
			param.AddNamedValue("Braking, 15", 15);
			param.AddNamedValue("Centrifugal, 16", 16);
			param.AddNamedValue("Friction, 17", 17);
			param.AddNamedValue("Ice, 18", 18);
			param.AddNamedValue("WindOnLiveLoad, 19", 19);
			param.AddNamedValue("HorizontalEarthPressure, 20", 20);
			param.AddNamedValue("VerticalEarthPressure, 21", 21);
			param.AddNamedValue("EarthSurcharge, 22", 22);
			param.AddNamedValue("DownDrag, 23", 23);
			param.AddNamedValue("VehicleCollision, 24", 24);
			param.AddNamedValue("VesselCollision, 25", 25);
			param.AddNamedValue("TemperatureGradient, 26", 26);
			param.AddNamedValue("Settlement, 27", 27);
			param.AddNamedValue("Shrinkage, 28", 28);
			param.AddNamedValue("Creep, 29", 29);
			param.AddNamedValue("WaterloadPressure, 30", 30);
			param.AddNamedValue("LiveLoadSurcharge, 31", 31);
			param.AddNamedValue("LockedInForces, 32", 32);
			param.AddNamedValue("PedestrianLL, 33", 33);
			param.AddNamedValue("Prestress, 34", 34);
			param.AddNamedValue("Hyperstatic, 35", 35);
			param.AddNamedValue("Bouyancy, 36", 36);
			param.AddNamedValue("StreamFlow, 37", 37);
			param.AddNamedValue("Impact, 38", 38);
			param.AddNamedValue("Construction, 39", 39);
			param.AddNamedValue("DeadWearing, 40", 40);
			param.AddNamedValue("DeadWater, 41", 41);
			param.AddNamedValue("DeadManufacture, 42", 42);
			param.AddNamedValue("EarthHydrostatic, 43", 43);
			param.AddNamedValue("PassiveEarthPressure, 44", 44);
			param.AddNamedValue("ActiveEarthPressure, 45", 45);
			param.AddNamedValue("PedestrianLLReduced, 46", 46);
			param.AddNamedValue("SnowHighAltitude, 47", 47);
			param.AddNamedValue("EuroLm1Char, 48", 48);
			param.AddNamedValue("EuroLm1Freq, 49", 49);
			param.AddNamedValue("EuroLm2, 50", 50);
			param.AddNamedValue("EuroLm3, 51", 51);
			param.AddNamedValue("EuroLm4, 52", 52);
			param.AddNamedValue("SeaState, 53", 53);
			param.AddNamedValue("Permit, 54", 54);
			param.AddNamedValue("MoveFatigue, 55", 55);
			param.AddNamedValue("MoveFatiguePermit, 56", 56);
			param.AddNamedValue("MoveDeflection, 57", 57);
		
			// Persistent data of 1 makes Dead the value used when nothing is wired into MyType.
			param.SetPersistentData(1); 
		
			return param;
		}
		
    }
}
