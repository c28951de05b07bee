/*
 * Reads frame elements from an attached CSi model and returns, for each frame, its name, design
 * orientation, section name, story name, end-point names and coordinates, line, local-axis angle,
 * end offsets, cardinal point and coordinate system. A stored Mode value chooses one of three
 * layouts: all frames, one frame by name, or the frames on one story. UpdateParameters rebuilds
 * the parameters for that mode at registration, when the context menu changes the mode, and before
 * a saved component is read. SolveInstance queries the model only when Run is true and a model is
 * attached, then branches on the mode and, for all frames, on the attached application's object
 * name. BeforeSolveInstance and AfterSolveInstance wrap every solve with Utilities calls for the
 * active object, conversion factors and present units.
 */
using CSiAPIv1;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static Grasshopper.Instances;
using GH_IO.Serialization;

namespace Kudu.Get
{
    /// <summary>
    /// <para> The GetFrames component retrieves data for frame elements in the current ETABS or SAP2000 model. </para>
    /// <para> Under the hood, the component uses the CSiAPI function FrameObj.GetAllFrames, FrameObj.GetNameList, or FrameObj.GetNameListOnStory to get the frames in the model. </para>
    /// <para> For more information, see the <a href="https://wiki.csiamerica.com/display/apilaxs/FRAME+OBJECTS"> Frame Object Controls </a> section of the API Wiki. </para>
    /// </summary>
    public class GetFrames : GH_Component, IGH_VariableParameterComponent
    {
        /// <summary>
        /// Chooses which frames SolveInstance queries and which inputs UpdateParameters registers.
        /// The integer values are what SetMode stores under the "Mode" key, what GetMode casts
        /// back, and what Read recovers from a file. Renumbering a member therefore changes how
        /// components that were already stored reopen.
        /// </summary>
        public enum Mode
        {
            AllFrames = 0,
            ByName = 1,
            OnStory = 2
        }

        /// <summary>
        /// Initializes a new instance of the GetFrames class.
        /// </summary>
        public GetFrames() : base("Get Frames*", "GtFrms*", "CSiAPIv1.SapModel.FrameObj.", "Kudu", "?Get")
        {
            // The base arguments are the name, nickname, description, category and subcategory.
            // GetRhinoDocUnitSystemName runs on every construction, which includes placing the
            // component on the canvas and loading it from a file, and it runs before any
            // parameters exist.
            Utilities.GetRhinoDocUnitSystemName();
        }

        /// <summary>
        /// Tertiary exposure puts the component in the third group of its subcategory panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        /// <summary>
        /// Both registration hooks ignore their manager and build the whole layout through Params
        /// for the stored mode. Because UpdateParameters clears Params first, the second hook
        /// replaces the first hook's layout with an identical one instead of adding to it.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            UpdateParameters(this.GetMode());
        }

