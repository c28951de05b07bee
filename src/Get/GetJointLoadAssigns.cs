/*
 * Reads joint load assignments from the attached CSi model through its PointObj API, either as
 * point forces or as ground displacements, depending on a mode stored in the component's value
 * table under "Mode". The mode picks one of two fixed socket layouts, and UpdateParameters
 * rebuilds that layout at registration, on a menu change, and before a saved file is read. When
 * solving, the Run input gates the work. Name and ItemType are passed to GetLoadForce or
 * GetLoadDispl, the returned arrays are converted from default units through Utilities, and 13
 * outputs are written in a fixed index order. Both layouts share outputs 0 to 6 and differ only in
 * the six value lists at indices 7 to 12.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Grasshopper.GUI.Canvas;
using GH_IO.Serialization;

namespace Kudu.Get
{
    /// <summary>
    /// Implements IGH_VariableParameterComponent so that its sockets can be swapped at runtime, but
    /// every insert or remove requested from the canvas is refused, so the layout changes only
    /// through the mode menu.
    /// </summary>
    public class GetJointLoadAssigns : GH_Component, IGH_VariableParameterComponent
    {
        /// <summary>
        /// The base arguments are the display name, nickname, description, category "Kudu" and
        /// subcategory "︳Get".
        /// </summary>
        public GetJointLoadAssigns()
          : base("Get Joint Load Assigns*", "GtJntLdAssgns*", "CSiAPIv1.SapModel.PointObj.", "Kudu", "︳Get")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }
        /// <summary>
        /// senary places the component in the sixth exposure section of its panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.senary;

        /// <summary>
        /// pManager is ignored. The whole layout, inputs and outputs, is built by UpdateParameters
        /// from the stored mode.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            UpdateParameters(GetMode());
        }
        /// <summary>
        /// This repeats the same full rebuild done during input registration. The Params.Clear at
        /// the start of each branch keeps the repeat from doubling the sockets.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            UpdateParameters(GetMode());
        }
        /// <summary>
        /// Each branch clears every socket and registers three inputs: Run at 0, Name at 1 and
        /// ItemType at 2. It then registers 13 outputs whose order must match the DA.SetData
        /// indices in SolveInstance. Moving a registration without moving its SetData index would
        /// send values to the wrong output. A mode outside both cases leaves the sockets untouched.
        /// </summary>
        private void UpdateParameters(Mode mode)
        {
            switch (mode)
            {

                case Mode.Force:
                    Params.Clear();
                    Params.RegisterInputParam(inputParam_Run(), 0);
                    Params.RegisterInputParam(inputParam_Name(), 1);
                    Params.RegisterInputParam(inputParam_ItemType(), 2);
                    Params.RegisterOutputParam(outputParam_Ret());
                    // The Name input factory is reused as output 1, which echoes the Name that was
                    // sent to the API.
                    Params.RegisterOutputParam(inputParam_Name());
                    Params.RegisterOutputParam(outputParam_NumberItems());
                    Params.RegisterOutputParam(outputParam_PointName());
                    Params.RegisterOutputParam(outputParam_LoadPat());
                    Params.RegisterOutputParam(outputParam_LcStep());
                    Params.RegisterOutputParam(outputParam_CSys());
                    // In Force mode, indices 7 to 9 carry forces and indices 10 to 12 carry
                    // moments.
                    Params.RegisterOutputParam(outputParam_F1());
                    Params.RegisterOutputParam(outputParam_F2());
                    Params.RegisterOutputParam(outputParam_F3());
                    Params.RegisterOutputParam(outputParam_M1());
                    Params.RegisterOutputParam(outputParam_M2());
                    Params.RegisterOutputParam(outputParam_M3());
                    break;

                case Mode.GroundDisplacement:
                    Params.Clear();
                    Params.RegisterInputParam(inputParam_Run(), 0);
                    Params.RegisterInputParam(inputParam_Name(), 1);
                    Params.RegisterInputParam(inputParam_ItemType(), 2);
                    Params.RegisterOutputParam(outputParam_Ret());
                    Params.RegisterOutputParam(inputParam_Name());
                    Params.RegisterOutputParam(outputParam_NumberItems());
                    Params.RegisterOutputParam(outputParam_PointName());
                    Params.RegisterOutputParam(outputParam_LoadPat());
                    Params.RegisterOutputParam(outputParam_LcStep());
                    Params.RegisterOutputParam(outputParam_CSys());
                    // In GroundDisplacement mode, indices 7 to 9 carry translations and indices 10
                    // to 12 carry rotations. These are the same slots that Force mode uses.
                    Params.RegisterOutputParam(outputParam_U1());
                    Params.RegisterOutputParam(outputParam_U2());
                    Params.RegisterOutputParam(outputParam_U3());
                    Params.RegisterOutputParam(outputParam_R1());
                    Params.RegisterOutputParam(outputParam_R2());
                    Params.RegisterOutputParam(outputParam_R3());
                    break;

            }
            // Tells Grasshopper that the parameter set changed, so the component's layout and
            // wires are refreshed.
            Params.OnParametersChanged();
        }
        private Mode GetMode()
        {
            // GetValue returns the integer stored under "Mode", or Force's value 0 when nothing is
            // stored yet, as on a freshly placed component.
            return (Mode)GetValue("Mode", (int)Mode.Force);
        }

        /// <summary>
        /// Enum.GetValues returns members sorted by their underlying value, so the menu lists Force
        /// first and then GroundDisplacement.
        /// </summary>
        public static IEnumerable<T> GetEnumValues<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        /// <summary>
        /// This text is shown both as the component Message and as the menu label. Values outside
        /// the enum give null.
        /// </summary>
        private static string GetModeName(Mode mode)
        {
            switch (mode)
            {
                case Mode.Force: return "Force";
                case Mode.GroundDisplacement: return "Ground Displacement";
                default: return null;
            }
        }
        /// <summary>
        /// Used as the menu tooltip, it names the API method each mode calls.
        /// </summary>
        private static string GetModeDescription(Mode mode)
        {
            switch (mode)
            {
                case Mode.Force: return "CSiAPIv1.SapModel.PointObj.GetLoadForce()";
                case Mode.GroundDisplacement: return "CSiAPIv1.SapModel.PointObj.GetLoadDispl()";
                default: return null;
            }
        }

        protected override void AppendAdditionalComponentMenuItems(System.Windows.Forms.ToolStripDropDown menu)
        {
            // One menu item is added per Mode, and only the current mode is checked. The item's
            // Tag keeps the Mode, which Menu_changeMode reads back.
            var current = GetMode();
            foreach (var value in GetEnumValues<Mode>())
            {
                var mi = Menu_AppendItem(menu, GetModeName(value), Menu_changeMode, enabled: true, @checked: (current == value));
                // The ?? "" guards against a null description for values outside the switch.
                mi.ToolTipText = GetModeDescription(value) ?? "";
                mi.Tag = value;
            }
        }
        /// <summary>
        /// The integer values, Force = 0 and GroundDisplacement = 1, are what gets stored under
        /// "Mode" and read back in Read. Reordering or inserting members would change which layout
        /// a saved file opens with.
        /// </summary>
        public enum Mode
        {
            Force,
            GroundDisplacement,
        }
        private void SetMode(Mode mode)
        {
            // The mode is stored as an int because the value table is read back through the
            // integer overload of GetValue.
            SetValue("Mode", (int)mode);
        }
        protected override void ValuesChanged()
        {
            // Runs when the component's stored values change. It keeps the Message caption in step
            // with the mode and clears stale runtime messages on the component and on every input.
            Message = GetModeName(GetMode());

            ClearRuntimeMessages();
            foreach (var param in Params.Input)
                param.ClearRuntimeMessages();
        }

        /// <summary>
        /// Clicking the mode that is already active does nothing, so no undo record or recompute is
        /// made.
        /// </summary>
        private void Menu_changeMode(object sender, EventArgs e)
        {
            var current = GetMode();
            var mode = (Mode)((System.Windows.Forms.ToolStripMenuItem)sender).Tag;
            if (current != mode)
            {
                // The undo event is recorded before any change, so undoing restores the previous
                // layout and mode together.
                RecordUndoEvent("Change mode");
                // The sockets are rebuilt before the new mode is stored. After
                // ExpireSolution(true) forces a recompute, SolveInstance then reads GetMode and
                // writes to sockets that match it.
                UpdateParameters(mode);
                SetMode(mode);
                Message = GetModeName(mode);
                ExpireSolution(true);
            }
        }

        /// <summary>
        /// Insertion and removal from the canvas are always refused. CreateParameter's null is
        /// therefore not expected to be reached through insertion.
        /// </summary>
        public bool CanInsertParameter(GH_ParameterSide side, int index) { return false; }
        public bool CanRemoveParameter(GH_ParameterSide side, int index) { return false; }
        public IGH_Param CreateParameter(GH_ParameterSide side, int index) { return null; }

        /// <summary>
        /// Builds the layout for the stored mode before the saved parameters are read onto it.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            // The stored mode is cast from int to Mode, with Force passed as the default.
            // base.Read then restores the saved socket data onto a layout of the same shape.
            UpdateParameters((Mode)Utilities.StoredMode(reader, (int)Mode.Force));
            return base.Read(reader);
        }
        /// <summary>
        /// Accepting destruction lets Params.Clear in UpdateParameters drop sockets during a mode
        /// swap. The empty maintenance step is enough because the sockets never need renumbering.
        /// </summary>
        public bool DestroyParameter(GH_ParameterSide side, int index) { return true; }
        public void VariableParameterMaintenance() { }

        protected override void BeforeSolveInstance()
        {
            // Once per solution, before any iteration, this component is registered as the active
            // object and the conversion factors are set. SolveInstance sets the factors again
            // before each API call.
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
            if (!Utilities.SetConversionFactors())
                return;
        }
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();

            // Runs after all iterations. SetSapModelTempPresentUnits is called only while a model
            // is attached.
            if (Utilities.IsAttached())
            {
                Utilities.SetSapModelTempPresentUnits();
            }
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool run = false;
            // A missing Run value or a false Run ends the iteration with nothing written to any
            // output, so downstream sockets receive no data.
            if (!DA.GetData(0, ref run))
                return;

            if (!run)
                return;

            // If the conversion factors cannot be set, the API is not called and no output is
            // written.
            if (!Utilities.SetConversionFactors())
                return;

            // These start as zero or empty so every ref argument holds an array before the API
            // fills it. Their values are replaced by the call.
            int ret = 0;
            string Name = null;
            int NumberItems = 0;
            string[] PointName = new string[0];
            string[] LoadPat = new string[0];
            int[] LcStep = new int[0];
            string[] CSys = new string[0];
            // ItemType is cast to CSiAPIv1.eItemType. The input's named values 0, 1 and 2 stand
            // for Object, Group and SelectedObjects.
            int ItemType = 0;

            switch (GetMode())
            {
                case Mode.Force:

                    double[] F1 = new double[0];
                    double[] F2 = new double[0];
                    double[] F3 = new double[0];
                    double[] M1 = new double[0];
                    double[] M2 = new double[0];
                    double[] M3 = new double[0];

                    // The return value of GetData is not checked. Because the socket's persistent
                    // data is 0, ItemType stays 0 (Object) unless another value is supplied.
                    DA.GetData(2, ref ItemType);
                    // Name is optional on the socket; a missing Name stops the solve here with
                    // no outputs written, unless ItemType is SelectedObjects, which ignores Name.
                    if (!DA.GetData(1, ref Name) && ItemType != 2)
                        return;

                    // GetLoadForce fills the six arrays by ref and sets NumberItems to the count
                    // of assignments. By the Ret output's description, ret is 0 on success and
                    // nonzero otherwise.
                    ret = Utilities.SapModel.PointObj.GetLoadForce(Name,
                        ref NumberItems,
                        ref PointName,
                        ref LoadPat,
                        ref LcStep,
                        ref CSys,
                        ref F1,
                        ref F2,
                        ref F3,
                        ref M1,
                        ref M2,
                        ref M3,
                        (CSiAPIv1.eItemType)ItemType);

                    // Forces and moments use different unit kinds, Force for F1 to F3 and Moment
                    // for M1 to M3. Each array is converted in place through its ref argument.
                    Utilities.ConvertFromDefaultUnits(ref F1, Utilities.Unit.Force);
                    Utilities.ConvertFromDefaultUnits(ref F2, Utilities.Unit.Force);
                    Utilities.ConvertFromDefaultUnits(ref F3, Utilities.Unit.Force);
                    Utilities.ConvertFromDefaultUnits(ref M1, Utilities.Unit.Moment);
                    Utilities.ConvertFromDefaultUnits(ref M2, Utilities.Unit.Moment);
                    Utilities.ConvertFromDefaultUnits(ref M3, Utilities.Unit.Moment);

                    // These indices follow the Force registration order: 0 Ret, 1 Name, 2
                    // NumberItems, 3 PointName, 4 LoadPat, 5 LcStep, 6 CSys, and 7 to 12 F1 to M3.
                    DA.SetData(0, ret);
                    DA.SetData(1, Name);
                    DA.SetData(2, NumberItems);
                    // Each list keeps the order in which the API returned its entries, so the same
                    // position across outputs 3 to 12 refers to the same returned entry.
                    DA.SetDataList(3, PointName.ToList());
                    DA.SetDataList(4, LoadPat.ToList());
                    DA.SetDataList(5, LcStep.ToList());
                    DA.SetDataList(6, CSys.ToList());
                    DA.SetDataList(7, F1.ToList());
                    DA.SetDataList(8, F2.ToList());
                    DA.SetDataList(9, F3.ToList());
                    DA.SetDataList(10, M1.ToList());
                    DA.SetDataList(11, M2.ToList());
                    DA.SetDataList(12, M3.ToList());

                    break;

                // Mirrors the Force branch: the same Name and ItemType rule, the same first seven
                // outputs, and displacement arrays in slots 7 to 12.
                case Mode.GroundDisplacement:

                    double[] U1 = new double[0];
                    double[] U2 = new double[0];
                    double[] U3 = new double[0];
                    double[] R1 = new double[0];
                    double[] R2 = new double[0];
                    double[] R3 = new double[0];

                    // As in the Force branch, a missing Name ends the iteration without output
                    // unless ItemType is 2 (SelectedObjects).
                    DA.GetData(2, ref ItemType);
                    if (!DA.GetData(1, ref Name) && ItemType != 2)
                        return;

                    ret = Utilities.SapModel.PointObj.GetLoadDispl(Name,
                        ref NumberItems,
                        ref PointName,
                        ref LoadPat,
                        ref LcStep,
                        ref CSys,
                        ref U1,
                        ref U2,
                        ref U3,
                        ref R1,
                        ref R2,
                        ref R3,
                        (CSiAPIv1.eItemType)ItemType);

                    // The API return code is passed to Utilities.CheckRet before any unit
                    // conversion takes place.
                    Utilities.CheckRet(ret);

                    // Translations U1 to U3 use TranslationalDispl, and rotations R1 to R3 use
                    // RotationalDispl.
                    Utilities.ConvertFromDefaultUnits(ref U1, Utilities.Unit.TranslationalDispl);
                    Utilities.ConvertFromDefaultUnits(ref U2, Utilities.Unit.TranslationalDispl);
                    Utilities.ConvertFromDefaultUnits(ref U3, Utilities.Unit.TranslationalDispl);
                    Utilities.ConvertFromDefaultUnits(ref R1, Utilities.Unit.RotationalDispl);
                    Utilities.ConvertFromDefaultUnits(ref R2, Utilities.Unit.RotationalDispl);
                    Utilities.ConvertFromDefaultUnits(ref R3, Utilities.Unit.RotationalDispl);

                    DA.SetData(0, ret);
                    DA.SetData(1, Name);
                    DA.SetData(2, NumberItems);
                    DA.SetDataList(3, PointName.ToList());
                    DA.SetDataList(4, LoadPat.ToList());
                    DA.SetDataList(5, LcStep.ToList());
                    DA.SetDataList(6, CSys.ToList());
                    DA.SetDataList(7, U1.ToList());
                    DA.SetDataList(8, U2.ToList());
                    DA.SetDataList(9, U3.ToList());
                    DA.SetDataList(10, R1.ToList());
                    DA.SetDataList(11, R2.ToList());
                    DA.SetDataList(12, R3.ToList());

                    break;
            }
            // Reached after either branch completes, this writes ret to output 0 once more, with
            // the same value.
            DA.SetData(0, ret);
        }
        //-------------------------------------------------------------------------------

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // MakeTransparent with no argument turns the colour of the bitmap's bottom-left
                // pixel transparent.
                var icon = Properties.Resources.AssignJointLoads;
                icon.MakeTransparent();
                return icon;
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid => new Guid("0717b6d6-a21a-48c0-93f1-2d99eae87bab");

        #region Params

        //-----------------------------inputs------------------------------------

        #region input params

        internal static IGH_Param inputParam_Run()
        {
            // Run is a required boolean whose persistent default is false. A newly placed
            // component therefore queries nothing until Run is set to true.
            var p = new Param_Boolean();
            p.Name = "Run?";
            p.NickName = "R?";
            p.Description = "Run?";
            p.Access = GH_ParamAccess.item;
            p.Optional = false;
            var o = p;
            o.SetPersistentData(new object[] { false });
            return o;
        }
        internal static IGH_Param inputParam_Name()
        {
            // Name is optional, so an empty socket does not flag the component. SolveInstance
            // decides whether a missing Name stops the solve, depending on ItemType.
            var p = new Param_String();
            p.Name = "Name";
            p.NickName = "N";
            p.Description = "The name of an existing point object or group depending on the value of the ItemType item.";
            p.Access = GH_ParamAccess.item;
            p.Optional = true;
            return p;
        }
        internal static IGH_Param inputParam_ItemType()
        {
            // The named values 0, 1 and 2 match the integer cast to eItemType in SolveInstance.
            // With value 2, a missing Name is allowed. The persistent default is 0.
            var p = new Param_Integer();
            p.Name = "ItemType";
            p.NickName = "IT";
            p.Description = "This is one of the following items in the eItemType enumeration. If this item is Objects, the assignment is made to the point object specified by the Name item. If this item is Group, the assignment is made to all point objects in the group specified by the Name item. If this item is SelectedObjects, the assignment is made to all selected point objects and the Name item is ignored.";
            p.Access = GH_ParamAccess.item;
            p.Optional = true;
            p.AddNamedValue("Object, 0", 0);
            p.AddNamedValue("Group, 1", 1);
            p.AddNamedValue("SelectedObjects, 2", 2);
            var o = p;
            o.SetPersistentData(new object[] { 0 });
            return o;
        }
        #endregion
        //-----------------------------outputs------------------------------------

        #region output params

        internal static IGH_Param outputParam_NumberItems()
        {
            // Output index 2 holds the assignment count that the API sets through its ref
            // argument.
            var p = new Param_Integer();
            p.Name = "NumberItems";
            p.NickName = "NI";
            p.Description = "This is the total number of joint load assignments returned.";
            p.Access = GH_ParamAccess.item;
            return p;
        }
        /// <summary>
        /// Output index 5 is a list of integers, one per returned assignment.
        /// </summary>
        internal static IGH_Param outputParam_LcStep()
        {
            var p = new Param_Integer();
            p.Name = "LcStep";
            p.NickName = "LcS";
            p.Description = "";
            p.Access = GH_ParamAccess.list;
            return p;
        }
        /// <summary>
        /// Output index 0 is written at the end of each branch and again after the switch.
        /// </summary>
        internal static IGH_Param outputParam_Ret()
        {
            var p = new Param_Integer();
            p.Name = "Ret";
            p.NickName = "R";
            p.Description = "Returns zero if the data is successfully retrieved, otherwise it returns a nonzero value.";
            p.Access = GH_ParamAccess.item;
            return p;
        }
        /// <summary>
        /// Output index 3 holds one point name per returned assignment.
        /// </summary>
        internal static IGH_Param outputParam_PointName()
        {
            var p = new Param_String();
            p.Name = "PointName";
            p.NickName = "PN";
            p.Description = "This is a list that includes the name of the point object to which the specified joint load assignment applies.";
            p.Access = GH_ParamAccess.list;
            return p;
        }
        /// <summary>
        /// Output index 4 holds the load pattern names in the API's order.
        /// </summary>
        internal static IGH_Param outputParam_LoadPat()
        {
            var p = new Param_String();
            p.Name = "LoadPat";
            p.NickName = "LP";
            p.Description = "The name of the load pattern.";
            p.Access = GH_ParamAccess.list;
            return p;
        }
        /// <summary>
        /// Output index 6 holds, for each assignment, the coordinate system that gives meaning to
        /// the values in 7 to 12.
        /// </summary>
        internal static IGH_Param outputParam_CSys()
        {
            var p = new Param_String();
            p.Name = "CSys";
            p.NickName = "CS";
            p.Description = "The name of the coordinate system for the considered point load. This is Local or the name of a defined coordinate system.";
            p.Access = GH_ParamAccess.list;
            return p;
        }
        /// <summary>
        /// Used only in Force mode, at output index 7. Its values pass through the Force unit
        /// conversion first.
        /// </summary>
        internal static IGH_Param outputParam_F1()
        {
            var p = new Param_Number();
            p.Name = "F1";
            p.NickName = "F1";
            p.Description = "This is a list that includes the assigned translational force in the local 1-axis or coordinate system X-axis direction, depending on the specified CSys. [L].";
            p.Access = GH_ParamAccess.list;
            return p;
        }
        internal static IGH_Param outputParam_F2()
        {
            var p = new Param_Number();
            p.Name = "F2";
            p.NickName = "F2";
            p.Description = "This is a list that includes the assigned translational force in the local 2-axis or coordinate system Y-axis direction, depending on the specified CSys. [L].";
            p.Access = GH_ParamAccess.list;
            return p;
        }
        internal static IGH_Param outputParam_F3()
        {
            var p = new Param_Number();
            p.Name = "F3";
            p.NickName = "F3";
            p.Description = "This is a list that includes the assigned translational force in the local 3-axis or coordinate system Z-axis direction, depending on the specified CSys. [L].";
            p.Access = GH_ParamAccess.list;
            return p;
        }
        /// <summary>
        /// Used only in Force mode, at output index 10. Its values pass through the Moment unit
        /// conversion first.
        /// </summary>
        internal static IGH_Param outputParam_M1()
        {
            var p = new Param_Number();
            p.Name = "M1";
            p.NickName = "M1";
            p.Description = "This is a list that includes the assigned moment about the local 1-axis or coordinate system X-axis, depending on the specified CSys. [rad].";
            p.Access = GH_ParamAccess.list;
            return p;
        }
        internal static IGH_Param outputParam_M2()
        {
            var p = new Param_Number();
            p.Name = "M2";
            p.NickName = "M2";
            p.Description = "This is a list that includes the assigned moment about the local 2-axis or coordinate system Y-axis, depending on the specified CSys. [rad].";
            p.Access = GH_ParamAccess.list;
            return p;
        }
        internal static IGH_Param outputParam_M3()
        {
            var p = new Param_Number();
            p.Name = "M3";
            p.NickName = "M3";
            p.Description = "This is a list that includes the assigned moment about the local 3-axis or coordinate system Z-axis, depending on the specified CSys. [rad].";
            p.Access = GH_ParamAccess.list;
            return p;
        }
        /// <summary>
        /// Used only in GroundDisplacement mode, at output index 7. Its values pass through the
        /// TranslationalDispl conversion first.
        /// </summary>
        internal static IGH_Param outputParam_U1()
        {
            var p = new Param_Number();
            p.Name = "U1";
            p.NickName = "U1";
            p.Description = "This is a list that includes the assigned translational ground displacement in the local 1-axis or coordinate system X-axis direction, depending on the specified CSys. [L].";
            p.Access = GH_ParamAccess.list;
            return p;
        }
        internal static IGH_Param outputParam_U2()
        {
            var p = new Param_Number();
            p.Name = "U2";
            p.NickName = "U2";
            p.Description = "This is a list that includes the assigned translational ground displacement in the local 2-axis or coordinate system Y-axis direction, depending on the specified CSys. [L].";
            p.Access = GH_ParamAccess.list;
            return p;
        }
        internal static IGH_Param outputParam_U3()
        {
            var p = new Param_Number();
            p.Name = "U3";
            p.NickName = "U3";
            p.Description = "This is a list that includes the assigned translational ground displacement in the local 3-axis or coordinate system Z-axis direction, depending on the specified CSys. [L].";
            p.Access = GH_ParamAccess.list;
            return p;
        }
        /// <summary>
        /// Used only in GroundDisplacement mode, at output index 10. Its values pass through the
        /// RotationalDispl conversion first.
        /// </summary>
        internal static IGH_Param outputParam_R1()
        {
            var p = new Param_Number();
            p.Name = "R1";
            p.NickName = "R1";
            p.Description = "This is a list that includes the assigned rotational ground displacement about the local 1-axis or coordinate system X-axis, depending on the specified CSys. [rad].";
            p.Access = GH_ParamAccess.list;
            return p;
        }
        internal static IGH_Param outputParam_R2()
        {
            var p = new Param_Number();
            p.Name = "R2";
            p.NickName = "R2";
            p.Description = "This is a list that includes the assigned rotational ground displacement about the local 2-axis or coordinate system Y-axis, depending on the specified CSys. [rad].";
            p.Access = GH_ParamAccess.list;
            return p;
        }
        internal static IGH_Param outputParam_R3()
        {
            var p = new Param_Number();
            p.Name = "R3";
            p.NickName = "R3";
            p.Description = "This is a list that includes the assigned rotational ground displacement about the local 3-axis or coordinate system Z-axis, depending on the specified CSys. [rad].";
            p.Access = GH_ParamAccess.list;
            return p;
        }
        #endregion
        #endregion
    }
}
