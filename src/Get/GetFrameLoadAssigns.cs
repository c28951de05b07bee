/*
 * Reads frame-object load assignments from the attached model through the CSi API and exposes them
 * as Grasshopper outputs, in one of three modes: point, distributed or temperature loads. The
 * chosen mode is stored as an integer under the key "Mode". UpdateParameters uses it to rebuild
 * the whole input and output layout, and SolveInstance uses it to pick the matching API getter and
 * output indices. Switching mode from the context menu records undo, rebuilds the layout, stores
 * the new mode and re-solves. On file load, Read rebuilds the layout for the stored mode before
 * base reading runs. Each solve converts returned load values out of the model's default units
 * according to each item's load type, then writes them out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CSiAPIv1;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Kudu.Properties;
using GH_IO.Serialization;

namespace Kudu.Get
{
    public class GetFrameLoadAssigns : GH_Component, IGH_VariableParameterComponent
    {
        /// <summary>
        /// Declaration order matters because the stored integer is cast back to this enum: Point is
        /// 0, Distributed is 1 and Temperature is 2. Reordering the members would change which mode
        /// a saved component opens in.
        /// </summary>
        public enum Mode { Point, Distributed, Temperature }

        public GetFrameLoadAssigns() : base("Get Frame Load Assigns*", "GtFrmLdAssgns*",
            "CSiAPIv1.SapModel.FrameObj.", "Kudu", "?Get")
        {
            var unitSystemName = Utilities.GetRhinoDocUnitSystemName();
            // Calling ValuesChanged here sets the message to the current mode's name from the
            // start. With no stored value, GetMode falls back to 0, which is Point.
            ValuesChanged();
        }

        public override GH_Exposure Exposure => GH_Exposure.senary;
        /// <summary>
        /// Both register hooks ignore the manager they are given and build every input and output
        /// at once through UpdateParameters. That method clears Params first, so whichever hook
        /// runs, the layout ends up the same for the current mode.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager) =>
            UpdateParameters(GetMode());
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) =>
            UpdateParameters(GetMode());

        /// <summary>
        /// Rebuilds the full parameter set for a mode. Every mode has the inputs Run?, Name and
        /// ItemType at indices 0, 1 and 2, which SolveInstance reads by index. Every mode's outputs
        /// start with Ret, Name, NumberItems, FrameName, LoadPat and MyType at indices 0 to 5. The
        /// remaining outputs differ by mode and must stay in step with the DA.SetData indices in
        /// SolveInstance.
        /// </summary>
        private void UpdateParameters(Mode mode)
        {
            switch (mode)
            {
                case Mode.Point:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(NameParam());
                    Params.RegisterInputParam(ItemTypeParam());
                    // The Point layout has eleven outputs, at indices 0 to 10.
                    Params.RegisterOutputParam(RetParam());
                    Params.RegisterOutputParam(NameParam());
                    Params.RegisterOutputParam(NumberItemsParam());
                    Params.RegisterOutputParam(FrameNameParam());
                    Params.RegisterOutputParam(LoadPatParam());
                    Params.RegisterOutputParam(MyTypeParam());
                    Params.RegisterOutputParam(CSysParam());
                    Params.RegisterOutputParam(DirParam());
                    Params.RegisterOutputParam(RelDistParam());
                    Params.RegisterOutputParam(DistParam());
                    Params.RegisterOutputParam(ValParam());
                    break;

                case Mode.Distributed:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(NameParam());
                    Params.RegisterInputParam(ItemTypeParam());
                    // The Distributed layout has fourteen outputs, at indices 0 to 13, with a
                    // start and an end output for relative distance, distance and value.
                    Params.RegisterOutputParam(RetParam());
                    Params.RegisterOutputParam(NameParam());
                    Params.RegisterOutputParam(NumberItemsParam());
                    Params.RegisterOutputParam(FrameNameParam());
                    Params.RegisterOutputParam(LoadPatParam());
                    Params.RegisterOutputParam(MyTypeParam());
                    Params.RegisterOutputParam(CSysParam());
                    Params.RegisterOutputParam(DirParam());
                    Params.RegisterOutputParam(RelDist1Param());
                    Params.RegisterOutputParam(RelDist2Param());
                    Params.RegisterOutputParam(Dist1Param());
                    Params.RegisterOutputParam(Dist2Param());
                    Params.RegisterOutputParam(Val1Param());
                    Params.RegisterOutputParam(Val2Param());
                    break;

                case Mode.Temperature:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam(), 0);
                    Params.RegisterInputParam(NameParam(), 1);
                    Params.RegisterInputParam(ItemTypeParam());
                    // The Temperature layout has eight outputs, at indices 0 to 7, with no CSys,
                    // Dir or distance outputs.
                    Params.RegisterOutputParam(RetParam());
                    Params.RegisterOutputParam(NameParam());
                    Params.RegisterOutputParam(NumberItemsParam());
                    Params.RegisterOutputParam(FrameNameParam());
                    Params.RegisterOutputParam(LoadPatParam());
                    Params.RegisterOutputParam(MyTypeParam());
                    Params.RegisterOutputParam(ValParam());
                    Params.RegisterOutputParam(PatternNameParam());
                    break;
            }
            // Tells Grasshopper the parameter set has changed, so the component's layout is
            // refreshed after the rebuild.
            Params.OnParametersChanged();
        }
        /// <summary>
        /// Returns the stored mode, or 0 (Point) when nothing is stored yet.
        /// </summary>
        private Mode GetMode() => (Mode)GetValue("Mode", 0);
        /// <summary>
        /// Lists every member of an enum in declared order; the context menu uses it to build one
        /// item per Mode.
        /// </summary>
        public static IEnumerable<T> GetEnumValues<T>() => Enum.GetValues(typeof(T)).Cast<T>();
        /// <summary>
        /// Gives the label shown both on the menu item and as the component's message. A value
        /// outside the three modes yields null.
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
        /// Gives the tooltip for each mode's menu item, naming the API getter SolveInstance calls
        /// in that mode. It returns null for any other value, which the menu turns into an empty
        /// tooltip.
        /// </summary>
        private static string GetModeDescription(Mode mode)
        {
            switch (mode)
            {
                case Mode.Point:
                    return "CSiAPIv1.SapModel.FrameObj.GetLoadPoint()";
                case Mode.Distributed:
                    return "CSiAPIv1.SapModel.FrameObj.GetLoadDistributed()";
                case Mode.Temperature:
                    return "CSiAPIv1.SapModel.FrameObj.GetLoadTemperature()";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Adds one checkable item per mode and ticks the one that matches the current mode. Each
        /// item's Tag holds its Mode, so the single shared click handler can tell which mode was
        /// picked.
        /// </summary>
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            var zeroMode = GetMode();
            foreach (var mode in GetEnumValues<Mode>())
            {
                var modeMenu = GH_DocumentObject.Menu_AppendItem(menu
                    , GetModeName(mode), Menu_changeMode, true, zeroMode == mode);
                modeMenu.ToolTipText = GetModeDescription(mode) ?? "";
                modeMenu.Tag = mode;
            }
        }
        /// <summary>
        /// Stores the mode as its integer value under the same key that GetMode reads.
        /// </summary>
        private void SetMode(Mode mode) => SetValue("Mode", (int)mode);

        /// <summary>
        /// Overrides the base hook for value changes and is also called from the constructor. It
        /// refreshes the message to the current mode's name and clears runtime messages on the
        /// component and on each input.
        /// </summary>
        protected override void ValuesChanged()
        {
            Message = GetModeName(GetMode());

            ClearRuntimeMessages();
            foreach (var param in Params.Input) param.ClearRuntimeMessages();
        }

        /// <summary>
        /// Click handler for the mode items. Picking the mode that is already active returns early,
        /// so no undo record is made and no re-solve happens. Otherwise the undo event is recorded
        /// before anything changes, so it captures the old state. The layout is then rebuilt, the
        /// mode and message are set, and the solution is expired so outputs are recomputed in the
        /// new layout.
        /// </summary>
        private void Menu_changeMode(object sender, EventArgs e)
        {
            var fromMode = GetMode();
            // This cast relies on Tag having been set to a Mode when the menu was built.
            var toMode = (Mode)((ToolStripMenuItem)sender).Tag;
            if (fromMode == toMode) return;

            RecordUndoEvent("Change mode");
            UpdateParameters(toMode);
            SetMode(toMode);
            Message = GetModeName(toMode);
            ExpireSolution(true);
        }

        /// <summary>
        /// Parameters cannot be added or removed by hand; the layout changes only through the mode
        /// menu.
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

        /// <summary>
        /// Before each solve, registers this component with Utilities as the active object and
        /// refreshes the conversion factors. SolveInstance calls SetConversionFactors again and
        /// stops there if it fails.
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
            if (!Utilities.SetConversionFactors()) { }
        }
        /// <summary>
        /// After solving, calls Utilities.SetSapModelTempPresentUnits, but only while
        /// Utilities.IsAttached reports true.
        /// </summary>
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
            if (Utilities.IsAttached()) Utilities.SetSapModelTempPresentUnits();
        }

        /// <summary>
        /// Does nothing unless Run? is true, so the model is queried only on demand. The arrays
        /// start empty and are passed by ref to the API getter, which fills them with NumberItems
        /// entries. Each branch then converts the values by MyType and writes the outputs at the
        /// indices UpdateParameters laid out for that mode.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            var run = false;
            // Stops when Run? yields no data. Because its persistent value is false, an
            // unconnected Run? reads as false and the next line returns.
            if (!DA.GetData(0, ref run)) { return; }
            if (!run) return;

            // If unit setup fails, the solve ends before any API call and the outputs stay empty.
            if (!Utilities.SetConversionFactors()) { return; }

            int Ret;
            string Name = null;
            int NumberItems = 0;
            var PropName = new string[] { };
            var LoadPat = new string[] { };
            var MyType = new int[] { };
            var CSys = new string[] { };
            var Dir = new int[] { };
            var Dist = new double[] { };
            var Val = new double[] { };
            // Starts at 0, and the ItemType input's persistent value is also 0, so Object is used
            // unless another value arrives.
            var ItemType = 0;
            switch (GetMode())
            {
                case Mode.Point:
                    var RelDist = new double[] { };
                    // ItemType is read before Name so that the Name check below can let
                    // SelectedObjects (2) through without a name.
                    DA.GetData(2, ref ItemType);
                    // Name is optional; a missing Name ends the solve unless ItemType is
                    // SelectedObjects, where the name is ignored.
                    if (!DA.GetData(1, ref Name) && ItemType != 2) { return; }
                    // PropName receives the frame names and goes out on the FrameName output at
                    // index 3. ItemType is cast straight to eItemType.
                    Ret = Utilities.SapModel.FrameObj.GetLoadPoint(Name, ref NumberItems, ref PropName, ref LoadPat, ref MyType, ref CSys, ref Dir, ref Dist, ref RelDist, ref Val, (eItemType)ItemType);
                    // Ret is passed to Utilities.CheckRet and is still written to output 0
                    // afterwards.
                    Utilities.CheckRet(Ret);
                    // The loop indexes MyType and Val up to NumberItems, so it relies on the
                    // getter returning arrays at least that long. For example, with NumberItems =
                    // 2 and MyType = {1, 2}, Val[0] is converted as a force and Val[1] as a
                    // moment. An item with any other MyType keeps the value as returned.
                    for (var i = 0; i < NumberItems; i++)
                    {
                        switch (MyType[i])
                        {
                            case 1:
                                Utilities.ConvertFromDefaultUnits(ref Val[i], Utilities.Unit.Force); //Force
                                break;
                            case 2:
                                Utilities.ConvertFromDefaultUnits(ref Val[i], Utilities.Unit.Moment); //Moment
                                break;
                        }
                    }
                    // Indices 0 to 10 match the Point layout built in UpdateParameters.
                    DA.SetData(0, Ret);
                    DA.SetData(1, Name);
                    DA.SetData(2, NumberItems);
                    DA.SetDataList(3, PropName.ToList());
                    DA.SetDataList(4, LoadPat.ToList());
                    DA.SetDataList(5, MyType.ToList());
                    DA.SetDataList(6, CSys.ToList());
                    DA.SetDataList(7, Dir.ToList());
                    DA.SetDataList(8, RelDist.ToList());
                    DA.SetDataList(9, Dist.ToList());
                    DA.SetDataList(10, Val.ToList());
                    break;
                case Mode.Distributed:
                    // A distributed load has a start and an end per item, so relative distance,
                    // distance and value each get a pair of arrays.
                    var RelDist1 = new double[] { };
                    var RelDist2 = new double[] { };
                    var Dist1 = new double[] { };
                    var Dist2 = new double[] { };
                    var Val1 = new double[] { };
                    var Val2 = new double[] { };
                    DA.GetData(2, ref ItemType);
                    // Uses the same Name rule as the Point branch: a missing name ends the solve
                    // unless ItemType is 2.
                    if (!DA.GetData(1, ref Name) && ItemType != 2) { return; }
                    Ret = Utilities.SapModel.FrameObj.GetLoadDistributed(Name, ref NumberItems, ref PropName, ref LoadPat, ref MyType, ref CSys, ref Dir, ref RelDist1, ref RelDist2, ref Dist1, ref Dist2, ref Val1, ref Val2, (eItemType)ItemType);
                    Utilities.CheckRet(Ret);
                    // Both ends of a load are converted with the same unit: MyType 1 as force per
                    // length and MyType 2 as moment per length. For example, an item with MyType
                    // 1, Val1 = 5 and Val2 = 10 has both values converted through Force_Length.
                    for (var i = 0; i < NumberItems; i++)
                    {
                        switch (MyType[i])
                        {
                            case 1:
                                Utilities.ConvertFromDefaultUnits(ref Val1[i], Utilities.Unit.Force_Length); //Force/Length
                                Utilities.ConvertFromDefaultUnits(ref Val2[i], Utilities.Unit.Force_Length); //Force/Length
                                break;
                            case 2:
                                Utilities.ConvertFromDefaultUnits(ref Val1[i], Utilities.Unit.Moment_Length); //Moment/Length
                                Utilities.ConvertFromDefaultUnits(ref Val2[i], Utilities.Unit.Moment_Length); //Moment/Length
                                break;
                        }
                    }
                    // Indices 0 to 13 match the Distributed layout, with each start array placed
                    // just before its end array.
                    DA.SetData(0, Ret);
                    DA.SetData(1, Name);
                    DA.SetData(2, NumberItems);
                    DA.SetDataList(3, PropName.ToList());
                    DA.SetDataList(4, LoadPat.ToList());
                    DA.SetDataList(5, MyType.ToList());
                    DA.SetDataList(6, CSys.ToList());
                    DA.SetDataList(7, Dir.ToList());
                    DA.SetDataList(8, RelDist1.ToList());
                    DA.SetDataList(9, RelDist2.ToList());
                    DA.SetDataList(10, Dist1.ToList());
                    DA.SetDataList(11, Dist2.ToList());
                    DA.SetDataList(12, Val1.ToList());
                    DA.SetDataList(13, Val2.ToList());
                    break;
                case Mode.Temperature:
                    // PatternName is the only array specific to temperature loads, and it feeds
                    // output 7.
                    var PatternName = new string[] { };
                    DA.GetData(2, ref ItemType);
                    if (!DA.GetData(1, ref Name) && ItemType != 2) { return; }
                    // Temperature values come back through the shared Val array, and there are no
                    // CSys, Dir or distance arrays in this call.
                    Ret = Utilities.SapModel.FrameObj.GetLoadTemperature(Name, ref NumberItems, ref PropName, ref LoadPat, ref MyType, ref Val, ref PatternName, (eItemType)ItemType);
                    Utilities.CheckRet(Ret);
                    // MyType 1 is converted as a temperature change, while MyType 2 and 3 share
                    // the temperature-gradient unit. For example, with MyType = {1, 3}, Val[0]
                    // uses TemperatureChange and Val[1] uses TemperatureGradient.
                    for (var i = 0; i < NumberItems; i++)
                    {
                        switch (MyType[i])
                        {
                            case 1:
                                Utilities.ConvertFromDefaultUnits(ref Val[i], Utilities.Unit.TemperatureChange); //Temperature change
                                break;
                            case 2:
                            case 3:
                                Utilities.ConvertFromDefaultUnits(ref Val[i], Utilities.Unit.TemperatureGradient); //Temperature gradient
                                break;
                        }
                    }
                    // Indices 0 to 7 match the Temperature layout.
                    DA.SetData(0, Ret);
                    DA.SetData(1, Name);
                    DA.SetData(2, NumberItems);
                    DA.SetDataList(3, PropName.ToList());
                    DA.SetDataList(4, LoadPat.ToList());
                    DA.SetDataList(5, MyType.ToList());
                    DA.SetDataList(6, Val.ToList());
                    DA.SetDataList(7, PatternName.ToList());
                    break;
            }
        }

        /// <summary>
        /// Returns the resource bitmap after calling MakeTransparent on it, which makes the colour
        /// of its lower-left pixel transparent.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                var i = Resources.AssignFrameLoads;
                i.MakeTransparent();
                return i;
            }
        }
        /// <summary>
        /// A fixed identifier that Grasshopper uses to match saved instances to this class;
        /// changing it stops existing files from finding the component.
        /// </summary>
        public override Guid ComponentGuid => new Guid("7eefc6d7-47f1-4d84-aafb-764c3d3da104");

        /// <summary>
        /// Each factory builds a new parameter on every call, so one factory can fill both an input
        /// and an output slot, as NameParam does. Persistent false keeps the component idle until
        /// Run? is set to true.
        /// </summary>
        internal static IGH_Param RunParam()
        {
            var param = new Param_Boolean();
            param.Name = "Run?";
            param.NickName = "R?";
            param.Description = "Run?";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.SetPersistentData(false);
            return param;
        }
        /// <summary>
        /// Optional because SelectedObjects calls need no name; SolveInstance handles the
        /// missing-name case itself.
        /// </summary>
        internal static IGH_Param NameParam()
        {
            var param = new Param_String();
            param.Name = "Name";
            param.NickName = "N";
            param.Description = "The name of an existing frame object or group depending on the value of the ItemType item.";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            return param;
        }
        internal static IGH_Param LoadPatParam()
        {
            var param = new Param_String();
            param.Name = "LoadPat";
            param.NickName = "L";
            param.Description = "The name of the load pattern.";
            param.Access = GH_ParamAccess.list;
            return param;
        }
        internal static IGH_Param MyTypeParam()
        {
            var param = new Param_Integer();
            param.Name = "MyType";
            param.NickName = "M";
            param.Description = "This is 1 or 2, indicating the type of distributed load.";
            param.Access = GH_ParamAccess.list;
            return param;
        }
        internal static IGH_Param DirParam()
        {
            var param = new Param_Integer();
            param.Name = "Dir";
            param.NickName = "D";
            param.Description = "This is an integer between 1 and 11, indicating the direction of the load. The positive gravity direction(see Dir = 10 and 11) is in the negative Global Z direction.";
            param.Access = GH_ParamAccess.list;
            return param;
        }
        internal static IGH_Param DistParam()
        {
            var param = new Param_Number();
            param.Name = "Dist";
            param.NickName = "D";
            param.Description = "This is the distance from the I-End of the frame object to the start of the distributed load. This may be a relative distance (0 <= Dist1 <= 1) or an actual distance, depending on the value of the RelDist item. [L] when RelDist is False.";
            param.Access = GH_ParamAccess.list;
            return param;
        }
        internal static IGH_Param ValParam()
        {
            var param = new Param_Number();
            param.Name = "Val";
            param.NickName = "V";
            param.Description = "This is the load value at the start of the distributed load. [F/L] when MyType is 1 and [M/L] when MyType is 2.";
            param.Access = GH_ParamAccess.list;
            return param;
        }
        internal static IGH_Param CSysParam()
        {
            var param = new Param_String();
            param.Name = "CSys";
            param.NickName = "C";
            param.Description = "The name of the coordinate system for the considered point load. This is Local or the name of a defined coordinate system.";
            param.Access = GH_ParamAccess.list;
            return param;
        }
        internal static IGH_Param RelDistParam()
        {
            var param = new Param_Number();
            param.Name = "RelDist";
            param.NickName = "R";
            param.Description = "RelDist";
            param.Access = GH_ParamAccess.list;
            return param;
        }
        /// <summary>
        /// The named values 0, 1 and 2 are cast to eItemType in SolveInstance, and the persistent
        /// value of 0 makes Object the default.
        /// </summary>
        internal static IGH_Param ItemTypeParam()
        {
            var param = new Param_Integer();
            param.Name = "ItemType";
            param.NickName = "I";
            param.Description = "This is one of the following items in the eItemType enumeration. If this item is Objects, the assignment is made to the frame object specified by the Name item. If this item is Group, the assignment is made to all frame objects in the group specified by the Name item. If this item is SelectedObjects, the assignment is made to all selected frame objects and the Name item is ignored.";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            param.AddNamedValue("Object, 0", 0);
            param.AddNamedValue("Group, 1", 1);
            param.AddNamedValue("SelectedObjects, 2", 2);
            param.SetPersistentData(0);
            return param;
        }
        internal static IGH_Param Dist1Param()
        {
            var param = new Param_Number();
            param.Name = "Dist1";
            param.NickName = "D";
            param.Description = "This is the distance from the I-End of the frame object to the start of the distributed load. This may be a relative distance (0 <= Dist1 <= 1) or an actual distance, depending on the value of the RelDist item. [L] when RelDist is False.";
            param.Access = GH_ParamAccess.list;
            return param;
        }
        internal static IGH_Param Dist2Param()
        {
            var param = new Param_Number();
            param.Name = "Dist2";
            param.NickName = "D";
            param.Description = "This is the distance from the I-End of the frame object to the start of the distributed load. This may be a relative distance (0 <= Dist1 <= 1) or an actual distance, depending on the value of the RelDist item. [L] when RelDist is False.";
            param.Access = GH_ParamAccess.list;
            return param;
        }
        internal static IGH_Param Val1Param()
        {
            var param = new Param_Number();
            param.Name = "Val1";
            param.NickName = "V";
            param.Description = "This is the load value at the start of the distributed load. [F/L] when Type is 1 and [M/L] when Type is 2.";
            param.Access = GH_ParamAccess.list;
            return param;
        }
        internal static IGH_Param Val2Param()
        {
            var param = new Param_Number();
            param.Name = "Val2";
            param.NickName = "V";
            param.Description = "This is the load value at the end of the distributed load. [F/L] when Type is 1 and [M/L] when Type is 2.";
            param.Access = GH_ParamAccess.list;
            return param;
        }
        internal static IGH_Param PatternNameParam()
        {
            var param = new Param_String();
            param.Name = "PatternName";
            param.NickName = "P";
            param.Description = "PatternName";
            param.Access = GH_ParamAccess.list;
            return param;
        }
        /// <summary>
        /// Carries the count the API reports, which sets how many entries each conversion loop
        /// walks.
        /// </summary>
        internal static IGH_Param NumberItemsParam()
        {
            var param = new Param_Integer();
            param.Name = "NumberItems";
            param.NickName = "NI";
            param.Description = "NumberItems";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            return param;
        }
        /// <summary>
        /// Receives the PropName array filled by the API getter, in every mode.
        /// </summary>
        internal static IGH_Param FrameNameParam()
        {
            var param = new Param_String();
            param.Name = "FrameName";
            param.NickName = "FN";
            param.Description = "FrameName";
            param.Access = GH_ParamAccess.list;
            param.Optional = true;
            return param;
        }
        internal static IGH_Param RelDist1Param()
        {
            var param = new Param_Number();
            param.Name = "RelDist1";
            param.NickName = "RD1";
            param.Description = "RelDist1";
            param.Access = GH_ParamAccess.list;
            param.Optional = true;
            return param;
        }
        internal static IGH_Param RelDist2Param()
        {
            var param = new Param_Number();
            param.Name = "RelDist2";
            param.NickName = "RD2";
            param.Description = "RelDist2";
            param.Access = GH_ParamAccess.list;
            param.Optional = true;
            return param;
        }
        /// <summary>
        /// Output 0 in every mode; it receives the API's return code unchanged.
        /// </summary>
        internal static IGH_Param RetParam()
        {
            var param = new Param_Integer();
            param.Name = "Ret";
            param.NickName = "R";
            param.Description = "Returns zero if the data is successfully retrieved, otherwise it returns a nonzero value.";
            param.Access = GH_ParamAccess.item;
            return param;
        }
    }
}
