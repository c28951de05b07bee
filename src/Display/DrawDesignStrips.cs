/*
 * Turns Grasshopper curves into concrete-slab design strips by staging rows for two database
 * tables, "Strip Object Connectivity" and "Concrete Slab Design Overwrites - Strip Based", then
 * applying both together. BeforeSolveInstance reads existing design strip names and clears both
 * buffers. Each SolveInstance call with Run true deletes any strip of the same name, splits the
 * curve into segments, adds model points at segment ends and buffers one row per segment in each
 * table. AfterSolveInstance appends every non-empty buffer to its table, writes it back and
 * applies the edits once, showing the import log as an error on fatal errors.
 */
using CSiAPIv1;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Grasshopper.Kernel;
using Kudu;
using Rhino.Geometry;

namespace Kudu.Display
{
    public class DrawDesignStrips : GH_Component
    {
        /// <summary>
        /// Design strip names in the model when the solution starts. They decide whether an
        /// incoming name replaces an existing strip.
        /// </summary>
        List<string> names;
        /// <summary>
        /// Row-major cells for the connectivity table, one row per curve segment.
        /// </summary>
        List<string> tableDataAppendixA;
        int numberRecordsToAppendA;
        /// <summary>
        /// Row-major cells for the strip-based overwrites table. It grows in step with the A
        /// buffer, adding one row per segment.
        /// </summary>
        List<string> tableDataAppendixB;
        int numberRecordsToAppendB;

