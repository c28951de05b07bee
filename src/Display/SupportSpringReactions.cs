using System;
using System.Linq;
using System.Collections.Generic;

using Grasshopper.Kernel;
using System.Drawing;
using CSiAPIv1;
using Kudu.Properties;

namespace Kudu.Display
{
    /// <summary>
    /// Grasshopper component that reports restraint, spring and grounded-link reactions for a
    /// point, element, group or selection, with forces and moments converted to the document's
    /// units.
    /// </summary>
    public class SupportSpringReactions : GH_Component
    {
        /// <summary>
        /// Gate for the output-case selection in SolveInstance; that selection runs only while this
        /// is 0.
        /// </summary>
        int i;

        /// <summary>
        /// Each implementation of GH_Component must provide a public 
        /// constructor without any arguments.
        /// Category represents the Tab in which the component will appear, 
        /// Subcategory the panel. If you use non-existing tab or panel names, 
        /// new tabs/panels will automatically be created.
        /// </summary>
        public SupportSpringReactions()
            : base("Support/Spring Reactions", "SpprtSprngRctns",
                "CSiAPIv1.SapModel.AnalysisResults.JointReact(). Reports the joint reactions for the specified point elements. The reactions reported are from restraints, springs and grounded (one-joint) links.",
                "Kudu", ":Display")
        {
             Utilities.GetRhinoDocUnitSystemName();
        }

        /// <summary>
        /// Places the component in the tertiary section of the panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
            pManager.AddTextParameter("Name", "N", "The name of an existing point object, point element, or group of objects depending on the value of the ItemTypeElm item.", GH_ParamAccess.item);
            pManager.AddParameter(ItemTypeElm);
            pManager.AddTextParameter("LoadCaseComboName", "LCCN", "Sets a load case or combo selected for output flag.", GH_ParamAccess.list);
            pManager[1].Optional = true;
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Ret", "R", "Returns zero if the reactions are successfully recovered, otherwise it returns a nonzero value.", GH_ParamAccess.item);
            pManager.AddIntegerParameter("NumberResults", "NR", "The total number of results returned by the program.", GH_ParamAccess.item);
            pManager.AddTextParameter("Obj", "O", "This is a list that includes the point object name associated with each result, if any. Some results will have no point object associated with them. For those cases, this item will be blank.", GH_ParamAccess.list);
            pManager.AddTextParameter("Elm", "E", "This is a list that includes the point element name associated with each result.", GH_ParamAccess.list);
            pManager.AddTextParameter("LoadCase", "LC", "This is a list that includes the name of the analysis case or load combination associated with each result.", GH_ParamAccess.list);
            pManager.AddTextParameter("StepType", "ST", "This is a list that includes the step type, if any, for each result.", GH_ParamAccess.list);
            pManager.AddNumberParameter("StepNum", "SN", "This is a list that includes the step number, if any, for each result.", GH_ParamAccess.list);
            pManager.AddNumberParameter("F1", "F1", "This is a list that includes the reaction forces in the point element local 1 axis direction. [F].", GH_ParamAccess.list);
            pManager.AddNumberParameter("F2", "F2", "This is a list that includes the reaction forces in the point element local 2 axis direction. [F].", GH_ParamAccess.list);
            pManager.AddNumberParameter("F3", "F3", "This is a list that includes the reaction forces in the point element local 3 axis direction. [F].", GH_ParamAccess.list);
            pManager.AddNumberParameter("M1", "M1", "This is a list that includes the reaction moments about the point element local 1 axis direction. [FL].", GH_ParamAccess.list);
            pManager.AddNumberParameter("M2", "M2", "This is a list that includes the reaction moments about the point element local 2 axis direction. [FL].", GH_ParamAccess.list);
            pManager.AddNumberParameter("M3", "M3", "This is a list that includes the reaction moments about the point element local 3 axis direction. [FL].", GH_ParamAccess.list);
        }

