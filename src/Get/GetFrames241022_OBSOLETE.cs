/*
 * Grasshopper component that reads frame objects from an attached CSi model through
 * Utilities.SapModel and outputs, for each frame, its name, design orientation, section property,
 * story, end-to-end line, end points and their names, local axis angle, end offsets, cardinal
 * point and coordinate system. A mode stored as an integer value and chosen from the context menu
 * decides whether all frames, one frame by name, or the frames on one story are read. Changing the
 * mode rebuilds the inputs through UpdateParameters, while the twelve outputs keep the same order
 * in every mode. Each solve runs in a fixed sequence: BeforeSolveInstance sets the active object
 * and unit conversion factors, SolveInstance queries the model only when Run is true and a model
 * is attached and converts values from the model's default units, and AfterSolveInstance resets
 * the model's present units. Point, point name and offset data go into trees with one branch per
 * frame index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;
using CSiAPIv1;
using System.Windows.Forms;

namespace Kudu.Get
{
    /// <summary>
    /// Component that gets the frames from the csi api component and returns them as a data tree
    /// </summary>
    public class GetFrames241022_OBSOLETE : GH_Component
    {
        /// <summary>
        /// Passes the display name, nickname, description, category "Kudu" and subcategory "?Get"
        /// to GH_Component, and calls Utilities.GetRhinoDocUnitSystemName once at construction,
        /// before any solve.
        /// </summary>
        public GetFrames241022_OBSOLETE() : base("Get Frames*", "GtFrms*", "CSiAPIv1.SapModel.FrameObj.", "Kudu", "?Get") 
        {
            Utilities.GetRhinoDocUnitSystemName();
        }

        /// <summary>
        /// Selects which frames are read. The mode is stored as an int under the key "Mode", so
        /// declaration order fixes the stored numbers: AllFrames 0, ByName 1, OnStory 2. Reordering
        /// the members would change the mode of components already saved in files.
        /// </summary>
        public enum Mode : int
        {
            /// <summary>
            /// Also the mode of a component with no stored value, since GetMode falls back to 0.
            /// </summary>
            AllFrames,
            ByName,
            OnStory
        }

        /// <summary>
        /// Hidden exposure keeps the component off the Grasshopper toolbar panels.
        /// </summary>
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.hidden;
            }
        }

        #region UI Methods

        /// <summary>
        /// Both registration hooks route to UpdateParameters with the stored mode. That method
        /// clears and rebuilds every input and output through this.Params, so whichever hook runs
        /// last leaves the complete layout for the mode.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            this.UpdateParameters(this.GetMode());
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            this.UpdateParameters(this.GetMode());
        }

        /// <summary>
        /// Rebuilds the parameter layout for a mode. Input 0 is always Run; ByName adds a Name
        /// string at input 1 and OnStory adds a StoryName string at input 1. The twelve outputs are
        /// the same in every mode, and their order must match the indices SolveInstance writes: 0
        /// return code, 1 names, 2 design orientation, 3 section property, 4 story, 5 line, 6 end
        /// points, 7 end point names, 8 angle, 9 offsets, 10 cardinal point, 11 coordinate system.
        /// </summary>
        private void UpdateParameters(Mode mode)
        {
            switch (mode)
            {
                case Mode.AllFrames:
                    // Clearing first means no parameter from the previous mode survives, along
                    // with any wires attached to it. The explicit input indices 0 and 1 then place
                    // Run before the mode-specific input.
                    this.Params.Clear();
                    this.Params.RegisterInputParam(CreateParameterRun(), 0);
                    this.Params.RegisterOutputParam(CreateNumFrames());
                    this.Params.RegisterOutputParam(CreateNameList());
                    this.Params.RegisterOutputParam(CreateDesignOrientationList());
                    this.Params.RegisterOutputParam(CreatePropNameList());
                    this.Params.RegisterOutputParam(CreateStoryNameList());
                    this.Params.RegisterOutputParam(CreateLines());
                    this.Params.RegisterOutputParam(CreatePoints());
                    this.Params.RegisterOutputParam(CreatePointNames());
                    this.Params.RegisterOutputParam(CreateAngles());
                    this.Params.RegisterOutputParam(CreateOffsets());
                    this.Params.RegisterOutputParam(CreateCP());
                    this.Params.RegisterOutputParam(CreateCSys());
                    break;
                case Mode.ByName:
                    this.Params.Clear();
                    this.Params.RegisterInputParam(CreateParameterRun(), 0);
                    this.Params.RegisterInputParam(CreateParameterName(), 1);
                    this.Params.RegisterOutputParam(CreateNumFrames());
                    this.Params.RegisterOutputParam(CreateNameList());
                    this.Params.RegisterOutputParam(CreateDesignOrientationList());
                    this.Params.RegisterOutputParam(CreatePropNameList());
                    this.Params.RegisterOutputParam(CreateStoryNameList());
                    this.Params.RegisterOutputParam(CreateLines());
                    this.Params.RegisterOutputParam(CreatePoints());
                    this.Params.RegisterOutputParam(CreatePointNames());
                    this.Params.RegisterOutputParam(CreateAngles());
                    this.Params.RegisterOutputParam(CreateOffsets());
                    this.Params.RegisterOutputParam(CreateCP());
                    this.Params.RegisterOutputParam(CreateCSys());
                    break;
                case Mode.OnStory:
                    this.Params.Clear();
                    this.Params.RegisterInputParam(CreateParameterRun(), 0);
                    // Each Create call returns a new parameter object, so the StoryName factory
                    // can supply both this input and output 4 without the two sharing an instance.
                    this.Params.RegisterInputParam(CreateStoryNameList(), 1); // symmetric w the output
                    this.Params.RegisterOutputParam(CreateNumFrames());
                    this.Params.RegisterOutputParam(CreateNameList());
                    this.Params.RegisterOutputParam(CreateDesignOrientationList());
                    this.Params.RegisterOutputParam(CreatePropNameList());
                    this.Params.RegisterOutputParam(CreateStoryNameList());
                    this.Params.RegisterOutputParam(CreateLines());
                    this.Params.RegisterOutputParam(CreatePoints());
                    this.Params.RegisterOutputParam(CreatePointNames());
                    this.Params.RegisterOutputParam(CreateAngles());
                    this.Params.RegisterOutputParam(CreateOffsets());
                    this.Params.RegisterOutputParam(CreateCP());
                    this.Params.RegisterOutputParam(CreateCSys());
                    break;
            }
            // Notify host updated params
            this.Params.OnParametersChanged();
        }

        /// <summary>
        /// Reads the persisted mode. A component with no stored value yields 0, which is AllFrames.
        /// </summary>
        private Mode GetMode()
        {
            return (Mode)base.GetValue("Mode", 0);
        }

        /// <summary>
        /// Lists the enum members in declaration order. The mode menu is built from it, so a new
        /// Mode member gets a menu item without changes to the menu code.
        /// </summary>
        public static IEnumerable<T> GetEnumValues<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        /// <summary>
        /// Supplies the text for the menu items and for the component's Message label; an undefined
        /// value yields null.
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
                default:
                    return null;
            }
        }

        /// <summary>
        /// Supplies the tooltip text for each mode. Every defined mode returns an empty string, and
        /// the caller turns the null of an undefined value into "" as well.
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
                default:
                    return null;
            }
        }

        /// <summary>
        /// Adds one checkable item per mode to the component's context menu and ticks the one equal
        /// to the stored mode. Each item's Tag holds its Mode, so Menu_changeMode can read the
        /// choice back from the sender.
        /// </summary>
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            var mode = GetMode();
            foreach (Mode m in GetEnumValues<Mode>())
            {
                // The true argument enables the item, and the comparison with the stored mode sets
                // its check mark.
                var item = GH_DocumentObject.Menu_AppendItem(menu, GetModeName(m), new EventHandler(Menu_changeMode), true, mode == m);
                item.ToolTipText = GetModeDescription(m) ?? "";
                item.Tag = m;
            }
        }

        /// <summary>
        /// Persists the mode as an int under the same "Mode" key that GetMode reads.
        /// </summary>
        private void SetMode(Mode mode)
        {
            base.SetValue("Mode", (int)mode);
        }

        // Show the current mode and clear runtime messages when values are changed
        protected override void ValuesChanged()
        {
            // The label comes from the stored value rather than from a parameter, so it follows
            // whatever SetMode last wrote.
            base.Message = GetModeName(GetMode());
            this.ClearRuntimeMessages(); 
            // Input parameters hold their own runtime messages, so they are cleared one by one in
            // addition to the component's own messages.
            foreach (var input in base.Params.Input) input.ClearRuntimeMessages(); 
        }

        /// <summary>
        /// Handles a click on a mode item, and does nothing when the clicked mode is already
        /// active. Otherwise the undo record is taken before any change, so undo can return to the
        /// earlier state. Next the parameters are rebuilt for the new mode, the mode is stored, and
        /// ExpireSolution(true) schedules a new solve with the new inputs.
        /// </summary>
        private void Menu_changeMode(object sender, EventArgs e)
        {
            var before = GetMode();
            var after = (Mode)((ToolStripMenuItem)sender).Tag;
            if (before != after)
            {
                base.RecordUndoEvent("Change mode");
                // Receives the new mode directly, because the stored value is only written by
                // SetMode on the next line.
                this.UpdateParameters(after);
                this.SetMode(after);
                this.ExpireSolution(true); // re-compute
            }
        }
        
        /// <summary>
        /// These methods give fixed-layout answers: no parameter may be inserted or removed, no new
        /// parameter is created, destroying reports success and maintenance does nothing. The
        /// layout therefore changes only through UpdateParameters.
        /// </summary>
        public bool CanInsertParameter(GH_ParameterSide side, int index) { return false; }
        public bool CanRemoveParameter(GH_ParameterSide side, int index) { return false; }
        public IGH_Param CreateParameter(GH_ParameterSide side, int index) { return null; }
        public bool DestroyParameter(GH_ParameterSide side, int index) { return true; }
        public void VariableParameterMaintenance() { }

        #endregion

        #region SolveInstance

        /// <summary>
        /// Runs before each solve pass. It registers this component as Utilities' active object so
        /// messages are attached to it, and computes the conversion factors that the
        /// ConvertFromDefaultUnits calls in SolveInstance rely on.
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();

            Utilities.SetGH_ActiveObject(this); // set active object for messaging

            // Set conversion factors into a public variable, for use in logic code
            if (!Utilities.SetConversionFactors())
            {
                // Unable to set conversion factors
            }
        }

        /// <summary>
        /// Runs after each solve pass and pairs with BeforeSolveInstance; when no model is attached
        /// there is nothing to reset.
        /// </summary>
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
            if (Utilities.IsAttached())
            {
                // Restore SapModel units to unmodificed settings
                Utilities.SetSapModelTempPresentUnits();
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Math engine.
        /// Set Logic code into this method.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Declare inputs
            bool run = false;
            // GetData returns false when input 0 holds no value, and the solve then ends with no
            // output set.
            if(!DA.GetData(0, ref run)) { return; }

            // Declare logic
            if (!run)
            {
                // With Run false nothing is read from the model and every output stays empty, so
                // placing the component does not query the model.
                return;
            }
            else
            {
                // Attach to SAP2000/ETABS
                if (!Utilities.IsAttached())
                {
                    // Without an attached model the solve stops before any SapModel call.
                    return;
                }
                // Declare main GetAllFrames output data variables
                int ret = 0;
                // Collects the return codes of the GetPoints calls; only ByName writes this list
                // itself to an output.
                List<int> rets = new List<int>();
                // The count and all arrays are filled by ref by the API calls. They start empty so
                // that ToList and indexing act on a valid array in every branch.
                int numberNames = 0;
                string[] frameNames = { };
                string[] propNames = { };
                string[] storyNames = { };
                string[] pointIJNames = { };
                string[] pointJNames = { };
                double[] x1Coords = { };
                double[] y1Coords = { };
                double[] z1Coords = { };
                double[] x2Coords = { };
                double[] y2Coords = { };
                double[] z2Coords = { };
                double[] angles = { };
                double[] offsetXIs = { };
                double[] offsetXJs = { };
                double[] offsetYIs = { };
                double[] offsetYJs = { };
                double[] offsetZIs = { };
                double[] offsetZJs = { };
                int[] cardinalPoints = { };
                // Passed to GetAllFrames and written to output 11. In the per-frame branches,
                // GetInsertionPoint overwrites it by ref, so output 11 then holds the value read
                // for the last frame.
                string cSys = "Global";

                // Declare other variables
                var frameLines = new List<Point3d>();
                var frameNamesByMode = new List<string>();
                var ptIJL = new DataTree<Point3d>();
                var ptIJN = new DataTree<string>();
                var vecIJO = new DataTree<Vector3d>();
                string pNameIJ = null;
                string pNameJ = null;
                double x1 = 0;
                double y1 = 0;
                double z1 = 0;
                double x2 = 0;
                double y2 = 0;
                double z2 = 0;
                string propName = null;
                string sAuto = null;
                double angle = 0;
                bool advanced = false;
                int cp = 0;
                bool mirror2 = false;
                bool stiffness = false;
                // Refilled by GetInsertionPoint for each frame. Elements 0, 1 and 2 are read as X,
                // Y and Z, so each array must hold at least three values.
                double[] offset1 = { };
                double[] offset2 = { };
                List<Line> lines = new List<Line>();
                List<string> propNameList = new List<string>();
                List<double> angleList = new List<double>();
                List<int> cardinalPointList = new List<int>();
                List<Vector3d> offsets = new List<Vector3d>();
                string uniqueName = null;
                Point3d ptI = default;
                Point3d ptJ = default;
                Line line = default;
                Vector3d off1 = default;
                Vector3d off2 = default;
                string story = null;
                eFrameDesignOrientation designOrientation = default;
                var dos = new List<string>();
                var path = new GH_Path();

                // Switches on the same stored mode that built the layout, so input 1 exists
                // whenever ByName or OnStory read it.
                switch (GetMode())
                {
                    #region Get All Frames
                    case Mode.AllFrames:
                        // For these two object names, one GetAllFrames call returns parallel
                        // arrays that are all indexed by the same frame position i. The other
                        // names are handled per frame in the next branch; a name matched by
                        // neither test leaves every output except the final return code unset.
                        if (Utilities.SAPObjectName == "CSI.ETABS.API.ETABSObject" || Utilities.SAPObjectName == "CSI.SAFE.API.ETABSObject")
                        {
                            ret = Utilities.SapModel.FrameObj.GetAllFrames(ref numberNames, ref frameNames, ref propNames, ref storyNames, ref pointIJNames, ref pointJNames, ref x1Coords, ref y1Coords, ref z1Coords, ref x2Coords, ref y2Coords, ref z2Coords, ref angles, ref offsetXIs, ref offsetXJs, ref offsetYIs, ref offsetYJs, ref offsetZIs, ref offsetZJs, ref cardinalPoints, cSys);
                            Utilities.CheckRet(ret);

                            // Convert units
                            Utilities.ConvertFromDefaultUnits(ref x1Coords, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref y1Coords, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref z1Coords, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref x2Coords, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref y2Coords, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref z2Coords, Utilities.Unit.AbsoluteDistance);
                            // Angles use the Angles unit kind, while coordinates and offsets use
                            // AbsoluteDistance. Each array is therefore scaled by the factor
                            // prepared for its kind in BeforeSolveInstance.
                            Utilities.ConvertFromDefaultUnits(ref angles, Utilities.Unit.Angles);
                            Utilities.ConvertFromDefaultUnits(ref offsetXIs, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref offsetXJs, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref offsetYIs, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref offsetYJs, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref offsetZIs, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref offsetZJs, Utilities.Unit.AbsoluteDistance);

                            // A fresh list is assigned before the loop, so this branch starts from
                            // an empty line list.
                            lines = new List<Line>();
                            // The loop relies on numberNames matching the length of every returned
                            // array; each index i reads the same frame from all of them.
                            for (int i = 0; i < numberNames; i++)
                            {
                                path = new GH_Path(i);
                                // Design orientation is not among GetAllFrames' arrays, so it is
                                // fetched by name for each frame and stored as the enum member's
                                // name text.
                                Utilities.SapModel.FrameObj.GetDesignOrientation(frameNames[i], ref designOrientation);
                                dos.Add(designOrientation.ToString());
                                ptI = new Point3d(x1Coords[i], y1Coords[i], z1Coords[i]);
                                ptJ = new Point3d(x2Coords[i], y2Coords[i], z2Coords[i]);
                                line = new Line(ptI, ptJ);
                                lines.Add(line);
                                ptIJL.Add(ptI, path);
                                ptIJL.Add(ptJ, path);
                                ptIJN.Add(pointIJNames[i], path);
                                ptIJN.Add(pointJNames[i], path);
                                off1 = new Vector3d(offsetXIs[i], offsetYIs[i], offsetZIs[i]);
                                off2 = new Vector3d(offsetXJs[i], offsetYJs[i], offsetZJs[i]);
                                vecIJO.Add(off1, path);
                                vecIJO.Add(off2, path);
                            }

                            // Outputs 1, 3, 4 and 8 pass the API arrays straight through as lists,
                            // so position i in them matches branch {i} of outputs 6, 7 and 9.
                            DA.SetData(0, ret);
                            DA.SetDataList(1, frameNames.ToList()); // names of each frame
                            DA.SetDataList(2, dos); // design orientation of each frame
                            DA.SetDataList(3, propNames.ToList()); // property used by each frame
                            DA.SetDataList(4, storyNames.ToList()); // story of each frame
                            DA.SetDataList(5, lines); // lines that are the same lengths as each frame
                            DA.SetDataTree(6, ptIJL); // actual start and end points of each frame
                            DA.SetDataTree(7, ptIJN); // names of the start and end points of each frame
                            DA.SetDataList(8, angles.ToList()); // local axis angles of frames
                            DA.SetDataTree(9, vecIJO); // end offsets of frames
                            DA.SetDataList(10, cardinalPoints.ToList()); // controls the insertion of the frame
                            DA.SetData(11, cSys); // coordinate system
                        }

                        else if (Utilities.SAPObjectName == "CSI.SAP2000.API.SAPObject" || Utilities.SAPObjectName == "CSI.CSiBridge.API.SAPObject")
                        {
                            // For these two object names, GetNameList supplies only the frame
                            // names, and every attribute is then read with a separate call for
                            // each frame.
                            Utilities.SapModel.FrameObj.GetNameList(ref numberNames, ref frameNames);
                            for (int i = 0; i < numberNames; i++)
                            {
                                path = new GH_Path(i);
                                // Only this call's return code is checked and recorded. After the
                                // loop, ret holds the last frame's code, or 0 when there are no
                                // frames, and output 0 carries that value.
                                ret = Utilities.SapModel.FrameObj.GetPoints(frameNames[i], ref pNameIJ, ref pNameJ);
                                Utilities.CheckRet(ret);
                                // End coordinates are always requested in the "Global" system,
                                // whatever cSys holds.
                                Utilities.SapModel.PointObj.GetCoordCartesian(pNameIJ, ref x1, ref y1, ref z1, "Global");
                                Utilities.SapModel.PointObj.GetCoordCartesian(pNameJ, ref x2, ref y2, ref z2, "Global");
                                Utilities.SapModel.FrameObj.GetSection(frameNames[i], ref propName, ref sAuto);
                                Utilities.SapModel.FrameObj.GetLocalAxes(frameNames[i], ref angle, ref advanced);
                                // Fills the cardinal point, both offset arrays and cSys for this
                                // frame, overwriting the previous frame's values.
                                Utilities.SapModel.FrameObj.GetInsertionPoint(frameNames[i], ref cp, ref mirror2, ref stiffness, ref offset1, ref offset2, ref cSys);
                                Utilities.SapModel.FrameObj.GetDesignOrientation(frameNames[i], ref designOrientation);
                                // The coordinates and both offset arrays are converted one by one
                                // from the model's default units before any geometry is built.
                                Utilities.ConvertFromDefaultUnits(ref x1, Utilities.Unit.AbsoluteDistance);
                                Utilities.ConvertFromDefaultUnits(ref y1, Utilities.Unit.AbsoluteDistance);
                                Utilities.ConvertFromDefaultUnits(ref z1, Utilities.Unit.AbsoluteDistance);
                                Utilities.ConvertFromDefaultUnits(ref x2, Utilities.Unit.AbsoluteDistance);
                                Utilities.ConvertFromDefaultUnits(ref y2, Utilities.Unit.AbsoluteDistance);
                                Utilities.ConvertFromDefaultUnits(ref z2, Utilities.Unit.AbsoluteDistance);
                                Utilities.ConvertFromDefaultUnits(ref offset1, Utilities.Unit.AbsoluteDistance);
                                Utilities.ConvertFromDefaultUnits(ref offset2, Utilities.Unit.AbsoluteDistance);
                                // Each frame adds one entry to every list and one branch {i} to
                                // each tree, which keeps all outputs aligned by frame index.
                                ptI = new Point3d(x1, y1, z1);
                                ptJ = new Point3d(x2, y2, z2);
                                line = new Line(ptI, ptJ);
                                lines.Add(line);
                                propNameList.Add(propName);
                                angleList.Add(angle);
                                cardinalPointList.Add(cp);
                                dos.Add(designOrientation.ToString());
                                ptIJL.Add(ptI, path);
                                ptIJL.Add(ptJ, path);
                                ptIJN.Add(pNameIJ, path);
                                ptIJN.Add(pNameJ, path);
                                off1 = new Vector3d(offset1[0], offset1[1], offset1[2]);
                                off2 = new Vector3d(offset2[0], offset2[1], offset2[2]);
                                vecIJO.Add(off1, path);
                                vecIJO.Add(off2, path);
                                rets.Add(ret);
                            }

                            // Output 1 reuses the GetNameList array, whose order the loop
                            // followed, so it lines up with the lists and trees built in the loop.
                            DA.SetData(0, ret);
                            DA.SetDataList(1, frameNames.ToList());
                            DA.SetDataList(2, dos);
                            DA.SetDataList(3, propNameList);
                            DA.SetDataList(4, null); // there appears to be no way to get story names
                            DA.SetDataList(5, lines);
                            DA.SetDataTree(6, ptIJL);
                            DA.SetDataTree(7, ptIJN);
                            DA.SetDataList(8, angleList);
                            DA.SetDataTree(9, vecIJO);
                            DA.SetDataList(10, cardinalPointList);
                            DA.SetData(11, cSys);
                        }
                        break;
                    #endregion
                    #region Get Frames by Name
                    case Mode.ByName:
                        // Reads the frame name from input 1, which exists only in this mode's
                        // layout.
                        DA.GetData(1, ref uniqueName);
                        // Runs the same call sequence as the per-frame branches, but for one
                        // frame, so the results are written as single items and flat lists instead
                        // of trees.
                        ret = Utilities.SapModel.FrameObj.GetPoints(uniqueName, ref pNameIJ, ref pNameJ);
                        Utilities.CheckRet(ret);
                        Utilities.SapModel.PointObj.GetCoordCartesian(pNameIJ, ref x1, ref y1, ref z1, "Global");
                        Utilities.SapModel.PointObj.GetCoordCartesian(pNameJ, ref x2, ref y2, ref z2, "Global");
                        Utilities.SapModel.FrameObj.GetSection(uniqueName, ref propName, ref sAuto);
                        Utilities.SapModel.FrameObj.GetLocalAxes(uniqueName, ref angle, ref advanced);
                        Utilities.SapModel.FrameObj.GetInsertionPoint(uniqueName, ref cp, ref mirror2, ref stiffness, ref offset1, ref offset2, ref cSys);
                        Utilities.SapModel.FrameObj.GetDesignOrientation(uniqueName, ref designOrientation);

                        Utilities.ConvertFromDefaultUnits(ref x1, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref y1, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref z1, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref x2, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref y2, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref z2, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref offset1, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref offset2, Utilities.Unit.AbsoluteDistance);

                        ptI = new Point3d(x1, y1, z1);
                        ptJ = new Point3d(x2, y2, z2);
                        line = new Line(ptI, ptJ);
                        // Adds the two end points in I, J order, and the names of those points, as
                        // flat two-element lists rather than a one-branch tree.
                        frameLines.Add(ptI);
                        frameLines.Add(ptJ);
                        frameNamesByMode.Add(pNameIJ);
                        frameNamesByMode.Add(pNameJ);
                        off1 = new Vector3d(offset1[0], offset1[1], offset1[2]);
                        off2 = new Vector3d(offset2[0], offset2[1], offset2[2]);
                        offsets.Add(off1);
                        offsets.Add(off2);

                        rets.Add(ret);

                        // Output 0 receives the one-element list of return codes, cast to object.
                        DA.SetData(0, (object)rets);
                        DA.SetData(1, (object)uniqueName);
                        DA.SetData(2, (object)designOrientation.ToString());
                        DA.SetData(3, (object)propName);
                        DA.SetData(4, null); // there appears to be no way to get story names
                        DA.SetData(5, (object)line);
                        DA.SetDataList(6, frameLines);
                        DA.SetDataList(7, frameNamesByMode);
                        DA.SetData(8, (object)angle);
                        DA.SetDataList(9, offsets);
                        DA.SetData(10, (object)cp);
                        DA.SetData(11, (object)cSys);
                        break;
                    #endregion
                    #region Get Frames by Story
                    case Mode.OnStory:
                        // Reads the story name from input 1. GetNameListOnStory then lists that
                        // story's frames, and the loop reads each one exactly as the per-frame
                        // AllFrames branch does.
                        DA.GetData(1, ref story);
                        Utilities.SapModel.FrameObj.GetNameListOnStory(story, ref numberNames, ref frameNames);
                        for (int i = 0; i < numberNames; i++)
                        {
                            // Branch {i} here counts frames within the story, not their position
                            // in the whole model.
                            path = new GH_Path(i);
                            ret = Utilities.SapModel.FrameObj.GetPoints(frameNames[i], ref pNameIJ, ref pNameJ);
                            Utilities.CheckRet(ret);
                            Utilities.SapModel.PointObj.GetCoordCartesian(pNameIJ, ref x1, ref y1, ref z1, "Global");
                            Utilities.SapModel.PointObj.GetCoordCartesian(pNameJ, ref x2, ref y2, ref z2, "Global");
                            Utilities.SapModel.FrameObj.GetSection(frameNames[i], ref propName, ref sAuto);
                            Utilities.SapModel.FrameObj.GetLocalAxes(frameNames[i], ref angle, ref advanced);
                            Utilities.SapModel.FrameObj.GetInsertionPoint(frameNames[i], ref cp, ref mirror2, ref stiffness, ref offset1, ref offset2, ref cSys);
                            Utilities.SapModel.FrameObj.GetDesignOrientation(frameNames[i], ref designOrientation);

                            Utilities.ConvertFromDefaultUnits(ref x1, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref y1, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref z1, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref x2, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref y2, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref z2, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref offset1, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref offset2, Utilities.Unit.AbsoluteDistance);

                            ptI = new Point3d(x1, y1, z1);
                            ptJ = new Point3d(x2, y2, z2);
                            line = new Line(ptI, ptJ);
                            lines.Add(line);
                            propNameList.Add(propName);
                            angleList.Add(angle);
                            cardinalPointList.Add(cp);
                            dos.Add(designOrientation.ToString());
                            ptIJL.Add(ptI, path);
                            ptIJL.Add(ptJ, path);
                            ptIJN.Add(pNameIJ, path);
                            ptIJN.Add(pNameJ, path);
                            off1 = new Vector3d(offset1[0], offset1[1], offset1[2]);
                            off2 = new Vector3d(offset2[0], offset2[1], offset2[2]);
                            vecIJO.Add(off1, path);
                            vecIJO.Add(off2, path);
                            rets.Add(ret);
                        }

                        // Output 1 lists the frames returned for the story in loop order, matching
                        // the lists and branches filled above.
                        DA.SetData(0, ret);
                        DA.SetDataList(1, frameNames.ToList());
                        DA.SetDataList(2, dos);
                        DA.SetDataList(3, propNameList);
                        DA.SetDataList(4, null); // there appears to be no way to get story names
                        DA.SetDataList(5, lines);
                        DA.SetDataTree(6, ptIJL);
                        DA.SetDataTree(7, ptIJN);
                        DA.SetDataList(8, angleList);
                        DA.SetDataTree(9, vecIJO);
                        DA.SetDataList(10, cardinalPointList);
                        DA.SetData(11, cSys);
                        break;
                        #endregion
                }

                // Runs after every mode branch and writes ret to output 0 again. This is the last
                // return code held, or 0 when no API call assigned it, as with an object name that
                // matches neither AllFrames test.
                DA.SetData(0, ret);
            }
        }

        #endregion

        #region Assets

        protected override Bitmap Icon
        {
            get
            {
                // Loads the component's resource bitmap and calls MakeTransparent on it before
                // handing it to Grasshopper.
                var icon = Kudu.Properties.Resources.DrawBeamColumnBraceObjects;
                icon.MakeTransparent();
                return icon; 
            }
        }

        /// <summary>
        /// Grasshopper identifies this component in saved definitions by this GUID. Changing it
        /// would stop existing files from resolving their instances to this class.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("4eaa2309-212c-4511-b978-34e375619df5"); }
        }

        #endregion

        #region Input Parameters

        /// <summary>
        /// Builds the Run input. Its persistent value false means a newly placed component reads
        /// nothing from the model until the user sets it true, and Optional false lets Grasshopper
        /// flag the input when it has no data.
        /// </summary>
        internal static IGH_Param CreateParameterRun()
        {
            var param = new Param_Boolean()
            {
                Name = "Run?",
                NickName = "R?",
                Description = "Run?",
                Access = GH_ParamAccess.item,
                Optional = false,
            };
            param.SetPersistentData(false); // default to false (initialise value)
            return param;
        }

        /// <summary>
        /// Builds the ByName input, with item access for one frame name per solve iteration.
        /// </summary>
        internal static IGH_Param CreateParameterName()
        {
            var param = new Param_String()
            {
                Name = "Name",
                NickName = "N",
                Description = "",
                Access = GH_ParamAccess.item,
            };
            return param;
        }

        /// <summary>
        /// Builds an integer item parameter named NumberNames.
        /// </summary>
        internal static IGH_Param CreateParameterNamesLength()
        {
            var param = new Param_Integer()
            {
                Name = "NumberNames",
                NickName = "NN",
                Description = "",
                Access = GH_ParamAccess.item,
            };
            return param;
        }

        #endregion

        #region Output Parameters

        /// <summary>
        /// Builds output 1. In AllFrames and OnStory, SetDataList fills it with one name per frame;
        /// in ByName, SetData writes the single name.
        /// </summary>
        internal static IGH_Param CreateNameList()
        {
            var param = new Param_String()
            {
                Name = "Name",
                NickName = "N",
                Description = "",
                Access = GH_ParamAccess.item,
            };
            return param;
        }

        /// <summary>
        /// Builds output 3, which holds the section property name of each frame.
        /// </summary>
        internal static IGH_Param CreatePropNameList()
        {
            var param = new Param_String()
            {
                Name = "PropName",
                NickName = "PN",
                Description = "",
                Access = GH_ParamAccess.item,
            };
            return param;
        }

        /// <summary>
        /// Builds output 4 in every mode, and also input 1 in OnStory, where it holds the story
        /// whose frames are listed.
        /// </summary>
        internal static IGH_Param CreateStoryNameList()
        {
            var param = new Param_String()
            {
                Name = "StoryName",
                NickName = "SN",
                Description = "",
                Access = GH_ParamAccess.item,
            };
            return param;
        }

        internal static IGH_Param CreateLines()
        {
            var param = new Param_Line()
            {
                Name = "Line",
                NickName = "L",
                Description = "",
                Access = GH_ParamAccess.item,
            };
            return param;
        }

        internal static IGH_Param CreatePointNames()
        {
            var param = new Param_String()
            {
                Name = "PointNames",
                NickName = "PN",
                Description = "",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param CreatePoints()
        {
            var param = new Param_Point()
            {
                Name = "Points",
                NickName = "P",
                Description = "",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        /// <summary>
        /// Builds output 8, which holds the local axis angle of each frame.
        /// </summary>
        internal static IGH_Param CreateAngles()
        {
            var param = new Param_Number()
            {
                Name = "Angle",
                NickName = "A",
                Description = "",
                Access = GH_ParamAccess.item,
            };
            return param;
        }

        internal static IGH_Param CreateOffsets()
        {
            var param = new Param_Vector()
            {
                Name = "Offsets",
                NickName = "O",
                Description = "",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        /// <summary>
        /// Builds output 10 as a number parameter, which receives the integer cardinal points read
        /// from the API.
        /// </summary>
        internal static IGH_Param CreateCP()
        {
            var param = new Param_Number()
            {
                Name = "CardinalPoint",
                NickName = "CP",
                Description = "",
                Access = GH_ParamAccess.item,
            };
            return param;
        }

        /// <summary>
        /// Builds output 11, which holds the coordinate system text.
        /// </summary>
        internal static IGH_Param CreateCSys()
        {
            var param = new Param_String()
            {
                Name = "CSys",
                NickName = "CS",
                Description = "",
                Access = GH_ParamAccess.item,
            };
            return param;
        }

        /// <summary>
        /// Builds output 2, which holds the design orientation as the enum member's name text.
        /// </summary>
        internal static IGH_Param CreateDesignOrientationList()
        {
            var param = new Param_String()
            {
                Name = "DesignOrientation",
                NickName = "DO",
                Description = "",
                Access = GH_ParamAccess.item,
            };
            return param;
        }

        /// <summary>
        /// Builds output 0, named Ret, which carries the API return code: ret in AllFrames and
        /// OnStory, and the rets list in ByName before the final write.
        /// </summary>
        internal static IGH_Param CreateNumFrames()
        {
            var param = new Param_Integer()
            {
                Name = "Ret",
                NickName = "R",
                Description = "Ret",
                Access = GH_ParamAccess.item,
            };
            return param;
        }

        #endregion
    }
}
