using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System.Windows.Forms;

namespace Kudu.Get
{
    /// <summary>
    /// Lists every concrete slab design strip in the model as a polyline through its strip points
    /// in document units, with the return code and name of each query.
    /// </summary>
    public class GetDesignStrips : GH_Component
	{ 
		/// Each implementation of GH_Component must provide a public 
		/// constructor without any arguments.
		/// Category represents the Tab in which the component will appear, 
		/// Subcategory the panel. If you use non-existing tab or panel names, 
		/// new tabs/panels will automatically be created.
		public GetDesignStrips()
			: base("Get Design Strips", "GtDsgnStrps",
				"CSiAPIv1.SapModel.ConcreteSlabDesign.DesignStrip.GetDesignStrip_1().",
                "Kudu", "?Get")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }
        public override GH_Exposure Exposure => GH_Exposure.tertiary;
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
            pManager.AddIntegerParameter("Ret", "R", "Ret", GH_ParamAccess.list);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.list);
            pManager.AddCurveParameter("Curve", "C", "Curve", GH_ParamAccess.list);
        }
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
        }
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
            if (Utilities.IsAttached()) Utilities.SetSapModelTempPresentUnits();
        }
        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
		{

            bool inRun = false;
            if (!DA.GetData(0, ref inRun)) { return; }
            if (!inRun) { return; }

            if (!Utilities.SetConversionFactors()) { return; }

            #region WrapperBody
            #region Inputs

            int AreaCount = 0;
            string[] pname = new string[0];
            // Returns the strip names, and AreaCount becomes the loop bound for the strip queries
            // below.
            Utilities.SapModel.DesignConcreteSlab.DesignStrip.GetNameList(ref AreaCount, ref pname);

            #endregion

            #region API Call
            List<int> ret = new List<int>();
            List<PolylineCurve> tempoutPoints = new List<PolylineCurve>();
            for (int jj = 0; jj < AreaCount; jj++) 
            {
                string curName = pname[jj];
                int NumberPoints = 0;
                // Name here is filled with the strip's own point names, not strip names. Its
                // length sets how many points are read.
                string[] Name = new string[0];
                double[] X = new double[0];
                double[] Y = new double[0];
                double[] Z = new double[0];
                double[] R = new double[0];
                double[] WMin = new double[0];
                double[] WMax = new double[0];
                double[] W = new double[0];
                bool[] Openings = new bool[0];
                // A failed call still adds a curve and a return code, which keeps the outputs
                // aligned with pname.
                int retCode = Utilities.SapModel.DesignConcreteSlab.DesignStrip.GetDesignStrip_1(curName, ref NumberPoints, ref Name, ref X, ref Y, ref Z, ref R, ref WMin, ref WMax, ref W, ref Openings);
                Utilities.CheckRet(retCode);

                // Only the coordinates are converted. R and the width arrays are returned but
                // never used.
                Utilities.ConvertFromDefaultUnits(ref X, Utilities.Unit.AbsoluteDistance);
                Utilities.ConvertFromDefaultUnits(ref Y, Utilities.Unit.AbsoluteDistance);
                Utilities.ConvertFromDefaultUnits(ref Z, Utilities.Unit.AbsoluteDistance);

                Polyline pl = new Polyline();
                // The loop is bounded by Name.Length rather than NumberPoints, so X, Y and Z must
                // be at least as long as Name. With no points, an empty curve is added.
                for (int ii = 0; ii < Name.Length; ii++)
                {
                    pl.Add(X[ii], Y[ii], Z[ii]);
                }

                PolylineCurve plC = pl.ToPolylineCurve();
                tempoutPoints.Add(plC);
                ret.Add(retCode);
            }
            #endregion

            #region Outputs from API Call
            DA.SetDataList(0, ret);
            // Outputs the full name list, which lines up with ret and the curves because each
            // strip adds exactly one entry.
            DA.SetDataList(1, pname.ToList());
            DA.SetDataList(2, tempoutPoints);

            #endregion

            #endregion

        }

		/// <summary>
		/// Provides an Icon for the component.
		/// </summary>
		protected override System.Drawing.Bitmap Icon
		{
			get
			{
                var bitmap = Properties.Resources.DrawDesignStrips;
                bitmap.MakeTransparent();
                return bitmap;
            }
		}

		/// <summary>
		/// Gets the unique ID for this component. Do not change this ID after release.
		/// </summary>
		public override Guid ComponentGuid
		{
			get { return new Guid("3c3ec12f-4260-460b-af5a-30203472672f"); }
		}
    }
}
