/*
 * Provides a Grasshopper component that reads joint names and coordinates from the attached CSi
 * model and outputs a return code, a count, the names, Rhino points and the coordinate system
 * name. A stored integer value named Mode selects one of three layouts. UpdateParameters rebuilds
 * the inputs and outputs for that mode and runs at registration, when a file is read and when the
 * context menu picks a different mode. SolveInstance reads the same stored mode and fills outputs
 * by fixed index, so its indices depend on the order in which UpdateParameters registers
 * parameters. BeforeSolveInstance and AfterSolveInstance bracket each solve with calls into
 * Utilities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using CSiAPIv1;
using System.Windows.Forms;
using Kudu.Properties;
using GH_IO.Serialization;

namespace Kudu.Get
{
    public class GetJoints : GH_Component, IGH_VariableParameterComponent
    {
        /// <summary>
        /// The unit-system name lookup runs on construction, and its returned value is not kept
        /// here.
        /// </summary>
        public GetJoints() : base("Get Joints*", "GtJnts*", "CSiAPIv1.SapModel.PointObj.", "Kudu", "?Get")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }

        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.tertiary; }
        }

        /// <summary>
        /// Both registration overrides ignore the manager and build the full layout through
        /// UpdateParameters, so the layout is built twice during construction; each build starts
        /// with Params.Clear, which keeps the second build from duplicating the first.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            UpdateParameters(GetMode());
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            UpdateParameters(GetMode());
        }

        /// <summary>
        /// Input 0 is the Run toggle in every mode, and input 1 exists only in ByName (a joint
        /// name) and OnStory (a story name). Outputs are the same five in every mode, in the order
        /// Ret, NumberNames, Name, Point, CSys, which SolveInstance addresses as indices 0 to 4.
        /// Reordering these registrations would therefore send data to the wrong outputs.
        /// </summary>
        private void UpdateParameters(Mode mode)
        {
            switch (mode)
            {
                case Mode.AllJoints:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam());

                    Params.RegisterOutputParam(RetParam());
                    Params.RegisterOutputParam(NumberNamesParam());
                    Params.RegisterOutputParam(NameParam());
                    Params.RegisterOutputParam(PointParam());
                    Params.RegisterOutputParam(CSysParam());
                    break;
                case Mode.ByName:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(NameParam());

                    Params.RegisterOutputParam(RetParam());
                    Params.RegisterOutputParam(NumberNamesParam());
                    Params.RegisterOutputParam(NameParam());
                    Params.RegisterOutputParam(PointParam());
                    Params.RegisterOutputParam(CSysParam());
                    break;
                case Mode.OnStory:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(StoryNameParam());

                    Params.RegisterOutputParam(RetParam());
                    Params.RegisterOutputParam(NumberNamesParam());
                    Params.RegisterOutputParam(NameParam());
                    Params.RegisterOutputParam(PointParam());
                    Params.RegisterOutputParam(CSysParam());
                    break;
            }

            // This is required!
            Params.OnParametersChanged();
        }

        /// <summary>
        /// Reads the mode from the component's stored value table and falls back to AllJoints (0)
        /// when nothing is stored. The cast accepts any integer, and a value outside 0 to 2 matches
        /// no case in UpdateParameters or SolveInstance.
        /// </summary>
        private Mode GetMode()
        {
            return (Mode)GetValue("Mode", (int)Mode.AllJoints);
        }

        /// <summary>
        /// The numeric values 0, 1 and 2 are what gets stored under Mode, so reordering the members
        /// would change what a stored value selects.
        /// </summary>
        public enum Mode
        {
            AllJoints, ByName, OnStory
        }

        /// <summary>
        /// Lists every value of an enum in declaration order; the context menu uses it to build one
        /// item per Mode.
        /// </summary>
        public static IEnumerable<T> GetEnumValues<T>()
        {
            return System.Enum.GetValues(typeof(T)).Cast<T>();
        }

        /// <summary>
        /// Gives the label used both as the menu item text and, through ValuesChanged, as the
        /// component's Message; it returns null for a value outside the enum.
        /// </summary>
        private static string GetModeName(Mode mode)
        {
            switch (mode)
            {
                case Mode.AllJoints: return "AllJoints";
                case Mode.ByName: return "ByName";
                case Mode.OnStory: return "OnStory";
                default: return null;
            }
        }

        /// <summary>
        /// Every mode has an empty description, so the menu tooltips are empty; the caller turns
        /// the null default into an empty string.
        /// </summary>
        private static string GetModeDescription(Mode mode)
        {
            switch (mode)
            {
                case Mode.AllJoints: return "";
                case Mode.ByName: return "";
                case Mode.OnStory: return "";
                default: return null;
            }
        }

        /// <summary>
        /// Adds one item per mode and checks the current one. The mode is kept in the item's Tag so
        /// that Menu_changeMode can read it back without parsing the label.
        /// </summary>
        protected override void AppendAdditionalComponentMenuItems(System.Windows.Forms.ToolStripDropDown menu)
        {
            var currentMode = GetMode();
            foreach (Mode mode in GetEnumValues<Mode>())
            {
                var modeMenuItem = Menu_AppendItem(menu, GetModeName(mode), Menu_changeMode, enabled: true,
                    @checked: currentMode == mode);
                modeMenuItem.ToolTipText = GetModeDescription(mode) ?? "";
                modeMenuItem.Tag = mode;
            }
        }

        /// <summary>
        /// Storing through SetValue is what leads Grasshopper to call ValuesChanged, which
        /// refreshes the Message.
        /// </summary>
        private void SetMode(Mode mode)
        {
            SetValue("Mode", (int)mode);
        }

        /// <summary>
        /// Runs after a stored value changes: it shows the mode name as the component message and
        /// clears the runtime messages on the component and on each input, since those may describe
        /// the previous layout.
        /// </summary>
        protected override void ValuesChanged()
        {
            Message = GetModeName(GetMode());
            ClearRuntimeMessages();

            foreach (var p in Params.Input)
                p.ClearRuntimeMessages();
        }

        /// <summary>
        /// Acts only when a different mode is picked. The undo record is taken before the layout
        /// changes so that undo can restore it; the layout is rebuilt before the mode is stored,
        /// and ExpireSolution(true) then recomputes with the new inputs.
        /// </summary>
        private void Menu_changeMode(object sender, EventArgs e)
        {
            var currentMode = GetMode();

            var mode = (Mode)((ToolStripMenuItem)sender).Tag;
            if (!(currentMode == mode))
            {
                RecordUndoEvent("Change mode");
                UpdateParameters(mode);

                SetMode(mode);
                ExpireSolution(true);
            }
        }

        /// <summary>
        /// The layout is fixed per mode, so parameters cannot be inserted or removed from the
        /// zoomable interface, and CreateParameter has nothing to build.
        /// </summary>
        public bool CanInsertParameter(GH_ParameterSide side, int index)
        {
            return false;
        }

        public bool CanRemoveParameter(GH_ParameterSide side, int index)
        {
            return false;
        }

        public IGH_Param CreateParameter(GH_ParameterSide side, int index)
        {
            return null;
        }

        /// <summary>
        /// Builds the layout for the stored mode before the saved parameters are read onto it.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            UpdateParameters((Mode)Utilities.StoredMode(reader, (int)Mode.AllJoints));
            return base.Read(reader);
        }

        /// <summary>
        /// Returns true, accepting any removal request without extra cleanup.
        /// </summary>
        public bool DestroyParameter(GH_ParameterSide side, int index)
        {
            return true;
        }

        public void VariableParameterMaintenance()
        {
        }

        /// <summary>
        /// Hands this component to Utilities before each solve, ahead of any API call in
        /// SolveInstance.
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();

            Utilities.SetGH_ActiveObject(this);
        }

        /// <summary>
        /// Runs after every solve, including one that SolveInstance ended early, and calls
        /// SetSapModelTempPresentUnits only while Utilities reports an attached model.
        /// </summary>
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
            
            if (Utilities.IsAttached())
            {
                Utilities.SetSapModelTempPresentUnits();
            }
        }

        /// <summary>
        /// Does nothing until the Run input is true, and stops if the conversion factors cannot be
        /// set. It then branches on the stored mode and sends names and points out as parallel
        /// lists, so name i belongs to point i. Coordinates are requested in the system named by
        /// CSys and converted from default units as absolute distances.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Get and Setup *
            bool run = false;
            if (!DA.GetData(0, ref run)) return;
            if (!run) return; // Don't run anything...

            // Get set temp units, conversion factors 
            if (!Utilities.SetConversionFactors())
                return;

            // Variables
            int ret = 0;

            int NumberNames = 0;
            // Arrays start empty rather than null and are filled through ref by the API calls.
            string[] MyName = new string[] { };
            string Name = null;
            string[] PtName = new string[] { };
            string StoryName = null;
            double x = 0;
            double y = 0;
            double z = 0;
            double[] xx = new double[] { };
            double[] yy = new double[] { };
            double[] zz = new double[] { };
            // Passed to every coordinate call and echoed on output 4; changing it changes the
            // system in which the coordinates are expressed.
            string CSys = "Global";

            //For setting the data
            var PtList = new List<Rhino.Geometry.Point3d>();
            var RetList = new List<int>();
            Point3d pt;

            var modeInput = GetMode();
            switch (modeInput)
            {
                case Mode.AllJoints:
                    // These two API object names take the bulk path, where GetAllPoints returns
                    // the names and all three coordinate arrays in one call. If SAPObjectName
                    // matches neither this pair nor the pair below, only Ret is set, and it is 0.
                    if (Utilities.SAPObjectName == "CSI.ETABS.API.ETABSObject" || Utilities.SAPObjectName == "CSI.SAFE.API.ETABSObject")
                    {
                        ret = Utilities.SapModel.PointObj.GetAllPoints(ref NumberNames, ref MyName, ref xx, ref yy, ref zz, CSys);
                        Utilities.CheckRet(ret);


                        // Each coordinate array is converted in place. Joint i becomes the point
                        // (xx[i], yy[i], zz[i]), so the three arrays and MyName share the indices
                        // 0 to NumberNames-1.
                        Utilities.ConvertFromDefaultUnits(ref xx, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref yy, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref zz, Utilities.Unit.AbsoluteDistance);

                        PtList = new List<Rhino.Geometry.Point3d>();
                        for (int i = 0; i < NumberNames; i++)
                        {
                            // Build *
                            pt = new Rhino.Geometry.Point3d(xx[i], yy[i], zz[i]);
                            PtList.Add(pt);
                        }
                        DA.SetData(0, ret);
                        DA.SetData(1, NumberNames);
                        DA.SetDataList(2, MyName.ToList()); // Set the list of names
                        DA.SetDataList(3, PtList); // Set the list of points
                        DA.SetData(4, CSys); // Set CSys
                    }
                    else if (Utilities.SAPObjectName == "CSI.SAP2000.API.SAPObject" || Utilities.SAPObjectName == "CSI.CSiBridge.API.SAPObject")
                    {
                        Utilities.SapModel.PointObj.GetNameList(ref NumberNames, ref MyName);
                        RetList = new List<int>();
                        PtList = new List<Rhino.Geometry.Point3d>();
                        PtName = MyName;

                        for (int i = 0; i < NumberNames; i++)
                        {
                            // ret is overwritten on each iteration, so the Ret output carries the
                            // last joint's code, or 0 when there are no joints; each code is also
                            // appended to RetList.
                            ret = Utilities.SapModel.PointObj.GetCoordCartesian(PtName[i], ref x, ref y, ref z, CSys);
                            Utilities.CheckRet(ret);

                            Utilities.ConvertFromDefaultUnits(ref x, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref y, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref z, Utilities.Unit.AbsoluteDistance);

                            // Build *
                            pt = new Rhino.Geometry.Point3d(x, y, z);
                            PtList.Add(pt);
                            RetList.Add(ret);
                        }

                        DA.SetData(0, ret);
                        DA.SetData(1, NumberNames);
                        DA.SetDataList(2, MyName.ToList()); // Set the list of names
                        DA.SetDataList(3, PtList); // Set the list of points
                        DA.SetData(4, CSys); // Set CSys
                    }

                    break;
                case Mode.ByName:
                    // Reads the single joint name from input 1, which exists only in this mode's
                    // layout.
                    DA.GetData(1, ref Name);

                    ret = Utilities.SapModel.PointObj.GetCoordCartesian(Name, ref x, ref y, ref z, CSys);
                    Utilities.CheckRet(ret);

                    Utilities.ConvertFromDefaultUnits(ref x, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertFromDefaultUnits(ref y, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertFromDefaultUnits(ref z, Utilities.Unit.AbsoluteDistance);

                    // Build *
                    pt = new Rhino.Geometry.Point3d(x, y, z);

                    DA.SetData(0, ret);
                    // Outputs 2 and 3 receive one item each in this mode rather than lists.
                    DA.SetData(1, NumberNames);
                    DA.SetData(2, Name); // Set the name
                    DA.SetData(3, pt); // Set the point
                    DA.SetData(4, CSys); // Set CSys
                    break;
                case Mode.OnStory:
                    // In this layout input 1 holds the story name. GetNameListOnStory supplies the
                    // names, and the coordinates are then fetched per joint as in the per-joint
                    // AllJoints path.
                    DA.GetData(1, ref StoryName);

                    Utilities.SapModel.PointObj.GetNameListOnStory(StoryName, ref NumberNames, ref MyName);
                    RetList = new List<int>();
                    PtList = new List<Rhino.Geometry.Point3d>();
                    PtName = MyName;

                    for (int i = 0; i < NumberNames; i++)
                    {
                        ret = Utilities.SapModel.PointObj.GetCoordCartesian(PtName[i], ref x, ref y, ref z, CSys);
                        Utilities.CheckRet(ret);

                        Utilities.ConvertFromDefaultUnits(ref x, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref y, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref z, Utilities.Unit.AbsoluteDistance);

                        // Build *
                        pt = new Rhino.Geometry.Point3d(x, y, z);
                        PtList.Add(pt);
                        RetList.Add(ret);
                    }

                    DA.SetData(0, ret);
                    DA.SetData(1, NumberNames);
                    DA.SetDataList(2, MyName.ToList()); // Set the list of names
                    DA.SetDataList(3, PtList); // Set the list of points
                    DA.SetData(4, CSys); // Set CSys
                    break;
            }

            // Return
            DA.SetData(0, ret);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // Uses the shared joint-objects bitmap and, on each access, makes the colour of
                // its bottom-left pixel transparent.
                var img = Resources.DrawJointObjects;
                img.MakeTransparent();
                return img;
            }
        }
        /// <summary>
        /// Grasshopper identifies the component in saved files by this value, so it must stay
        /// unchanged.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("3b15c8f4-0d72-4bac-9388-057592ae01bc"); }
        }

        #region Params
        /// <summary>
        /// Input 0 in every mode; its persistent value of false keeps a newly placed component idle
        /// until the toggle is set to true.
        /// </summary>
        internal static IGH_Param RunParam()
        {
            Param_Boolean p = new Param_Boolean();

            p.Name = "Run?";
            p.NickName = "R?";
            p.Description = "Run?";
            p.Access = GH_ParamAccess.item;
            p.Optional = false;

            p.SetPersistentData(new object[] { false });

            return p;
        }

        /// <summary>
        /// Serves both as input 1 in ByName and as output 2 in every mode; each call returns a new
        /// parameter, so the two are separate objects.
        /// </summary>
        internal static IGH_Param NameParam()
        {
            Param_String p = new Param_String();

            p.Name = "Name";
            p.NickName = "N";
            p.Description = "";
            p.Access = GH_ParamAccess.item;

            return p;
        }

        internal static IGH_Param NumberNamesParam()
        {
            var p = new Param_Integer();

            p.Name = "NumberNames";
            p.NickName = "NN";
            p.Description = "";
            p.Access = GH_ParamAccess.item;

            return p;
        }

        internal static IGH_Param ls()
        {
            var p = new Param_String();

            p.Name = "Name";
            p.NickName = "N";
            p.Description = "";
            p.Access = GH_ParamAccess.item;

            return p;
        }

        internal static IGH_Param StoryNameParam()
        {
            var p = new Param_String();

            p.Name = "StoryName";
            p.NickName = "SN";
            p.Description = "";
            p.Access = GH_ParamAccess.item;

            return p;
        }

        internal static IGH_Param PointParam()
        {
            var p = new Param_Point();

            p.Name = "Point";
            p.NickName = "P";
            p.Description = "";
            p.Access = GH_ParamAccess.item;

            return p;
        }

        internal static IGH_Param CSysParam()
        {
            var p = new Param_String();

            p.Name = "CSys";
            p.NickName = "CS";
            p.Description = "";
            p.Access = GH_ParamAccess.item;

            return p;
        }

        /// <summary>
        /// Output 0, carrying the return code that SolveInstance leaves in ret.
        /// </summary>
        internal static IGH_Param RetParam()
        {
            var p = new Param_Integer();

            p.Name = "Ret";
            p.NickName = "R";
            p.Description = "Ret";
            p.Access = GH_ParamAccess.item;

            return p;
        }
        #endregion
    }
}
