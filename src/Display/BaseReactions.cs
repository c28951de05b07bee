/*
 * Reads the model's total base reactions for chosen load cases or combinations and returns them as
 * Grasshopper lists in document units. BeforeSolveInstance registers the active component, sets
 * conversion factors and resets iteration. SolveInstance, when Run is true, selects the named
 * cases and combos for output, calls BaseReact, rescales the reporting point, converts forces and
 * moments, and then sets all twelve outputs. After the whole solution, AfterSolveInstance calls
 * SetSapModelTempPresentUnits when a model is attached.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Kudu;
using Rhino.Geometry;

using System.Linq;
using CSiAPIv1;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace Kudu.Display
{
    public class BaseReactions : GH_Component
    {
        /// <summary>
        /// Set to 0 before each solution and not changed anywhere else in this class, so the output
        /// selection below runs on every SolveInstance call.
        /// </summary>
        int iteration;

        public BaseReactions()
            : base("Base Reactions", "BsRctns", "CSiAPIv1.SapModel.AnalysisResults.BaseReact(). Reports the structure total base reactions and includes information on the centroid of the translational reaction forces.", "Kudu", ":Display")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }

        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.tertiary;
            }
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
            // List access means a single SolveInstance call receives every case and combo name at
            // once.
            pManager.AddTextParameter("LoadCaseComboName", "LCCN", "Sets a load case or combo selected for output flag.", GH_ParamAccess.list);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Ret", "R", "Returns zero if the reactions are successfully recovered, otherwise it returns a nonzero value.", GH_ParamAccess.item);
            pManager.AddIntegerParameter("NumberResults", "NR", "The total number of results returned by the program.", GH_ParamAccess.item);
            pManager.AddTextParameter("LoadCase", "LC", "This is a list that includes the name of the analysis case or load combination associated with each result.", GH_ParamAccess.list);
            pManager.AddTextParameter("StepType", "ST", "This is a list that includes the step type, if any, for each result.", GH_ParamAccess.list);
            pManager.AddNumberParameter("StepNum", "SN", "This is a list that includes the step number, if any, for each result.", GH_ParamAccess.list);
            pManager.AddNumberParameter("FX", "FX", "This list contains the base reaction force in the global X direction for each result. [F]", GH_ParamAccess.list);
            pManager.AddNumberParameter("FY", "FY", "This list contains the base reaction force in the global Y direction for each result. [F]", GH_ParamAccess.list);
            pManager.AddNumberParameter("FZ", "FZ", "This list contains the base reaction force in the global Z direction for each result. [F]", GH_ParamAccess.list);
            pManager.AddNumberParameter("MX", "MX", "This list contains the base reaction moment in the global X direction for each result. [FL]", GH_ParamAccess.list);
            pManager.AddNumberParameter("MY", "MY", "This list contains the base reaction moment in the global Y direction for each result. [FL]", GH_ParamAccess.list);
            pManager.AddNumberParameter("MZ", "MZ", "This list contains the base reaction moment in the global Z direction for each result. [FL]", GH_ParamAccess.list);
            pManager.AddPointParameter("Point", "P", "The global X, Y, Z coordinate of the point at which the base reactions are reported. [L] ", GH_ParamAccess.item);
        }

        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
            // When conversion factors cannot be set, this returns early and leaves iteration as it
            // was.
            if (!Utilities.SetConversionFactors()) return;
            iteration = 0;
        }

        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
            if (Utilities.IsAttached())
            {
                Utilities.SetSapModelTempPresentUnits();
            }
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool Run = false;
            if (!DA.GetData(0, ref Run)) return;
            if (!Run) return;

            // Checked again on each call. A failure returns before any model query, so no outputs
            // are set for that call.
            if (!Utilities.SetConversionFactors()) return;

            int ret = 0;
            List<String> LoadCase = new List<String>();
            DA.GetDataList(1, LoadCase);

            if (iteration == 0)
            {
                // Clearing first means only the names given on this call are reported, not
                // whatever an earlier run left selected.
                Utilities.SapModel.Results.Setup.DeselectAllCasesAndCombosForOutput();
                for (int i = 0; i < LoadCase.Count(); i++)
                {
                    // One list holds both case and combination names, so each name is passed to
                    // both setters. The return values of both calls are ignored, including the one
                    // for the wrong kind.
                    Utilities.SapModel.Results.Setup.SetCaseSelectedForOutput(LoadCase[i], true);
                    Utilities.SapModel.Results.Setup.SetComboSelectedForOutput(LoadCase[i], true);
                }
            }

            // Output Variables
            int NumberResults = 0;
            // Empty arrays are placeholders. BaseReact replaces them by reference with arrays that
            // hold one entry per result.
            string[] LoadCases = new string[0];
            string[] StepType = new string[0];
            double[] StepNum = new double[0];
            double[] FX = new double[0];
            double[] FY = new double[0];
            double[] FZ = new double[0];
            double[] MX = new double[0];
            double[] MY = new double[0];
            double[] MZ = new double[0];
            double GlobalX = 0;
            double GlobalY = 0;
            double GlobalZ = 0;

            // The values come back in the model's units; the conversions below turn them into
            // document units.
            ret = Utilities.SapModel.Results.BaseReact(ref NumberResults, ref LoadCases, ref StepType, ref StepNum, ref FX, ref FY, ref FZ, ref MX, ref MY, ref MZ, ref GlobalX, ref GlobalY, ref GlobalZ);
            Utilities.CheckRet(ret);

            // Output Variables: Point3d GlobalXYZ
            Point3d GlobalXYZ = new Point3d(GlobalX, GlobalY, GlobalZ);
            // Scaling about the origin by 1 / factor divides each coordinate by the distance
            // factor. For example, with a factor of 2, a point at (10, 4, 0) becomes (5, 2, 0).
            GlobalXYZ.Transform(Transform.Scale(new Point3d(0, 0, 0), 1 / Utilities.GetConversionFactor(Utilities.Unit.AbsoluteDistance)));

            // Output Variables: Units
            Utilities.ConvertFromDefaultUnits(ref FX, Utilities.Unit.Force);
            Utilities.ConvertFromDefaultUnits(ref FY, Utilities.Unit.Force);
            Utilities.ConvertFromDefaultUnits(ref FZ, Utilities.Unit.Force);
            Utilities.ConvertFromDefaultUnits(ref MX, Utilities.Unit.Moment);
            Utilities.ConvertFromDefaultUnits(ref MY, Utilities.Unit.Moment);
            Utilities.ConvertFromDefaultUnits(ref MZ, Utilities.Unit.Moment);

            // DA.SetData
            DA.SetData(0, ret);
            DA.SetData(1, NumberResults);
            // Case names, step types and step numbers carry no units and pass through unconverted.
            DA.SetDataList(2, LoadCases.ToList());
            DA.SetDataList(3, StepType.ToList());
            DA.SetDataList(4, StepNum.ToList());
            DA.SetDataList(5, FX.ToList());
            DA.SetDataList(6, FY.ToList());
            DA.SetDataList(7, FZ.ToList());
            DA.SetDataList(8, MX.ToList());
            DA.SetDataList(9, MY.ToList());
            DA.SetDataList(10, MZ.ToList());
            DA.SetData(11, GlobalXYZ);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // The icon reuses the joint-drawing bitmap resource.
                System.Drawing.Bitmap icon = Kudu.Properties.Resources.DrawJointObjects;
                icon.MakeTransparent();
                return icon;
            }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("1e840681-25d6-4c37-b8d4-440b1d8f517d"); }
        }
    }
}
