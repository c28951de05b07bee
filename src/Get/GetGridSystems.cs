/*
 * Reads every grid system of the attached model, along with the model's stories, and turns them
 * into Rhino geometry and labels on the Grasshopper outputs. BeforeSolveInstance passes this
 * component to Utilities.SetGH_ActiveObject before solving. SolveInstance then runs only when Run?
 * is true and Utilities.SetConversionFactors succeeds. It reads the grid-system names and the
 * story elevations, and for each system it fetches Cartesian or cylindrical data and converts the
 * units. It then builds plan grid lines for each story, vertical lines where grid lines cross, and
 * trees of line IDs. AfterSolveInstance calls Utilities.SetSapModelTempPresentUnits whenever
 * Utilities.IsAttached() is true.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;
using Convert = System.Convert;
using System.Linq;
using System.Windows.Forms;

namespace Kudu.Get
{
    // https://docs.csiamerica.com/help-files/common-api/Reference/frame/GridSys/GetGridSys_.htm

    /// <summary>
    /// Implements a Grasshopper component.
    /// </summary>
    public class GetGridSystems : GH_Component
    {
        /// <summary>
        /// Each implementation of GH_Component must provide a public 
        /// constructor without any arguments.
        /// Category represents the Tab in which the component will appear, 
        /// Subcategory the panel. If you use non-existing tab or panel names, 
        /// new tabs/panels will automatically be created.
        /// </summary>
        public GetGridSystems()
          : base("Get Grid Systems*", "GtGrdSystms*",
              "CSiAPIv1.SapModel.GridSys.GetGridSys_().",
              "Kudu", "?Get")
        {
            // The value this call returns is not kept. It runs once each time a component instance
            // is constructed.
            Utilities.GetRhinoDocUnitSystemName();
        }

        /// <summary>
        /// Primary exposure places the component in the first section of its panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.primary;

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Defaults to false, so a newly placed component does no API work until the input is
            // set to true.
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // The five list outputs registered first get one entry per grid system, in the order
            // the model returns the names. List index i matches branch {i} or {i;j} of every tree
            // output below.
            pManager.AddIntegerParameter("Ret", "R", "", GH_ParamAccess.list);
            pManager.AddTextParameter("Name", "N", "", GH_ParamAccess.list);
            pManager.AddVectorParameter("XoYoRZ", "XoYoRZ", "", GH_ParamAccess.list);
            pManager.AddIntervalParameter("StoryRange", "SR", "", GH_ParamAccess.list);
            pManager.AddColourParameter("GridColor", "GC", "", GH_ParamAccess.list);
            // Branches are {system;story}. Each branch holds one polyline per X grid line, drawn
            // through every Y coordinate at that story's elevation.
            pManager.AddCurveParameter("XGrid", "X", "", GH_ParamAccess.tree);
            // Branches are {system} only, so one ID per line is shared by all stories. The IDs
            // follow the same order as the polylines in each {system;story} branch of XGrid.
            pManager.AddTextParameter("GridLineIDX", "IDX", "", GH_ParamAccess.tree);
            pManager.AddCurveParameter("YGrid", "Y", "", GH_ParamAccess.tree);
            pManager.AddTextParameter("GridLineIDY", "IDY", "", GH_ParamAccess.tree);
            // Two-point general lines, built only for Cartesian systems.
            pManager.AddCurveParameter("GenGrid", "G", "", GH_ParamAccess.tree);
            pManager.AddTextParameter("GridLineIDGen", "IDG", "", GH_ParamAccess.tree);
            // Vertical polylines through the story elevations. They sit at each X/Y crossing, then
            // at each crossing of a general line with an X line, a Y line or another general line.
            pManager.AddCurveParameter("ZGrid", "Z", "", GH_ParamAccess.tree);
            pManager.AddTextParameter("GridLineIDZ", "IDZ", "", GH_ParamAccess.tree);
        }

        /// <summary>
        /// Runs once before the component's solve, so Utilities knows which component is active
        /// during the API calls.
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
        }

        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
            // Skipped when no model is attached.
            if (Utilities.IsAttached()) Utilities.SetSapModelTempPresentUnits();
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool run = false;
            // A missing Run? value ends the solve with no outputs set.
            if (!DA.GetData("Run?", ref run)) { return; };
            if (!run) { return; }

            // This returns before any API call when no model is attached, and sets the conversion
            // factors for the document's units otherwise.
            if (!Utilities.SetConversionFactors()) { return; }

            // Holds the return code of the last grid-system read. It is added to Ret once per
            // system.
            int ret = 0;

            string myName = null;
            double XOrigin = 0;
            double YOrigin = 0;
            double RZ = 0;
            bool storyRangeIsDefault = false;
            string topStory = "";
            string bottomStory = "";
            double bubbleSize = 0;
            int color = 0;
            int numberXLines = 0;
            // These empty arrays are passed by ref and replaced by arrays sized by the API call.
            // Each one is reused for every grid system in the loop.
            string[] xLid = new string[] { }; //ByRef
            double[] xCord = new double[] { }; //ByRef
            bool[] xVisible = new bool[] { }; //ByRef
            string[] xBubbleLoc = new string[] { }; //ByRef
            int numberYLines = 0;
            string[] yLid = new string[] { }; //ByRef
            double[] yCord = new double[] { }; //ByRef
            bool[] yVisible = new bool[] { }; //ByRef
            string[] yBubbleLoc = new string[] { }; //ByRef
            int numberGenLines = 0;
            string[] gLid = new string[] { }; //ByRef
            double[] genX1 = new double[] { }; //ByRef
            double[] genY1 = new double[] { }; //ByRef
            double[] genX2 = new double[] { }; //ByRef
            double[] genY2 = new double[] { }; //ByRef
            bool[] gVisible = new bool[] { }; //ByRef
            string[] gBubbleLoc = new string[] { }; //ByRef

            string sGridSysType = null;

            GH_Path gP = new GH_Path();

            List<int> returns = new List<int>();
            List<string> names = new List<string>();
            List<Vector3d> origins = new List<Vector3d>();
            List<Interval> stories = new List<Interval>();
            List<Color> colors = new List<Color>();
            DataTree<Polyline> xGrid = new DataTree<Polyline>();
            DataTree<string> xGridID = new DataTree<string>();
            DataTree<Polyline> yGrid = new DataTree<Polyline>();
            DataTree<string> yGridID = new DataTree<string>();
            DataTree<Polyline> genGrid = new DataTree<Polyline>();
            DataTree<string> genGridID = new DataTree<string>();
            DataTree<Polyline> zGrid = new DataTree<Polyline>();
            DataTree<string> zGridID = new DataTree<string>();

            // numberNames set by GetNameList decides how many grid systems the main loop visits.
            // The return code of this call is not checked.
            int numberNames = 0;
            string[] myNames = new string[] { };
            Utilities.SapModel.GridSys.GetNameList(ref numberNames , ref myNames);

            int numberStories = 0;
            string[] storyNames = new string[] { };
            double[] elevation = new double[] { };
            double[] storyHeight = new double[] { };
            bool[] isMasterStory = new bool[] { };
            string[] similarToStory = new string[] { };
            bool[] spliceAboveStory = new bool[] { };
            double[] spliceHeightStory = new double[] { };
            // The story elevations are fetched once and shared by every grid system. elevation[j]
            // gives the Z height of story index j in every loop below.
            Utilities.SapModel.Story.GetStories(ref numberStories , ref storyNames , ref elevation , ref storyHeight , ref isMasterStory , ref similarToStory , ref spliceAboveStory , ref spliceHeightStory);
            // Converts only the elevations. Story heights and splice heights are not used here.
            Utilities.ConvertFromDefaultUnits(ref elevation, Utilities.Unit.AbsoluteDistance);

            for (int i = 0; i < numberNames; i++)
            {
                myName = myNames[i];
                // The type string chooses between the two readers below.
                Utilities.SapModel.GridSys.GetGridSysType(myName , ref sGridSysType);

                // In a Cartesian system, xCord and yCord are plain X and Y offsets in the system's
                // local plane. All distance arrays and the RZ angle are converted to the
                // document's units.
                if (sGridSysType == "Cartesian")
                {
                    ret = Utilities.SapModel.GridSys.GetGridSysCartesian(Name: myName , ref XOrigin, ref YOrigin, ref RZ, ref storyRangeIsDefault, ref topStory, ref bottomStory, ref bubbleSize, ref color, ref numberXLines, ref xLid, ref xCord, ref xVisible, ref xBubbleLoc, ref numberYLines, ref yLid, ref yCord, ref yVisible, ref yBubbleLoc, ref numberGenLines, ref gLid, ref genX1, ref genY1, ref genX2, ref genY2, ref gVisible, ref gBubbleLoc);
                    Utilities.ConvertFromDefaultUnits(ref XOrigin , Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertFromDefaultUnits(ref YOrigin , Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertFromDefaultUnits(ref RZ , Utilities.Unit.Angles);
                    Utilities.ConvertFromDefaultUnits(ref xCord , Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertFromDefaultUnits(ref yCord , Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertFromDefaultUnits(ref genX1 , Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertFromDefaultUnits(ref genY1 , Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertFromDefaultUnits(ref genX2 , Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertFromDefaultUnits(ref genY2 , Utilities.Unit.AbsoluteDistance);
                }
                else if (sGridSysType == "Cylindrical")
                {
                    // A cylindrical system reads no general lines. numberGenLines is therefore
                    // forced to zero, so every general-line loop below skips this system.
                    ret = Utilities.SapModel.GridSys.GetGridSysCylindrical(Name: myName , ref XOrigin, ref YOrigin, ref RZ, ref storyRangeIsDefault, ref topStory, ref bottomStory, ref bubbleSize, ref color, ref numberXLines, ref xLid, ref xCord, ref xVisible, ref xBubbleLoc, ref numberYLines, ref yLid, ref yCord, ref yVisible, ref yBubbleLoc);
                    numberGenLines = 0;
                    Utilities.ConvertFromDefaultUnits(ref XOrigin, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertFromDefaultUnits(ref YOrigin, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertFromDefaultUnits(ref RZ, Utilities.Unit.Angles);
                    // Only xCord, which holds the radii, is converted. yCord is left as read and
                    // is used as an angle in degrees by the sin and cos terms below.
                    Utilities.ConvertFromDefaultUnits(ref xCord, Utilities.Unit.AbsoluteDistance);
                }
                // Called with the return code of whichever reader ran for this system.
                Utilities.CheckRet(ret);
                // General lines are kept in the local plane at Z = 0, without the origin
                // transform. The intersection tests below can then compare them directly with
                // lines built from xCord and yCord.
                List<Line> genLines = new List<Line>();
                for (int j = 0; j < numberGenLines; j++)
                {
                    genLines.Add(new Line(genX1[j], genY1[j], 0, genX2[j], genY2[j], 0));
                }
                int startStory = 0;
                int endStory = 0;
                Interval storyRange;
                Vector3d origin;
                Color gridColor;
                // A default story range covers indices 0 through numberStories. Otherwise the
                // named bottom and top stories are looked up by their position in storyNames.
                if (storyRangeIsDefault)
                {
                    startStory = 0;
                    endStory = numberStories;
                }
                else
                {
                    startStory = Array.IndexOf(storyNames , bottomStory);
                    endStory = Array.IndexOf(storyNames , topStory);
                }

                // The interval holds story indices, not elevations. For example, bottom "Story1"
                // at index 1 and top "Story3" at index 3 give Interval(1,3), and the loops below
                // visit stories 1, 2 and 3.
                storyRange = new Interval(startStory , endStory);
                // This vector carries the X origin, the Y origin and the RZ rotation in its three
                // components. It is not a geometric direction. For example, origin (10, 5) rotated
                // 30 gives (10, 5, 30).
                origin = new Vector3d(XOrigin , YOrigin , RZ);
                // The colour is packed as R + G * 256 + B * 65536 (Utilities.ConvertColorToInt).
                gridColor = Color.FromArgb(color % 256, color / 256 % 256, color / 65536 % 256);
                // All five per-system lists are filled together, so they stay aligned by index.
                returns.Add(ret);
                names.Add(myName);
                origins.Add(origin);
                stories.Add(storyRange);
                colors.Add(gridColor);

                // Both ends are inclusive. Each story in range gets its own {system;story} branch.
                for (int j = startStory ; j <= endStory; j++)
                {
                    gP = new GH_Path(i, j);
                    for (int k = 0; k < numberXLines; k++)
                    {
                        List<Point3d> pts = new List<Point3d>();
                        for (int l = 0; l < numberYLines; l++)
                        {
                            if (sGridSysType == "Cartesian")
                            {
                                double x = xCord[k];
                                double y = yCord[l];
                                double z = elevation[j];
                                Point3d pt = new Point3d(x, y, z);
                                // The point is built in the grid system's local coordinates, then
                                // passed with the system's origin and rotation to
                                // Utilities.TransformGridOrigin.
                                Utilities.TransformGridOrigin(ref pt, XOrigin, YOrigin, RZ );
                                pts.Add(pt);
                            }
                            else if (sGridSysType == "Cylindrical")
                            {
                                // For a cylindrical system, xCord[k] is a radius and yCord[l] an
                                // angle in degrees. Radius 10 at 90 degrees gives about (0, 10).
                                // An X line therefore becomes a polygon through all the angles at
                                // one radius.
                                double x = xCord[k] * Math.Cos(yCord[l] * (Math.PI / 180));
                                double y = xCord[k] * Math.Sin(yCord[l] * (Math.PI / 180));
                                double z = elevation[j];
                                var pt = new Point3d(x, y, z);
                                Utilities.TransformGridOrigin(ref pt, XOrigin, YOrigin, RZ);
                                pts.Add(pt);
                            }
                        }
                        xGrid.Add(new Polyline(pts), gP);
                    }

                    // Y lines swap the roles of the two coordinate arrays. In a cylindrical
                    // system, each Y line is a radial line at one angle, passing through every
                    // radius.
                    for (int k = 0; k < numberYLines; k++)
                    {
                        List<Point3d> pts = new List<Point3d>();
                        for (int l = 0; l < numberXLines; l++)
                        {
                            if (sGridSysType == "Cartesian")
                            {
                                double x = xCord[l];
                                double y = yCord[k];
                                double z = elevation[j];
                                Point3d pt = new Point3d(x, y, z);
                                Utilities.TransformGridOrigin(ref pt, XOrigin, YOrigin, RZ);
                                pts.Add(pt);
                            }
                            else if (sGridSysType == "Cylindrical")
                            {
                                double x = xCord[l] * Math.Cos(yCord[k] * (Math.PI / 180));
                                double y = xCord[l] * Math.Sin(yCord[k] * (Math.PI / 180));
                                double z = elevation[j];
                                Point3d pt = new Point3d(x, y, z);
                                Utilities.TransformGridOrigin(ref pt, XOrigin, YOrigin, RZ);
                                pts.Add(pt);
                            }
                        }
                        yGrid.Add(new Polyline(pts), gP);
                    }

                    // Each general line becomes a two-point polyline at the story elevation. Its
                    // end points are transformed the same way as the grid points.
                    if (sGridSysType == "Cartesian")
                    {
                        for (int k = 0; k < numberGenLines; k++)
                        {
                            List<Point3d> pts = new List<Point3d>();
                            double x = genLines[k].FromX;
                            double y = genLines[k].FromY;
                            double z = elevation[j];
                            Point3d pt = new Point3d(x, y, z);
                            Utilities.TransformGridOrigin(ref pt, XOrigin, YOrigin, RZ);
                            pts.Add(pt);
                            x = genLines[k].ToX;
                            y = genLines[k].ToY;
                            z = elevation[j];
                            pt = new Point3d(x, y, z);
                            Utilities.TransformGridOrigin(ref pt, XOrigin, YOrigin, RZ);
                            pts.Add(pt);
                            genGrid.Add(new Polyline(pts), gP);
                        }
                    }
                }
                // The ID trees use only the system index, because the IDs do not change from story
                // to story.
                gP = new GH_Path(i);

                for (int j = 0; j < numberXLines; j++)
                {
                    xGridID.Add(xLid[j], gP);
                }
                for (int j = 0; j < numberYLines; j++)
                {
                    yGridID.Add(yLid[j], gP);
                }
                for (int j = 0; j < numberGenLines; j++)
                {
                    genGridID.Add(gLid[j], gP);
                }
                gP = new GH_Path(i);

                //Lines at bubble locations vertical lines of grid system
                for (int j = 0; j < numberYLines; j++)
                {
                    for (int k = 0; k < numberXLines; k++)
                    {
                        List<Point3d> pts = new List<Point3d>();
                        for (int l = startStory; l <= endStory; l++)
                        {
                            if (sGridSysType == "Cartesian")
                            {
                                double x = xCord[k];
                                double y = yCord[j];
                                double z = elevation[l];
                                Point3d pt = new Point3d(x, y, z);
                                Utilities.TransformGridOrigin(ref pt, XOrigin, YOrigin, RZ);
                                pts.Add(pt);
                            }
                            else if (sGridSysType == "Cylindrical")
                            {
                                double x = xCord[k] * Math.Cos(yCord[j] * (Math.PI / 180));
                                double y = xCord[k] * Math.Sin(yCord[j] * (Math.PI / 180));
                                double z = elevation[l];
                                Point3d pt = new Point3d(x, y, z);
                                Utilities.TransformGridOrigin(ref pt, XOrigin, YOrigin, RZ);
                                pts.Add(pt);
                            }
                        }
                        zGrid.Add(new Polyline(pts), gP);
                        // The two IDs are joined with no separator. For example, X "A" and Y "1"
                        // give "A1".
                        zGridID.Add(xLid[k] + yLid[j], gP);
                    }
                }

                // This part only produces geometry for Cartesian systems, because cylindrical
                // systems have numberGenLines set to zero.
                for (int l = 0; l < numberGenLines; l++)
                {
                    for (int k = 0; k < numberXLines; k++)
                    {
                        // Line A spans the full Y extent of the grid at this X coordinate, still
                        // in the local plane. It can then meet a general line anywhere inside the
                        // grid.
                        Line A = new Line(xCord[k], yCord.Min(), 0, xCord[k], yCord.Max(), 0);
                        double a, b;
                        // The tolerance is 0.01 and the finite-segment flag is true, so a crossing
                        // only counts when it lies within both segments. b is the parameter on A
                        // at the crossing.
                        if (Rhino.Geometry.Intersect.Intersection.LineLine(genLines[l], A, out a, out b, 0.01, true))
                        {
                            var pt = new Point3d(A.PointAt(b));
                            List<Point3d> pts = new List<Point3d>();
                            for (int m = startStory; m <= endStory; m++)
                            {
                                if (sGridSysType == "Cartesian")
                                {
                                    double x = pt.X;
                                    double y = pt.Y;
                                    double z = elevation[m];
                                    Point3d ptS = new Point3d(x, y, z);
                                    Utilities.TransformGridOrigin(ref ptS, XOrigin, YOrigin, RZ);
                                    pts.Add(ptS);
                                }
                            }
                            zGrid.Add(new Polyline(pts), gP);
                            // The ID is the X-line ID and the general-line ID joined by a space.
                            // For example, "A" and "G1" give "A G1".
                            zGridID.Add(xLid[k] + " " + gLid[l]);
                        }
                    }
                    for (int k = 0; k < numberYLines; k++)
                    {

                        // Same test as above, using a line that spans the full X extent at this Y
                        // coordinate.
                        Line A = new Line(xCord.Min(), yCord[k], 0, xCord.Max(), yCord[k], 0);
                        double a, b;
                        if (Rhino.Geometry.Intersect.Intersection.LineLine(genLines[l], A, out a, out b, 0.01, true))
                        {
                            var pt = new Point3d(A.PointAt(b));
                            List<Point3d> pts = new List<Point3d>();
                            for (int m = startStory; m <= endStory; m++)
                            {
                                if (sGridSysType == "Cartesian")
                                {
                                    double x = pt.X;
                                    double y = pt.Y;
                                    double z = elevation[m];
                                    Point3d ptS = new Point3d(x, y, z);
                                    Utilities.TransformGridOrigin(ref ptS, XOrigin, YOrigin, RZ);
                                    pts.Add(ptS);
                                }
                            }
                            zGrid.Add(new Polyline(pts), gP);
                            zGridID.Add(yLid[k] + " " + gLid[l]);
                        }
                    }
                    for (int k = 0; k < numberGenLines; k++)
                    {
                        // Testing only k > l checks each pair of general lines once and skips
                        // comparing a line with itself.
                        if (k > l)
                        {
                            double a, b;
                            if (Rhino.Geometry.Intersect.Intersection.LineLine(genLines[l], genLines[k], out a, out b, 0.01, true))
                            {
                                // b is the crossing parameter on genLines[k], the second line
                                // passed to LineLine, so the point is taken on that line.
                                var pt = new Point3d(genLines[k].PointAt(b));
                                List<Point3d> pts = new List<Point3d>();
                                for (int m = startStory; m <= endStory; m++)
                                {
                                    if (sGridSysType == "Cartesian")
                                    {
                                        double x = pt.X;
                                        double y = pt.Y;
                                        double z = elevation[m];
                                        Point3d ptS = new Point3d(x, y, z);
                                        Utilities.TransformGridOrigin(ref ptS, XOrigin, YOrigin, RZ);
                                        pts.Add(ptS);
                                    }
                                }
                                zGrid.Add(new Polyline(pts), gP);
                                zGridID.Add(gLid[k] + " " + gLid[l]);
                            }
                        }
                    }
                }
            }
            // The list outputs are set by name. The trees are set by index 5 to 12, which relies
            // on the order in which RegisterOutputParams adds them.
            DA.SetDataList("Ret", returns);
            DA.SetDataList("Name", names);
            DA.SetDataList("XoYoRZ", origins);
            DA.SetDataList("StoryRange", stories);
            DA.SetDataList("GridColor", colors);
            DA.SetDataTree(5, xGrid);
            DA.SetDataTree(6, xGridID);
            DA.SetDataTree(7, yGrid);
            DA.SetDataTree(8, yGridID);
            DA.SetDataTree(9, genGrid);
            DA.SetDataTree(10, genGridID);
            DA.SetDataTree(11, zGrid);
            DA.SetDataTree(12, zGridID);
        } 

        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// You can add image files to your project resources and access them like this:
        /// return Resources.IconForThisComponent;
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            // MakeTransparent runs on the resource bitmap each time the getter is read, before it
            // is returned.
            get
            {
                Bitmap icon = Properties.Resources.EditGridSystems;
                icon.MakeTransparent();
                return icon;
            }
        }

        /// <summary>
        /// Each component must have a unique Guid to identify it. 
        /// It is vital this Guid doesn't change otherwise old ghx files 
        /// that use the old ID will partially fail during loading.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("ce037f93-5242-4649-ae51-a0ab84f22b5a"); }
        }
    }
}