        /// <summary>
        /// Runs after the input hook. The output indices 0 to 11 produced by this rebuild are the
        /// fixed indices that SolveInstance writes to.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            UpdateParameters(this.GetMode());
        }

        private void UpdateParameters(Mode mode)
        {
            switch (mode)
            {
                // Run is the only input, at index 0. The comment lists the API calls SolveInstance
                // uses per application.
                case Mode.AllFrames: // ETABS: AllFrames. SAP2000, CSiBridge: NameList
                    Params.Clear();
                    Params.RegisterInputParam(CreateRunInputParam());
                    Params.RegisterOutputParam(CreateRetOutputParam());
                    Params.RegisterOutputParam(CreateNameOutputParam());
                    Params.RegisterOutputParam(CreateDesignOrientationOutputParam());
                    Params.RegisterOutputParam(CreatePropNameOutputParam());
                    Params.RegisterOutputParam(CreateStoryNameOutputParam());
                    Params.RegisterOutputParam(CreateLineOutputParam());
                    Params.RegisterOutputParam(CreatePointNamesOutputParam());
                    Params.RegisterOutputParam(CreatePointsOutputParam());
                    Params.RegisterOutputParam(CreateAngleOutputParam());
                    Params.RegisterOutputParam(CreateOffsetsOutputParam());
                    Params.RegisterOutputParam(CreateCardinalPointOutputParam());
                    Params.RegisterOutputParam(CreateCSysOutputParam());
                    break;
                // Adds a Name string input at index 1, which the ByName branch of SolveInstance
                // reads as the single frame to query.
                case Mode.ByName: // GetPoints, GetSection, GetLocalAxes, GetInsertionPoint, GetDesignOrientation
                    Params.Clear();
                    Params.RegisterInputParam(CreateRunInputParam());
                    Params.RegisterInputParam(CreateNameInputParam());
                    Params.RegisterOutputParam(CreateRetOutputParam());
                    Params.RegisterOutputParam(CreateNameOutputParam());
                    Params.RegisterOutputParam(CreateDesignOrientationOutputParam());
                    Params.RegisterOutputParam(CreatePropNameOutputParam());
                    Params.RegisterOutputParam(CreateStoryNameOutputParam());
                    Params.RegisterOutputParam(CreateLineOutputParam());
                    Params.RegisterOutputParam(CreatePointNamesOutputParam());
                    Params.RegisterOutputParam(CreatePointsOutputParam());
                    Params.RegisterOutputParam(CreateAngleOutputParam());
                    Params.RegisterOutputParam(CreateOffsetsOutputParam());
                    Params.RegisterOutputParam(CreateCardinalPointOutputParam());
                    Params.RegisterOutputParam(CreateCSysOutputParam());
                    break;
                case Mode.OnStory: // GetNameListOnStory, GetPoints, GetSection, GetLocalAxes, GetInsertionPoint, GetDesignOrientation
                    Params.Clear();
                    Params.RegisterInputParam(CreateRunInputParam());
                    // The second input reuses the string parameter built by
                    // CreateStoryNameOutputParam. SolveInstance reads it at index 1 as the story
                    // whose frames are listed.
                    Params.RegisterInputParam(CreateStoryNameOutputParam());
                    Params.RegisterOutputParam(CreateRetOutputParam());
                    Params.RegisterOutputParam(CreateNameOutputParam());
                    Params.RegisterOutputParam(CreateDesignOrientationOutputParam());
                    Params.RegisterOutputParam(CreatePropNameOutputParam());
                    Params.RegisterOutputParam(CreateStoryNameOutputParam());
                    Params.RegisterOutputParam(CreateLineOutputParam());
                    Params.RegisterOutputParam(CreatePointNamesOutputParam());
                    Params.RegisterOutputParam(CreatePointsOutputParam());
                    Params.RegisterOutputParam(CreateAngleOutputParam());
                    Params.RegisterOutputParam(CreateOffsetsOutputParam());
                    Params.RegisterOutputParam(CreateCardinalPointOutputParam());
                    Params.RegisterOutputParam(CreateCSysOutputParam());
                    break;
            }
            // Called after all registrations, so the notification reports the finished layout
            // rather than a partial one.
            Params.OnParametersChanged();
        }

        /// <summary>
        /// Reads the mode from the component's stored values and uses AllFrames (0) when nothing is
        /// stored yet, for example on a freshly placed component. A stored integer outside 0 to 2
        /// casts to an undefined Mode, which matches no case in UpdateParameters, GetModeName or
        /// SolveInstance.
        /// </summary>
        private Mode GetMode()
        {
            var mode = GetValue("Mode", (int)Mode.AllFrames);
            return (Mode)mode;
        }

        /// <summary>
        /// Returns the members of an enum in the order Enum.GetValues gives, which is ascending by
        /// underlying value. For Mode this puts the menu items in the order AllFrames, ByName,
        /// OnStory.
        /// </summary>
        public static IEnumerable<T> GetEnumValues<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        /// <summary>
        /// Supplies both the menu label and the Message text shown under the component. An
        /// undefined mode gives null.
        /// </summary>
        private static string GetModeName(Mode mode)
        {
            switch (mode)
            {
                case Mode.AllFrames:
                    return "AllFrames";
                case Mode.ByName:
                    return "ByName";
                case Mode.OnStory:
                    return "OnStory";
            }

            return null;
        }

        /// <summary>
        /// Supplies each menu item's tooltip. Every defined mode gets an empty string, and the
        /// caller turns the null returned for an undefined mode into an empty string as well.
        /// </summary>
        private static string GetModeDescription(Mode mode)
        {
            switch (mode)
            {
                case Mode.AllFrames:
                    return "";
                case Mode.ByName:
                    return "";
                case Mode.OnStory:
                    return "";
            }

            return null;
        }

        /// <summary>
        /// Adds one checkable item for each mode and ticks the item that equals the stored mode.
        /// Each item's Tag holds its Mode value, so Menu_changeMode recovers the choice from the
        /// sender without parsing the label text.
        /// </summary>
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            var mode = GetMode();
            foreach (var e in GetEnumValues<Mode>())
            {
                var item = Menu_AppendItem(menu, GetModeName(e), Menu_changeMode, true, mode == e);
                item.ToolTipText = GetModeDescription(e) ?? "";
                item.Tag = e;
            }
        }

        /// <summary>
        /// Stores the mode as an integer under the same "Mode" key that GetMode reads, so the two
        /// must keep the same key and default.
        /// </summary>
        private void SetMode(Mode mode)
        {
            SetValue("Mode", (int)mode);
        }

        /// <summary>
        /// Refreshes the Message with the current mode name. It then clears the runtime messages on
        /// the component and on each input, so that warnings raised under a previous mode or layout
        /// do not remain after a change.
        /// </summary>
        protected override void ValuesChanged()
        {
            Message = GetModeName(GetMode());

            // clears all messages and errors
            this.ClearRuntimeMessages();
            foreach (var param in Params.Input)
            {
                param.ClearRuntimeMessages();
            }
        }

        /// <summary>
        /// Handles a click on a mode item. Picking the mode that is already active returns at once,
        /// with no undo record and no recompute. Otherwise the undo event is recorded first, so
        /// that it captures the layout before the switch. The parameters are then rebuilt, the new
        /// mode is stored, and ExpireSolution(true) schedules a fresh solve with the new inputs.
        /// </summary>
        private void Menu_changeMode(object sender, EventArgs e)
        {
            var prev = this.GetMode();
            var selected = (Mode)((ToolStripMenuItem)sender).Tag;

            if (prev == selected)
                return;

            RecordUndoEvent("Change mode");

            UpdateParameters(selected);
            SetMode(selected);

            ExpireSolution(true);
        }

        #region VariableParamMaintenance
        /// <summary>
        /// Together with CanRemoveParameter this refuses every manual insertion or removal on both
        /// sides, so the layout changes only through the mode menu.
        /// </summary>
        public bool CanInsertParameter(GH_ParameterSide side, int index)
        { return false; }

        public bool CanRemoveParameter(GH_ParameterSide side, int index)
        { return false; }

        /// <summary>
        /// Grasshopper asks for a new parameter only after an insertion is allowed, which never
        /// happens here, so null is returned.
        /// </summary>
        public IGH_Param CreateParameter(GH_ParameterSide side, int index)
        { return null; }

        /// <summary>
        /// Reports success for any removal Grasshopper performs, including the ones done through
        /// Params.Clear during a rebuild.
        /// </summary>
        public bool DestroyParameter(GH_ParameterSide side, int index)
        { return true; }

        /// <summary>
        /// Nothing needs renaming or renumbering, because each parameter's name, nickname and
        /// access come from its factory method.
        /// </summary>
        public void VariableParameterMaintenance()
        { }
        #endregion

        /// <summary>
        /// Calls the base first, then records this component as the active object in Utilities and
        /// sets the conversion factors. Both steps run before SolveInstance converts any values
        /// from default units.
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
            if (!Utilities.SetConversionFactors())
            {
                return;
            }
        }

        /// <summary>
        /// Builds the layout for the stored mode before the saved parameters are read onto it.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            // StoredMode falls back to AllFrames (0) when the reader yields no stored mode. The
            // rebuild must happen before base.Read so that the saved parameter data has parameters
            // with matching indices to load into.
            UpdateParameters((Mode)Utilities.StoredMode(reader, (int)Mode.AllFrames));
            return base.Read(reader);
        }

        protected override void AfterSolveInstance()
        {
            // Runs after every solve, including solves that returned early because Run was false.
            // The present-units call happens only while a model is attached.
            base.AfterSolveInstance();
            if (Utilities.IsAttached())
            {
                Utilities.SetSapModelTempPresentUnits();
            }
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Index 0 is the Run input in every mode. When it yields no data, is false, or no
            // model is attached, the method returns before any output is set, so every output
            // stays empty for that solve.
            bool _run = false;
            if (!DA.GetData(0, ref _run))  //Assigns value of from input parameters to _run.
            {
                return;
            }

            if (!_run)
            {
                return;  // Breaks the function, e.g. does not continue to subsequent code.
            }

            if (!Utilities.IsAttached())
            {
                return;
            }

            // Assign your inputs to local variables
            int ret = 0;
            // Collects one GetPoints return code per queried frame. Only the ByName branch passes
            // it to an output.
            List<int> retList = new List<int>();
            int NumberNames = 0;
            // The array locals start empty rather than null. The API calls below replace them
            // through ref arguments with arrays in which position i describes frame i.
            string[] Name = new string[] { };
            string[] PropName = new string[] { };
            string[] StoryName = new string[] { };
            string[] PointName1 = new string[] { };
            string[] PointName2 = new string[] { };
            double[] Point1X = new double[] { };
            double[] Point1Y = new double[] { };
            double[] Point1Z = new double[] { };
            double[] Point2X = new double[] { };
            double[] Point2Y = new double[] { };
            double[] Point2Z = new double[] { };
            double[] Angle = new double[] { };
            double[] Offset1X = new double[] { };
            double[] Offset1Y = new double[] { };
            double[] Offset2X = new double[] { };
            double[] Offset2Y = new double[] { };
            double[] Offset1Z = new double[] { };
            double[] Offset2Z = new double[] { };
            int[] CardinalPoint = new int[] { };
            // CSys is passed by value to GetAllFrames as the coordinate system for the returned
            // coordinates, so that call leaves it as "Global". It is passed by ref to
            // GetInsertionPoint, which overwrites it for each frame, so in the per-frame branches
            // output 11 holds the value for the last frame queried.
            string CSys = "Global";
            // These flat lists serve the single frame in ByName mode. The DataTree locals below
            // hold one branch per frame for the other two modes.
            List<Point3d> points = new List<Point3d>();
            List<string> pointNames = new List<string>();
            DataTree<Point3d> Points = new DataTree<Point3d>();
            DataTree<string> PointNames = new DataTree<string>();
            DataTree<Vector3d> Offsets = new DataTree<Vector3d>();
            string PointName1Single = null;
            string PointName2Single = null;
            double Point1XSingle = 0.0;
            double Point1YSingle = 0.0;
            double Point1ZSingle = 0.0;
            double Point2XSingle = 0.0;
            double Point2YSingle = 0.0;
            double Point2ZSingle = 0.0;
            string PropNameSingle = null;
            string StoryNameSingle = null;
            double AngleSingle = 0.0;
            // These are ref arguments that GetLocalAxes and GetInsertionPoint require. Their
            // values are not sent to any output.
            bool AdvancedAxes = false;
            int CardinalPointSingle = 0;
            bool Autoffset = false;
            bool ObjectLocalOffset = false;
            double[] OffsetSingle1 = new double[] { };
            double[] OffsetSingle2 = new double[] { };
            List<Line> linesC = new List<Line>();
            List<string> PropNameC = new List<string>();
            List<double> AngleC = new List<double>();
            List<int> CardinalPointC = new List<int>();
            List<Vector3d> OffsetC = new List<Vector3d>();
            string NameSingle = null;
            Point3d point1 = new Point3d();
            Point3d point2 = new Point3d();
            Line line1 = new Line();
            Vector3d offset1 = new Vector3d();
            Vector3d offset2 = new Vector3d();
            string StoryNameInput = null;
            // Zero cast to the enum gives a starting value until GetDesignOrientation fills it.
            // Its ToString yields the member name that is sent to output 2.
            eFrameDesignOrientation designOrientationEnum = 0;
            List<string> designOrientationList = new List<string>();
            GH_Path path = new GH_Path();
            // Dispatches on the stored mode. An undefined mode matches no case, so only the
            // SetData after the switch runs and output 0 receives 0.
            switch (this.GetMode())
            {
                // AllFrames: FrameObj.GetAllFrames -> ret, NumberNames, Name, PropName, StoryName, PointName1, PointName2, Point1X, Point1Y, Point1Z, Point2X, Point2Y, Point2Z, Angle, Offset1X, Offset2X, Offset1Y, Offset2Y, Offset1Z, Offset2Z, CardinalPoint, CSys
                case Mode.AllFrames: 
                    // Chooses the query strategy from the attached application's object name. The
                    // two ETABS-style names use the bulk GetAllFrames call, and the two SAP-style
                    // names use a name list followed by separate queries for each frame. Any other
                    // name sets no output in this case, leaving only the final write of 0 to
                    // output 0.
                    if (Utilities.SAPObjectName == "CSI.ETABS.API.ETABSObject" || Utilities.SAPObjectName == "CSI.SAFE.API.ETABSObject")
                    {
                        // This API function uses the highest defined unit system in ETABS. Since the only units relevant to ETABS are distance,
                        // force, angle, and temperature, we can safely assume that the method will always return the highest distance units.
                        ret = Utilities.SapModel.FrameObj.GetAllFrames(ref NumberNames, ref Name, ref PropName, ref StoryName, ref PointName1, ref PointName2, ref Point1X, ref Point1Y, ref Point1Z, ref Point2X, ref Point2Y, ref Point2Z, ref Angle, ref Offset1X, ref Offset2X, ref Offset1Y, ref Offset2Y, ref Offset1Z, ref Offset2Z, ref CardinalPoint, CSys);
                        Utilities.CheckRet(ret);
                        // Coordinates and offsets are converted as distances and Angle as an angle
                        // before any Point3d or Vector3d is built, so the geometry and the numeric
                        // outputs share the converted units.
                        Utilities.ConvertFromDefaultUnits(ref Point1X, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref Point1Y, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref Point1Z, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref Point2X, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref Point2Y, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref Point2Z, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref Angle, Utilities.Unit.Angles);
                        Utilities.ConvertFromDefaultUnits(ref Offset1X, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref Offset1Y, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref Offset1Z, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref Offset2X, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref Offset2Y, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref Offset2Z, Utilities.Unit.AbsoluteDistance);
                        // Starts an empty list that the loop fills with one line per frame.
                        linesC = new List<Line> { };
                        // Frame i becomes branch {i} in the Points, PointNames and Offsets trees,
                        // and each branch holds two items, start then end. For example, with two
                        // frames the Points tree is {0}: start and end of frame 0, {1}: start and
                        // end of frame 1. The list outputs keep the same order, so item i of Name
                        // matches branch {i}.
                        for (int i = 0; i < NumberNames; i++)
                        {
                            path = new GH_Path(i);

                            // Design orientation is not among the arrays GetAllFrames returns, so
                            // it is fetched by name for each frame, in the same index order as the
                            // other outputs.
                            Utilities.SapModel.FrameObj.GetDesignOrientation(Name[i], ref designOrientationEnum);
                            designOrientationList.Add(designOrientationEnum.ToString());

                            point1 = new Point3d(Point1X[i], Point1Y[i], Point1Z[i]);
                            point2 = new Point3d(Point2X[i], Point2Y[i], Point2Z[i]);

                            line1 = new Line(point1, point2);
                            linesC.Add(line1);

                            Points.Add(point1, path);
                            Points.Add(point2, path);

                            PointNames.Add(PointName1[i], path);
                            PointNames.Add(PointName2[i], path);

                            // Each end's offset vector is assembled from the separate X, Y and Z
                            // arrays returned for that end.
                            offset1 = new Vector3d(Offset1X[i], Offset1Y[i], Offset1Z[i]);
                            offset2 = new Vector3d(Offset2X[i], Offset2Y[i], Offset2Z[i]);
                            Offsets.Add(offset1, path);
                            Offsets.Add(offset2, path);
                        }

                        DA.SetData(0, ret);
                        DA.SetDataList(1, Name.ToList());
                        DA.SetDataList(2, designOrientationList);
                        DA.SetDataList(3, PropName.ToList());
                        DA.SetDataList(4, StoryName.ToList());
                        DA.SetDataList(5, linesC);
                        // Outputs 7 and 6 are written out of index order. SetDataTree addresses
                        // its output by number, so the order of these calls does not affect the
                        // result.
                        DA.SetDataTree(7, Points);
                        DA.SetDataTree(6, PointNames);
                        DA.SetDataList(8, Angle.ToList());
                        DA.SetDataTree(9, Offsets);
                        DA.SetDataList(10, CardinalPoint.ToList());
                        // Still "Global" here, because GetAllFrames received CSys by value.
                        DA.SetData(11, CSys);
                    }
                    else if (Utilities.SAPObjectName == "CSI.SAP2000.API.SAPObject" || Utilities.SAPObjectName == "CSI.CSiBridge.API.SAPObject")
                    {
                        // GetNameList provides only the names. The loop then makes several API
                        // calls per frame to gather the same properties that GetAllFrames returns
                        // in bulk.
                        Utilities.SapModel.FrameObj.GetNameList(ref NumberNames, ref Name);

                        // Loop through each name and get properties. Store them in lists.
                        for (int i = 0; i < NumberNames; i++)
                        {
                            path = new GH_Path(i);

                            // Only the GetPoints code is checked and stored. After the loop, ret
                            // holds the last frame's GetPoints code, and that is the value output
                            // 0 receives.
                            ret = Utilities.SapModel.FrameObj.GetPoints(Name[i], ref PointName1Single, ref PointName2Single);
                            Utilities.CheckRet(ret);
                            // End coordinates are read in the "Global" system by the point names
                            // that GetPoints has just filled in, so these calls must come after
                            // GetPoints.
                            Utilities.SapModel.PointObj.GetCoordCartesian(PointName1Single, ref Point1XSingle, ref Point1YSingle, ref Point1ZSingle, "Global");
                            Utilities.SapModel.PointObj.GetCoordCartesian(PointName2Single, ref Point2XSingle, ref Point2YSingle, ref Point2ZSingle, "Global");
                            // GetSection fills both the section name and StoryNameSingle. Only the
                            // section name is added to a list.
                            Utilities.SapModel.FrameObj.GetSection(Name[i], ref PropNameSingle, ref StoryNameSingle);
                            Utilities.SapModel.FrameObj.GetLocalAxes(Name[i], ref AngleSingle, ref AdvancedAxes);
                            // GetInsertionPoint fills the cardinal point and the two end-offset
                            // arrays, which are read further down as x, y and z at indices 0, 1
                            // and 2.
                            Utilities.SapModel.FrameObj.GetInsertionPoint(Name[i], ref CardinalPointSingle, ref Autoffset, ref ObjectLocalOffset, ref OffsetSingle1, ref OffsetSingle2, ref CSys);
                            Utilities.SapModel.FrameObj.GetDesignOrientation(Name[i], ref designOrientationEnum);

                            // Coordinates and both offset arrays are converted as distances before
                            // any geometry is built. The local-axis angle is added to AngleC as
                            // GetLocalAxes returns it.
                            Utilities.ConvertFromDefaultUnits(ref Point1XSingle, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref Point1YSingle, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref Point1ZSingle, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref Point2XSingle, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref Point2YSingle, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref Point2ZSingle, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref OffsetSingle1, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref OffsetSingle2, Utilities.Unit.AbsoluteDistance);

                            point1 = new Point3d(Point1XSingle, Point1YSingle, Point1ZSingle);
                            point2 = new Point3d(Point2XSingle, Point2YSingle, Point2ZSingle);
                            line1 = new Line(point1, point2);
                            linesC.Add(line1);
                            PropNameC.Add(PropNameSingle);
                            AngleC.Add(AngleSingle);
                            CardinalPointC.Add(CardinalPointSingle);
                            designOrientationList.Add(designOrientationEnum.ToString());

                            Points.Add(point1, path);
                            Points.Add(point2, path);

                            PointNames.Add(PointName1Single, path);
                            PointNames.Add(PointName2Single, path);

                            // Indexing 0 to 2 depends on GetInsertionPoint having replaced the
                            // empty starting arrays with three-component arrays. For example, a
                            // returned offset of 0, 0, 0.5 becomes the vector (0, 0, 0.5) after
                            // conversion.
                            offset1 = new Vector3d(OffsetSingle1[0], OffsetSingle1[1], OffsetSingle1[2]);
                            offset2 = new Vector3d(OffsetSingle2[0], OffsetSingle2[1], OffsetSingle2[2]);
                            Offsets.Add(offset1, path);
                            Offsets.Add(offset2, path);

                            retList.Add(ret);
                        }

                        DA.SetData(0, ret);
                        DA.SetDataList(1, Name.ToList());
                        DA.SetDataList(2, designOrientationList);
                        DA.SetDataList(3, PropNameC);
                        DA.SetDataList(4, null);
                        DA.SetDataList(5, linesC);
                        DA.SetDataTree(7, Points);
                        DA.SetDataTree(6, PointNames);
                        DA.SetDataList(8, AngleC);
                        DA.SetDataTree(9, Offsets);
                        DA.SetDataList(10, CardinalPointC);
                        DA.SetData(11, CSys);
                    }
                    break;
                // ByName -> ret, Name, DesignOrientation, PropName, StoryName, Line, PointNames, Points, Angle, Offsets, CardinalPoint, CSys
                case Mode.ByName:
                    // Reads the Name input at index 1. If it supplies nothing, NameSingle stays
                    // null and is passed to the API unchanged.
                    DA.GetData(1, ref NameSingle);

                    // Performs the same sequence as one iteration of the SAP-style loop, but for
                    // the one named frame only.
                    ret = Utilities.SapModel.FrameObj.GetPoints(NameSingle, ref PointName1Single, ref PointName2Single);
                    Utilities.CheckRet(ret);
                    Utilities.SapModel.PointObj.GetCoordCartesian(PointName1Single, ref Point1XSingle, ref Point1YSingle, ref Point1ZSingle, "Global");
                    Utilities.SapModel.PointObj.GetCoordCartesian(PointName2Single, ref Point2XSingle, ref Point2YSingle, ref Point2ZSingle, "Global");
                    Utilities.SapModel.FrameObj.GetSection(NameSingle, ref PropNameSingle, ref StoryNameSingle);
                    Utilities.SapModel.FrameObj.GetLocalAxes(NameSingle, ref AngleSingle, ref AdvancedAxes);
                    Utilities.SapModel.FrameObj.GetInsertionPoint(NameSingle, ref CardinalPointSingle, ref Autoffset, ref ObjectLocalOffset, ref OffsetSingle1, ref OffsetSingle2, ref CSys); 
                    Utilities.SapModel.FrameObj.GetDesignOrientation(NameSingle, ref designOrientationEnum);

                    Utilities.ConvertFromDefaultUnits(ref Point1XSingle, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertFromDefaultUnits(ref Point1YSingle, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertFromDefaultUnits(ref Point1ZSingle, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertFromDefaultUnits(ref Point2XSingle, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertFromDefaultUnits(ref Point2YSingle, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertFromDefaultUnits(ref Point2ZSingle, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertFromDefaultUnits(ref OffsetSingle1, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertFromDefaultUnits(ref OffsetSingle2, Utilities.Unit.AbsoluteDistance);

                    point1 = new Point3d(Point1XSingle, Point1YSingle, Point1ZSingle);
                    point2 = new Point3d(Point2XSingle, Point2YSingle, Point2ZSingle);
                    line1 = new Line(point1, point2);

                    // The two end points, their names and the two offsets go into flat two-item
                    // lists in start, end order, because only one frame is involved.
                    points.Add(point1);
                    points.Add(point2);

                    pointNames.Add(PointName1Single);
                    pointNames.Add(PointName2Single);

                    offset1 = new Vector3d(OffsetSingle1[0], OffsetSingle1[1], OffsetSingle1[2]);
                    offset2 = new Vector3d(OffsetSingle2[0], OffsetSingle2[1], OffsetSingle2[2]);
                    OffsetC.Add(offset1);
                    OffsetC.Add(offset2);

                    retList.Add(ret);

                    // ret and retList hold the same single GetPoints code at this point. The
                    // SetData after the switch writes ret to output 0 again.
                    DA.SetData(0, retList);
                    DA.SetData(1, NameSingle);
                    DA.SetData(2, designOrientationEnum.ToString());
                    DA.SetData(3, PropNameSingle);
                    DA.SetData(4, null);
                    DA.SetData(5, line1);
                    // As in the other branches, outputs 7 and 6 are set by index, so the order of
                    // the calls does not matter.
                    DA.SetDataList(7, points);
                    DA.SetDataList(6, pointNames);
                    DA.SetData(8, AngleSingle);
                    DA.SetDataList(9, OffsetC);
                    DA.SetData(10, CardinalPointSingle);
                    DA.SetData(11, CSys);
                    break;
                // OnStory: FrameObj.GetNameListOnStory -> ret, Name, DesignOrientation, PropName, StoryName, Line, PointNames, Points, Angle, Offsets, CardinalPoint, CSys
                case Mode.OnStory:
                    // Reads the story name from input 1. GetNameListOnStory then fills Name and
                    // NumberNames with the frames on that story. When the story has no frames, the
                    // loop is skipped, the list outputs are empty and ret stays 0.
                    DA.GetData(1, ref StoryNameInput);
                    Utilities.SapModel.FrameObj.GetNameListOnStory(StoryNameInput, ref NumberNames, ref Name);
                    
                    // Loop through each name and get properties. Store them in lists.
                    for (int i = 0; i < NumberNames; i++)
                    {
                        // Follows the same per-frame sequence and branch layout as the SAP-style
                        // case of AllFrames: frame i goes to branch {i} with start and end items.
                        path = new GH_Path(i);

                        ret = Utilities.SapModel.FrameObj.GetPoints(Name[i], ref PointName1Single, ref PointName2Single);
                        Utilities.CheckRet(ret);
                        Utilities.SapModel.PointObj.GetCoordCartesian(PointName1Single, ref Point1XSingle, ref Point1YSingle, ref Point1ZSingle, "Global");
                        Utilities.SapModel.PointObj.GetCoordCartesian(PointName2Single, ref Point2XSingle, ref Point2YSingle, ref Point2ZSingle, "Global");
                        Utilities.SapModel.FrameObj.GetSection(Name[i], ref PropNameSingle, ref StoryNameSingle);
                        Utilities.SapModel.FrameObj.GetLocalAxes(Name[i], ref AngleSingle, ref AdvancedAxes);
                        Utilities.SapModel.FrameObj.GetInsertionPoint(Name[i], ref CardinalPointSingle, ref Autoffset, ref ObjectLocalOffset, ref OffsetSingle1, ref OffsetSingle2, ref CSys);
                        Utilities.SapModel.FrameObj.GetDesignOrientation(Name[i], ref designOrientationEnum);

                        Utilities.ConvertFromDefaultUnits(ref Point1XSingle, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref Point1YSingle, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref Point1ZSingle, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref Point2XSingle, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref Point2YSingle, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref Point2ZSingle, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref OffsetSingle1, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref OffsetSingle2, Utilities.Unit.AbsoluteDistance);

                        point1 = new Point3d(Point1XSingle, Point1YSingle, Point1ZSingle);
                        point2 = new Point3d(Point2XSingle, Point2YSingle, Point2ZSingle);
                        line1 = new Line(point1, point2);
                        linesC.Add(line1);
                        PropNameC.Add(PropNameSingle);
                        AngleC.Add(AngleSingle);
                        CardinalPointC.Add(CardinalPointSingle);
                        designOrientationList.Add(designOrientationEnum.ToString());

                        Points.Add(point1, path);
                        Points.Add(point2, path);

                        PointNames.Add(PointName1Single, path);
                        PointNames.Add(PointName2Single, path);

                        offset1 = new Vector3d(OffsetSingle1[0], OffsetSingle1[1], OffsetSingle1[2]);
                        offset2 = new Vector3d(OffsetSingle2[0], OffsetSingle2[1], OffsetSingle2[2]);
                        Offsets.Add(offset1, path);
                        Offsets.Add(offset2, path);

                        retList.Add(ret);
                    }

                    // ret holds the last frame's GetPoints code, or 0 when the story had no
                    // frames.
                    DA.SetData(0, ret);
                    DA.SetDataList(1, Name.ToList());
                    DA.SetDataList(2, designOrientationList);
                    DA.SetDataList(3, PropNameC);
                    DA.SetDataList(4, null);
                    DA.SetDataList(5, linesC);
                    DA.SetDataTree(7, Points);
                    DA.SetDataTree(6, PointNames);
                    DA.SetDataList(8, AngleC);
                    DA.SetDataTree(9, Offsets);
                    DA.SetDataList(10, CardinalPointC);
                    DA.SetData(11, CSys);

                    break;
            }

            // Runs after every case, so output 0 always ends as ret: the last GetPoints code
            // checked, or 0 when no frame was queried.
            DA.SetData(0, ret);
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // The bitmap comes from the embedded resources. MakeTransparent with no argument
                // makes the bitmap's default transparent color, taken from its lower-left pixel,
                // transparent.
                var resource = Kudu.Properties.Resources.DrawBeamColumnBraceObjects;
                resource.MakeTransparent();
                return (resource);
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Saved documents refer to the component through this value when they are reopened.
            get { return new Guid("2f01c832-0ec7-49ee-8bbb-405eb9f9f788"); }
        }

        #region Utility Functions

        #region Inputs
        /// <summary>
        /// Creates an un-initialized input parameter with no default values.
        /// </summary>
        internal static IGH_Param CreateRunInputParam()
        {
            // Run is required and its persistent value is false, so a freshly placed component
            // stops at the Run check until the user sets Run to true or connects a true value.
            var param = new Param_Boolean();

            param.Name = "Run?";
            param.NickName = "R?";
            param.Description = "Run?";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;

            var param_persistent = param;
            param_persistent.SetPersistentData(false);
            return param_persistent;
        }

        /// <summary>
        /// Creates an un-initialized input parameter with no default values.
        /// </summary>
        internal static IGH_Param CreateNameInputParam()
        {
            // Uses item access because SolveInstance reads one frame name per solve, at input 1 in
            // ByName mode.
            var param = new Param_String();

            param.Name = "Name";
            param.NickName = "N";
            param.Description = ""; 
            param.Access = GH_ParamAccess.item;

            return param;
        }

        /// <summary>
        /// Creates an un-initialized input parameter with no default values.
        /// </summary>
        internal static IGH_Param CreateNumberNamesInputParam()
        {
            // Builds an integer item input named NumberNames with an empty description.
            var param = new Param_Integer();

            param.Name = "NumberNames";
            param.NickName = "NN";
            param.Description = "";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        #endregion
        #region Outputs
        /// <summary>
        /// Creates an un-initialized output parameter with no default values.
        /// </summary>
        internal static IGH_Param CreateNameOutputParam()
        {
            // Registered as output 1 in every mode. In ByName mode it receives the single name,
            // and in the other modes it receives the name list.
            var param = new Param_String();

            param.Name = "Name";
            param.NickName = "N";
            param.Description = "";
            param.Access = GH_ParamAccess.item;

            return param;
            
        }

        /// <summary>
        /// Creates an un-initialized output parameter with no default values.
        /// </summary>
        internal static IGH_Param CreatePropNameOutputParam()
        {
            var param = new Param_String();

            param.Name = "PropName";
            param.NickName = "PN";
            param.Description = "";
            param.Access = GH_ParamAccess.item;

            return param;
        }

        /// <summary>
        /// Creates an un-initialized output parameter with no default values.
        /// </summary>
        internal static IGH_Param CreateStoryNameOutputParam()
        {
            // Serves as output 4 in every mode and also, in OnStory mode, as input 1, where it
            // receives the story name.
            var param = new Param_String();

            param.Name = "StoryName";
            param.NickName = "SN";
            param.Description = "";
            param.Access = GH_ParamAccess.item;

            return param;
        }

        /// <summary>
        /// Creates an un-initialized output parameter with no default values.
        /// </summary>
        internal static IGH_Param CreateLineOutputParam()
        {
            var param = new Param_Line();

            param.Name = "Line";
            param.NickName = "L";
            param.Description = "";
            param.Access = GH_ParamAccess.item;

            return param;
        }

        /// <summary>
        /// Creates an un-initialized output parameter with no default values.
        /// </summary>
        internal static IGH_Param CreatePointNamesOutputParam()
        {
            // Uses list access. In ByName mode the two end-point names arrive as one list, while
            // the other modes supply a tree with two names per branch.
            var param = new Param_String();

            param.Name = "PointNames";
            param.NickName = "PN";
            param.Description = "";
            param.Access = GH_ParamAccess.list;

            return param;
        }

        /// <summary>
        /// Creates an un-initialized output parameter with no default values.
        /// </summary>
        internal static IGH_Param CreatePointsOutputParam()
        {
            // Uses list access. It receives a flat start and end pair in ByName mode, and one
            // branch per frame in the other modes.
            var param = new Param_Point();

            param.Name = "Points";
            param.NickName = "P";
            param.Description = "";
            param.Access = GH_ParamAccess.list;

            return param;
        }

        /// <summary>
        /// Creates an un-initialized output parameter with no default values.
        /// </summary>
        internal static IGH_Param CreateAngleOutputParam()
        {
            // Receives one angle in ByName mode and one angle per frame in the other modes.
            var param = new Param_Number();

            param.Name = "Angle";
            param.NickName = "A";
            param.Description = "";
            param.Access = GH_ParamAccess.item;

            return param;
        }

        /// <summary>
        /// Creates an un-initialized output parameter with no default values.
        /// </summary>
        internal static IGH_Param CreateOffsetsOutputParam()
        {
            // Uses list access. It receives the start and end offset vectors as two items, either
            // as one flat list or one branch per frame.
            var param = new Param_Vector();

            param.Name = "Offsets";
            param.NickName = "O";
            param.Description = "";
            param.Access = GH_ParamAccess.list;

            return param;
        }

        /// <summary>
        /// Creates an un-initialized output parameter with no default values.
        /// </summary>
        internal static IGH_Param CreateCardinalPointOutputParam()
        {
            // A number parameter, so the integer cardinal-point codes are delivered as numbers.
            var param = new Param_Number();

            param.Name = "CardinalPoint";
            param.NickName = "CP";
            param.Description = "";
            param.Access = GH_ParamAccess.item;

            return param;
        }

        /// <summary>
        /// Creates an un-initialized output parameter with no default values.
        /// </summary>
        internal static IGH_Param CreateCSysOutputParam()
        {
            // Receives a single string: "Global" after GetAllFrames, or the coordinate system
            // returned by the last GetInsertionPoint call.
            var param = new Param_String();

            param.Name = "CSys";
            param.NickName = "CS";
            param.Description = "";
            param.Access = GH_ParamAccess.item;

            return param;
        }

        /// <summary>
        /// Creates an un-initialized output parameter with no default values.
        /// </summary>
        internal static IGH_Param CreateDesignOrientationOutputParam()
        {
            // Receives the member names produced by eFrameDesignOrientation.ToString(), one for
            // each queried frame.
            var param = new Param_String();

            param.Name = "DesignOrientation";
            param.NickName = "DO";
            param.Description = "";
            param.Access = GH_ParamAccess.item;

            return param;
        }

        /// <summary>
        /// Creates an un-initialized output parameter with no default values.
        /// </summary>
        internal static IGH_Param CreateRetOutputParam()
        {
            // Output 0 in every mode. The final SetData in SolveInstance writes ret here whenever
            // the solve gets past the early returns.
            var param = new Param_Integer();

            param.Name = "Ret";
            param.NickName = "R";
            param.Description = "Ret";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        #endregion Output

        #endregion Utility Functions
    }
}