        public DrawDesignStrips()
          : base("Draw Design Strips", "DrwDsgnStrps", "CSiAPIv1.SapModel.DatabaseTables().", "Kudu", "&Draw")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }

        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.tertiary;
            }
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
            pManager.AddCurveParameter("Curve", "C", "Curve", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            // The default widths depend on the unit system read at registration: 72 for Imperial,
            // 2 for SI and 0 for anything else. Values are taken in document units and converted
            // in SolveInstance.
            double width = 0;
            if (Utilities.UnitSystem == "Imperial")
            {
                width = 72;
            }
            else if (Utilities.UnitSystem == "SI")
            {
                width = 2;
            }
            pManager.AddNumberParameter("StartWidthLeft", "SWL", "StartWidthLeft", GH_ParamAccess.item, width);
            pManager.AddNumberParameter("StartWidthRight", "SWR", "StartWidthRight", GH_ParamAccess.item, width);
            pManager.AddNumberParameter("EndWidthLeft", "EWL", "EndWidthLeft", GH_ParamAccess.item, width);
            pManager.AddNumberParameter("EndWidthRight", "EWR", "EndWidthRight", GH_ParamAccess.item, width);
            // The table receives this flag as the text "True" or "False".
            pManager.AddBooleanParameter("AutoWiden", "AW", "AutoWiden", GH_ParamAccess.item, false);
            pManager.AddTextParameter("Layer", "L", "Layer", GH_ParamAccess.item, "A");
            pManager.AddTextParameter("DesignType", "DT", "DesignType", GH_ParamAccess.item, "Column Strip");
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
        }

        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
            if (!Utilities.SetConversionFactors()) return;
            names = new List<string>();
            int numberNames = 0;
            string[] myName = new string[0];
            // Names are read once per solution. Strips buffered earlier in the same solution are
            // not yet in the model, so they are not in this list.
            Utilities.SapModel.DesignConcreteSlab.DesignStrip.GetNameList(ref numberNames, ref myName);
            names.AddRange(myName);
            tableDataAppendixA = new List<string>();
            numberRecordsToAppendA = 0;
            tableDataAppendixB = new List<string>();
            numberRecordsToAppendB = 0;
        }

        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
            if (!Utilities.IsAttached()) return;

            // Each table is edited only when its own buffer has rows, so an empty buffer leaves
            // that table untouched.
            if (tableDataAppendixA != null && tableDataAppendixA.Count() != 0)
            {
                // Name of table
                string tableKey = "Strip Object Connectivity";

                string groupName = null;
                int tableVersion = 0;
                string[] fieldsKeysIncluded = new string[0];
                int numberRecords = 0;
                string[] tableData = new string[0];

                // Get column headers of tableKey and save to fieldsKeysIncluded
                Utilities.SapModel.DatabaseTables.GetTableForEditingArray(tableKey, groupName, ref tableVersion, ref fieldsKeysIncluded, ref numberRecords, ref tableData);

                // Grab. Modify. Return.
                tableData = (tableData.Concat(tableDataAppendixA.ToArray())).ToArray();
                // Example: 4 existing strip rows plus a three-segment curve gives 7 records.
                numberRecords += numberRecordsToAppendA;
                Utilities.SapModel.DatabaseTables.SetTableForEditingArray(tableKey, ref tableVersion, ref fieldsKeysIncluded, numberRecords, ref tableData);
            }

            if (tableDataAppendixB != null && tableDataAppendixB.Count() != 0)
            {
                // Name of table
                string tableKey = "Concrete Slab Design Overwrites - Strip Based";

                string groupName = null;
                int tableVersion = 0;
                string[] fieldsKeysIncluded = new string[0];
                int numberRecords = 0;
                string[] tableData = new string[0];

                // Get column headers of tableKey and save to fieldsKeysIncluded
                Utilities.SapModel.DatabaseTables.GetTableForEditingArray(tableKey, groupName, ref tableVersion, ref fieldsKeysIncluded, ref numberRecords, ref tableData);

                // Grab. Modify. Return.
                tableData = (tableData.Concat(tableDataAppendixB.ToArray())).ToArray();
                numberRecords += numberRecordsToAppendB;
                Utilities.SapModel.DatabaseTables.SetTableForEditingArray(tableKey, ref tableVersion, ref fieldsKeysIncluded, numberRecords, ref tableData);
            }

            // Apply runs once, after both tables are staged, so both sets of edits enter the model
            // in one apply call.
            if ((tableDataAppendixA != null && tableDataAppendixA.Count() != 0) || (tableDataAppendixB != null && tableDataAppendixB.Count() != 0))
            {
                // Apply edited tables
                bool fillImportLog = true;
                int numFatalErrors = 0;
                int numErrorMsgs = 0;
                int numWarnMsgs = 0;
                int numInfoMsgs = 0;
                string importLog = null;
                Utilities.SapModel.DatabaseTables.ApplyEditedTables(fillImportLog, ref numFatalErrors, ref numErrorMsgs, ref numWarnMsgs, ref numInfoMsgs, ref importLog);
                // Only fatal errors raise a message; error and warning counts are not checked.
                // When importLog is null, a fixed text is shown instead.
                if (numFatalErrors > 0)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, importLog ?? "Applying the edited table failed.");
            }
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool Run = false;
            if (!DA.GetData(0, ref Run)) return;
            if (!Run) return;

            if (!Utilities.IsAttached()) return;

            // Input
            Curve Curve = null;
            string Name = null;
            // Neither cut-method value is read from an input, so both go into the rows as null.
            string CutByMethodX = null;
            string CutByMethodY = null;
            double StartWidthLeft = 0;
            double StartWidthRight = 0;
            double EndWidthLeft = 0;
            double EndWidthRight = 0;
            bool AutoWiden = false;
            string Layer = null;
            string DesignType = null;
            string AutoWidenStr = null;

            DA.GetData(1, ref Curve);
            DA.GetData(2, ref Name);
            DA.GetData(3, ref StartWidthLeft);
            DA.GetData(4, ref StartWidthRight);
            DA.GetData(5, ref EndWidthLeft);
            DA.GetData(6, ref EndWidthRight);
            DA.GetData(7, ref AutoWiden);
            DA.GetData(8, ref Layer);
            DA.GetData(9, ref DesignType);
            // Widths are converted to model units before being written as text into the rows.
            Utilities.ConvertToDefaultUnits(ref StartWidthLeft, Utilities.Unit.AbsoluteDistance);
            Utilities.ConvertToDefaultUnits(ref StartWidthRight, Utilities.Unit.AbsoluteDistance);
            Utilities.ConvertToDefaultUnits(ref EndWidthLeft, Utilities.Unit.AbsoluteDistance);
            Utilities.ConvertToDefaultUnits(ref EndWidthRight, Utilities.Unit.AbsoluteDistance);

            if (AutoWiden) AutoWidenStr = "True";
            else AutoWidenStr = "False";

            // Deleting an existing strip of this name lets the new rows define it afresh.
            if (names.Contains(Name))
            {
                Utilities.SapModel.DesignConcreteSlab.DesignStrip.Delete(Name);
            }

            // Each segment of a polyline or polycurve yields one record in each table; a
            // single-segment curve yields one.
            Curve[] curveSegments = Curve.DuplicateSegments();
            int numCurveSegments = curveSegments.Length;

            for (int i = 0; i < numCurveSegments; ++i)
            {
                // Strip Object Connectivity
                string[] row1 = new string[0]; //Strip Object
                string[] row2 = new string[0]; //Concrete Slab Design Overwrites - Strip Based

                double X = 0;
                double Y = 0;
                double Z = 0;

                double X_2 = 0;
                double Y_2 = 0;
                double Z_2 = 0;

                // The first segment's row carries both its start and end points and the
                // strip-level fields (auto-widen, layer, cut method). Later rows add only the next
                // end point and leave those fields blank.
                if (i == 0)
                {
                    X = curveSegments[i].PointAtStart.X;
                    Y = curveSegments[i].PointAtStart.Y;
                    Z = curveSegments[i].PointAtStart.Z;
                    X_2 = curveSegments[i].PointAtEnd.X;
                    Y_2 = curveSegments[i].PointAtEnd.Y;
                    Z_2 = curveSegments[i].PointAtEnd.Z;

                    string pointName1 = null;
                    string pointName2 = null;

                    // Coordinates are converted to model units before the points are created.
                    Utilities.ConvertToDefaultUnits(ref X, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertToDefaultUnits(ref Y, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertToDefaultUnits(ref Z, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertToDefaultUnits(ref X_2, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertToDefaultUnits(ref Y_2, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertToDefaultUnits(ref Z_2, Utilities.Unit.AbsoluteDistance);

                    // AddCartesian returns the generated point names by reference, and the row
                    // then refers to those names.
                    Utilities.SapModel.PointObj.AddCartesian(X, Y, Z, ref pointName1);
                    Utilities.SapModel.PointObj.AddCartesian(X_2, Y_2, Z_2, ref pointName2);

                    // The connectivity layout depends on the host program name. The ETABS row has
                    // eleven cells with CutByMethodX after the name; the other layout has ten.
                    if (Utilities.SAPObjectName == "CSI.ETABS.API.ETABSObject")
                    {
                        row1 = new string[] { Name, CutByMethodX, pointName1, pointName2, StartWidthLeft.ToString(), StartWidthRight.ToString(), EndWidthLeft.ToString(), EndWidthRight.ToString(), AutoWidenStr, Layer, CutByMethodY }; //Strip Object
                    }
                    else if (Utilities.SAPObjectName == "CSI.SAFE.API.ETABSObject")
                    {
                        row1 = new string[] { Name, pointName1, pointName2, StartWidthLeft.ToString(), StartWidthRight.ToString(), EndWidthLeft.ToString(), EndWidthRight.ToString(), AutoWidenStr, Layer, CutByMethodY }; //Strip Object
                    }
                    // Identical overwrite row for every segment: name, layer and design type,
                    // followed by fixed settings.
                    row2 = new string[] { Name, Layer, DesignType, "Yes", "No", "", "From Preferences", "", "", "1"}; // Concrete Slab Design Overwrites - Strip Based

                    tableDataAppendixA.AddRange(row1);
                    tableDataAppendixB.AddRange(row2);
                }
                else
                {
                    // Only the end point is read, because the start of this segment is the
                    // previous segment's end, which already has a model point.
                    X_2 = curveSegments[i].PointAtEnd.X;
                    Y_2 = curveSegments[i].PointAtEnd.Y;
                    Z_2 = curveSegments[i].PointAtEnd.Z;

                    string pointName2 = null;

                    Utilities.ConvertToDefaultUnits(ref X_2, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertToDefaultUnits(ref Y_2, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertToDefaultUnits(ref Z_2, Utilities.Unit.AbsoluteDistance);

                    // The coordinates are given in the "Global" coordinate system.
                    Utilities.SapModel.PointObj.AddCartesian(X_2, Y_2, Z_2, ref pointName2, pointName2, "Global");

                    if (Utilities.SAPObjectName == "CSI.ETABS.API.ETABSObject")
                    {
                        // Continuation row: the name, the new end point and the widths, with the
                        // strip-level cells left blank.
                        row1 = new string[] { Name, "", "", pointName2, StartWidthLeft.ToString(), StartWidthRight.ToString(), EndWidthLeft.ToString(), EndWidthRight.ToString(), "", "", "" }; //Strip Object
                    }
                    else if (Utilities.SAPObjectName == "CSI.SAFE.API.ETABSObject")
                    {
                        row1 = new string[] { Name, "", pointName2, StartWidthLeft.ToString(), StartWidthRight.ToString(), EndWidthLeft.ToString(), EndWidthRight.ToString(), "", "", "" }; //Strip Object
                    }
                    row2 = new string[] { Name, Layer, DesignType, "Yes", "No", "", "From Preferences", "", "", "1" }; // Concrete Slab Design Overwrites - Strip Based

                    tableDataAppendixA.AddRange(row1);
                    tableDataAppendixB.AddRange(row2);
                }
                // One record per segment in each table, so the two counts always stay equal.
                numberRecordsToAppendA += 1;
                numberRecordsToAppendB += 1;
            }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                System.Drawing.Bitmap icon = Kudu.Properties.Resources.DrawDesignStrips;
                icon.MakeTransparent();
                return icon;
            }
        }

        public override Guid ComponentGuid
        {
            // Grasshopper identifies the component in saved definitions by this value, so changing
            // it stops existing files from finding it.
            get { return new Guid("b1791e0d-6994-41f4-bf9f-b5ef147d4955"); }
        }
    }
}