        /// <summary>
        /// This is called before the component solution is computed
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);

            // set the unit conversion factors before solving
            if (!Utilities.SetConversionFactors()) return;

            // Runs only when SetConversionFactors succeeded; on failure the method returns first
            // and i keeps its previous value.
            i = 0;
        }

        /// <summary>
        /// This is called after the component solution is computed
        /// </summary>
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // local variable that holds the run input
            bool run = false;

            // check/get  the return data
            if (!DA.GetData(0, ref run)) return;
            // With Run? false nothing is queried and no outputs are set.
            if (!run) return;

            // set the unit conversion factors before solving
            if (!Utilities.SetConversionFactors()) return;

            // set input variables
            List<string> lclst = new List<string>();
            // An empty or unconnected list leaves every case and combo deselected after the block
            // below.
            _ = DA.GetDataList("LoadCaseComboName", lclst);


            //Declare output variable(s)
            int ret = 0;
            string objName = null;
            int typeElm = 0;
            int nRes = 0;
            string[] obj = new string[0];
            string[] elm = new string[0];
            string[] loadcase = new string[0];
            string[] stepType = new string[0];
            double[] stepNum = new double[0];
            double[] f1 = new double[0];
            double[] f2 = new double[0];
            double[] f3 = new double[0];
            double[] m1 = new double[0];
            double[] m2 = new double[0];
            double[] m3 = new double[0];

            //SetSelectedResultCaseCombos
            if (i == 0)
            {
                // Deselecting first ensures that only the names in this run's list are selected,
                // not names left over from an earlier run.
                Utilities.SapModel.Results.Setup.DeselectAllCasesAndCombosForOutput();
                for (int o = 0; o < lclst.Count(); o++)
                {
                    // Each name is tried both as a case and as a combo, because a single input
                    // list carries both kinds.
                    Utilities.SapModel.Results.Setup.SetCaseSelectedForOutput(lclst[o], true);
                    Utilities.SapModel.Results.Setup.SetComboSelectedForOutput(lclst[o], true);
                }
            }

            //Input check/get
            _ = DA.GetData("Name", ref objName);
            // ItemTypeElm defaults to 0 (ObjectElm); the integer is cast straight to eItemTypeElm,
            // so it must be one of the named values 0 to 3.
            _ = DA.GetData("ItemTypeElm", ref typeElm);


            // All result arrays come back in parallel: index k of each array belongs to the same
            // result, k = 0 to nRes - 1.
            ret = Utilities.SapModel.Results.JointReact(objName, (eItemTypeElm)typeElm, ref nRes, ref obj, ref elm, ref loadcase, ref stepType, ref stepNum, ref f1, ref f2, ref f3, ref m1, ref m2, ref m3);

            // Conversion and output below still run when ret is nonzero.
            Utilities.CheckRet(ret);
            // Forces use the Force unit and moments the Moment unit; StepNum and the text arrays
            // are passed through unconverted.
            Utilities.ConvertFromDefaultUnits(ref f1, Utilities.Unit.Force);
            Utilities.ConvertFromDefaultUnits(ref f2, Utilities.Unit.Force);
            Utilities.ConvertFromDefaultUnits(ref f3, Utilities.Unit.Force);
            Utilities.ConvertFromDefaultUnits(ref m1, Utilities.Unit.Moment);
            Utilities.ConvertFromDefaultUnits(ref m2, Utilities.Unit.Moment);
            Utilities.ConvertFromDefaultUnits(ref m3, Utilities.Unit.Moment);

            //Output
            _ = DA.SetData("Ret", ret);
            _ = DA.SetData("NumberResults", nRes);
            // Obj entries can be blank for results with no point object, so don't filter on it or
            // the lists fall out of step with Elm.
            _ = DA.SetDataList("Obj", obj.ToList());
            _ = DA.SetDataList("Elm", elm.ToList());
            _ = DA.SetDataList("LoadCase", loadcase.ToList());
            _ = DA.SetDataList("StepType", stepType.ToList());
            _ = DA.SetDataList("StepNum", stepNum.ToList());
            _ = DA.SetDataList("F1", f1.ToList());
            _ = DA.SetDataList("F2", f2.ToList());
            _ = DA.SetDataList("F3", f3.ToList());
            _ = DA.SetDataList("M1", m1.ToList());
            _ = DA.SetDataList("M2", m2.ToList());
            _ = DA.SetDataList("M3", m3.ToList());
        }

        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// </summary>
        protected override Bitmap Icon
        {
            get
            {
                Bitmap b = Resources.DrawJointObjects; b.MakeTransparent(); return b;
            }
        }

        /// <summary>
        /// Each component must have a unique Guid to identify it. 
        /// It is vital this Guid doesn't change otherwise old ghx files 
        /// that use the old ID will partially fail during loading.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("07d8b594-d11f-460e-a759-26bea7e6cc16"); }
        }

        /// <summary>
        /// Builds a new parameter on every get, so each call to RegisterInputParams receives its
        /// own instance.
        /// </summary>
        internal static IGH_Param ItemTypeElm
        {
            get
            {
                var param = new Grasshopper.Kernel.Parameters.Param_Integer() { Name = "ItemTypeElm", NickName = "ITE", Description = "This is one of the following items in the eItemTypeElm enumeration. If this item is ObjectElm, the result request is for the point element corresponding to the point object specified by the Name item. If this item is Element, the result request is for the point element specified by the Name item. If this item is GroupElm, the result request is for all point elements directly or indirectly specified in the group specified by the Name item. If this item is SelectionElm, the result request is for all point elements directly or indirectly selected and the Name item is ignored.", Access = GH_ParamAccess.item, Optional = true };
                // Each label carries the integer it sends, and these integers must keep matching
                // the eItemTypeElm values used by the cast in SolveInstance.
                param.AddNamedValue("ObjectElm, 0", 0);
                param.AddNamedValue("Element, 1", 1);
                param.AddNamedValue("GroupElm, 2", 2);
                param.AddNamedValue("SelectionElm, 3", 3);
                // Persistent default of 0 makes the input usable when unconnected, which is why it
                // can be marked Optional.
                param.SetPersistentData(new object[] { 0 });

                return param;
            }
        }
    }
}
