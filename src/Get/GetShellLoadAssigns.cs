/*
 * Builds a Grasshopper component that reads the loads assigned to area objects through the CSi
 * API, in one of three modes: uniform, uniform to frame or temperature. The chosen mode is stored
 * as an integer value on the component; it picks both the parameter layout built by
 * UpdateParameters and the API call made in SolveInstance. The output indices registered for each
 * mode must line up with the indices written in the matching SolveInstance branch. A right-click
 * menu switches modes; it rebuilds the parameters, stores the new mode and recomputes, and Read
 * rebuilds the layout from the saved mode before loading saved parameter data. Values come back in
 * the model's default units and are converted before output; the hooks around each solve set
 * conversion factors and, when attached, restore the model's present units.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using System.Linq;
using System.Windows.Forms;
using Grasshopper.Kernel.Types;
using Kudu;
using System.Drawing;
using Rhino.Commands;
using CSiAPIv1;
using Kudu.Get;
using GH_IO.Serialization;

namespace Kudu.Get
{
    /// <summary>
    ///  Get Shell Load Assigns
    ///  Retrieves the uniform, uniform to frame or temperature loads assigned to area objects
    ///  SapModel.AreaObj.GetLoadUniform
    ///  https://wiki.csiamerica.com/pages/viewpage.action?spaceKey=etabsapidocv1819&title=AreaObj.GetLoadUniform
    /// </summary>
    public class GetShellLoadAssigns : GH_Component, IGH_VariableParameterComponent
    {
        /// <summary>
        /// The mode is not known yet when the base constructor registers parameters, so the layout
        /// built then comes from GetMode's default of Uniform.
        /// </summary>
        public GetShellLoadAssigns() : base("Get Shell Loads Assigns*", "GtShllLdAssgn*", "CSiAPIv1.SapModel.AreaObj.", "Kudu", "?Get")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.senary; }
        }

        /// <summary>
        /// pManager is ignored: UpdateParameters clears and registers inputs and outputs together
        /// through Params. This method and RegisterOutputParams each build the full layout, and the
        /// second call replaces the first.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
           
            UpdateParameters(GetMode());
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            
            UpdateParameters(GetMode());
        }
        // https://wiki.csiamerica.com/display/etabsapidocv1819/AreaObj.GetLoadUniformToFrame
        private void UpdateParameters(Mode mode)
        {
            // All three layouts share the same three inputs; they differ only in their outputs.
            // Temperature puts MyType at 5 where the others put CSys, and it has no Dir.
            // UniformToFrame is Uniform plus DistType at 8.
            switch (mode)
            {
                case Mode.Uniform:
                    // Clearing first stops a mode switch from stacking a second set of parameters
                    // onto the old ones.
                    Params.Clear();
                    Params.RegisterInputParam(run()); // 0
                    Params.RegisterInputParam(name()); // 1
                    Params.RegisterInputParam(itemtype()); // 2

                    Params.RegisterOutputParam(ret()); // 0
                    Params.RegisterOutputParam(name()); // 1
                    Params.RegisterOutputParam(numberitems()); // 2
                    Params.RegisterOutputParam(pattern()); // 3
                    Params.RegisterOutputParam(load()); // 4
                    Params.RegisterOutputParam(cSys()); // 5
                    Params.RegisterOutputParam(dir()); // 6
                    Params.RegisterOutputParam(value()); // 7
                    break;
                case Mode.UniformToFrame:
                    Params.Clear();
                    Params.RegisterInputParam(run()); // 0
                    Params.RegisterInputParam(name()); // 1
                    Params.RegisterInputParam(itemtype()); // 2

                    Params.RegisterOutputParam(ret()); // 0
                    Params.RegisterOutputParam(name()); // 1
                    Params.RegisterOutputParam(numberitems()); // 2
                    Params.RegisterOutputParam(pattern()); // 3
                    Params.RegisterOutputParam(load()); // 4
                    Params.RegisterOutputParam(cSys()); // 5
                    Params.RegisterOutputParam(dir()); // 6
                    Params.RegisterOutputParam(value()); // 7
                    Params.RegisterOutputParam(disttype()); // 8
                    break;
                case Mode.Temperature:
                    Params.Clear();
                    Params.RegisterInputParam(run()); // 0
                    Params.RegisterInputParam(name()); // 1
                    Params.RegisterInputParam(itemtype()); // 2

                    Params.RegisterOutputParam(ret()); // 0
                    Params.RegisterOutputParam(name()); // 1
                    Params.RegisterOutputParam(numberitems()); // 2
                    Params.RegisterOutputParam(pattern()); // 3
                    Params.RegisterOutputParam(load()); // 4
                    Params.RegisterOutputParam(mytype()); // 5
                    Params.RegisterOutputParam(value()); // 6
                    Params.RegisterOutputParam(patternname()); // 7
                    break;
            }
            // Tells Grasshopper the parameter lists were replaced, so the component's layout is
            // refreshed.
            Params.OnParametersChanged();
        }
        /// <summary>
        /// Falls back to 0, which is Mode.Uniform, when no mode has been stored yet.
        /// </summary>
        private Mode GetMode() { return (Mode)GetValue("Mode", 0); }
        
        public static IEnumerable<T> GetEnumValues<T>() { return Enum.GetValues(typeof(T)).Cast<T>(); }


        /// <summary>
        /// Menu labels and the component's Message text come from here; the null default is only
        /// reached for an integer that is not a Mode member.
        /// </summary>
        private static string GetModeName(Mode mode)
        {
            switch (mode)
            {
                case Mode.Uniform: return "Uniform";
                case Mode.UniformToFrame: return "Uniform To Frame";
                case Mode.Temperature: return "Temperature";
                default: return null;
            }
        }
        private static string GetModeDescription(Mode mode)
        {
            switch (mode)
            {
                case Mode.Uniform: return "CSiAPIv1.SapModel.AreaObj.GetLoadUniform()";
                case Mode.UniformToFrame: return "CSiAPIv1.SapModel.AreaObj.GetLoadUniformToFrame()";
                case Mode.Temperature: return "CSiAPIv1.SapModel.AreaObj.GetLoadTemperature()";
                default: return null;
            }
        }

        /// <summary>
        /// Adds one checkable item per Mode member, checking the current one. Each item's Tag holds
        /// its Mode so that Menu_changeMode can read the choice back without parsing the label.
        /// </summary>
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            Mode currentMode = GetMode();
            foreach (Mode mode in GetEnumValues<Mode>())
            {
                ToolStripMenuItem item = Menu_AppendItem(menu, GetModeName(mode), Menu_changeMode, true, currentMode == mode);
                // GetModeDescription returns null only for a value outside the enum, and the empty
                // string keeps the tooltip blank in that case.
                item.ToolTipText = GetModeDescription(mode) ?? "";
                item.Tag = mode;
            }
        }
        /// <summary>
        /// Stored as an int, so the enum's member order is part of the saved state.
        /// </summary>
        private void SetMode(Mode mode) { SetValue("Mode", (int)mode); }
        protected override void ValuesChanged()
        {
            // Puts the name of the stored mode back on the component label and drops runtime
            // messages on the component and on each input, so stale warnings are cleared.
            Message = GetModeName(GetMode());
            ClearRuntimeMessages();
            foreach (var input in Params.Input) input.ClearRuntimeMessages();
        }

        private void Menu_changeMode(object sender, EventArgs e)
        {
            Mode oldMode = GetMode();
            // Only items built by AppendAdditionalComponentMenuItems use this handler, so the
            // sender is always a ToolStripMenuItem whose Tag is a Mode.
            Mode newMode = (Mode)((ToolStripMenuItem)sender).Tag;
            // Choosing the mode that is already active does nothing, so no undo record or
            // recompute is made.
            if (oldMode != newMode)
            {
                // The undo event is recorded before the layout and stored mode change, so undo can
                // return to the previous state.
                RecordUndoEvent("Change mode");
                UpdateParameters(newMode);
                SetMode(newMode);
                Message = GetModeName(newMode);
                // Recompute so that the new outputs are filled straight away.
                ExpireSolution(recompute: true);
            }
        }
        /// <summary>
        /// Parameters cannot be added or removed from the canvas, so only a mode change alters the
        /// layout; CreateParameter is never needed and returns null.
        /// </summary>
        public bool CanInsertParameter(GH_ParameterSide side, int index) { return false; }
        public bool CanRemoveParameter(GH_ParameterSide side, int index) { return false; }
        public IGH_Param CreateParameter(GH_ParameterSide side, int index) { return null; }

        /// <summary>
        /// Builds the layout for the stored mode before the saved parameters are read onto it.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            // The fallback of 0 matches GetMode's default, so a file with no stored mode loads as
            // Uniform.
            UpdateParameters((Mode)Utilities.StoredMode(reader, 0));
            return base.Read(reader);
        }
        public bool DestroyParameter(GH_ParameterSide side, int index) { return true; }
        public void VariableParameterMaintenance() { }

        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            // Registers this component with Utilities before the solve, ahead of setting the
            // conversion factors.
            Utilities.SetGH_ActiveObject(this);
            if (!Utilities.SetConversionFactors())
            {
            }
        }

        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
            // The model's present units are reset only when Utilities reports an attached model.
            if (Utilities.IsAttached())
            {
                Utilities.SetSapModelTempPresentUnits();
            }
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool run = false;
            // Input 0 is the Run toggle. Nothing is written to any output unless it has data and
            // is true.
            bool ret = DA.GetData(0, ref run);
            if (!ret) { return; }
            if (!run) return;
            // If the conversion factors cannot be set, the solve stops and outputs nothing, since
            // the unit conversions below depend on them.
            if (!Utilities.SetConversionFactors())
            {
                return;
            }
            int ret_ = 0;
            string name_ = null;
            int numberItems = 0;
            // The arrays start empty and are passed by ref, so the API call replaces them with
            // arrays sized by what it finds.
            string[] pattern = new string[0];
            string[] loadType = new string[0];
            int[] dir = new int[0];
            double[] value = new double[0];
            string[] cSys = new string[0];
            // Stays 0, the Object item type, if input 2 gives no value; the parameter's persistent
            // data is also 0.
            int itemType = 0;
            switch (GetMode())
            {
                case Mode.Uniform:
                    // Name is optional on the input, but each mode stops here without writing any
                    // output when Name has no data.
                    ret = DA.GetData(1, ref name_);
                    if (!ret) { return; }
                    DA.GetData(2, ref itemType);
                    // The arrays returned, in order, are pattern, loadType, cSys, dir and value;
                    // they feed outputs 3 to 7 by index, whatever those outputs are named.
                    ret_ = Utilities.SapModel.AreaObj.GetLoadUniform(name_, ref numberItems, ref pattern, ref loadType, ref cSys, ref dir, ref value, (eItemType)itemType);
                    // Only the load values are converted, as force per area, and this happens
                    // whatever ret_ is.
                    Utilities.ConvertFromDefaultUnits(ref value, Utilities.Unit.Force_Area);
                    DA.SetData(0, ret_);
                    DA.SetData(1, name_);
                    DA.SetData(2, numberItems);
                    DA.SetDataList(3, pattern);
                    DA.SetDataList(4, loadType);
                    DA.SetDataList(5, cSys);
                    DA.SetDataList(6, dir);
                    DA.SetDataList(7, value);
                    break;
                case Mode.UniformToFrame:
                    int[] disttype = new int[0];
                    ret = DA.GetData(1, ref name_);
                    if (!ret) { return; }
                    DA.GetData(2, ref itemType);
                    // Same call as the uniform mode plus a DistType array, which is written to
                    // output 8 unchanged.
                    ret_ = Utilities.SapModel.AreaObj.GetLoadUniformToFrame(name_, ref numberItems, ref pattern, ref loadType, ref cSys, ref dir, ref value, ref disttype, (eItemType)itemType);
                    Utilities.ConvertFromDefaultUnits(ref value, Utilities.Unit.Force_Area);
                    DA.SetData(0, ret_);
                    DA.SetData(1, name_);
                    DA.SetData(2, numberItems);
                    DA.SetDataList(3, pattern);
                    DA.SetDataList(4, loadType);
                    DA.SetDataList(5, cSys);
                    DA.SetDataList(6, dir);
                    DA.SetDataList(7, value);
                    DA.SetDataList(8, disttype);
                    break;
                case Mode.Temperature:
                    int[] mytype = new int[0];
                    string[] patternname = new string[0];
                    ret = DA.GetData(1, ref name_);
                    if (!ret) { return; }
                    DA.GetData(2, ref itemType);
                    ret_ = Utilities.SapModel.AreaObj.GetLoadTemperature(name_, ref numberItems, ref pattern, ref loadType, ref mytype, ref value, ref patternname, (eItemType)itemType);
                    // Unlike the other two modes, this one passes the return code to
                    // Utilities.CheckRet before converting.
                    Utilities.CheckRet(ret_);
                    // Each value is converted by its own MyType entry, so one area can mix both
                    // kinds. For example, with numberItems 2 and mytype {1, 2}, value[0] is
                    // converted as a temperature change and value[1] as a temperature gradient.
                    // Any other MyType value is left as returned. The loop expects mytype and
                    // value to hold at least numberItems entries.
                    for (int i = 0; i < numberItems; i++)
                    {
                        switch (mytype[i])
                        {
                            case 1:
                                Utilities.ConvertFromDefaultUnits(ref value[i], Utilities.Unit.TemperatureChange);
                                break;
                            case 2:
                                Utilities.ConvertFromDefaultUnits(ref value[i], Utilities.Unit.TemperatureGradient);
                                break;
                        }
                    }

                    DA.SetData(0, ret_);
                    DA.SetData(1, name_);
                    DA.SetData(2, numberItems);
                    DA.SetDataList(3, pattern);
                    DA.SetDataList(4, loadType);
                    // Output 5 here is MyType, matching the Temperature layout, not the CSys
                    // output of the other modes.
                    DA.SetDataList(5, mytype);
                    DA.SetDataList(6, value);
                    DA.SetDataList(7, patternname);
                    break;
            }
            DA.SetData(0, ret_);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // MakeTransparent is applied to the resource bitmap each time the icon is read.
                System.Drawing.Bitmap icon = Kudu.Properties.Resources.AssignShellLoads;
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
            get { return new Guid("aa66110f-245a-43aa-9394-d8bf60c73fde"); }
        }
        #region Input and output parameters
        /// <summary>
        /// Each factory returns a new parameter on every call. Because of that, UpdateParameters
        /// can register name() as both an input and an output, and can rebuild the layout on every
        /// mode change.
        /// </summary>
        internal static IGH_Param run()
        {
            Param_Boolean param = new Param_Boolean();
            param.Name = "Run?";
            param.NickName = "R?";
            param.Description = "Run?";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            // Defaults to false, so a newly placed component does not call the API until it is
            // switched on.
            param.SetPersistentData(new object[] { false });
            return param;
        }
        internal static IGH_Param name()
        {
            Param_String param = new Param_String();
            param.Name = "Name";
            param.NickName = "N";
            param.Description = "The name of an existing area object or group depending on the value of the ItemType item.";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            return param;
        }
        /// <summary>
        /// Temperature mode only: the per-item code that SolveInstance uses to choose between the
        /// temperature change and temperature gradient conversions.
        /// </summary>
        internal static IGH_Param mytype()
        {
            Param_Integer param = new Param_Integer();
            param.Name = "MyType";
            param.NickName = "MT";
            param.Description = "";
            param.Access = GH_ParamAccess.list;
            return param;
        }
        /// <summary>
        /// Shared by all modes; it holds force-per-area values in the uniform modes and temperature
        /// values in Temperature mode, each after unit conversion.
        /// </summary>
        internal static IGH_Param value()
        {
            Param_Number param = new Param_Number();
            param.Name = "Value";
            param.NickName = "V";
            param.Description = String.Empty;
            param.Access = GH_ParamAccess.list;
            return param;
        }
        internal static IGH_Param dir()
        {
            Param_Integer param = new Param_Integer();
            param.Name = "Dir";
            param.NickName = "D";
            param.Description = "This is an integer between 1 and 11, indicating the direction of the load. The positive gravity direction (see Dir = 10 and 11) is in the negative Global Z direction.";
            param.Access = GH_ParamAccess.list;
            return param;
        }
        /// <summary>
        /// UniformToFrame mode only, written to output 8 as the integers the API returns.
        /// </summary>
        internal static IGH_Param disttype()
        {
            Param_Integer param = new Param_Integer();
            param.Name = "DistType";
            param.NickName = "DT";
            param.Description = "When the One-Way option is selected, the load is distributed in the Axis 1 direction. When the Two-Way option is selected, the load is distributed along the Axis 1 and Axis 2 directions.";
            param.Access = GH_ParamAccess.list;
            return param;
        }
        internal static IGH_Param cSys()
        {
            Param_String param = new Param_String();
            param.Name = "CSys";
            param.NickName = "CS";
            param.Description = "The name of the coordinate system for the considered area load. This is Local or the name of a defined coordinate system.";
            param.Access = GH_ParamAccess.list;
            return param;
        }
        /// <summary>
        /// The integer is cast straight to eItemType in SolveInstance, so the named values 0, 1 and
        /// 2 must match that enumeration's numbering.
        /// </summary>
        internal static IGH_Param itemtype()
        {
            Param_Integer param = new Param_Integer();
            param.Name = "ItemType";
            param.NickName = "IT";
            param.Description = "This is one of the following items in the eItemType enumeration. If this item is Objects, the assignment is made to the area object specified by the Name item. If this item is Group, the assignment is made to all area objects in the group specified by the Name item. If this item is SelectedObjects, the assignment is made to all selected area objects and the Name item is ignored.";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            param.AddNamedValue("Object, 0", 0);
            param.AddNamedValue("Group, 1", 1);
            param.AddNamedValue("SelectedObjects, 2", 2);
            param.SetPersistentData(new object[] { 0 });
            return param;
        }

        internal static IGH_Param load()
        {
            Param_String param = new Param_String();
            param.Name = "LoadPat";
            param.NickName = "LP";
            param.Description = "The name of the load pattern.";
            param.Access = GH_ParamAccess.list;
            return param;
        }
        internal static IGH_Param ret()
        {
            Param_Integer param = new Param_Integer();
            param.Name = "Ret";
            param.NickName = "R";
            param.Description = "Returns zero if the data is successfully retrieved, otherwise it returns a nonzero value.";
            param.Access = GH_ParamAccess.item;
            return param;
        }
        /// <summary>
        /// Registered with list access, but SolveInstance writes a single count to it with SetData.
        /// </summary>
        internal static IGH_Param numberitems()
        {
            Param_Integer param = new Param_Integer();
            param.Name = "NumberItems";
            param.NickName = "NI";
            param.Description = "NumberItems";
            param.Access = GH_ParamAccess.list;
            return param;
        }
        /// <summary>
        /// Temperature mode only, written to output 7 from the last string array GetLoadTemperature
        /// returns.
        /// </summary>
        internal static IGH_Param patternname()
        {
            Param_String param = new Param_String();
            param.Name = "PatternName";
            param.NickName = "PN";
            param.Description = "PatternName";
            param.Access = GH_ParamAccess.list;
            return param;
        }

        /// <summary>
        /// Filled from the array SolveInstance calls pattern, which is the first array each API
        /// call returns, despite this parameter's AreaName label.
        /// </summary>
        internal static IGH_Param pattern()
        {
            Param_String param = new Param_String();
            param.Name = "AreaName";
            param.NickName = "AN";
            param.Description = "AreaName";
            param.Access = GH_ParamAccess.list;
            return param;
        }

        #endregion
        /// <summary>
        /// Members take the implicit values 0, 1 and 2, which are stored through SetMode and read
        /// back by GetMode and Read. Reordering or inserting members would change which mode saved
        /// files open in.
        /// </summary>
        public enum Mode
        {
            Uniform,
            UniformToFrame,
            Temperature,
        }
    }
}
