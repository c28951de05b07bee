/*
 * Lists every cable object in the attached model through Utilities.SapModel, reads each cable's
 * point coordinates in the Global system, and turns each point set into a polyline curve. It does
 * this only when the Run input is true and the unit conversion factors can be set.
 * BeforeSolveInstance passes this component to Utilities.SetGH_ActiveObject before solving, and
 * AfterSolveInstance calls SetSapModelTempPresentUnits afterwards, but only when Utilities reports
 * it is attached. Each name yields one return code and one curve whatever its return code, so the
 * three outputs stay index-aligned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace Kudu.Get {
    public class GetCables : GH_Component {
        public GetCables() : base("Get Cables", "GtCbls", @"CSiAPIv1.SapModel.CableObject.GetCableGeometry().", "Kudu", "?Get") {
            Utilities.GetRhinoDocUnitSystemName();
        }
        public override GH_Exposure Exposure => GH_Exposure.tertiary;
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager) {
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);

        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) {
            pManager.AddIntegerParameter("Ret", "R", "Ret", GH_ParamAccess.list);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.list);
            pManager.AddCurveParameter("Curve", "C", "Curve", GH_ParamAccess.list);
        }
        protected override void BeforeSolveInstance() {
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
        }
        protected override void AfterSolveInstance() {
            base.AfterSolveInstance();
            if (Utilities.IsAttached()) {
                Utilities.SetSapModelTempPresentUnits();
            }
        }
        protected override void SolveInstance(IGH_DataAccess DA) {
            bool inRun = false;
            if (!DA.GetData(0, ref inRun)) { return; }
            // Run defaults to false, so the outputs stay empty until the toggle is set to true.
            if (!inRun) { return; }

            // When the conversion factors cannot be set, the component returns before querying the
            // model, so later unit conversions never use unset factors.
            if (!Utilities.SetConversionFactors()) { return; }

            #region WrapperBody
            #region Inputs

            int Count = 0;
            string[] Name = new string[0];
            // Only the filled Name array drives the loop below; Count is not read again.
            Utilities.SapModel.CableObj.GetNameList(ref Count, ref Name);
            #endregion

            #region API Call
            List<int> ret = new List<int>();
            List<PolylineCurve> tempoutPoints = new List<PolylineCurve>();
            foreach (string curName in Name) {
                int NumberPoints = 0;
                double[] X = new double[0];
                double[] Y = new double[0];
                double[] Z = new double[0];
                double[] U1 = new double[0];
                double[] U2 = new double[0];
                double[] U3 = new double[0];
                string CSys = "Global";
                // CSys "Global" makes the API report coordinates in the global system rather than
                // a local one.
                int retCode = Utilities.SapModel.CableObj.GetCableGeometry(curName, ref NumberPoints, ref X, ref Y, ref Z, ref U1, ref U2, ref U3, CSys);
                // CheckRet does not stop the loop; the code is still recorded in ret and a curve
                // is still added for this cable.
                Utilities.CheckRet(retCode);

                // Only X, Y and Z are converted in place from the model's default units; U1 to U3
                // are discarded.
                Utilities.ConvertFromDefaultUnits(ref X, Utilities.Unit.AbsoluteDistance);
                Utilities.ConvertFromDefaultUnits(ref Y, Utilities.Unit.AbsoluteDistance);
                Utilities.ConvertFromDefaultUnits(ref Z, Utilities.Unit.AbsoluteDistance);

                Polyline pl = new Polyline();
                // NumberPoints bounds the loop, so a cable reported with 3 points gives a polyline
                // of 3 vertices and 2 segments.
                for (int ii = 0; ii < NumberPoints; ii++) {
                    pl.Add(X[ii], Y[ii], Z[ii]);
                }

                PolylineCurve plC = pl.ToPolylineCurve();
                tempoutPoints.Add(plC);
                ret.Add(retCode);
            }
            #endregion

            #region Outputs from API Call
            DA.SetDataList(0, ret);
            DA.SetDataList(1, Name.ToList());
            DA.SetDataList(2, tempoutPoints);

            #endregion

            #endregion

        }
        protected override System.Drawing.Bitmap Icon { get {
                var bitmap = Properties.Resources.DrawTendons;
                bitmap.MakeTransparent();
                return bitmap;
            } }
        public override Guid ComponentGuid { get { return new Guid("e6121c87-9146-4210-b4f6-99caff66c3bc"); } }
    }
}
