/*
 * Grasshopper component that collects rows for the "Shell Uniform Load Sets" database table during
 * a solution and writes them to the model in one batch afterwards. BeforeSolveInstance resets the
 * shared lists, and each SolveInstance call appends one four-cell row plus its name.
 * AfterSolveInstance then reads the editable table, drops existing records whose first cell
 * matches a collected name, and appends the new rows. Finally it calls SetTableForEditingArray and
 * ApplyEditedTables and outputs the apply result once per collected row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Grasshopper.Kernel;
using Rhino.Geometry;

namespace Kudu.Define
{
    public class DefineShellUniformLoadSets : GH_Component
    {
        /// <summary>
        /// Flat cell list of the rows queued this solution, four strings per row.
        /// </summary>
        List<string> tableDataAppendix;
        /// <summary>
        /// Count of rows queued, used to size the output list.
        /// </summary>
        int numberRecordsToAppend;
        /// <summary>
        /// Names queued this solution, used to find existing records to replace.
        /// </summary>
        List<string> nameList;
        public DefineShellUniformLoadSets()
            : base("Define Shell Uniform Load Sets", "DfnShllUnfrmLdSts", "CSiAPIv1.SapModel.DatabaseTables.GetTableForDisplayArray().", "Kudu", "%Define")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddTextParameter("LoadPattern", "LP", "LoadPattern", GH_ParamAccess.item);
            pManager.AddNumberParameter("LoadValue", "LV", "LoadValue", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Ret", "R", "Ret", GH_ParamAccess.item);
        }
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
            if (!Utilities.SetConversionFactors())
            {
                return;
            }
            // The lists are rebuilt here on every solution, so rows from earlier runs are not
            // resent. The rebuild happens only after SetConversionFactors succeeds.
            tableDataAppendix = new List<string>();
            numberRecordsToAppend = 0;
            nameList = new List<string>();
        }
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
            if (!Utilities.IsAttached())
            {
                return;
            }

            // The null check covers the case where the lists were never created. An empty list
            // means no row was queued, and then the table is left untouched.
            if (tableDataAppendix != null)
            {
                if (System.Linq.Enumerable.Count(tableDataAppendix) != 0)
                {
                    string tableKey = "Shell Uniform Load Sets";
                    string groupName = null;
                    int tableVersion = 0;
                    string[] fieldsKeysIncluded = new string[] { };
                    int numberRecords = 0;
                    string[] tableData = new string[] { };
                    int ret = Utilities.SapModel.DatabaseTables.GetTableForEditingArray(tableKey, groupName, ref tableVersion, ref fieldsKeysIncluded, ref numberRecords, ref tableData);


                    List<string> newTableData = System.Linq.Enumerable.ToList(tableData);
                    // The HashSet drops repeated names, so each name is searched for only once.
                    List<string> noDuplicatenameList = System.Linq.Enumerable.ToList(new HashSet<string>(nameList));

                    for (int i = 0; i < noDuplicatenameList.Count; i++)
                    {
                        // Walking j downwards means the removals only shift cells that have
                        // already been checked.
                        for (int j = newTableData.Count - 1; j >= 0; j--)
                        {
                            // Only cells at the start of a record are compared with the name. For
                            // example, with 4 fields, cells 0, 4 and 8 are compared. A match at
                            // cell 8 removes cells 8 to 11, because each RemoveAt(8) pulls the
                            // next cell into place.
                            if (j % fieldsKeysIncluded.Length == 0 && newTableData[j] == noDuplicatenameList[i])
                            {
                                for (int k = 0; k < fieldsKeysIncluded.Length; k++)
                                {
                                    newTableData.RemoveAt(j);
                                }
                            }
                        }
                    }

                    int tableVersion2 = newTableData.Count;
                    tableData = newTableData.ToArray();


                    tableData = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(tableData, tableDataAppendix.ToArray()));
                    // The record count is the total cell count divided by the field count. For
                    // example, 3 remaining records of 4 fields plus 2 queued rows give 20 cells,
                    // which is 5 records.
                    numberRecords = tableData.Length / fieldsKeysIncluded.Length;
                    ret = Utilities.SapModel.DatabaseTables.SetTableForEditingArray(tableKey, ref tableVersion, ref fieldsKeysIncluded, numberRecords, ref tableData);
                    if (ret != 0)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "SetTableForEditingArray returned " + ret + ".");
                    }
                }
            }

            if (tableDataAppendix != null)
            {
                if (System.Linq.Enumerable.Count(tableDataAppendix) != 0)
                {
                    bool fillImportLog = true;
                    int numFatalErrors = 0;
                    int numErrorMsgs = 0;
                    int numWarnMsgs = 0;
                    int numInfoMsgs = 0;
                    string importLog = null;
                    // ApplyEditedTables runs only when rows were queued. Warnings and info
                    // messages are counted but not reported.
                    int ret = Utilities.SapModel.DatabaseTables.ApplyEditedTables(fillImportLog, ref numFatalErrors, ref numErrorMsgs, ref numWarnMsgs, ref numInfoMsgs, ref importLog);
                    if (ret != 0 || numFatalErrors > 0 || numErrorMsgs > 0)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "ApplyEditedTables returned " + ret + " with " + numFatalErrors + " fatal errors and " + numErrorMsgs + " errors. " + importLog);
                    }
                    // Each item collected gets the return of applying the table.
                    Params.Output[0].AddVolatileDataList(new Grasshopper.Kernel.Data.GH_Path(0), System.Linq.Enumerable.Repeat(ret, numberRecordsToAppend));
                }
            }

        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool gh_run = false;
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

            //data temp
            string Name = null;
            string LoadPattern = null;
            double LoadValue = 0;
            // The GetData results are ignored, so a missing input leaves Name or LoadPattern null,
            // or LoadValue at 0, and the row is still queued.
            DA.GetData(1, ref Name);
            DA.GetData(2, ref LoadPattern);
            DA.GetData(3, ref LoadValue);
            // The value is converted in place as a force per area before it is written into the
            // row as text.
            Utilities.ConvertToDefaultUnits(ref LoadValue, Utilities.Unit.Force_Area);

            string[] tableRowInfo = new string[] { };
            // The fourth cell is left null, making each queued row four cells long.
            tableRowInfo = new string[] { Name, LoadPattern, LoadValue.ToString(), null };
            tableDataAppendix.AddRange(tableRowInfo);
            nameList.Add(Name);
            numberRecordsToAppend++;


        }
        protected override System.Drawing.Bitmap Icon { get { System.Drawing.Bitmap icon = Kudu.Properties.Resources.AssignShellLoads; icon.MakeTransparent(); return icon; } }
        public override Guid ComponentGuid { get { return new Guid("1d9328f8-5aa6-40e0-ba53-72fc7c82f25c"); } }
    }
}
