/*
 * Reads the section properties of one named spandrel through SpandrelLabel.GetSectionProperties
 * and returns them per story, along with a line for each story built from two returned points.
 * After the Run and Name inputs are read, the API call fills sixteen ref arrays. The eleven
 * distance arrays are converted from the model's default units before the point arrays are paired
 * into lines. The Before and After solve hooks register the component with Utilities and, when a
 * model is attached, call SetSapModelTempPresentUnits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;

namespace Kudu.Get
{
    public class GetSpandrels : GH_Component
    {
        public GetSpandrels() : base("Get Spandrels", "GtSpndrls", "CSiAPIv1.SapModel.SpandrelLabel.GetSectionProperties().",
            "Kudu", "?Get")
        {
        }

        /// <summary>
        /// Tertiary exposure places the component in the third group of its subcategory panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
            // Name has no default, so SolveInstance returns before any API call when this input
            // has no value.
            pManager.AddTextParameter("Name", "N", "The name of an existing spandrel.", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Ret and NumberStories are single items, while every other output is a list with one
            // entry per story.
            pManager.AddIntegerParameter("Ret", "R", "Ret", GH_ParamAccess.item);
            pManager.AddIntegerParameter("NumberStories", "NS",
                "The number of stories that the spanrel exists on and for which section properties are provided.",
                GH_ParamAccess.item);
            pManager.AddTextParameter("StoryName", "SN",
                "This is a list that includes the story names at which the spandrel exists.",
                GH_ParamAccess.list);
            pManager.AddIntegerParameter("NumAreaObjs", "NAO",
                "This is a list that includes the number of area objects in the spandrel at each story.",
                GH_ParamAccess.list);
            pManager.AddIntegerParameter("NumLineObjs", "NLO",
                "This is a list that includes the number of line objects in the spandrel at each story.",
                GH_ParamAccess.list);
            pManager.AddNumberParameter("Length", "L",
                "This is a list that includes the spandrel length.",
                GH_ParamAccess.list);
            pManager.AddNumberParameter("DepthLeft", "DL",
                "This is a list that includes the spandrel depth at the left end.",
                GH_ParamAccess.list);
            pManager.AddNumberParameter("ThickLeft", "TL",
                "This is a list that includes the spandrel thickness at the left end.",
                GH_ParamAccess.list);
            pManager.AddNumberParameter("DepthRight", "DR",
                "This is a list that includes the spandrel depth at the right end.",
                GH_ParamAccess.list);
            pManager.AddNumberParameter("ThickRight", "TR",
                "This is a list that includes the spandrel thickness at the Right end.",
                GH_ParamAccess.list);
            pManager.AddTextParameter("MatProp", "MP",
                "This is a list that includes the name of the spandrel material property at each story.",
                GH_ParamAccess.list);
            // CG holds one line per story, from the p point to the s point returned by the API.
            // Its description is left empty.
            pManager.AddLineParameter("CG", "CG", "",
                GH_ParamAccess.list);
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
            var name = "";
            if (!DA.GetData(1, ref name)) return;

            var numberStories = 0;
            // These empty arrays are only starting values for the ref arguments. The loop further
            // down reads px to sz at every index below numberStories, so it relies on the call
            // returning arrays at least that long.
            var storyNames = new string[] { };
            var numberAreaObjects = new int[] { };
            var numberLineObjects = new int[] { };
            var lengths = new double[] { };
            var depthLefts = new double[] { };
            var thickLefts = new double[] { };
            var depthRights = new double[] { };
            var thickRights = new double[] { };
            var matProps = new string[] { };
            var px = new double[] { };
            var py = new double[] { };
            var pz = new double[] { };
            var sx = new double[] { };
            var sy = new double[] { };
            var sz = new double[] { };
            
            // The result is passed to CheckRet, but the method keeps going and still outputs ret
            // together with whatever arrays came back.
            var ret = Utilities.SapModel.SpandrelLabel.GetSectionProperties(name, ref numberStories, ref storyNames, ref numberAreaObjects, ref numberLineObjects, ref lengths, ref depthLefts, ref thickLefts, ref depthRights, ref thickRights, ref matProps, ref px, ref py, ref pz, ref sx, ref sy, ref sz);
            Utilities.CheckRet(ret);

            // The point coordinates, length, depth and thickness are converted from the model's
            // default units.
            Utilities.ConvertFromDefaultUnits(ref lengths, Utilities.Unit.AbsoluteDistance);
            // Only these distance arrays are converted. Counts, story names and material names
            // pass through unchanged.
            Utilities.ConvertFromDefaultUnits(ref depthLefts, Utilities.Unit.AbsoluteDistance);
            Utilities.ConvertFromDefaultUnits(ref thickLefts, Utilities.Unit.AbsoluteDistance);
            Utilities.ConvertFromDefaultUnits(ref depthRights, Utilities.Unit.AbsoluteDistance);
            Utilities.ConvertFromDefaultUnits(ref thickRights, Utilities.Unit.AbsoluteDistance);
            Utilities.ConvertFromDefaultUnits(ref px, Utilities.Unit.AbsoluteDistance);
            Utilities.ConvertFromDefaultUnits(ref py, Utilities.Unit.AbsoluteDistance);
            Utilities.ConvertFromDefaultUnits(ref pz, Utilities.Unit.AbsoluteDistance);
            Utilities.ConvertFromDefaultUnits(ref sx, Utilities.Unit.AbsoluteDistance);
            Utilities.ConvertFromDefaultUnits(ref sy, Utilities.Unit.AbsoluteDistance);
            Utilities.ConvertFromDefaultUnits(ref sz, Utilities.Unit.AbsoluteDistance);
            
            List<Line> CG = new List<Line>();
            // Story i produces a line from (px[i], py[i], pz[i]) to (sx[i], sy[i], sz[i]). For
            // example, numberStories 3 gives three lines, and 0 leaves CG empty.
            for (int i = 0; i < numberStories; i++)
            {
                CG.Add(new Line(px[i], py[i], pz[i], sx[i], sy[i], sz[i]));
            }
            
            DA.SetData(0, ret);
            DA.SetData(1, numberStories);
            // ToList turns each array into the list that SetDataList takes. Indices 2 to 11 follow
            // the registration order of the outputs.
            DA.SetDataList(2, storyNames.ToList());
            DA.SetDataList(3, numberAreaObjects.ToList());
            DA.SetDataList(4, numberLineObjects.ToList());
            DA.SetDataList(5, lengths.ToList());
            DA.SetDataList(6, depthLefts.ToList());
            DA.SetDataList(7, thickLefts.ToList());
            DA.SetDataList(8, depthRights.ToList());
            DA.SetDataList(9, thickRights.ToList());
            DA.SetDataList(10, matProps.ToList());
            DA.SetDataList(11, CG);
        }
        
        protected override System.Drawing.Bitmap Icon {
            get
            {
                // The bitmap resource is made transparent in place and then returned as the icon.
                var icon = Properties.Resources.DefineSpandrelLabels;;
                icon.MakeTransparent();
                return icon;
            }
        }
        /// <summary>
        /// This fixed GUID is how Grasshopper finds the component in saved definitions, so it must
        /// not change.
        /// </summary>
        public override Guid ComponentGuid => new Guid("42d99f5a-5fba-491c-a06b-ff43a6744b40");
    }
}
