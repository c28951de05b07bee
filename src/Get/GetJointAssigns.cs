/*
 * Reads joint (point object) assignments from an attached CSi model through the SapModel.PointObj
 * API and exposes them as Grasshopper outputs. A persisted integer "Mode" selects one of five
 * query kinds. The context menu changes it, and UpdateParameters rebuilds the whole input and
 * output layout to match. Read rebuilds the same layout from the file before the base parameters
 * are restored. Every layout shares Run at input 0, Name at input 1, and Ret and Name at outputs 0
 * and 1, with mode-specific values from output 2 onward. SolveInstance runs only when Run is true
 * and conversion factors are set, calls the matching PointObj getter, converts numeric results out
 * of default units and writes them to those outputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using System.Drawing;
using System.Windows.Forms;
using GH_IO.Serialization;

namespace Kudu.Get
{
    /// <summary>
    /// The layout changes only through the mode menu and file reading, because the
    /// IGH_VariableParameterComponent members below refuse user insertion or removal and create no
    /// parameters.
    /// </summary>
    public class GetJointAssigns : GH_Component, IGH_VariableParameterComponent
    {
        public GetJointAssigns() : base("Get Joint Assigns*", "GtJntAssgns*", "CSiAPIv1.SapModel.PointObj.", "Kudu", "?Get")
        {
            // Called on construction for its effect on Utilities; the returned name is discarded.
            Utilities.GetRhinoDocUnitSystemName();
        }

        /// <summary>
        /// Places the component in the fifth exposure tier of its panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.quinary;

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Input and output registration both delegate to UpdateParameters, which registers
            // both sides through Params rather than pManager. On a new component GetMode yields 0,
            // so the Restraints layout is built.
            UpdateParameters(GetMode());
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            UpdateParameters(GetMode());
        }

        /// <summary>
        /// Each case clears every existing input and output before registering fresh ones, so no
        /// parameter of the previous mode survives. Restraints, Springs and AdditionalMass end with
        /// three outputs, Diaphragms with four and PanelZone with nine.
        /// </summary>
        private void UpdateParameters(Mode mode)
        {
            switch (mode)
            {
                case Mode.Restraints:
                    Params.Clear();
                    // The fixed pIndex order matches SolveInstance, which reads Run from input 0
                    // and Name from input 1.
                    Params.RegisterInputParam(Param_Run(), pIndex: 0);
                    Params.RegisterInputParam(Param_Name_Input(), pIndex: 1);
                    Params.RegisterOutputParam(Param_Ret());
                    // The factory used for the Name input is called again here, so the Name output
                    // is a separate parameter instance.
                    Params.RegisterOutputParam(Param_Name_Input());
                    Params.RegisterOutputParam(Param_Value_Restraints());
                    break;

                case Mode.Springs:
                    Params.Clear();
                    Params.RegisterInputParam(Param_Run(), pIndex: 0);
                    Params.RegisterInputParam(Param_Name_Input(), pIndex: 1);
                    Params.RegisterOutputParam(Param_Ret());
                    Params.RegisterOutputParam(Param_Name_Input());
                    Params.RegisterOutputParam(Param_Value_Springs());
                    break;

                case Mode.Diaphragms:
                    Params.Clear();
                    Params.RegisterInputParam(Param_Run(), pIndex: 0);
                    Params.RegisterInputParam(Param_Name_Input(), pIndex: 1);
                    Params.RegisterOutputParam(Param_Ret());
                    Params.RegisterOutputParam(Param_Name_Input());
                    Params.RegisterOutputParam(Param_DiaphragmOption());
                    Params.RegisterOutputParam(Param_DiaphragmName());
                    break;

                case Mode.PanelZone:
                    Params.Clear();
                    Params.RegisterInputParam(Param_Run(), pIndex: 0);
                    Params.RegisterInputParam(Param_Name_Input(), pIndex: 1);
                    Params.RegisterOutputParam(Param_Ret());
                    Params.RegisterOutputParam(Param_Name_Input());
                    // Outputs 2 to 8 here must stay aligned with the DA.SetData indices in the
                    // PanelZone branch of SolveInstance.
                    Params.RegisterOutputParam(Param_Thickness());
                    Params.RegisterOutputParam(Param_K1());
                    Params.RegisterOutputParam(Param_K2());
                    Params.RegisterOutputParam(Param_LinkProp());
                    Params.RegisterOutputParam(Param_Connectivity());
                    Params.RegisterOutputParam(Param_LocalAxisFrom());
                    Params.RegisterOutputParam(Param_LocalAxisAngle());
                    break;

                case Mode.AdditionalMass:
                    Params.Clear();
                    Params.RegisterInputParam(Param_Run(), pIndex: 0);
                    Params.RegisterInputParam(Param_Name_Input(), pIndex: 1);
                    Params.RegisterOutputParam(Param_Ret());
                    Params.RegisterOutputParam(Param_Name_Input());
                    Params.RegisterOutputParam(Param_M());
                    break;
            }

            // Tells Grasshopper the parameter lists changed so the component's layout is
            // refreshed.
            Params.OnParametersChanged();
        }

        private Mode GetMode()
        {
            // The mode is stored as an int in the component's value table under "Mode", and the
            // default 0 maps to Restraints. For example, a stored 3 casts to PanelZone.
            return (Mode)GetValue("Mode", 0);
        }

        /// <summary>
        /// Member order fixes the stored integers, Restraints 0 through AdditionalMass 4, so
        /// reordering or inserting members changes what saved values mean.
        /// </summary>
        public enum Mode
        {
            Restraints,
            Springs,
            Diaphragms,
            PanelZone,
            AdditionalMass
        }

        public static IEnumerable<T> GetEnumValues<T>()
        {
            // Enum.GetValues returns values sorted by their underlying value, so menu items appear
            // in declaration order.
            return ((T[])Enum.GetValues(typeof(T))).Cast<T>();
        }

        /// <summary>
        /// Gives the display name used for menu items and the component's Message. It returns null
        /// only for an int outside the five members.
        /// </summary>
        private static string GetModeName(Mode mode)
        {
            switch (mode)
            {
                case Mode.Restraints:
                    return "Restraints";

                case Mode.Springs:
                    return "Springs";

                case Mode.Diaphragms:
                    return "Diaphragms";

                case Mode.PanelZone:
                    return "Panel Zone";

                case Mode.AdditionalMass:
                    return "Additional Mass";
            }
            return null;
        }

        /// <summary>
        /// Gives the tooltip text naming the API getter each mode calls.
        /// </summary>
        private static string GetModeDescription(Mode mode)
        {
            switch (mode)
            {
                case Mode.Restraints:
                    return "CSiAPIv1.SapModel.PointObj.GetRestraint()";

                case Mode.Springs:
                    return "CSiAPIv1.SapModel.PointObj.GetSpring()";

                case Mode.Diaphragms:
                    return "CSiAPIv1.SapModel.PointObj.GetDiaphragm()";

                case Mode.PanelZone:
                    return "CSiAPIv1.SapModel.PointObj.GetPanelZone()";

                case Mode.AdditionalMass:
                    return "CSiAPIv1.SapModel.PointObj.GetMass()";
            }
            return null;
        }

        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            var current = GetMode();
            foreach (var mode in GetEnumValues<Mode>())
            {
                // Each item is checked when it equals the current mode, and the mode is stored in
                // Tag so Menu_changeMode can recover it from the sender.
                var item = Menu_AppendItem(menu, GetModeName(mode), Menu_changeMode, true, current == mode);
                item.ToolTipText = GetModeDescription(mode) ?? "";
                item.Tag = mode;
            }
        }

        private void SetMode(Mode mode)
        {
            SetValue("Mode", (int)mode);
        }

        /// <summary>
        /// Grasshopper calls this override when a stored value changes, for example through
        /// SetMode. It refreshes the Message shown under the component and clears runtime messages
        /// left on the component and its inputs.
        /// </summary>
        protected override void ValuesChanged()
        {
            Message = GetModeName(GetMode());
            ClearRuntimeMessages();
            foreach (var param in Params.Input) param.ClearRuntimeMessages();
        }

        private void Menu_changeMode(object sender, EventArgs e)
        {
            var cur = GetMode();
            var next = (Mode)((ToolStripMenuItem)sender).Tag;
            // Choosing the item that is already checked does nothing, so no undo record or
            // recompute happens.
            if (cur == next) return;

            // The undo event is recorded before the layout and the stored value change, so undoing
            // returns to the previous mode.
            RecordUndoEvent("Change mode");
            // The layout is rebuilt before the new mode is stored. Message is then set and
            // ExpireSolution(true) recomputes with the new outputs.
            UpdateParameters(next);
            SetMode(next);
            Message = GetModeName(next);
            this.ExpireSolution(true);
        }

        public bool CanInsertParameter(GH_ParameterSide side, int index)
        {
            return false;
        }

        public bool CanRemoveParameter(GH_ParameterSide side, int index)
        {
            return false;
        }

        /// <summary>
        /// Returns null, consistent with CanInsertParameter never allowing insertion.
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
            return base.Read(reader);
        }

        public bool DestroyParameter(GH_ParameterSide side, int index)
        {
            // Reports success for any removal request.
            return true;
        }

        public void VariableParameterMaintenance() { }

        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            // Passes this component to Utilities.SetGH_ActiveObject before the solve, then
            // refreshes the conversion factors.
            Utilities.SetGH_ActiveObject(this);
            if (!Utilities.SetConversionFactors())
            {
            }
        }

        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
            // After each solve, Utilities.SetSapModelTempPresentUnits is called only when a model
            // is attached.
            if (Utilities.IsAttached()) Utilities.SetSapModelTempPresentUnits();
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool bRun = false;
            // Missing Run data or a false Run ends the solve with no outputs set. Run defaults to
            // false through persistent data, so a fresh component queries nothing.
            if (!DA.GetData(0, ref bRun)) { return; }
            if (!bRun) { return; }
            // Stops when conversion factors cannot be set, since the numeric outputs below are
            // converted with them.
            if (!Utilities.SetConversionFactors()) { return; }

            int ret = 0;
            string Name = null;
            var mode = GetMode();
            switch (mode)
            {
                case Mode.Restraints:
                    // The arrays start empty and are filled by the API through ref.
                    bool[] bRestraintValue = { };
                    if (!DA.GetData(1, ref Name)) { return; }

                    // Restraint values are booleans with no units, so they pass straight through
                    // in the U1 to R3 order given by the Value description.
                    ret = Utilities.SapModel.PointObj.GetRestraint(Name, ref bRestraintValue);
                    Utilities.CheckRet(ret);

                    DA.SetData(0, ret);
                    DA.SetData(1, Name);
                    DA.SetDataList(2, bRestraintValue.ToList());
                    break;

                case Mode.Springs:
                    double[] dSpringValue = { };
                    if (!DA.GetData(1, ref Name)) { return; }

                    ret = Utilities.SapModel.PointObj.GetSpring(Name, ref dSpringValue);
                    Utilities.CheckRet(ret);
                    // On a nonzero ret only Ret and Name are written, and the spring array is
                    // never indexed.
                    if (ret != 0) { DA.SetData(0, ret); DA.SetData(1, Name); return; }

                    //Convert
                    double Stf1 = dSpringValue[0];
                    double Stf2 = dSpringValue[1];
                    double Stf3 = dSpringValue[2];
                    double Stfr1 = dSpringValue[3];
                    double Stfr2 = dSpringValue[4];
                    double Stfr3 = dSpringValue[5];
                    // Indices 0 to 2 are converted as translational stiffness and 3 to 5 as
                    // rotational stiffness. For example, with {10, 10, 0, 0, 0, 500} returned, the
                    // two 10s use the translational factor and the 500 uses the rotational one.
                    Utilities.ConvertFromDefaultUnits(ref Stf1, Utilities.Unit.TranslationalStiffness);
                    Utilities.ConvertFromDefaultUnits(ref Stf2, Utilities.Unit.TranslationalStiffness);
                    Utilities.ConvertFromDefaultUnits(ref Stf3, Utilities.Unit.TranslationalStiffness);
                    Utilities.ConvertFromDefaultUnits(ref Stfr1, Utilities.Unit.RotationalStiffness);
                    Utilities.ConvertFromDefaultUnits(ref Stfr2, Utilities.Unit.RotationalStiffness);
                    Utilities.ConvertFromDefaultUnits(ref Stfr3, Utilities.Unit.RotationalStiffness);
                    // Converted values go back into the same array, so the output list keeps the
                    // API's order.
                    dSpringValue[0] = Stf1;
                    dSpringValue[1] = Stf2;
                    dSpringValue[2] = Stf3;
                    dSpringValue[3] = Stfr1;
                    dSpringValue[4] = Stfr2;
                    dSpringValue[5] = Stfr3;

                    DA.SetData(0, ret);
                    DA.SetData(1, Name);
                    DA.SetDataList(2, dSpringValue.ToList());
                    break;

                case Mode.Diaphragms:
                    // GetDiaphragm fills the option and the name through ref, and the option is
                    // output as its underlying integer.
                    var eDiaphragmOption = new CSiAPIv1.eDiaphragmOption() { };
                    string DiaphragmName = null;
                    if (!DA.GetData(1, ref Name)) { return; }

                    ret = Utilities.SapModel.PointObj.GetDiaphragm(Name, ref eDiaphragmOption, ref DiaphragmName);
                    Utilities.CheckRet(ret);

                    DA.SetData(0, ret);
                    DA.SetData(1, Name);
                    DA.SetData(2, (int)eDiaphragmOption);
                    DA.SetData(3, DiaphragmName);
                    break;

                case Mode.PanelZone:
                    // All out values start at zero or null and are overwritten by GetPanelZone
                    // through ref.
                    var PropType = 0; var Thickness = 0.0d; var K1 = 0.0d; var K2 = 0.0d; string LinkProp = null;
                    var Connectivity = 0; var LocalAxisFrom = 0; var dLocalAxisAngleValue = 0.0d;

                    if (!DA.GetData(1, ref Name)) { return; }
                    ret = Utilities.SapModel.PointObj.GetPanelZone(Name/*Point Name*/, ref PropType, ref Thickness, ref K1, ref K2, ref LinkProp, ref Connectivity, ref LocalAxisFrom, ref dLocalAxisAngleValue);
                    Utilities.CheckRet(ret);
                    //Convert
                    Utilities.ConvertFromDefaultUnits(ref Thickness, Utilities.Unit.Length);
                    // Thickness is converted as a length, K1 and K2 as rotational stiffness, and
                    // the local axis angle as an angle. LinkProp, Connectivity and LocalAxisFrom
                    // are written unchanged.
                    Utilities.ConvertFromDefaultUnits(ref K1, Utilities.Unit.RotationalStiffness);
                    Utilities.ConvertFromDefaultUnits(ref K2, Utilities.Unit.RotationalStiffness);
                    Utilities.ConvertFromDefaultUnits(ref dLocalAxisAngleValue, Utilities.Unit.Angles);

                    // Output indices 2 to 8 follow the registration order in the PanelZone case of
                    // UpdateParameters.
                    DA.SetData(0, ret);
                    DA.SetData(1, Name);
                    DA.SetData(2, Thickness);
                    DA.SetData(3, K1);
                    DA.SetData(4, K2);
                    DA.SetData(5, LinkProp);
                    DA.SetData(6, Connectivity);
                    DA.SetData(7, LocalAxisFrom);
                    DA.SetData(8, dLocalAxisAngleValue);
                    break;

                case Mode.AdditionalMass:

                    double[] dMValue = { };
                    if (!DA.GetData(1, ref Name)) { return; }

                    ret = Utilities.SapModel.PointObj.GetMass(Name, ref dMValue);
                    Utilities.CheckRet(ret);
                    // Uses the same early exit as Springs. On success, indices 0 to 2 are read and
                    // each is converted as mass.
                    if (ret != 0) { DA.SetData(0, ret); DA.SetData(1, Name); return; }

                    //Convert
                    double M1 = dMValue[0];
                    double M2 = dMValue[1];
                    double M3 = dMValue[2];
                    Utilities.ConvertFromDefaultUnits(ref M1, Utilities.Unit.Mass);
                    Utilities.ConvertFromDefaultUnits(ref M2, Utilities.Unit.Mass);
                    Utilities.ConvertFromDefaultUnits(ref M3, Utilities.Unit.Mass);
                    dMValue[0] = M1;
                    dMValue[1] = M2;
                    dMValue[2] = M3;

                    DA.SetData(0, ret);
                    DA.SetData(1, Name);
                    DA.SetDataList(2, dMValue.ToList());
                    break;
            }
        }

        protected override Bitmap Icon
        {
            get
            {
                // Loads the icon from resources. MakeTransparent with no argument uses the colour
                // of the bottom-left pixel as the transparent colour.
                Bitmap bmp = Properties.Resources.AssignJoint; bmp.MakeTransparent(); return bmp;
            }
        }
        /// <summary>
        /// Grasshopper matches saved instances to this class by this fixed identifier, so changing
        /// it stops existing files from loading the component.
        /// </summary>
        public override Guid ComponentGuid => new Guid("d3073591-145e-495d-a93a-368f2b08ba1b");

        #region Parameter
        /// <summary>
        /// Each parameter factory returns a new instance on every call, so UpdateParameters never
        /// shares a parameter object between inputs, outputs or modes.
        /// </summary>
        static internal IGH_Param Param_Run()
        {
            Param_Boolean param = new Param_Boolean { Name = "Run?", NickName = "R?", Description = "Run?", Access = GH_ParamAccess.item, Optional = false };
            // The persistent false keeps Run off until a true value is set or wired in.
            param.SetPersistentData(new object[] { false });
            return param;
        }
        static internal IGH_Param Param_Name_Input()
        {
            Param_String param = new Param_String { Name = "Name", NickName = "N", Description = "The name of an existing point object or group depending on the value of the ItemType item.", Access = GH_ParamAccess.item, Optional = false };
            return param;
        }
        static internal IGH_Param Param_Ret()
        {
            Param_Integer param = new Param_Integer { Name = "Ret", NickName = "R", Description = "Returns zero if the data is successfully retrieved, otherwise it returns a nonzero value.", Access = GH_ParamAccess.item, Optional = false };
            return param;
        }

        //Restraint
        static internal IGH_Param Param_Value_Restraints()
        {
            // Uses list access because SolveInstance writes the restraint booleans with
            // SetDataList.
            Param_Boolean param = new Param_Boolean { Name = "Value", NickName = "V", Description = "This is a list of six restraint values: Value(0) = U1; Value(1) = U2; Value(2) = U3; Value(3) = R1; Value(4) = R2; Value(5) = R3.", Access = GH_ParamAccess.list, Optional = false };
            return param;
        }

        //Springs
        static internal IGH_Param Param_Value_Springs()
        {
            Param_Number param = new Param_Number { Name = "K", NickName = "K", Description = "This is a list of six spring stiffness values. Value(0) = U1 [F/L]; Value(1) = U2 [F/L]; Value(2) = U3 [F/L]; Value(3) = U1 [FL/rad]; Value(4) = U2 [FL/rad]; Value(5) = U3 [FL/rad].", Access = GH_ParamAccess.list, Optional = true };
            return param;
        }

        //Diaphragms
        static internal IGH_Param Param_DiaphragmOption()
        {
            // The output is an integer, so downstream components receive the underlying value of
            // the eDiaphragmOption item.
            Param_Integer param = new Param_Integer { Name = "DiaphragmOption", NickName = "DO", Description = "This is an item from the eDiaphragmOption enumeration.", Access = GH_ParamAccess.item };
            return param;
        }
        static internal IGH_Param Param_DiaphragmName()
        {
            Param_String param = new Param_String { Name = "DiaphragmName", NickName = "DN", Description = "The name of an existing diaphragm.", Access = GH_ParamAccess.item };
            return param;
        }

        //PanelZone
        static internal IGH_Param Param_Thickness()
        {
            Param_Number param = new Param_Number { Name = "Thickness", NickName = "T", Description = "", Access = GH_ParamAccess.item, Optional = true };
            return param;
        }
        static internal IGH_Param Param_K1()
        {
            Param_Number param = new Param_Number { Name = "K1", NickName = "K1", Description = "", Access = GH_ParamAccess.item, Optional = true };
            return param;
        }
        static internal IGH_Param Param_K2()
        {
            Param_Number param = new Param_Number { Name = "K2", NickName = "K2", Description = "", Access = GH_ParamAccess.item, Optional = true };
            return param;
        }
        static internal IGH_Param Param_LinkProp()
        {
            Param_String param = new Param_String { Name = "LinkProp", NickName = "LP", Description = "", Access = GH_ParamAccess.item, Optional = true };
            return param;
        }
        static internal IGH_Param Param_Connectivity()
        {
            Param_Integer param = new Param_Integer { Name = "Connectivity", NickName = "C", Description = "", Access = GH_ParamAccess.item, Optional = true };
            return param;
        }
        static internal IGH_Param Param_LocalAxisFrom()
        {
            Param_Integer param = new Param_Integer { Name = "LocalAxisFrom", NickName = "LAF", Description = "", Access = GH_ParamAccess.item, Optional = true };
            return param;
        }
        static internal IGH_Param Param_LocalAxisAngle()
        {
            Param_Number param = new Param_Number { Name = "LocalAxisAngle", NickName = "LAA", Description = "", Access = GH_ParamAccess.item, Optional = true };
            return param;
        }

        //Additional Mass
        static internal IGH_Param Param_M()
        {
            Param_Number param = new Param_Number { Name = "M", NickName = "M", Description = "", Access = GH_ParamAccess.item, Optional = true };
            return param;
        }
        #endregion
    }
}
