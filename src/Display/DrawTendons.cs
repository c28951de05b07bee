/*
 * Creates tendon objects from Grasshopper curves by staging rows for the "Tendon Object
 * Connectivity" database table and applying them once per solution. BeforeSolveInstance clears the
 * buffer and reads existing tendon names. Each SolveInstance call with Run true deletes a
 * same-named tendon, adds a named model point at every segment vertex and buffers two rows per
 * segment. AfterSolveInstance appends the buffered rows to the table, writes it back and applies
 * it, showing the import log as an error when fatal errors occur.
 */
using CSiAPIv1;
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Kudu;
using Rhino.Geometry;

namespace Kudu.Display
{
    public class DrawTendons : GH_Component
    {
        /// <summary>
        /// Row-major cells for the connectivity table. Every row built in SolveInstance has 27
        /// cells.
        /// </summary>
        List<string> tableDataAppendix;
        int numberRecordsToAppend;
        /// <summary>
        /// Tendon names in the model at the start of the solution, used to replace a tendon that
        /// has the same name.
        /// </summary>
        List<string> names;

        public DrawTendons()
          : base("Draw Tendons", "DrwTndns", "CSiAPIv1.SapModel.DatabaseTables().", "Kudu", "&Draw")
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
            pManager.AddTextParameter("Layer", "L", "Layer", GH_ParamAccess.item, "A");
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
        }

        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
            if (!Utilities.SetConversionFactors()) return;
            tableDataAppendix = new List<string>();
            numberRecordsToAppend = 0;
            names = new List<string>();
            int numberNames = 0;
            string[] myName = new string[0];
            Utilities.SapModel.TendonObj.GetNameList(ref numberNames, ref myName);
            names.AddRange(myName);
        }

        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
            if (!Utilities.IsAttached()) return;

            // Skipped when nothing was buffered, so a solution with Run false never touches the
            // table.
            if (tableDataAppendix != null && tableDataAppendix.Count() != 0)
            {
                // Name of table
                string tableKey = "Tendon Object Connectivity";

                string groupName = null;
                int tableVersion = 0;
                string[] fieldsKeysIncluded = new string[0];
                int numberRecords = 0;
                string[] tableData = new string[0];

                // Get column headers of tableKey and save to fieldsKeysIncluded
                Utilities.SapModel.DatabaseTables.GetTableForEditingArray(tableKey, groupName, ref tableVersion, ref fieldsKeysIncluded, ref numberRecords, ref tableData);

                // Grab. Modify. Return.
                tableData = (tableData.Concat(tableDataAppendix.ToArray())).ToArray();
                // Example: 6 existing rows plus one two-segment curve, which buffers 4 rows, gives
                // 10.
                numberRecords += numberRecordsToAppend;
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
                Utilities.SapModel.DatabaseTables.ApplyEditedTables(fillImportLog, ref numFatalErrors, ref numErrorMsgs, ref numWarnMsgs, ref numInfoMsgs, ref importLog);
                // Only fatal errors raise a message. When importLog is null, a fixed text is shown
                // instead.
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

            //Input
            string Name = null;
            Curve Curve = null;
            int NumberPoints = 0;
            string PointJt = null;
            int PointOrd = 0;
            string PointType = null;
            int PointUnti = 0;
            string Layer = null;
            string NumberPointsText = null;
            string SegmentType = null;

            DA.GetData(1, ref Curve);
            DA.GetData(2, ref Name);
            DA.GetData(3, ref Layer);

            // An existing tendon with this name is deleted so the new rows define it afresh.
            if (names.Contains(Name))
            {
                Utilities.SapModel.TendonObj.Delete(Name);
            }

            //Input Tendon Propreties
            int nStrands = 1;
            double Offset = 0;
            string Anchor = "None";
            int nAnchor = 1;
            string Stress = "None";
            string Mat = "Linear";
            double A = 1;
            double L = Curve.GetLength();
            // Both InitJack and StressLimit2 are one tenth of the curve length measured before
            // unit conversion. For example, a curve of length 50 gives 5 for each.
            double InitJack = L / 10;
            double StressLimit2 = L / 10;
            double PointRada = 0;
            double PointY = 0;
            string PointZ = null;

            Curve[] curveSegments = Curve.DuplicateSegments();
            int numCurveSegments = curveSegments.Length;
            // A curve of n segments has n + 1 vertices, and each vertex gets one model point.
            NumberPoints = numCurveSegments + 1;
            // The loop writes 2n rows. The first n + 1 rows add a point; the rest have no point
            // name. Example with n = 2: i = 0, 1, 2 create Name-1 to Name-3, and i = 3 has a null
            // PointJt and zero coordinates.
            for (int i = 0; i < numCurveSegments * 2; i++)
            {
                double X = 0;
                double Y = 0;
                double Z = 0;
                if (i < NumberPoints)
                {
                    if (i == 0)
                    {
                        X = curveSegments[0].PointAtStart.X;
                        Y = curveSegments[0].PointAtStart.Y;
                        Z = curveSegments[0].PointAtStart.Z;
                    }
                    else
                    {
                        X = curveSegments[i - 1].PointAtEnd.X;
                        Y = curveSegments[i - 1].PointAtEnd.Y;
                        Z = curveSegments[i - 1].PointAtEnd.Z;
                    }

                    // Points are named after the tendon with a 1-based vertex suffix. The name is
                    // passed as the requested name and also receives the result by reference.
                    PointJt = Name + "-" + (i + 1).ToString();

                    // Coordinates are converted to model units before the point is added and
                    // before X and Y are written into the row.
                    Utilities.ConvertToDefaultUnits(ref X, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertToDefaultUnits(ref Y, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertToDefaultUnits(ref Z, Utilities.Unit.AbsoluteDistance);

                    Utilities.SapModel.PointObj.AddCartesian(X, Y, Z, ref PointJt, PointJt);
                }
                else
                {
                    PointJt = null;
                }

                // Only a tendon's first row carries the point count; the other rows leave that
                // cell null.
                if (i == 0)
                    NumberPointsText = NumberPoints.ToString();
                else
                    NumberPointsText = null;

                // Even rows start a segment: (i + 2) / 2 gives ordinals 1, 2, 3 for i = 0, 2, 4,
                // marked Straight with unit 1. Odd rows use (i + 1) / 2, giving 1 and 2 for i = 1
                // and 3, which repeats the preceding ordinal with unit 2.
                if (i % 2 == 0)
                {
                    PointOrd = (i + 2) / 2;
                    PointType = "Straight";
                    SegmentType = "2";
                    PointUnti = 1;
                }
                else
                {
                    PointOrd = (i + 1) / 2;
                    PointType = null;
                    SegmentType = null;
                    PointUnti = 2;
                }

                // Z is converted but not written. The last cell is PointZ, which stays null, and X
                // and Y hold 0 on rows without a point.
                String[] row = new String[] {
                    Name,
                    NumberPointsText,
                    PointJt,
                    PointOrd.ToString(),
                    PointType,
                    SegmentType,
                    null,
                    PointUnti.ToString(),
                    X.ToString(),
                    Y.ToString(),
                    nStrands.ToString(),
                    Offset.ToString(),
                    Anchor,
                    nAnchor.ToString(),
                    Stress,
                    Mat,
                    A.ToString(),
                    InitJack.ToString(),
                    StressLimit2.ToString(),
                    null,
                    null,
                    PointRada.ToString(),
                    null,
                    null,
                    PointY.ToString(),
                    Layer,
                    PointZ
                };
                tableDataAppendix.AddRange(row);

                // Counts rows, so one curve of n segments adds 2n records.
                numberRecordsToAppend += 1;
            }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                System.Drawing.Bitmap icon = Kudu.Properties.Resources.DrawTendons;
                icon.MakeTransparent();
                return icon;
            }
        }

        public override Guid ComponentGuid
        {
            // Grasshopper identifies the component in saved definitions by this value, so changing
            // it stops existing files from finding it.
            get { return new Guid("79188e1a-4a4e-4879-b591-5627c5e97dce"); }
        }
    }
}
