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
    /// Component to lock or unlock the current model.
    /// </summary>
    public class LockUnlockModel : GH_Component
    {
        /// <summary>
        /// Public constructor.
        /// </summary>
        public LockUnlockModel()
          : base("Lock/ Unlock Model", "LckUnlckMdl",
              "CSiAPIv1.SapModel.SetModelIsLocked(). Locks or unlocks the model.",
              "Kudu", "/Analyze")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Run? defaults to false so the model is left untouched until it is set true.
            pManager.AddBooleanParameter(
                "Run?",
                "R?",
                "Run?", GH_ParamAccess.item, false);

            // Defaults to false, so running with this input unset unlocks the model.
            pManager.AddBooleanParameter(
            "Lockit",
             "L",
             "The item is True if the model is to be locked and False if it is to be unlocked.", GH_ParamAccess.item, false);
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
            "Returns zero if the locked status of the model is successfully set. Otherwise it returns a nonzero value.", GH_ParamAccess.item);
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
            bool LockIt = false; // Lock It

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

            // Stop silently if the interface is not attached
            if (!Utilities.IsAttached())
            {
                // Unlike the joints component, no unit conversion is needed, so only attachment is
                // checked.
                return;
            }

            // Check for successful retrieval of LockIt
            if (!DA.GetData(1, ref LockIt))
            {
                return;
            }

            // A nonzero code is passed to CheckRet for reporting and still written to the output.
            int ret = Utilities.SapModel.SetModelIsLocked(LockIt);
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
                // Shares the joint icon resource with the joints component.
                Bitmap icon = Kudu.Properties.Resources.DrawJointObjects;
                icon.MakeTransparent();
                return icon;
            }
        }

        /// <summary>
        /// Gets the Component Guid.
        /// </summary>
        public override Guid ComponentGuid => new Guid("e6c63c29-d05f-4777-5555-3c5881ac404d");
    }

}
