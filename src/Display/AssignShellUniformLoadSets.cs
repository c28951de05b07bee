/*
 * Collects uniform-load-set assignments during a Grasshopper solution and writes them into the
 * model's "Area Load Assignments - Uniform Load Sets" database table in one batch.
 * BeforeSolveInstance clears the shared buffer and record count. Each SolveInstance call with Run
 * true appends one two-cell row: the area name, then the load set. AfterSolveInstance reads the
 * current table, appends the buffered cells, writes the table back and applies the edits. The
 * single return code from applying the edits is repeated once per buffered row, so the output list
 * lines up with the inputs.
 */
using CSiAPIv1;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Grasshopper.Kernel;
using Kudu;

namespace Kudu.Display
{
    public class AssignShellUniformLoadSets : GH_Component
    {
        /// <summary>
        /// Flat, row-major buffer of new cells. Each record adds exactly two strings, so its length
        /// is always twice numberRecordsToAppend.
        /// </summary>
        List<string> tableDataAppendix;
        /// <summary>
        /// Number of records buffered in the current solution. It is added to the existing record
        /// count before the table is written back.
        /// </summary>
        int numberRecordsToAppend;

        public AssignShellUniformLoadSets()
          : base("Assign Shell Uniform Load Sets", "AssgnShllUnfrmLdSts", "CSiAPIv1.SapModel.DatabaseTables().", "Kudu", "+Assign")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }

        /// <summary>
        /// Secondary exposure places the component in the second group of its ribbon panel.
        /// </summary>
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.secondary;
            }
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
            pManager.AddTextParameter("UniqueName", "UN", "UniqueName", GH_ParamAccess.item);
            pManager.AddTextParameter("LoadSet", "LS", "LoadSet", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Ret", "R", "Returns 0 if the function executes correctly, otherwise returns nonzero.", GH_ParamAccess.item);
        }

        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
            // Reset for every solution so that rows buffered by an earlier run are never appended
            // a second time.
            tableDataAppendix = new List<string>();
            numberRecordsToAppend = 0;
        }

        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
            // With no model attached, the buffered rows are dropped and nothing is written.
            if (!Utilities.IsAttached()) return;

            if (tableDataAppendix != null && tableDataAppendix.Count() != 0)
            {

                // Name of table
                string tableKey = "Area Load Assignments - Uniform Load Sets";

                string groupName = null;
                int tableVersion = 0;
                // These start empty and are filled by reference with the table's current version,
                // field keys, record count and flat cell data.
                string[] fieldsKeysIncluded = new string[0];
                int numberRecords = 0;
                string[] tableData = new string[0];

                // Get column headers of tableKey and save to fieldsKeysIncluded
                Utilities.SapModel.DatabaseTables.GetTableForEditingArray(tableKey, groupName, ref tableVersion, ref fieldsKeysIncluded, ref numberRecords, ref tableData);

                // Grab. Modify. Return.
                tableData = (tableData.Concat(tableDataAppendix.ToArray())).ToArray();
                // Example: 10 existing records plus 3 buffered ones gives 13, and the 6 appended
                // cells follow the existing cells in the flat array.
                numberRecords += numberRecordsToAppend;
                // This only stages the edited table. The model does not change until
                // ApplyEditedTables runs below.
                Utilities.SapModel.DatabaseTables.SetTableForEditingArray(tableKey, ref tableVersion, ref fieldsKeysIncluded, numberRecords, ref tableData);
            }

            if (tableDataAppendix != null && tableDataAppendix.Count() != 0)
            {
                // Apply edited tables
                bool fillImportLog = true;
                int numFatalErrors = 0;
                int numErrorMsgs = 0;
                int numWarnMsgs = 0;
                int numInfoMsgs = 0;
                string importLog = null;
                // fillImportLog true asks for the log text in importLog. Only ret is reported; the
                // fatal, error and warning counts are not inspected here.
                int ret = Utilities.SapModel.DatabaseTables.ApplyEditedTables(fillImportLog, ref numFatalErrors, ref numErrorMsgs, ref numWarnMsgs, ref numInfoMsgs, ref importLog);
                // Each pair appended gets the return of applying the table.
                Params.Output[0].AddVolatileDataList(new Grasshopper.Kernel.Data.GH_Path(0), Enumerable.Repeat(ret, numberRecordsToAppend));
            }
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool Run = false;
            // When the Run input has no data or is false, the call adds nothing, so that branch
            // contributes no row and no output.
            if (!DA.GetData(0, ref Run)) return;
            if (!Run) return;

            if (!Utilities.IsAttached()) return;

            string UniqueName = null;
            string LoadSet = null;

            DA.GetData(1, ref UniqueName);
            DA.GetData(2, ref LoadSet);

            // One record: the area's unique name followed by the load set name. Missing inputs
            // stay null and go into the table as null cells.
            string[] row = new String[] { UniqueName, LoadSet };

            tableDataAppendix.AddRange(row);
            // Counts records, not cells, because each row contributes two strings.
            numberRecordsToAppend += 1;
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                System.Drawing.Bitmap icon = Kudu.Properties.Resources.AssignShellLoads;
                // MakeTransparent with no argument treats the bitmap's lower-left pixel colour as
                // transparent.
                icon.MakeTransparent();
                return icon;
            }
        }

        public override Guid ComponentGuid
        {
            // Grasshopper identifies the component in saved definitions by this value, so changing
            // it stops existing files from finding it.
            get { return new Guid("65a4421d-b019-4507-a40b-a60ca1e7259a"); }
        }
    }
}
