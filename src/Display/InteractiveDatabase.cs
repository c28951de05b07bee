using System;
using System.Linq;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Rhino.Geometry;

using CSiAPIv1;
using Kudu.Properties;
using System.Drawing;

namespace Kudu.Display
{
    /// <summary>
    /// Grasshopper component that lists a chosen database table (field keys, record count and row
    /// data) from the linked analysis model, for the load cases and combinations named on input.
    /// </summary>
    public class InteractiveDatabase : GH_Component
    {
        /// <summary>
        /// Gate for the display-selection step in SolveInstance; that step runs only while this is
        /// 0, and BeforeSolveInstance sets it to 0 before every solution.
        /// </summary>
        int i;

        /// <summary>
        /// Each implementation of GH_Component must provide a public 
        /// constructor without any arguments.
        /// Category represents the Tab in which the component will appear, 
        /// Subcategory the panel. If you use non-existing tab or panel names, 
        /// new tabs/panels will automatically be created.
        /// </summary>
        public InteractiveDatabase()
            : base("Show Tables", "ShwTbls",
                "CSiAPIv1.SapModel.DatabaseTables.GetTableForDisplayArray().",
                "Kudu", ":Display")
        {
            // The return value is discarded; the call is made once, each time the component is
            // constructed.
            _ = Utilities.GetRhinoDocUnitSystemName();
        }

        /// <summary>
        /// Places the component in the quarternary section of the panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.quarternary;

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
            pManager.AddTextParameter("TableKey", "TK", "Input Item: The table key of the table for which data is requested.", GH_ParamAccess.item);
            // Defaulting to an empty string means an unconnected input still yields a one-item
            // list holding "", not an empty list.
            pManager.AddTextParameter("FieldKeyList", "FKL", "Input Item: A list listing the field keys associated with the specified table for which data is requested.", GH_ParamAccess.list, string.Empty);
            pManager.AddTextParameter("GroupName", "GN", "Input Item: The name of a group for which data will be returned.", GH_ParamAccess.item, string.Empty);
            pManager.AddTextParameter("LoadCaseComboName", "LCCN", "The name of an existing load case or combo.", GH_ParamAccess.list);
            // These indices follow the order of the Add calls above, so reordering the inputs
            // changes which ones are optional.
            pManager[2].Optional = true;
            pManager[3].Optional = true;
            pManager[4].Optional = true;
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Ret", "R", "Returns 0 if the function executes correctly, otherwise returns nonzero.", GH_ParamAccess.item);
            pManager.AddIntegerParameter("TableVersion", "TV", "Returned Item: The version number of the specified table.", GH_ParamAccess.item);
            pManager.AddTextParameter("FieldKeysIncluded", "FKI", "Returned Item: A list listing the field keys associated with the specified table for which data is reported in the order it is reported in the TableData list. These are essentially the column headers of the data returned in TableData.", GH_ParamAccess.item);
            pManager.AddIntegerParameter("NumberRecords", "NR", "Returned Item: The number of records of data returned for each field. This is essentially the number of rows of data.", GH_ParamAccess.item);
            pManager.AddTextParameter("TableData", "TD", "Returned Item: A list of the table data, excluding headers, returned row by row.", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is called before the component solution is computed
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);

            // Reset so the load case and combo selection in SolveInstance runs again on this
            // solution.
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

            //Declare variable(s)
            string tbKey = null;
            List<string> fkl = new List<string>();
            string grpName = null;
            List<string> lclst = new List<string>();

            //Input check/get

            _ = DA.GetData("TableKey", ref tbKey);
            _ = DA.GetDataList("FieldKeyList", fkl);
            _ = DA.GetData("GroupName", ref grpName);
            _ = DA.GetDataList("LoadCaseComboName", lclst);


            // One array serves both setters below, so a single list can mix case names and combo
            // names.
            string[] lc = lclst.ToArray();

            //SetAllLoadCases_And_LoadCombos_Selected_ForDisplay
            if (i == 0)
            {
                Utilities.SapModel.DatabaseTables.SetLoadCasesSelectedForDisplay(ref lc);
                Utilities.SapModel.DatabaseTables.SetLoadCombinationsSelectedForDisplay(ref lc);
            }

            // Passed by ref, so the call may replace this array; the input list fkl is left as it
            // was.
            string[] FieldKeyList = fkl.ToArray();

            //Declare output variable(s)
            int vers = 0;
            // Empty starting values; GetTableForDisplayArray fills these through its ref
            // parameters.
            string[] FieldsKeysIncluded = new string[0];
                int NumberRecords = 0;
                string[] tableData = new string[0];

            // method
            int ret = Utilities.SapModel.DatabaseTables.GetTableForDisplayArray(tbKey, ref FieldKeyList, grpName, ref vers, ref FieldsKeysIncluded, ref NumberRecords, ref tableData);

            // Outputs below are still set when ret is nonzero, so the Ret output shows the failure
            // code alongside whatever the arrays hold.
            Utilities.CheckRet(ret);

            //Output
            _ = DA.SetData("Ret", ret);
            _ = DA.SetData("TableVersion", vers);
            _ = DA.SetDataList("FieldKeysIncluded", FieldsKeysIncluded.ToList());
            _ = DA.SetData("NumberRecords", NumberRecords);
            _ = DA.SetDataList("TableData", tableData.ToList());
        }

        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// </summary>
        protected override Bitmap Icon
        {
            get
            {
                Bitmap b = Resources.DisplayShowTables; b.MakeTransparent(); return b;
            }
        }

        /// <summary>
        /// Each component must have a unique Guid to identify it. 
        /// It is vital this Guid doesn't change otherwise old ghx files 
        /// that use the old ID will partially fail during loading.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Must stay fixed, or saved definitions using this component will no longer find it.
            get { return new Guid("6bb19337-b8a4-4b2b-8545-2c0bd39f055d"); }
        }
    }
}
