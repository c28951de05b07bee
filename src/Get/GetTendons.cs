/*
 * Turns every tendon object in the model into a polyline curve made from its drawing points, and
 * outputs parallel lists of return codes, names and curves. The name list from
 * TendonObj.GetNameList drives a loop that calls GetDrawingPoint for each tendon, converts the
 * coordinates from default units and joins the points in the order they are returned. The
 * component runs only when Run is true and conversion factors can be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;

namespace Kudu.Get
{
    public class GetTendons : GH_Component
    {
        public GetTendons() : base("Get Tendons", "GtTndns",
            "CSiAPIv1.SapModel.TendonObj.GetDrawingPoint().",
            "Kudu", "?Get")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }

        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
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
            if (Utilities.IsAttached())
                Utilities.SetSapModelTempPresentUnits();
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            var run = false;
            if (!DA.GetData(0, ref run)) return;
            if (!run) return;
            if (!Utilities.SetConversionFactors()) return;
             
            // Get names
            var number = 0;
            string[] name = { };
            // number bounds the loop, and name is output as is, so name j lines up with rets[j]
            // and curves[j].
            Utilities.SapModel.TendonObj.GetNameList(ref number, ref name);
            
            var rets = new List<int>();
            var curves = new List<PolylineCurve>();
            for (int j = 0; j < number; j++)
            {
                var n = name[j];
                var numberPoints = 0;
                string[] connectivity = { };
                string[] pointTag = { };
                double[] x = { };
                double[] y = { };
                double[] z = { };


                // Each call gets fresh empty arrays, so the values from one tendon never carry
                // over into the next.
                var ret = Utilities.SapModel.TendonObj.GetDrawingPoint(n, ref numberPoints, ref connectivity, ref pointTag,
                    ref x, ref y, ref z, CSiAPIv1.eItemType.Objects);
                
                // The coordinates are converted before the polyline is built, so the curves are in
                // the same units as the rest of the component's output.
                Utilities.ConvertFromDefaultUnits(ref x, Utilities.Unit.AbsoluteDistance);
                Utilities.ConvertFromDefaultUnits(ref y, Utilities.Unit.AbsoluteDistance);
                Utilities.ConvertFromDefaultUnits(ref z, Utilities.Unit.AbsoluteDistance);

                var pl = new Polyline();
                // One vertex is added for each returned point below numberPoints, in the order
                // returned. For example, 4 points give a three-segment polyline.
                for (int i = 0; i < numberPoints; i++)
                    pl.Add(x[i], y[i],z[i]);
                var c = pl.ToPolylineCurve();
                
                // The curve and ret are added even when ret is nonzero, which keeps all three
                // output lists the same length as the name list.
                curves.Add(c);    
                rets.Add(ret);
            }

            DA.SetDataList(0,rets);
            DA.SetDataList(1, name.ToList());
            DA.SetDataList(2, curves);
        }
        protected override System.Drawing.Bitmap Icon {
            get
            {
                // The bitmap resource is made transparent in place before it is used as the icon.
                var icon = Properties.Resources.DrawTendons;;
                icon.MakeTransparent();
                return icon;
            }
        }
        /// <summary>
        /// Grasshopper matches saved definitions to this component by this fixed GUID.
        /// </summary>
        public override Guid ComponentGuid => new Guid("ef47ca8f-8a7d-4f4e-99fb-b1950746b4c3");
    }
}
