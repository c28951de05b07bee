/*
 * Grasshopper component that adds one load case or combination, with a scale factor, to a named
 * response combination in the attached CSi model. It acts only when its Run input is true and a
 * model is attached. SolveInstance reads the six inputs by index, calls RespCombo.Add with the
 * combination name and type, and then calls SetCaseList with the case name, its kind and the scale
 * factor. The SetCaseList return code goes to Utilities.CheckRet and to the Ret output, and the
 * combination name passes through to the second output. BeforeSolveInstance hands the component to
 * Utilities before each solve.
 */
using System;
using System.Drawing;
using CSiAPIv1;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

namespace Kudu.Define
{
    public class DefineLoadCombinations : GH_Component
    {
        public DefineLoadCombinations() : base("Define Load Combinations", "DfnLdCmbntns", "CSiAPIv1.Combo.Add(). Adds or modifies one load case or response combination in the list of cases included in the load combination specified by the Name item.", "Kudu", "%Define")
        {
        }

        /// <summary>
        /// Places the component in the seventh exposure section of its ribbon panel, after the load
        /// pattern and mass source components, which use the sixth.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.septenary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Run defaults to false, so a newly placed component does nothing until the toggle is
            // set to true.
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
            pManager.AddTextParameter("Name", "N", "The name of an existing load combination.", GH_ParamAccess.item);
            // ComboType is only used by RespCombo.Add when the combination is created; the integer
            // is passed through unchecked.
            pManager.AddIntegerParameter("ComboType", "CT", "This is 0, 1, 2, 3 or 4 indicating the load combination type. 0 = Linear Additive; 1 = Envelope; 2 = Absolute Additive; 3 = SRSS; 4 = Range Additive", GH_ParamAccess.item, 0);
            pManager.AddIntegerParameter("CNameType", "CNT", "This is one of the following items in the eCNameType enumeration: LoadCase = 0; LoadCombo = 1", GH_ParamAccess.item, 0);
            pManager.AddTextParameter("CName", "CN", "The name of the load case or load combination to be added to or modified in the combination specified by the Name item. If the load case or combination already exists in the combination specified by the Name item, the scale factor is modified as indicated by the SF item for that load case or combination. If the analysis case or combination does not exist in the combination specified by the Name item, it is added.", GH_ParamAccess.item);
            pManager.AddNumberParameter("SF", "SF", "The scale factor multiplying the case or combination indicated by the CName item.", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Ret", "R", "Returns zero if the load combination is successfully added, otherwise it returns a nonzero value.", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "The name of an existing load combination.", GH_ParamAccess.item);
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
            
			// SolveInstance leaves every output unset and returns early in three cases: the Run
			// input can't be read, Run is false, or Utilities.IsAttached() returns false.
			if (!DA.GetData(0, ref _run))		{			return;		}			if (!_run)		{			return;		}			if (!Utilities.IsAttached())		{			return;		}
            
			string name = null;
			int comboType = 0;
			int cNameType = 0;
			string cName = null;
			double sf = 0;
			
			DA.GetData(1, ref name);
			DA.GetData(2, ref comboType);
			DA.GetData(3, ref cNameType);
			DA.GetData(4, ref cName);
			DA.GetData(5, ref sf);
			
			// The integer is cast to the enum with no range check, so 0 gives LoadCase and 1 gives
			// LoadCombo. The result is kept in a local because SetCaseList takes it by ref.
			eCNameType cNameType1 = (eCNameType)cNameType;
			
			// A combination that is there already takes the case too, so only adding the case decides Ret.
			Utilities.SapModel.RespCombo.Add(name, comboType);
			int ret = Utilities.SapModel.RespCombo.SetCaseList(name, ref cNameType1, cName, sf);
			
			Utilities.CheckRet(ret);
			
			// Output 0 is the raw API code, where zero means success, and output 1 echoes the
			// input Name unchanged.
			DA.SetData(0, ret);
			DA.SetData(1, name);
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
            // This fixed GUID is how saved Grasshopper definitions find the component, so changing
            // it would orphan existing instances.
            get { return new Guid("e65e6cbd-e506-4c41-94e8-457242e02310"); }
        }
    }
}
