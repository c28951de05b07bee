/*
 * Grasshopper component that, when Run is true and Utilities reports an attached model, calls
 * SapModel.FrameObj.SetDesignProcedure with a name, a procedure code and an item type, then
 * outputs the integer return code. Inputs are registered in the order Run, Name, MyType, ItemType,
 * and SolveInstance reads them by those indices. Static helpers build the two integer inputs with
 * named values and a default of 0.
 */
using CSiAPIv1;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using System;
using System.Drawing;

namespace Kudu.Design
{
    public class OverrideFrameDesignProcedure : GH_Component
    {
        public OverrideFrameDesignProcedure() : base("Override Frame Design Procedure",
            "OvrrdFrmDsgnPrcdr",
            "CSiAPIv1.SapModel.FrameObj.SetDesignProcedure().",
            "Kudu",
            "=Design")
        { }
        public override GH_Exposure Exposure => GH_Exposure.senary;

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Run?",
                "R?",
                "Run?",
                GH_ParamAccess.item,
                false);
            pManager.AddTextParameter("Name", "N", "", GH_ParamAccess.item);
            // These two parameters are added through Params rather than pManager and take indices
            // 2 and 3; reordering the calls shifts what SolveInstance reads.
            Params.RegisterInputParam(MyType());
            Params.RegisterInputParam(ItemType());
            pManager[1].Optional = true;
        }

        internal static IGH_Param MyType()
        {
            Param_Integer param = new Param_Integer();
            param.Name = "MyType";
            param.NickName = "MT";
            param.Description = "This is an integer from the list below, indicating the design procedure type desired for the specified frame object. Program determined = 0; Steel Frame Design = 1; Concrete Frame Design = 2; Composite Beam Design = 3; Steel Joist Design = 4; No Design = 7; Composite Column Design = 13.";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            // The codes are not contiguous (5, 6 and 8 to 12 are absent), and the chosen integer
            // goes to the API unchanged.
            param.AddNamedValue("ProgramDetermined, 0", 0);
            param.AddNamedValue("SteelFrameDesign, 1", 1);
            param.AddNamedValue("ConcreteFrameDesign, 2", 2);
            param.AddNamedValue("CompositeBeamDsign, 3", 3);
            param.AddNamedValue("SteelJoistDesign, 4", 4);
            param.AddNamedValue("NoDesign, 7", 7);
            param.AddNamedValue("CompositeColumnDesign, 13", 13);
            // An unconnected input yields this 0, the first listed option.
            param.SetPersistentData(0);

            return param;
        }

        internal static IGH_Param ItemType()
        {
            Param_Integer param = new Param_Integer();
            param.Name = "ItemType";
            param.NickName = "IT";
            param.Description = "This is one of the following items in the eItemType enumeration. If this item is Objects, the assignment is made to the point object specified by the Name item. If this item is Group, the assignment is made to all point objects in the group specified by the Name item. If this item is SelectedObjects, the assignment is made to all selected point objects and the Name item is ignored.";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            param.AddNamedValue("Object, 0", 0);
            param.AddNamedValue("Group, 1", 1);
            param.AddNamedValue("SelectedObjects, 2", 2);
            param.SetPersistentData(0);

            return param;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Ret", "R", "Ret", GH_ParamAccess.item);
        }

        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            // Runs before the solution, so it precedes the model call in SolveInstance.
            Utilities.SetGH_ActiveObject(this);
        }
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool Run = false;
            // A missing Run value or false ends the solution with no API call and no output, so
            // placing the component alone leaves the model unchanged.
            if (!DA.GetData(0, ref Run))
            {
                return;
            }
            if (!Run)
            {
                return;
            }

            if (!Utilities.IsAttached())
            {
                return;
            }

            // These defaults stand when a read fails: Name stays null and both codes stay 0, so an
            // unconnected ItemType means Object.
            string Name = null;
            int MyType = 0;
            int ItemType = 0;

            DA.GetData(1, ref Name);
            DA.GetData(2, ref MyType);
            DA.GetData(3, ref ItemType);

            // The integer is cast straight to eItemType, so 0, 1 and 2 select enum members by
            // value; the return code is both checked and emitted.
            int ret = Utilities.SapModel.FrameObj.SetDesignProcedure(Name, MyType, (eItemType)ItemType);
            Utilities.CheckRet(ret);
            DA.SetData(0, ret);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                Bitmap bmp = Properties.Resources.AssignFrameLoads;
                bmp.MakeTransparent();
                return bmp;
            }
        }

        /// <summary>
        /// Grasshopper identifies saved instances of this component by this GUID, so it must not
        /// change.
        /// </summary>
        public override Guid ComponentGuid => new Guid("0b36e7fd-94a4-442f-a8ee-56c8eaed5906");
    }
}
