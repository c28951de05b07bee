/*
 * Grasshopper component that saves the attached model through the API's File.Save call when its
 * Run input is true, then outputs the returned code. Before each solve it passes itself to
 * Utilities.SetGH_ActiveObject. SolveInstance stops without output if Run is unread or false, or
 * if no model is attached.
 */
using System;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

using Rhino.Geometry;
using Rhino.DocObjects;

using CSiAPIv1;

namespace Kudu.File
{
    public class Save : GH_Component
    {
        #region Constructor
        public Save()
          : base("Save", "Sv", "CSiAPIv1.SapModel.File.Save(). Saves the present model.", "Kudu", "!File")
        {
        }
        #endregion

        #region Attributes
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        #endregion

        #region Input and output
        /// <summary>
        /// The new instance GUID.
        /// </summary>
        public override Guid ComponentGuid => new Guid("df26c193-2dca-4941-a3ce-5291909d7900");

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Run defaults to false, so nothing is saved until a true value reaches this input.
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
            pManager.AddTextParameter("FileName", "FN", @"The full path to which the model file is saved.", GH_ParamAccess.item);
            // Marking the path optional lets the component solve while it is unwired.
            pManager[1].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Ret", "R", @"Returns zero if the file is successfully saved and nonzero if it is not saved.", GH_ParamAccess.item);
        }
        #endregion

        #region Methods
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            // This runs after the base call and before every SolveInstance pass.
            Utilities.SetGH_ActiveObject(this);
        }

        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool run = false;
            if (!DA.GetData<bool>(0, ref run)) return;
            if (run == false) return;

            // When no model is attached the method returns before setting output, so Ret stays
            // empty.
            if (!Utilities.IsAttached())
            {
                return;
            }

            string FileName = "";
            // FileName is optional, so when it is unwired GetData returns false and the blank
            // path is kept; a blank path saves the model to its present file.
            DA.GetData<string>(1, ref FileName);
            int ret = Utilities.SapModel.File.Save(FileName);
            // Ret is output as the call returned it, zero or nonzero, after this check.
            Utilities.CheckRet(ret);
            DA.SetData(0, ret);

        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                System.Drawing.Bitmap icon = Properties.Resources.Save;
                // The icon is made transparent on each read of the property before it is handed to
                // Grasshopper.
                icon.MakeTransparent();
                return icon;
            }
        }
        #endregion
    }
}
