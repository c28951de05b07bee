/*
 * Grasshopper component that appends rows to a database table of the attached model: SolveInstance
 * reads the current table, adds the user's rows and stages the result, and AfterSolveInstance
 * commits it. BeforeSolveInstance resets the two fields, so each solution starts with no pending
 * user data and with the cancel step still due. SolveInstance discards any earlier pending edits
 * before it stages the combined table. AfterSolveInstance calls ApplyEditedTables only when
 * SolveInstance left a non-empty TableDataUser, so nothing is committed when Run? is false or no
 * rows arrive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Grasshopper.Kernel;

namespace Kudu.Edit
{
    public class InteractiveDatabase : GH_Component
    {
        /// <summary>
        /// Holds the flat TableData rows from SolveInstance and acts as the flag that
        /// AfterSolveInstance checks. Each SolveInstance call reassigns it, so the check sees
        /// whatever the last call left: null if the call returned before reading data, empty if
        /// TableData was missing.
        /// </summary>
        private List<string> TableDataUser;
        /// <summary>
        /// Keeps CancelTableEditing to the first SolveInstance call of a solution, so later calls
        /// in the same solution do not throw away edits that earlier calls staged.
        /// </summary>
        private bool TableEditsCancelled;
        public InteractiveDatabase()
            : base("Interactive Database", "IntrctvDtbs", "CSiAPIv1.SapModel.DatabaseTables.SetTableForEditingArray().", "Kudu", "#Edit")
        {
        }
        /// <summary>
        /// Puts the component in the fourth exposure group of the ribbon panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.quarternary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Defaults to false, so the component does nothing until the user switches Run? on.
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
            pManager.AddTextParameter("TableKey", "TK", "Input Item: The table key of the table for which data is requested.", GH_ParamAccess.item);
            pManager.AddTextParameter("FieldKeysIncluded", "FKI", "Input Item: A list listing the field keys associated with the specified table for which data is reported in the order it is reported in the TableData list. These are essentially the column headers of the data returned in TableData.", GH_ParamAccess.list);
            pManager.AddTextParameter("TableData", "TD", "Input Item: A list of the table data, excluding headers, returned row by row.", GH_ParamAccess.list);

            // Only FieldKeysIncluded can be left unconnected; when it is empty, SolveInstance
            // takes the first branch and the user rows must cover every field of the table.
            pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Ret", "R", "Returns 0 if the function executes correctly, otherwise returns nonzero.", GH_ParamAccess.item);
        }
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
            TableDataUser = null;
            // Both resets are needed: without the first, a stale list would trigger
            // ApplyEditedTables again, and without the second, no later solution would cancel
            // pending edits.
            TableEditsCancelled = false;
        }
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
            if (TableDataUser != null && TableDataUser.Count() > 0)
            {
                bool FillImportLog = true;
                int NumFatalErrors = 0;
                int NumErrorMsgs = 0;
                int NumWarnMsgs = 0;
                int NumInfoMsgs = 0;
                string ImportLog = null;
                int RetApply = Utilities.SapModel.DatabaseTables.ApplyEditedTables(FillImportLog, ref NumFatalErrors,
                    ref NumErrorMsgs, ref NumWarnMsgs, ref NumInfoMsgs, ref ImportLog);
                // Only a nonzero return or fatal or error counts raise a message; warnings and
                // info entries in the log are ignored.
                if (RetApply != 0 || NumFatalErrors > 0 || NumErrorMsgs > 0)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "ApplyEditedTables failed. " + ImportLog);
            }
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool runMe = false;
            if (!DA.GetData("Run?", ref runMe)) return;
            if (!runMe) return;
            if (!Utilities.IsAttached()) return;

            string TableKey = null;
            DA.GetData("TableKey", ref TableKey);
            List<string> FieldKeysIncluded_ = new List<string>();
            DA.GetDataList(2, FieldKeysIncluded_);
            string[] FieldKeysIncluded = FieldKeysIncluded_.ToArray();
            TableDataUser = new List<string>();
            // If TableData is missing, the call returns here with TableDataUser empty, so
            // AfterSolveInstance applies nothing.
            if (!DA.GetDataList(3, TableDataUser)) return;
            string[] TableData = TableDataUser.ToArray();
            string GroupName = null;
            int TableVersion = 0;
            string[] FieldsKeysIncluded = new string[] { };
            int NumberRecords = 0;
            string[] TableData_OLD = new string[] { };
            int Ret = 0;

            // Discard any pending table edits once per solution so the table read below reflects
            // the model rather than edits that were never applied.
            if (!TableEditsCancelled)
            {
                Utilities.SapModel.DatabaseTables.CancelTableEditing();
                TableEditsCancelled = true;
            }

            // Without field keys, the user rows are assumed to be row-major in the table's own
            // full field order, so they can be appended directly after the existing values.
            if (FieldKeysIncluded_.Count() == 0 || FieldKeysIncluded_ == null)
            {
                Ret = Utilities.SapModel.DatabaseTables.GetTableForEditingArray(TableKey,
                    GroupName, ref TableVersion, ref FieldsKeysIncluded,
                    ref NumberRecords, ref TableData_OLD);
                if (Ret != 0 || FieldsKeysIncluded.Count() == 0)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "The table " + TableKey + " could not be read.");
                    return;
                }

                TableData_OLD = TableData_OLD.Concat(TableData).ToArray();
                // Integer division turns the flat value count into records. Example: 3 fields with
                // 2 existing records give 6 values; appending 3 user values gives 9, and 9 / 3 = 3
                // records.
                NumberRecords = TableData_OLD.Count() / FieldsKeysIncluded.Count();

                // Only stages the edit; the table changes in the model once AfterSolveInstance
                // runs ApplyEditedTables.
                Ret = Utilities.SapModel.DatabaseTables.SetTableForEditingArray(TableKey, ref TableVersion,
                    ref FieldsKeysIncluded, NumberRecords, ref TableData_OLD);
            }
            else
            {
                Ret = Utilities.SapModel.DatabaseTables.GetTableForEditingArray(TableKey,
                    GroupName, ref TableVersion, ref FieldsKeysIncluded,
                    ref NumberRecords, ref TableData_OLD);
                if (Ret != 0 || FieldsKeysIncluded.Count() == 0)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "The table " + TableKey + " could not be read.");
                    return;
                }

                List<int> idx_fields_parameters = new List<int>();
                for (var i = 0; i < FieldKeysIncluded_.Count(); i++)
                {
                    // Maps each requested key to its column in the table's field list. Example:
                    // table fields [A, B, C] and keys [C, A] give indices [2, 0]; an unknown key
                    // yields -1.
                    idx_fields_parameters.Add(FieldsKeysIncluded.ToList().IndexOf(FieldKeysIncluded_[i]));
                }

                if (idx_fields_parameters.Contains(-1))
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "A field key in FieldKeysIncluded is not in the table " + TableKey + ".");
                    return;
                }

                var TableData_OLD_sort = new List<string>();

                // Rebuilds every existing row with only the requested columns, in the user's
                // order, so the old rows share the layout of the appended user rows.
                for (var i = 0; i < TableData_OLD.Count() / FieldsKeysIncluded.Count(); i++)
                {
                    for (var j = 0; j < idx_fields_parameters.Count(); j++)
                    {
                        // Row-major lookup: with 3 table fields and indices [2, 0], row i = 1
                        // takes TableData_OLD[5] and then TableData_OLD[3].
                        TableData_OLD_sort.Add(TableData_OLD[i * FieldsKeysIncluded.Count() + idx_fields_parameters[j]]);
                    }
                }

                TableData_OLD_sort.AddRange(TableDataUser);

                var TableData_New = TableData_OLD_sort.ToArray();
                // The record count uses the user's key count, because every row now holds only
                // those columns.
                NumberRecords = TableData_New.Count() / FieldKeysIncluded.Count();

                // Stages the table with the user's field list, so fields not named there are not
                // sent for these records.
                Ret = Utilities.SapModel.DatabaseTables.SetTableForEditingArray(TableKey, ref TableVersion,
                    ref FieldKeysIncluded, NumberRecords, ref TableData_New);
            }

            Utilities.CheckRet(Ret);
            // Ret reports the staging call, not the later apply step, whose failure appears only
            // as a runtime message.
            DA.SetData(0, Ret);
        }
        protected override Bitmap Icon
        {
            get
            {
                Bitmap Im = Properties.Resources.DisplayShowTables;
                Im.MakeTransparent();
                return Im;
            }
        }
        public override Guid ComponentGuid
        {
            // Fixed identifier that Grasshopper uses to match this component in saved definitions;
            // changing it breaks existing files.
            get { return new Guid("7ac77588-cc17-4b0d-89d5-394ef7f8b58b"); }
        }
    }
}
