using System;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;
using Convert = System.Convert;
using System.Linq;
using System.Windows.Forms;

namespace Kudu.Get
{
    // https://docs.csiamerica.com/help-files/common-api/Reference/frame/GroupDef/GetNameList.htm

    /// <summary>
    /// Implements a Grasshopper component.
    /// </summary>
    public class GetGroupDefinitions : GH_Component
    {
        /// <summary>
        /// Each implementation of GH_Component must provide a public 
        /// constructor without any arguments.
        /// Category represents the Tab in which the component will appear, 
        /// Subcategory the panel. If you use non-existing tab or panel names, 
        /// new tabs/panels will automatically be created.
        /// </summary>
        public GetGroupDefinitions()
          : base("Get Group Definitions", "GtGrpDfntns",
              "CSiAPIv1.SapModel.GroupDef.GetNameList()",
              "Kudu", "?Get")
        {
        }

        public override GH_Exposure Exposure => GH_Exposure.secondary;

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
        }
        
        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Ret", "R", "Returns zero if the data is successfully retrieved, otherwise it returns a nonzero value.", GH_ParamAccess.item);
            pManager.AddIntegerParameter("NumberNames", "NN", "The number of group names retrieved.", GH_ParamAccess.item);
            pManager.AddTextParameter("MyName", "MN", "The name of an existing group.", GH_ParamAccess.list);
        }

        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            // This is set before each solve so Utilities calls made in SolveInstance see this
            // component.
            Utilities.SetGH_ActiveObject(this);
        }

        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool run = false;
            // Run? defaults to false, so the model is not queried until it is set true.
            if (!DA.GetData("Run?", ref run)) { return; };
            if (!run) { return; }

            if (!Utilities.IsAttached()) { return; }

            int ret = 0;

            int numberNames = 0;
            string[] myNames = new string[] { };

            // A return of zero means the names were retrieved. Any other value is passed on
            // through the Ret output.
            ret = Utilities.SapModel.GroupDef.GetNameList(ref numberNames , ref myNames);
            Utilities.CheckRet(ret);

            // Outputs are set by index in the order they are registered.
            DA.SetData(0, ret);
            DA.SetData(1, numberNames);
            // The array is copied to a list so it can go out as a list output.
            DA.SetDataList(2, myNames.ToList());
        }

        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// You can add image files to your project resources and access them like this:
        /// return Resources.IconForThisComponent;
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                Bitmap icon = Properties.Resources.DefineGroupDefinitions;
                icon.MakeTransparent();
                return icon;
            }
        }

        /// <summary>
        /// Each component must have a unique Guid to identify it. 
        /// It is vital this Guid doesn't change otherwise old ghx files 
        /// that use the old ID will partially fail during loading.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Saved definitions find this component by this Guid, so it must stay fixed.
            get { return new Guid("3914c25e-59bc-4819-9f7b-b1a3fb18a45b"); }
        }
    }
}
