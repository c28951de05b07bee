using System;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Kudu.Analyze
{
    /// <summary>
    /// Component to run analysis of the current model.
    /// </summary>
    public class RunAnalysis : GH_Component
    {
        /// <summary>
        /// Public constructor.
        /// </summary>
        public RunAnalysis()
          : base("Run Analysis", "RnAnlyss",
              "CSiAPIv1.Analyze.RunAnalysis(). Runs the analysis. The analysis model is automatically created as part of this function.",
              "Kudu", "/Analyze")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Defaults to false so analysis only starts when Run? is explicitly set true.
            pManager.AddBooleanParameter(
                "Run?",
                "R?",
                "Run?", GH_ParamAccess.item, false);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // Add output parameters
            pManager.AddIntegerParameter(
            "Ret",
            "R",
            "Returns zero if the analysis model is successfully run; otherwise it returns a nonzero value.", GH_ParamAccess.item);
        }

        /// <summary>
        /// Performs actions before the solve instance.
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            // Registers this component for Utilities messages before solving.
            base.BeforeSolveInstance();
            // Set the references for the integrations with CSi API.
            Utilities.SetGH_ActiveObject(this);
        }

        /// <summary>
        /// Performs actions after the solve instance.
        /// </summary>
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
        }

        /// <summary>
        /// Performs the main computation for the component.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Declare variables to match the parameters
            bool ok = false; // Run?
            int ret;

            // Check for successful data retrieval
            if (!DA.GetData(0, ref ok))
            {
                return;
            }

            // Check if Run? is true
            if (!ok)
            {
                return;
            }

            // Returns without output if no model is attached, so Ret stays empty rather than
            // showing an error code.
            if (!Utilities.IsAttached())
            {
                return;
            }

            // The call blocks until the analysis returns, so Grasshopper waits during a long run.
            ret = Utilities.SapModel.Analyze.RunAnalysis();

            // Nonzero codes are reported through CheckRet; the code is output either way.
            Utilities.CheckRet(ret);
            DA.SetData(0, ret);
        }

        /// <summary>
        /// Gets the Icon for the component.
        /// </summary>
        protected override Bitmap Icon
        {
            get
            {
                Bitmap icon = Kudu.Properties.Resources.RunAnalysis;
                icon.MakeTransparent();
                return icon;
            }
        }

        /// <summary>
        /// Gets the Component Guid.
        /// </summary>
        public override Guid ComponentGuid => new Guid("e6c63c29-d05f-4777-9b58-3c5881ac404d");
    }

}
