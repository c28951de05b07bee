/*
 * Assigns point, distributed or temperature loads to frame objects through the CSiAPIv1
 * SapModel.FrameObj calls reached via Utilities. A mode stored under the "Mode" value key selects
 * one of three input layouts. The context menu switches modes: it rebuilds the parameters with
 * UpdateParameters, stores the new mode and re-solves. Read rebuilds the layout from the stored
 * mode before the base class restores saved data, so that data lands on matching slots. At solve
 * time, SolveInstance reads inputs by the indices of the active layout, converts values to default
 * units and outputs the integer the API call returns.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using System;
using System.Collections.Generic;
using System.Linq;
using GH_IO.Serialization;

namespace Kudu.Assign
{
    /// <summary>
    /// Implementing IGH_VariableParameterComponent lets the component replace its parameter set at
    /// runtime. The Can* methods return false, so users cannot add or remove parameters themselves;
    /// only a mode change rebuilds them.
    /// </summary>
    public class GetFrameLoadAssigns : GH_Component, IGH_VariableParameterComponent
    {
        /// <summary>
        /// The base arguments are name, nickname, description, category and subcategory, in that
        /// order.
        /// </summary>
        public GetFrameLoadAssigns() : base("Assign Frame Loads*", "AssgnFrmLds*", "CSiAPIv1.SapModel.FrameObj.", "Kudu", "+Assign")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }

        /// <summary>
        /// Secondary exposure places the component in the second group of its subcategory on the
        /// toolbar.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.secondary;

        /// <summary>
        /// Modes are saved as their integer values (Point 0, Distributed 1, Temperature 2), and
        /// GetMode casts the stored int straight back. Reordering or inserting members would
        /// therefore change the meaning of modes already saved in files.
        /// </summary>
        public enum Mode
        {
            Point,
            Distributed,
            Temperature,
        }

        /// <summary>
        /// The pManager argument is not used. UpdateParameters clears and registers the whole
        /// layout, outputs included, for the current mode, which is Point when no mode has been
        /// stored yet.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            UpdateParameters(GetMode());
        }

        /// <summary>
        /// This repeats the full rebuild done for the inputs. Because UpdateParameters starts with
        /// Params.Clear, the second call leaves the same single layout rather than duplicating it.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            UpdateParameters(GetMode());
        }

        /// <summary>
        /// Params.Clear removes inputs and outputs alike, so every case registers both. The input
        /// indices given here must match the DA.GetData indices in SolveInstance for the same mode.
        /// For example, RelDist sits at 7 in Point mode but at 9 in Distributed mode, and
        /// Temperature mode has no RelDist at all.
        /// </summary>
        private void UpdateParameters(Mode mode)
        {
            switch (mode)
            {
                case Mode.Point:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam(), 0);
                    Params.RegisterInputParam(NameParam(), 1);
                    Params.RegisterInputParam(LoadPatParam(), 2);
                    Params.RegisterInputParam(MyTypeParam(), 3);
                    Params.RegisterInputParam(DirParam(), 4);
                    Params.RegisterInputParam(DistParam(), 5);
                    Params.RegisterInputParam(ValParam(), 6);
                    Params.RegisterInputParam(RelDistParam(), 7);
                    Params.RegisterInputParam(ReplaceParam(), 8);
                    Params.RegisterInputParam(ItemTypeParam(), 9);
                    Params.RegisterOutputParam(RetParam());
                    break;
                case Mode.Distributed:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam(), 0);
                    Params.RegisterInputParam(NameParam(), 1);
                    Params.RegisterInputParam(LoadPatParam(), 2);
                    Params.RegisterInputParam(MyTypeParam(), 3);
                    Params.RegisterInputParam(DirParam(), 4);
                    Params.RegisterInputParam(Dist1Param(), 5);
                    Params.RegisterInputParam(Dist2Param(), 6);
                    Params.RegisterInputParam(Val1Param(), 7);
                    Params.RegisterInputParam(Val2Param(), 8);
                    Params.RegisterInputParam(RelDistParam(), 9);
                    Params.RegisterInputParam(ReplaceParam(), 10);
                    Params.RegisterInputParam(ItemTypeParam(), 11);
                    Params.RegisterOutputParam(RetParam());
                    break;
                case Mode.Temperature:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam(), 0);
                    Params.RegisterInputParam(NameParam(), 1);
                    Params.RegisterInputParam(LoadPatParam(), 2);
                    Params.RegisterInputParam(MyTypeParam(), 3);
                    Params.RegisterInputParam(ValParam(), 4);
                    Params.RegisterInputParam(PatternNameParam(), 5);
                    Params.RegisterInputParam(ReplaceParam(), 6);
                    Params.RegisterInputParam(ItemTypeParam(), 7);
                    Params.RegisterOutputParam(RetParam());
                    break;
            }
            // Tells Grasshopper the parameter list changed, so the component's layout and wires
            // are refreshed.
            Params.OnParametersChanged();
        }

        private Mode GetMode()
        {
            // The stored int is cast without a range check. A value outside 0 to 2 yields a Mode
            // that matches no case in the switch statements of this class.
            return (Mode)GetValue("Mode", 0);
        }

        /// <summary>
        /// Enum.GetValues returns members sorted by their underlying value, so menus list Point,
        /// Distributed, Temperature in that order.
        /// </summary>
        public static IEnumerable<T> GetEnumValues<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        /// <summary>
        /// The result is used both as the menu item text and as the Message label under the
        /// component. Values outside the enum return null.
        /// </summary>
        private static string GetModeName(Mode mode)
        {
            switch (mode)
            {
                case Mode.Point:
                    return "Point";
                case Mode.Distributed:
                    return "Distributed";
                case Mode.Temperature:
                    return "Temperature";
                default:
                    return null;
            }
        }

        /// <summary>
        /// The result becomes the menu tooltip. A null here is replaced by an empty string where it
        /// is used.
        /// </summary>
        private static string GetModeDescription(Mode mode)
        {
            switch (mode)
            {
                case Mode.Point:
                    return "CSiAPIv1.SapModel.FrameObj.SetLoadPoint(). Assigns point loads to frame objects.";
                case Mode.Distributed:
                    return "CSiAPIv1.SapModel.FrameObj.SetLoadDistributed(). Assigns distributed loads to frame objects.";
                case Mode.Temperature:
                    return "CSiAPIv1.SapModel.FrameObj.SetLoadTemperature(). Assigns temperature loads to frame objects.";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Adds one item per mode, with a check mark on the current one. Each item's Tag holds its
        /// Mode, which Menu_changeMode reads back from the sender.
        /// </summary>
        protected override void AppendAdditionalComponentMenuItems(System.Windows.Forms.ToolStripDropDown menu)
        {
            Mode mode = GetMode();
            foreach (Mode each in GetEnumValues<Mode>())
            {
                var el = Menu_AppendItem(menu, GetModeName(each), Menu_changeMode, true, mode == each);
                el.ToolTipText = GetModeDescription(each) ?? "";
                el.Tag = each;
            }
        }

        private void SetMode(Mode mode)
        {
            SetValue("Mode", (int)mode);
        }

        /// <summary>
        /// Refreshes the Message label from the stored mode. It also clears runtime messages on the
        /// component and on every input, since warnings raised under one layout do not apply to
        /// another.
        /// </summary>
        protected override void ValuesChanged()
        {
            Message = GetModeName(GetMode());

            ClearRuntimeMessages();
            foreach (var p in Params.Input)
                p.ClearRuntimeMessages();
        }

        /// <summary>
        /// Undo is recorded before the layout changes, so undoing restores the previous parameters
        /// and mode. Picking the already active mode returns early. Rebuilding would replace every
        /// parameter and drop its wires and data even though the layout would be the same.
        /// </summary>
        private void Menu_changeMode(object sender, EventArgs e)
        {
            var oldMode = GetMode();
            var newMode = (Mode)((System.Windows.Forms.ToolStripMenuItem)sender).Tag;

            if (oldMode == newMode)
                return;

            RecordUndoEvent("Change mode");
            // The parameters are rebuilt before the new mode is stored. The label is then set
            // directly from newMode.
            UpdateParameters(newMode);
            SetMode(newMode);
            Message = GetModeName(newMode);

            // Expiring with recompute true re-runs the solution against the new layout.
            ExpireSolution(true);
        }

        /// <summary>
        /// Parameters come only from the fixed per-mode layouts, so insertion is refused on both
        /// sides.
        /// </summary>
        public bool CanInsertParameter(GH_ParameterSide side, int index)
        {
            return false;
        }

        /// <summary>
        /// Removal is refused on both sides for the same reason as insertion.
        /// </summary>
        public bool CanRemoveParameter(GH_ParameterSide side, int index)
        {
            return false;
        }

        /// <summary>
        /// Returns null because no user-created parameters are allowed.
        /// </summary>
        public IGH_Param CreateParameter(GH_ParameterSide side, int index)
        {
            return null;
        }

        /// <summary>
        /// Builds the layout for the stored mode before the saved parameters are read onto it.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            UpdateParameters((Mode)Utilities.StoredMode(reader, 0));
            // The base class restores stored values and parameter data onto the inputs that
            // UpdateParameters just registered. Reversing the two calls would read saved data into
            // the layout built at construction, which may belong to a different mode.
            return base.Read(reader);
        }

        public bool DestroyParameter(GH_ParameterSide side, int index)
        {
            return true;
        }

        public void VariableParameterMaintenance()
        {

        }

        /// <summary>
        /// Calls Utilities.SetGH_ActiveObject with this component and then
        /// Utilities.SetConversionFactors before each solve, so the unit conversions in
        /// SolveInstance run after both.
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
            if (!Utilities.SetConversionFactors()) { }
        }

        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
        }

        /// <summary>
        /// The guards run in order: the Run input must be present, it must be true, and
        /// Utilities.IsAttached must report true. Failing any of them returns without setting Ret.
        /// In every mode, a missing required input also returns early, while optional inputs keep
        /// their initial or persistent values. Name is read without a check, so it stays null when
        /// unset.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool run = false;

            if (!(DA.GetData(0, ref run))) { return; }
            if (run != true) { return; }
            if (!Utilities.IsAttached()) { return; }

            int ret = 0;
            string Name = null, LoadPat = null, CSys = null;
            int MyType = 0, Dir = 0, ItemType = 0;
            double Dist = 0, Val = 0;
            string PatternName = null;
            bool RelDist = false, Replace = false;
            // Range receives the ItemType input and is cast directly to CSiAPIv1.eItemType at each
            // API call.
            int Range = 0;

            switch (GetMode())
            {
                case Mode.Point:
                    DA.GetData(1, ref Name);
                    if (!DA.GetData(2, ref LoadPat)) { return; }
                    if (!DA.GetData(3, ref MyType)) { return; }
                    if (!DA.GetData(4, ref Dir)) { return; }
                    DA.GetData(5, ref Dist);
                    if (!DA.GetData(6, ref Val)) { return; }
                    DA.GetData(7, ref RelDist);
                    DA.GetData(8, ref Replace);
                    DA.GetData(9, ref Range);

                    // Dir values 1 to 3 are the local axes in DirParam's named values, so they use
                    // the "Local" system; every other value uses "Global". For example, the
                    // default Dir of 10 (gravity) goes with "Global".
                    if (Dir == 1 | Dir == 2 | Dir == 3) { CSys = "Local"; }
                    else { CSys = "Global"; }

                    // MyType 1 converts Val as a force and MyType 2 as a moment. Any other MyType
                    // passes Val through unconverted.
                    switch (MyType)
                    {
                        case 1:
                            Utilities.ConvertToDefaultUnits(ref Val, Utilities.Unit.Force);
                            break;
                        case 2:
                            Utilities.ConvertToDefaultUnits(ref Val, Utilities.Unit.Moment);
                            break;
                    }
                    // A relative distance is a fraction of the frame length, so only an absolute
                    // distance is converted. With RelDist true, a Dist of 0.5 is passed as 0.5.
                    if (RelDist != true) { Utilities.ConvertToDefaultUnits(ref Dist, Utilities.Unit.AbsoluteDistance); }

                    // The integer returned by the API call becomes the Ret output.
                    ret = Utilities.SapModel.FrameObj.SetLoadPoint(Name, LoadPat, MyType, Dir, Dist, Val, CSys, RelDist, Replace, (CSiAPIv1.eItemType)Range);
                    break;
                case Mode.Distributed:
                    // These locals exist only for the Distributed case. Start and end positions
                    // and values are read into separate variables here.
                    double dist_1 = 0, dist_2 = 0, val_1 = 0, val_2 = 0;

                    DA.GetData(1, ref Name);
                    if (!DA.GetData(2, ref LoadPat)) { return; }
                    if (!DA.GetData(3, ref MyType)) { return; }
                    if (!DA.GetData(4, ref Dir)) { return; }
                    DA.GetData(5, ref dist_1);
                    DA.GetData(6, ref dist_2);
                    if (!DA.GetData(7, ref val_1)) { return; }
                    if (!DA.GetData(8, ref val_2)) { return; }
                    DA.GetData(9, ref RelDist);
                    DA.GetData(10, ref Replace);
                    DA.GetData(11, ref Range);

                    if (Dir == 1 | Dir == 2 | Dir == 3) { CSys = "Local"; }
                    else { CSys = "Global"; }

                    // Both end values are converted with the same per-length unit, chosen by
                    // MyType. MyType 1 uses force per length and MyType 2 uses moment per length.
                    switch (MyType)
                    {
                        case 1:
                            Utilities.ConvertToDefaultUnits(ref val_1, Utilities.Unit.Force_Length);
                            Utilities.ConvertToDefaultUnits(ref val_2, Utilities.Unit.Force_Length);
                            break;
                        case 2:
                            Utilities.ConvertToDefaultUnits(ref val_1, Utilities.Unit.Moment_Length);
                            Utilities.ConvertToDefaultUnits(ref val_2, Utilities.Unit.Moment_Length);
                            break;
                    }
                    // Both distances are converted together, so start and end always share one
                    // unit basis.
                    if (RelDist != true)
                    {
                        Utilities.ConvertToDefaultUnits(ref dist_1, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertToDefaultUnits(ref dist_2, Utilities.Unit.AbsoluteDistance);
                    }

                    ret = Utilities.SapModel.FrameObj.SetLoadDistributed(Name, LoadPat, MyType, Dir, dist_1, dist_2, val_1, val_2, CSys, RelDist, Replace, (CSiAPIv1.eItemType)Range);

                    break;
                case Mode.Temperature:
                    DA.GetData(1, ref Name);
                    if (!DA.GetData(2, ref LoadPat)) { return; }
                    if (!DA.GetData(3, ref MyType)) { return; }
                    if (!DA.GetData(4, ref Val)) { return; }
                    DA.GetData(5, ref PatternName);
                    DA.GetData(6, ref Replace);
                    DA.GetData(7, ref Range);

                    // MyType 1 converts Val as a temperature change, while MyType 2 and 3 both
                    // convert it as a temperature gradient. Other values pass unconverted.
                    switch (MyType)
                    {
                        case 1:
                            Utilities.ConvertToDefaultUnits(ref Val, Utilities.Unit.TemperatureChange);
                            break;
                        case 2:
                            Utilities.ConvertToDefaultUnits(ref Val, Utilities.Unit.TemperatureGradient);
                            break;
                        case 3:
                            Utilities.ConvertToDefaultUnits(ref Val, Utilities.Unit.TemperatureGradient);
                            break;
                    }

                    ret = Utilities.SapModel.FrameObj.SetLoadTemperature(Name, LoadPat, MyType, Val, PatternName, Replace, (CSiAPIv1.eItemType)Range);

                    // The temperature call's result is passed to Utilities.CheckRet before it is
                    // written to the output.
                    Utilities.CheckRet(ret);
                    break;
            }
            // This is reached once the guards and the mode's required inputs have all been read,
            // and it outputs whatever the API call returned.
            DA.SetData(0, ret);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // MakeTransparent is applied to the resource bitmap each time the icon is
                // requested.
                System.Drawing.Bitmap bmp = Properties.Resources.AssignFrameLoads;
                bmp.MakeTransparent();
                return bmp;
            }
        }
        public override Guid ComponentGuid
        {
            // Grasshopper uses this GUID to identify the component type in saved definitions.
            // Changing it would stop existing files from resolving to this component.
            get { return new Guid("9a6fe4a2-765c-4308-bf13-54c89cd16989"); }
        }

        /// <summary>
        /// Defaults to false, so nothing is sent to the model until the user sets Run to true.
        /// </summary>
        internal static IGH_Param RunParam()
        {
            Param_Boolean item = new Param_Boolean();
            item.Name = "Run?";
            item.NickName = "R?";
            item.Description = "Run?";
            item.Access = GH_ParamAccess.item;
            item.Optional = false;
            item.SetPersistentData(false);
            return item;
        }

        /// <summary>
        /// Optional because, per its description, the SelectedObjects item type ignores Name. When
        /// left unset, SolveInstance passes null.
        /// </summary>
        internal static IGH_Param NameParam()
        {
            Param_String item = new Param_String();
            item.Name = "Name";
            item.NickName = "N";
            item.Description = "The name of an existing frame object or group depending on the value of the ItemType item.";
            item.Access = GH_ParamAccess.item;
            item.Optional = true;
            return item;
        }

        internal static IGH_Param LoadPatParam()
        {
            Param_String item = new Param_String();
            item.Name = "LoadPat";
            item.NickName = "L";
            item.Description = "The name of the load pattern.";
            item.Access = GH_ParamAccess.item;
            item.Optional = false;
            return item;
        }

        /// <summary>
        /// Defaults to 1. The named values cover the Point and Distributed meanings, while
        /// SolveInstance's Temperature branch also handles a value of 3.
        /// </summary>
        internal static IGH_Param MyTypeParam()
        {
            Param_Integer item = new Param_Integer();
            item.Name = "MyType";
            item.NickName = "M";
            item.Description = "This is 1 or 2, indicating the type of distributed load.";
            item.Access = GH_ParamAccess.item;
            item.Optional = false;
            item.AddNamedValue("Force per unit length, 1", 1);
            item.AddNamedValue("Moment per unit length, 2", 2);
            item.SetPersistentData(1);
            return item;
        }

        /// <summary>
        /// The default of 10 selects the gravity direction, which SolveInstance pairs with the
        /// "Global" coordinate system.
        /// </summary>
        internal static IGH_Param DirParam()
        {
            Param_Integer item = new Param_Integer();
            item.Name = "Dir";
            item.NickName = "D";
            item.Description = "This is an integer between 1 and 11, indicating the direction of the load. The positive gravity direction(see Dir = 10 and 11) is in the negative Global Z direction.";
            item.Access = GH_ParamAccess.item;
            item.Optional = false;
            item.AddNamedValue("Local 1 axis, 1", 1);
            item.AddNamedValue("Local 2 axis, 2", 2);
            item.AddNamedValue("Local 3 axis, 3", 3);
            item.AddNamedValue("X direction, 4", 4);
            item.AddNamedValue("Y direction, 5", 5);
            item.AddNamedValue("Z direction, 6", 6);
            item.AddNamedValue("Projected X direction, 7", 7);
            item.AddNamedValue("Projected Y direction, 8", 8);
            item.AddNamedValue("Projected Z direction, 9", 9);
            item.AddNamedValue("Gravity direction, 10", 10);
            item.AddNamedValue("Projected Gravity direction, 11", 11);
            item.SetPersistentData(10);
            return item;
        }

        /// <summary>
        /// Defaults to 0, which with the default RelDist of true places the point load at the
        /// I-End.
        /// </summary>
        internal static IGH_Param DistParam()
        {
            Param_Number item = new Param_Number();
            item.Name = "Dist";
            item.NickName = "D";
            item.Description = "This is the distance from the I-End of the frame object to the start of the distributed load. This may be a relative distance (0 <= Dist1 <= 1) or an actual distance, depending on the value of the RelDist item. [L] when RelDist is False.";
            item.Access = GH_ParamAccess.item;
            item.Optional = true;
            item.SetPersistentData(0);
            return item;
        }

        internal static IGH_Param ValParam()
        {
            Param_Number item = new Param_Number();
            item.Name = "Val";
            item.NickName = "V";
            item.Description = "This is the load value at the start of the distributed load. [F/L] when MyType is 1 and [M/L] when MyType is 2.";
            item.Access = GH_ParamAccess.item;
            item.Optional = false;
            return item;
        }

        internal static IGH_Param CSysParam()
        {
            Param_String item = new Param_String();
            item.Name = "CSys";
            item.NickName = "C";
            item.Description = "The name of the coordinate system for the considered point load. This is Local or the name of a defined coordinate system.";
            item.Access = GH_ParamAccess.item;
            item.Optional = true;
            item.SetPersistentData("Global");
            return item;
        }

        /// <summary>
        /// Defaults to true, so the default distances are read as fractions of the frame length and
        /// are not unit-converted.
        /// </summary>
        internal static IGH_Param RelDistParam()
        {
            Param_Boolean item = new Param_Boolean();
            item.Name = "RelDist";
            item.NickName = "R";
            item.Description = "If this item is True, the specified Dist item is a relative distance, otherwise it is an actual distance.";
            item.Access = GH_ParamAccess.item;
            item.Optional = true;
            item.SetPersistentData(true);
            return item;
        }

        /// <summary>
        /// Defaults to true, so an assignment replaces earlier loads in the same pattern unless the
        /// user sets this to false.
        /// </summary>
        internal static IGH_Param ReplaceParam()
        {
            Param_Boolean item = new Param_Boolean();
            item.Name = "Replace";
            item.NickName = "R";
            item.Description = "If this item is True, all previous loads, if any, assigned to the specified point object(s) in the specified load pattern are deleted before making the new assignment.";
            item.Access = GH_ParamAccess.item;
            item.Optional = true;
            item.SetPersistentData(true);
            return item;
        }

        /// <summary>
        /// The named values 0 to 2 are cast straight to eItemType in SolveInstance. They must
        /// therefore keep matching that enum's numbering.
        /// </summary>
        internal static IGH_Param ItemTypeParam()
        {
            Param_Integer item = new Param_Integer();
            item.Name = "ItemType";
            item.NickName = "I";
            item.Description = "This is one of the following items in the eItemType enumeration. If this item is Objects, the assignment is made to the frame object specified by the Name item. If this item is Group, the assignment is made to all frame objects in the group specified by the Name item. If this item is SelectedObjects, the assignment is made to all selected frame objects and the Name item is ignored.";
            item.Access = GH_ParamAccess.item;
            item.Optional = true;
            item.AddNamedValue("Object, 0", 0);
            item.AddNamedValue("Group, 1", 1);
            item.AddNamedValue("SelectedObjects, 2", 2);
            item.SetPersistentData(0);
            return item;
        }

        /// <summary>
        /// Defaults to 0. Together with Dist2's default of 1 and RelDist true, this makes the
        /// default distributed load span the whole frame, from fraction 0 to fraction 1.
        /// </summary>
        internal static IGH_Param Dist1Param()
        {
            Param_Number item = new Param_Number();
            item.Name = "Dist1";
            item.NickName = "D";
            item.Description = "This is the distance from the I-End of the frame object to the start of the distributed load. This may be a relative distance (0 <= Dist1 <= 1) or an actual distance, depending on the value of the RelDist item. [L] when RelDist is False.";
            item.Access = GH_ParamAccess.item;
            item.Optional = true;
            item.SetPersistentData(0);
            return item;
        }

        /// <summary>
        /// Defaults to 1, the far end of the frame when distances are relative.
        /// </summary>
        internal static IGH_Param Dist2Param()
        {
            Param_Number item = new Param_Number();
            item.Name = "Dist2";
            item.NickName = "D";
            item.Description = "This is the distance from the I-End of the frame object to the start of the distributed load. This may be a relative distance (0 <= Dist1 <= 1) or an actual distance, depending on the value of the RelDist item. [L] when RelDist is False.";
            item.Access = GH_ParamAccess.item;
            item.Optional = true;
            item.SetPersistentData(1);
            return item;
        }

        /// <summary>
        /// Required, as is Val2: SolveInstance returns without output if either is missing.
        /// </summary>
        internal static IGH_Param Val1Param()
        {
            Param_Number item = new Param_Number();
            item.Name = "Val1";
            item.NickName = "V";
            item.Description = "This is the load value at the start of the distributed load. [F/L] when Type is 1 and [M/L] when Type is 2.";
            item.Access = GH_ParamAccess.item;
            item.Optional = false;

            return item;
        }

        internal static IGH_Param Val2Param()
        {
            Param_Number item = new Param_Number();
            item.Name = "Val2";
            item.NickName = "V";
            item.Description = "This is the load value at the end of the distributed load. [F/L] when Type is 1 and [M/L] when Type is 2.";
            item.Access = GH_ParamAccess.item;
            item.Optional = false;
            return item;
        }

        /// <summary>
        /// Optional. When it is unset, SolveInstance passes null as the pattern name to
        /// SetLoadTemperature.
        /// </summary>
        internal static IGH_Param PatternNameParam()
        {
            Param_String item = new Param_String();
            item.Name = "PatternName";
            item.NickName = "P";
            item.Description = "PatternName";
            item.Access = GH_ParamAccess.item;
            item.Optional = true;
            return item;
        }

        /// <summary>
        /// Carries the integer returned by whichever SapModel.FrameObj call ran.
        /// </summary>
        internal static IGH_Param RetParam()
        {
            Param_Integer item = new Param_Integer();
            item.Name = "Ret";
            item.NickName = "R";
            item.Description = "Ret";
            item.Access = GH_ParamAccess.item;
            return item;
        }
    }
}
