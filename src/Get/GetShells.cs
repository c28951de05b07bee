/*
 * Reads area (shell) objects from an attached structural model through the CSi API and turns each
 * one into Rhino geometry: a planar Brep, its corner points and their names, along with the object
 * names, design orientations and an API return code. A mode kept in the component's value table
 * under "Mode" selects all areas, one area by name, or the areas on one story. The context menu
 * changes the mode, and UpdateParameters rebuilds the inputs and outputs to fit it. Reading a
 * saved file builds that layout before the base reader restores the parameters onto it. A solve
 * runs only while the Run input is true and after Utilities has set unit conversion factors;
 * outputs 0 to 5 follow the registration order Ret, Name, DesignOrientation, Brep, Points,
 * PointNames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using GH_IO.Serialization;

namespace Kudu.Get
{
    /// <summary>
    /// Implements IGH_VariableParameterComponent so the parameter list can be rebuilt at run time,
    /// but the Can* methods refuse user edits, so only a mode change reshapes it.
    /// </summary>
    public class GetShells : GH_Component, IGH_VariableParameterComponent
    {
        /// <summary>
        /// The integer value of each member is what gets stored under "Mode", and AllShells (0) is
        /// the default; reordering or inserting members changes which mode saved files reopen in.
        /// </summary>
        public enum Mode { AllShells, ByName, OnStory }
        public GetShells()
          : base("Get Shells*", "GtShlls*", "CSiAPIv1.SapModel.AreaObj.", "Kudu", "?Get")
        {
            // Called when the component is created; its return value is discarded.
            Utilities.GetRhinoDocUnitSystemName();
        }

        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        /// <summary>
        /// Both register methods run the same full rebuild, which clears and registers inputs and
        /// outputs together, so the second call just rebuilds the layout the first made, for the
        /// mode read from the value table.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager) => UpdateParameters(GetMode());

        protected override void RegisterOutputParams(GH_OutputParamManager pManager) => UpdateParameters(GetMode());

        /// <summary>
        /// Every mode gets the same six outputs in the same order, so SolveInstance can use fixed
        /// output indices; only input 1 differs: none, a shell name, or a story name. Params.Clear
        /// runs first so the previous mode's layout is fully removed before the new one is added.
        /// </summary>
        private void UpdateParameters(Mode mode)
        {
            switch (mode)
            {
                case Mode.AllShells:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam(), 0);
                    Params.RegisterOutputParam(RetParam());
                    Params.RegisterOutputParam(NameParam());
                    Params.RegisterOutputParam(DesignOrientationParam());
                    Params.RegisterOutputParam(BrepParam());
                    Params.RegisterOutputParam(PointsParam());
                    Params.RegisterOutputParam(PointNamesParam());
                    break;
                case Mode.ByName:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam(), 0);
                    Params.RegisterInputParam(NameInputParam(), 1);
                    Params.RegisterOutputParam(RetParam());
                    Params.RegisterOutputParam(NameParam());
                    Params.RegisterOutputParam(DesignOrientationParam());
                    Params.RegisterOutputParam(BrepParam());
                    Params.RegisterOutputParam(PointsParam());
                    Params.RegisterOutputParam(PointNamesParam());
                    break;
                case Mode.OnStory:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam(), 0);
                    Params.RegisterInputParam(StoryNameParam(), 1);
                    Params.RegisterOutputParam(RetParam());
                    Params.RegisterOutputParam(NameParam());
                    Params.RegisterOutputParam(DesignOrientationParam());
                    Params.RegisterOutputParam(BrepParam());
                    Params.RegisterOutputParam(PointsParam());
                    Params.RegisterOutputParam(PointNamesParam());
                    break;
            }
            // Tells Grasshopper the parameter set changed so the component's layout and wires are
            // refreshed.
            Params.OnParametersChanged();
        }

        /// <summary>
        /// Falls back to 0, which is AllShells, when no mode has been stored yet.
        /// </summary>
        private Mode GetMode() => (Mode)GetValue("Mode", 0);

        /// <summary>
        /// Enum.GetValues returns members in value order, so the menu lists AllShells, ByName,
        /// OnStory.
        /// </summary>
        public static IEnumerable<T> GetEnumValues<T>() => Enum.GetValues(typeof(T)).Cast<T>();

        /// <summary>
        /// The text is used both as a menu item label and as the component's Message; a value
        /// outside the enum yields null.
        /// </summary>
        private static string GetModeName(Mode mode)
        {
            switch (mode)
            {
                case Mode.AllShells:
                    return "AllShells";
                case Mode.ByName:
                    return "ByName";
                case Mode.OnStory:
                    return "OnStory";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Every mode returns an empty string, which leaves the menu tooltips blank; the caller
        /// turns a null into an empty string.
        /// </summary>
        private static string GetModeDescription(Mode mode)
        {
            switch (mode)
            {
                case Mode.AllShells:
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
        /// Adds one checkable item per mode and ticks the active one; the mode goes into Tag so
        /// Menu_changeMode can read it back without parsing the item text.
        /// </summary>
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            var mode = GetMode();
            foreach (var level in GetEnumValues<Mode>())
            {
                var item = Menu_AppendItem(menu, GetModeName(level), Menu_changeMode, true, mode == level);
                item.ToolTipText = GetModeDescription(level) ?? "";
                item.Tag = level;
            }
        }
        private void SetMode(Mode mode)
        {
            SetValue("Mode", (int)mode);
        }

        /// <summary>
        /// Runs after a value-table entry such as "Mode" changes: refreshes the label and drops
        /// runtime messages from the component and its inputs, since they may refer to the previous
        /// layout.
        /// </summary>
        protected override void ValuesChanged()
        {
            Message = GetModeName(GetMode());
            ClearRuntimeMessages();
            foreach (IGH_Param input in Params.Input) 
                input.ClearRuntimeMessages();                
        }

        /// <summary>
        /// Order matters: the undo record is taken before anything changes so undo returns to the
        /// old layout, the parameters are rebuilt before the mode is stored, SetMode then fires
        /// ValuesChanged to update the label, and ExpireSolution(true) recomputes with the new
        /// inputs. Picking the mode that is already active does nothing.
        /// </summary>
        private void Menu_changeMode(object sender, EventArgs e)
        {
            var mode = GetMode();
            var newMode = (Mode)((ToolStripMenuItem)sender).Tag;
            if (mode == newMode)
                return;
            RecordUndoEvent("Change mode");
            UpdateParameters(newMode);
            SetMode(newMode);
            ExpireSolution(true);
        }

        /// <summary>
        /// With insertion and removal refused, users cannot add or drop parameters on the canvas,
        /// so CreateParameter is never asked for one and returns null.
        /// </summary>
        public bool CanInsertParameter(GH_ParameterSide side, int index) => false;

        public bool CanRemoveParameter(GH_ParameterSide side, int index) => false;

        public IGH_Param CreateParameter(GH_ParameterSide side, int index) => null;

        /// <summary>
        /// Builds the layout for the stored mode before the saved parameters are read onto it.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            UpdateParameters((Mode)Utilities.StoredMode(reader, 0));
            return base.Read(reader);
        }

        public bool DestroyParameter(GH_ParameterSide side, int index) => true;

        public void VariableParameterMaintenance() { }

        #region solution
        /// <summary>
        /// Registers this component as the active object in Utilities and sets unit conversion
        /// factors before each solution; SolveInstance sets the factors again and stops if that
        /// fails.
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
            if (!Utilities.SetConversionFactors())
                return;
        }

        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
            // Touches the model's units only when Utilities reports an attached model.
            if (Utilities.IsAttached())
            {
                Utilities.SetSapModelTempPresentUnits();
            }
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Run defaults to false, so nothing is queried from the model until the user sets it
            // true; a missing Run value also stops the solve.
            bool boolRun = false;
            if (!DA.GetData(0, ref boolRun))
                return;
            if (!boolRun)
                return;

            if (!Utilities.SetConversionFactors())
                return;
            #region Locals
            // Shared by all modes; each case fills only what it uses, and the arrays start empty
            // so the API's ref parameters can replace them.
            int ret = 0;
            List<int> ret_List = new List<int>();
            int numberNames = 0;
            string[] myName = new string[0];
            CSiAPIv1.eAreaDesignOrientation[] muliDesignOrient = new CSiAPIv1.eAreaDesignOrientation[0];
            List<string> listOfDesignOrientation = new List<string>();
            int numPts = 0;
            int[] pointNumber = new int[0];
            string[] myPointName = new string[0];
            double[] x = new double[0];
            double[] y = new double[0];
            double[] z = new double[0];
            List<Point3d> pt = new List<Point3d>();
            List<Brep> brepList = new List<Brep>();
            DataTree<Point3d> xyzList = new DataTree<Point3d>();
            DataTree<string> xyzNames = new DataTree<string>();
            int ptCnt = 0;
            double myx = 0, myy = 0, myz = 0;
            // Point coordinates are always requested in the global system and then converted from
            // the model's default units.
            string myCoordSys = "Global";
            CSiAPIv1.eAreaDesignOrientation myOrient = default(CSiAPIv1.eAreaDesignOrientation);
            string myStoryName = null;
            Polyline plPlan = null;
            PolylineCurve plyCrv = null;
            Brep[] brep = new Brep[0];
            Brep cBrep = null;
            Grasshopper.Kernel.Data.GH_Path path = new Grasshopper.Kernel.Data.GH_Path();
            double docTol = DocumentTolerance();
            #endregion

            switch (GetMode())
            {
                case Mode.AllShells:
                    // The call pattern depends on the attached program's object name: the first
                    // pair of names gets every area and its points in one bulk call, the second
                    // pair is queried area by area. Any other name leaves all outputs unset.
                    if(Utilities.SAPObjectName == "CSI.ETABS.API.ETABSObject"
                        || Utilities.SAPObjectName == "CSI.SAFE.API.ETABSObject")
                    {
                        // get all Areas first
                        ret = Utilities.SapModel.AreaObj.GetAllAreas(ref numberNames, ref myName, ref muliDesignOrient, ref numPts, ref pointNumber, ref myPointName, ref x, ref y, ref z);
                        Utilities.CheckRet(ret);
                        // Conversion is done once on the whole coordinate arrays here, whereas the
                        // per-area branches convert each point as it is read.
                        Utilities.ConvertFromDefaultUnits(ref x, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref y, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref z, Utilities.Unit.AbsoluteDistance);

                        // pointNumber is read as the last flat index of each area's points in x,
                        // y, z and myPointName; prepending -1 lets area i span p[i]+1 through
                        // p[i+1]. Example: pointNumber {3, 7} gives p {-1, 3, 7}, so area 0 uses
                        // indices 0 to 3 and area 1 uses 4 to 7. The loop runs once per entry of
                        // pointNumber, one branch per area.
                        int[] p = pointNumber.Prepend(-1).ToArray();

                        for (int i = 0; i < pointNumber.Count(); i++)
                        {
                            pt = new List<Point3d>(); path = new GH_Path(i);

                            for (int j = p[i]+1; j < p[i+1]+1; j++)
                            {
                                Point3d pt0 = new Point3d(x[j], y[j], z[j]);
                                pt.Add(pt0);
                                // The closing point is appended only to pt, not to the output
                                // trees, so branch i holds each corner of area i once.
                                xyzList.Add(pt0, path); xyzNames.Add(myPointName[j], path);
                            }
                            // closed polyline
                            pt.Add(pt[0]);
                            plPlan = new Polyline(pt);
                            plyCrv = plPlan.ToPolylineCurve();
                            // The repeated first point makes the polyline closed, which a planar
                            // Brep needs; the first Brep returned, or null, is kept so brepList
                            // stays index-aligned with the name list.
                            brep = Brep.CreatePlanarBreps(plyCrv, docTol);
                            cBrep = null;
                            if (!(brep == null || brep.Length < 0))
                                cBrep = brep[0];
                            brepList.Add(cBrep);
                        }
                        DA.SetData(0, ret);
                        DA.SetDataList(1, myName.ToList());
                        // Here the orientations go out as the enum values themselves, while the
                        // other branches output their ToString text.
                        DA.SetDataList(2, muliDesignOrient.ToList());
                        DA.SetDataList(3, brepList);
                        DA.SetDataTree(4, xyzList); DA.SetDataTree(5, xyzNames);
                    }
                    else if(Utilities.SAPObjectName == "CSI.SAP2000.API.SAPObject"
                        || Utilities.SAPObjectName == "CSI.CSiBridge.API.SAPObject")
                    {
                        // get number names
                        Utilities.SapModel.AreaObj.GetNameList(ref numberNames, ref myName);
                        // get data

                        for (int i = 0; i < numberNames; i++)
                        {
                            path = new GH_Path(i); // path for each shell
                            pt = new List<Point3d>(); // pts for each shell
                            // Each area's return code is checked; output 0 gets the code from the
                            // last area's GetPoints call, or 0 when there are no areas.
                            ret = Utilities.SapModel.AreaObj.GetPoints(myName[i], ref ptCnt, ref myPointName); // get the area points
                            Utilities.CheckRet(ret);
                            Utilities.SapModel.AreaObj.GetDesignOrientation(myName[i], ref myOrient); // get orientation
                            listOfDesignOrientation.Add(myOrient.ToString());

                            for (int j = 0; j < ptCnt; j++) // for each point
                            {
                                // One API call per corner point, after GetPoints has filled
                                // myPointName with ptCnt names.
                                Utilities.SapModel.PointObj.GetCoordCartesian(myPointName[j], ref myx, ref myy, ref myz, myCoordSys); // get the point coordinates
                                Utilities.ConvertFromDefaultUnits(ref myx, Utilities.Unit.AbsoluteDistance);
                                Utilities.ConvertFromDefaultUnits(ref myy, Utilities.Unit.AbsoluteDistance);
                                Utilities.ConvertFromDefaultUnits(ref myz, Utilities.Unit.AbsoluteDistance);
                                Point3d pt0 = new Point3d(myx, myy, myz);
                                pt.Add(pt0);
                                xyzList.Add(pt0, path); xyzNames.Add(myPointName[j], path);
                            }
                            pt.Add(pt[0]);
                            plPlan = new Polyline(pt);
                            plyCrv = plPlan.ToPolylineCurve();
                            brep = Brep.CreatePlanarBreps(plyCrv, docTol);
                            cBrep = null;
                            if (!(brep == null || brep.Length < 0))
                                cBrep = brep[0];
                            brepList.Add(cBrep);

                            ret_List.Add(ret);
                        }
                        DA.SetData(0, ret);
                        DA.SetDataList(1, myName.ToList());
                        DA.SetDataList(2, listOfDesignOrientation);
                        DA.SetDataList(3, brepList);
                        DA.SetDataTree(4, xyzList); DA.SetDataTree(5, xyzNames);
                    }


                    break;
                case Mode.ByName:
                    // get specific shell by name
                    string name = null;
                    // If input 1 has no value, name stays null and is passed on to the API as is.
                    DA.GetData(1, ref name);
                    ret = Utilities.SapModel.AreaObj.GetPoints(name, ref ptCnt, ref myPointName); // get the area points
                    Utilities.CheckRet(ret);
                    Utilities.SapModel.AreaObj.GetDesignOrientation(name, ref myOrient);
                    listOfDesignOrientation.Add(myOrient.ToString());
                    path = new GH_Path();
                    pt = new List<Point3d>(); // pts for shell
                    for (int j = 0; j < ptCnt; j++) // for each point
                    {
                        Utilities.SapModel.PointObj.GetCoordCartesian(myPointName[j], ref myx, ref myy, ref myz, myCoordSys); // get the point coordinates
                        Utilities.ConvertFromDefaultUnits(ref myx, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref myy, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref myz, Utilities.Unit.AbsoluteDistance);
                        Point3d pt0 = new Point3d(myx, myy, myz);
                        pt.Add(pt0);
                    }
                    // Copy taken before the closing point is appended, so output 4 lists each
                    // corner once.
                    var ptList = new List<Point3d>(pt);
                    pt.Add(pt[0]); // closed polyline
                    plPlan = new Polyline(pt);
                    plyCrv = plPlan.ToPolylineCurve();
                    brep = Brep.CreatePlanarBreps(plyCrv, docTol);
                    cBrep = null;
                    if (!(brep == null || brep.Length < 0))
                        cBrep = brep[0];
                    brepList.Add(cBrep);

                    DA.SetData(0, ret);
                    DA.SetData(1, name);
                    DA.SetDataList(2, listOfDesignOrientation);
                    DA.SetDataList(3, brepList);
                    // Unlike the other modes, points and names go out as flat lists, which
                    // Grasshopper places in a single branch of the tree outputs.
                    DA.SetDataList(4, ptList);
                    DA.SetDataList(5, myPointName.ToList());
                    break;
                case Mode.OnStory:
                    DA.GetData(1, ref myStoryName);
                    // Only this call's code is checked and sent to output 0; the per-area calls
                    // below do not update ret.
                    ret = Utilities.SapModel.AreaObj.GetNameListOnStory(myStoryName, ref numberNames, ref myName);
                    Utilities.CheckRet(ret);
                    for (int i = 0; i < numberNames; i++)
                    {
                        Utilities.SapModel.AreaObj.GetPoints(myName[i], ref ptCnt, ref myPointName); // get the area points
                        Utilities.SapModel.AreaObj.GetDesignOrientation(myName[i], ref myOrient);
                        listOfDesignOrientation.Add(myOrient.ToString());
                        // Branch i lines up with index i of the name, orientation and Brep lists.
                        path = new GH_Path(i);
                        pt = new List<Point3d>(); // pts for shell
                        for (int j = 0; j < ptCnt; j++) // for each point
                        {
                            Utilities.SapModel.PointObj.GetCoordCartesian(myPointName[j], ref myx, ref myy, ref myz, myCoordSys); // get the point coordinates
                            Utilities.ConvertFromDefaultUnits(ref myx, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref myy, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref myz, Utilities.Unit.AbsoluteDistance);
                            Point3d pt0 = new Point3d(myx, myy, myz);
                            pt.Add(pt0);
                            xyzList.Add(pt0, path);
                            xyzNames.Add(myPointName[j], path);
                        }
                        pt.Add(pt[0]); // closed polyline
                        plPlan = new Polyline(pt);
                        plyCrv = plPlan.ToPolylineCurve();
                        brep = Brep.CreatePlanarBreps(plyCrv, docTol);
                        cBrep = null;
                        if (!(brep == null || brep.Length < 0))
                            cBrep = brep[0];
                        brepList.Add(cBrep);
                    }
                    DA.SetData(0, ret);
                    DA.SetDataList(1, myName.ToList());
                    DA.SetDataList(2, listOfDesignOrientation);
                    DA.SetDataList(3, brepList);
                    DA.SetDataTree(4, xyzList); DA.SetDataTree(5, xyzNames);
                    break;              
                default:
                    break;
            }

        }
        #endregion
        #region icon,guid
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                System.Drawing.Bitmap bitmap = Kudu.Properties.Resources.DrawFloorWallObjects;
                // MakeTransparent with no argument treats the bitmap's lower-left pixel colour as
                // the transparent colour.
                bitmap.MakeTransparent();
                return bitmap;
            }
        }

        /// <summary>
        /// Grasshopper matches saved components by this id, so it must stay fixed for existing
        /// files to reopen with this component.
        /// </summary>
        public override Guid ComponentGuid => new Guid("7e9930e8-a902-4747-b441-4cae7e1e77a4");

        #endregion
        #region params
        /// <summary>
        /// The persistent false value means a newly placed component does nothing until Run is set
        /// to true.
        /// </summary>
        internal static IGH_Param RunParam()
        {
            var parameter = new Param_Boolean();
            parameter.Name = "Run?";
            parameter.NickName = "R?";
            parameter.Description = "Run?";
            parameter.Access = GH_ParamAccess.item;
            parameter.Optional = false;
            parameter.SetPersistentData(new GH_Boolean(false));
            return parameter;
        }

        /// <summary>
        /// Item access: ByName reads exactly one shell name per solve.
        /// </summary>
        internal static IGH_Param NameInputParam()
        {
            var parameter = new Param_String();
            parameter.Name = "Name";
            parameter.NickName = "N";
            parameter.Description = "";
            parameter.Access = GH_ParamAccess.item;

            return parameter;
        }

        internal static IGH_Param NumberNamesParam()
        {
            var parameter = new Param_Integer();
            parameter.Name = "NumberNames";
            parameter.NickName = "NN";
            parameter.Description = "";
            parameter.Access = GH_ParamAccess.item;

            return parameter;
        }

        /// <summary>
        /// List access: in AllShells and OnStory it carries one name per area, in the same order as
        /// the Brep list.
        /// </summary>
        internal static IGH_Param NameParam()
        {
            var parameter = new Param_String();
            parameter.Name = "Name";
            parameter.NickName = "N";
            parameter.Description = "";
            parameter.Access = GH_ParamAccess.list;

            return parameter;
        }

        internal static IGH_Param DesignOrientationParam()
        {
            var parameter = new Param_String();
            parameter.Name = "DesignOrientation";
            parameter.NickName = "DO";
            parameter.Description = "";
            parameter.Access = GH_ParamAccess.list;

            return parameter;
        }

        internal static IGH_Param NumberBoundaryPtsParam()
        {
            var parameter = new Param_Integer();
            parameter.Name = "NumberBoundaryPts";
            parameter.NickName = "NBP";
            parameter.Description = "";
            parameter.Access = GH_ParamAccess.list;

            return parameter;
        }

        /// <summary>
        /// Tree access so each area's point names can sit in their own branch, matching the Points
        /// output.
        /// </summary>
        internal static IGH_Param PointNamesParam()
        {
            var parameter = new Param_String();
            parameter.Name = "PointNames";
            parameter.NickName = "PN";
            parameter.Description = "";
            parameter.Access = GH_ParamAccess.tree;

            return parameter;
        }

        internal static IGH_Param PointsParam()
        {
            var parameter = new Param_Point();
            parameter.Name = "Points";
            parameter.NickName = "P";
            parameter.Description = "";
            parameter.Access = GH_ParamAccess.tree;

            return parameter;
        }

        internal static IGH_Param BrepParam()
        {
            var parameter = new Param_Brep();
            parameter.Name = "Brep";
            parameter.NickName = "B";
            parameter.Description = "";
            parameter.Access = GH_ParamAccess.list;

            return parameter;
        }

        /// <summary>
        /// One story per solve; every area the model lists on that story is returned.
        /// </summary>
        internal static IGH_Param StoryNameParam()
        {
            var parameter = new Param_String();
            parameter.Name = "StoryName";
            parameter.NickName = "SN";
            parameter.Description = "";
            parameter.Access = GH_ParamAccess.item;

            return parameter;
        }

        /// <summary>
        /// Carries the return code of the API call noted for each mode in SolveInstance.
        /// </summary>
        internal static IGH_Param RetParam()
        {
            var parameter = new Param_Integer();
            parameter.Name = "Ret";
            parameter.NickName = "R";
            parameter.Description = "Ret";
            parameter.Access = GH_ParamAccess.item;

            return parameter;
        }
        #endregion
    }
}
