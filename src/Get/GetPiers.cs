/*
 * Fetches per-story section data for one pier label from the attached model and turns the returned
 * endpoint coordinates into Rhino lines. SolveInstance proceeds only when the Run? toggle is true
 * and Utilities.SetConversionFactors() returns true. It calls PierLabel.GetSectionProperties once
 * to fill parallel per-story arrays and converts every length array with
 * Utilities.ConvertFromDefaultUnits. It then builds one Line per story from the converted
 * coordinates. After all iterations, AfterSolveInstance calls
 * Utilities.SetSapModelTempPresentUnits when a model is attached. The twelve outputs receive the
 * return code, the story count and the per-story lists, in order.
 */
using Grasshopper;
using Grasshopper.GUI.Canvas;
using Grasshopper.GUI.HTML;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Types.Transforms;
using Kudu.Properties;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Kudu.Get
{
    public class GetPiers : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the GetPiers class.
        /// </summary>
        public GetPiers()
          : base("Get Piers", "GtPrs",
            "CSiAPIv1.SapModel.PierLabel.GetSectionProperties().",
            "Kudu", "?Get")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }

        /// <summary>
        /// Places the component in the third section of the Kudu "?Get" panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);

            pManager.AddTextParameter("Name", "N",
              "The name of an existing pier.",
              GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Ret", "R",
              "Ret",
              GH_ParamAccess.item);
            pManager.AddIntegerParameter("NumberStories", "NS",
              "The number of stories that the pier exists on and for which section properties are provided.",
              GH_ParamAccess.item);
            pManager.AddTextParameter("StoryName", "SN",
              "This is a list that includes the story names at which the pier exists.",
              GH_ParamAccess.list);
            pManager.AddNumberParameter("AxisAngle", "AA",
              "This is a list that includes the pier local axis angle at each story, defined as the angle between the global x-axis and the pier local 2-axis.",
              GH_ParamAccess.list);
            pManager.AddIntegerParameter("NumAreaObjs", "NAO",
              "This is a list that includes the number of area objects in the pier at each story.",
              GH_ParamAccess.list);
            pManager.AddIntegerParameter("NumLineObjs", "NLO",
              "This is a list that includes the number of line objects in the pier at each story.",
              GH_ParamAccess.list);
            pManager.AddNumberParameter("WidthBot", "WB",
              "This is a list that includes the width of the pier at the bottom of each story.",
              GH_ParamAccess.list);
            pManager.AddNumberParameter("ThicknessBot", "TB",
              "This is a list that includes the thickness of the pier at the bottom of each story.",
              GH_ParamAccess.list);
            pManager.AddNumberParameter("WidthTop", "WT",
              "This is a list that includes the width of the pier at the top of each story.",
              GH_ParamAccess.list);
            pManager.AddNumberParameter("ThicknessTop", "TT",
              "This is a list that includes the thickness of the pier at the top of each story.",
              GH_ParamAccess.list);
            pManager.AddTextParameter("MatProp", "MP",
              "This is a list that includes the name of the pier material property at each story.",
              GH_ParamAccess.list);
            // Receives one line per story, built in SolveInstance from the x1/y1/z1 and x2/y2/z2
            // arrays.
            pManager.AddLineParameter("CG", "CG",
              "",
              GH_ParamAccess.list);
        }

        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            // Called once before the SolveInstance iterations, so the component is handed to
            // Utilities before the first one runs.
            Utilities.SetGH_ActiveObject(this);
        }

        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
            // Grasshopper runs this once after all SolveInstance iterations. The call is guarded
            // by IsAttached because SolveInstance in this component never checks attachment
            // itself.
            if (Utilities.IsAttached())
            {
                Utilities.SetSapModelTempPresentUnits();
            }
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool runIt = false;
            if (!DA.GetData(0, ref runIt)) { return; }
            if (!runIt) { return; }

            // This component has no IsAttached check in SolveInstance; a false result here is the
            // gate instead and ends the iteration before the name is read, with no outputs set.
            if (!Utilities.SetConversionFactors()) { return; }

            string name = null;
            if (!DA.GetData(1, ref name)) { return; }

            int numberStories = 0;
            // All arrays start empty and are filled by the API; index i across them describes the
            // i-th of numberStories stories.
            string[] stories = { };
            double[] axisAngle = { };
            int[] numAreaObjs = { };
            int[] numLineObjs = { };
            double[] widthBot = { };
            double[] thickBot = { };
            double[] widthTop = { };
            double[] thickTop = { };
            string[] matProp = { };
            // Coordinates of each story's line: (x1, y1, z1) is its start and (x2, y2, z2) its
            // end, at the same index.
            double[] x1 = { };
            double[] y1 = { };
            double[] z1 = { };
            double[] x2 = { };
            double[] y2 = { };
            double[] z2 = { };

            // Call the model
            int ret = Utilities.SapModel.PierLabel.GetSectionProperties(name,ref numberStories,ref stories,ref axisAngle,ref numAreaObjs,ref numLineObjs,ref widthBot,ref thickBot,ref widthTop,ref thickTop,ref matProp,ref x1,ref y1,ref z1,ref x2,ref y2,ref z2);
            
            // Conversion and line building below run whatever value ret holds.
            Utilities.CheckRet(ret);
            
            // The coordinates, widths and thicknesses come back in the model's default units. Each
            // array is scaled by the absolute distance factor; for example, a factor of 1000 turns
            // 3.2 into 3200.
            Utilities.ConvertFromDefaultUnits(ref widthBot, Utilities.Unit.AbsoluteDistance);
            Utilities.ConvertFromDefaultUnits(ref thickBot, Utilities.Unit.AbsoluteDistance);
            Utilities.ConvertFromDefaultUnits(ref widthTop, Utilities.Unit.AbsoluteDistance);
            Utilities.ConvertFromDefaultUnits(ref thickTop, Utilities.Unit.AbsoluteDistance);
            Utilities.ConvertFromDefaultUnits(ref x1, Utilities.Unit.AbsoluteDistance);
            Utilities.ConvertFromDefaultUnits(ref y1, Utilities.Unit.AbsoluteDistance);
            Utilities.ConvertFromDefaultUnits(ref z1, Utilities.Unit.AbsoluteDistance);
            Utilities.ConvertFromDefaultUnits(ref x2, Utilities.Unit.AbsoluteDistance);
            Utilities.ConvertFromDefaultUnits(ref y2, Utilities.Unit.AbsoluteDistance);
            Utilities.ConvertFromDefaultUnits(ref z2, Utilities.Unit.AbsoluteDistance);

            // Lines are built only after the conversion, so their endpoints carry converted
            // distances; axisAngle is not passed through ConvertFromDefaultUnits.
            List<Line> lines = new List<Line>();
            
            // The loop is bounded by numberStories, not an array length; a pier on 3 stories, for
            // example, gives 3 lines, and line i runs from (x1[i], y1[i], z1[i]) to (x2[i], y2[i],
            // z2[i]).
            for (int i = 0; i < numberStories; i++)
            {
                lines.Add(new Line(x1[i], y1[i], z1[i], x2[i], y2[i], z2[i]));
            }
            

            // Output indexes follow the registration order in RegisterOutputParams, so the Line
            // list goes to output 11, CG.
            DA.SetData(0, ret);
            DA.SetData(1, numberStories);
            DA.SetDataList(2, stories.ToList());
            DA.SetDataList(3, axisAngle.ToList());
            DA.SetDataList(4, numAreaObjs.ToList());
            DA.SetDataList(5, numLineObjs.ToList());
            DA.SetDataList(6, widthBot.ToList());
            DA.SetDataList(7, thickBot.ToList());
            DA.SetDataList(8, widthTop.ToList()); 
            DA.SetDataList(9, thickTop.ToList());
            DA.SetDataList(10, matProp.ToList());
            DA.SetDataList(11, lines);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // MakeTransparent with no color argument makes the bitmap's lower-left pixel color
                // transparent.
                System.Drawing.Bitmap BMP = Properties.Resources.DefinePierLabels;
                BMP.MakeTransparent();
                return BMP;
            }
        }

        public override Guid ComponentGuid
        {
            // Must stay fixed, because saved Grasshopper definitions find this component by this
            // GUID.
            get { return new Guid("fb3a4c6c-6833-4322-a0ac-a6e4a2945522"); }
        }
    }
}
