/*
 * Grasshopper component that adds a pier label to the model through SapModel.PierLabel when its
 * Run input is true and Utilities reports an attached model. It then outputs the API return code
 * and the name it used. Before each solve it registers itself through
 * Utilities.SetGH_ActiveObject.
 */
using System;
using System.Drawing;

using Grasshopper.Kernel;
using Rhino.Geometry;

namespace Kudu.Define
{
    public class DefinePierLabels : GH_Component
    {
        public DefinePierLabels()
            : base("Define Pier Labels", "DfnPrLbls", "CSiAPIv1.SapModel.PierLabel.SetPier(). Adds a new Pier Label.", "Kudu", "%Define")
        {

        }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Run defaults to false, so nothing reaches the model until the toggle is set to true.
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
            pManager.AddTextParameter("Name", "N", "The name of a new Pier Label.", GH_ParamAccess.item, "P1");
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Ret", "R", "Returns zero if the Pier Label is successfully added, otherwise it returns a nonzero value.", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "The name of a new Pier Label.", GH_ParamAccess.item);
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
            bool gh_run = false;
            // Each early return in this method leaves both outputs empty for this solution instead
            // of writing a code.
            if (!DA.GetData(0, ref gh_run))
            {
                return;
            }

            if (!gh_run)
            {
                return;
            }

            if (!Utilities.IsAttached())
            {
                return;
            }

            //equipment
            int ret;

            //data temp
            string Name = null;
            if (!DA.GetData(1, ref Name))
            {
                return;
            }

            // GetPier is queried first, and SetPier is called only when it returns 1. Any other
            // result, such as 0, skips SetPier and becomes the component's output as it is.
            ret = Utilities.SapModel.PierLabel.GetPier(Name);
            if (ret==1)
            {
                ret = Utilities.SapModel.PierLabel.SetPier(Name);
            }
            // CheckRet receives whichever code came last, from GetPier or from SetPier.
            Utilities.CheckRet(ret);

            //return to grasshopper
            DA.SetData(0, ret);
            DA.SetData(1, Name);

        }
        protected override System.Drawing.Bitmap Icon { get { System.Drawing.Bitmap icon = Kudu.Properties.Resources.DefinePierLabels; icon.MakeTransparent(); return icon; } }
        public override Guid ComponentGuid { get { return new Guid("4a1fec6f-dd80-4022-ad27-9d8f4d98c4aa"); } }
    }
}
