/*
 * Grasshopper component that assigns six-value joint loads to point objects in the attached CSi
 * model, either as point forces or as ground displacements. The chosen mode is stored in the
 * component's value table under "Mode" and drives UpdateParameters, which rebuilds inputs and
 * outputs; registration, the context menu and document reading all go through it, and both modes
 * currently get the same seven inputs and one Ret output. BeforeSolveInstance marks the component
 * active and sets conversion factors before each solve. When Run is true and a model is attached,
 * SolveInstance reads the inputs, converts the six values to the model's default units, calls
 * PointObj.SetLoadForce or SetLoadDispl and writes the API code to Ret.
 */
using CSiAPIv1;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Kudu.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GH_IO.Serialization;

namespace Kudu.Assign
{
    /// <summary>
    /// Implements IGH_VariableParameterComponent so the parameter layout can be swapped per mode,
    /// while the members below keep the user from adding or removing parameters.
    /// </summary>
    public class GetJointLoadAssigns : GH_Component, IGH_VariableParameterComponent
    {

        /// <summary>
        /// The third argument, normally the description, holds only the API path prefix; the full
        /// method name for each mode appears in the menu tooltips.
        /// </summary>
        public GetJointLoadAssigns() : base("Assign Joint Loads*", "AssgnJntLds*", "CSiAPIv1.SapModel.PointObj.", "Kudu", "+Assign")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }

        public override GH_Exposure Exposure => GH_Exposure.secondary;

        /// <summary>
        /// Ignores pManager and builds the whole layout, outputs included, from the stored mode;
        /// RegisterOutputParams does the same, so at creation the layout is cleared and built
        /// twice.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            UpdateParameters(GetMode());
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            UpdateParameters(GetMode());
        }

        #region Modes

        /// <summary>
        /// Declaration order fixes the stored integers, Force is 0 and GroundDisplacement is 1, so
        /// reordering members would change which mode saved documents reopen in.
        /// </summary>
        public enum Mode
        {
            Force,
            GroundDisplacement
        }

        /// <summary>
        /// Clears every input and output and re-registers them for the given mode; both cases put
        /// Run, Name, LoadPat, Value, Replace, CSys and ItemType at input indices 0 to 6 and Ret at
        /// output 0, which are the indices SolveInstance reads. OnParametersChanged then tells
        /// Grasshopper the layout changed.
        /// </summary>
        private void UpdateParameters(Mode mode)
        {
            switch (mode)
            {
                case Mode.Force:
                    Params.Clear();
                    Params.RegisterInputParam(Run());
                    Params.RegisterInputParam(Name());
                    Params.RegisterInputParam(LoadPat());
                    Params.RegisterInputParam(Value());
                    Params.RegisterInputParam(Replace());
                    Params.RegisterInputParam(CSys());
                    Params.RegisterInputParam(ItemType());
                    Params.RegisterOutputParam(Ret());
                    break;
                case Mode.GroundDisplacement:
                    Params.Clear();
                    Params.RegisterInputParam(Run());
                    Params.RegisterInputParam(Name());
                    Params.RegisterInputParam(LoadPat());
                    Params.RegisterInputParam(Value());
                    Params.RegisterInputParam(Replace());
                    Params.RegisterInputParam(CSys());
                    Params.RegisterInputParam(ItemType());
                    Params.RegisterOutputParam(Ret());
                    break;
            }
            Params.OnParametersChanged();
        }

        /// <summary>
        /// Reads the stored integer, defaulting to 0 (Force) when nothing has been stored yet.
        /// </summary>
        private Mode GetMode()
        {
            return (Mode)GetValue("Mode", 0);
        }

        /// <summary>
        /// Yields every member of an enum in declaration order; used to build one menu item per
        /// mode.
        /// </summary>
        public static IEnumerable<T> GetEnumValues<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        /// <summary>
        /// Text used for both the menu item and the component Message; a value outside the enum
        /// gives null.
        /// </summary>
        private static string GetModeName(Mode mode)
        {

            switch (mode)
            {
                case Mode.Force:
                    return "Force";
                case Mode.GroundDisplacement:
                    return "Ground Displacement";
            }
            return null;
        }

        private static string GetModeDescription(Mode mode)
        {

            switch (mode)
            {
                case Mode.Force:
                    return "CSiAPIv1.SapModel.PointObj.SetLoadForce(). Makes point force load assignments to point objects.";
                case Mode.GroundDisplacement:
                    return "CSiAPIv1.SapModel.PointObj.SetLoadDispl(). Makes ground displacement load assignments to point objects.";
            }
            return null;
        }

        /// <summary>
        /// Adds one item per mode, checked for the current one; each item's Tag carries its mode,
        /// which Menu_changeMode reads back.
        /// </summary>
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {

            Mode mode = GetMode();
            foreach (var md in GetEnumValues<Mode>())
            {
                var item = Menu_AppendItem(menu, GetModeName(md), Menu_changeMode, true, mode == md);
                item.ToolTipText = GetModeDescription(md) ?? "";
                item.Tag = md;
            }

        }

        /// <summary>
        /// Writes to the same value-table key that GetMode reads.
        /// </summary>
        private void SetMode(Mode mode)
        {
            SetValue("Mode", (int)mode);
        }

        /// <summary>
        /// Keeps the label in step with the stored mode and clears warnings left over from earlier
        /// solves on the component and its inputs.
        /// </summary>
        protected override void ValuesChanged()
        {
            Message = GetModeName(GetMode());
            ClearRuntimeMessages();
            foreach (var param in Params.Input)
                param.ClearRuntimeMessages();
        }

        /// <summary>
        /// Clicking the already-checked mode does nothing, so it produces no undo entry and no
        /// recompute.
        /// </summary>
        private void Menu_changeMode(object sender, EventArgs e)
        {
            Mode currentMode = GetMode();   // mode before click
            Mode newMode = (Mode)((ToolStripMenuItem)sender).Tag; // mode after click
                                                                  // checking if the mode changed
            if (currentMode != newMode)
            {
                RecordUndoEvent("Change mode"); // saves the current state for undo
                UpdateParameters(newMode);  // change the input and output
                SetMode(newMode);   // replaces old value with the new one
                Message = GetModeName(newMode);   // updates the component label
                this.ExpireSolution(true);  // recompute
            }
        }
        /// <summary>
        /// Returning false here and in CanRemoveParameter keeps Grasshopper from offering insert
        /// and remove on either side, so only the mode menu changes the layout.
        /// </summary>
        public bool CanInsertParameter(GH_ParameterSide side, int index)
        {
            return false;
        }
        public bool CanRemoveParameter(GH_ParameterSide side, int index)
        {
            return false;
        }
        /// <summary>
        /// Insertion is refused, so no parameter is ever created here.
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
            // A missing stored mode falls back to 0, so such documents open in Force mode.
            UpdateParameters((Mode)Utilities.StoredMode(reader, 0));
            return base.Read(reader);
        }
        public bool DestroyParameter(GH_ParameterSide side, int index)
        {
            return true;
        }
        public void VariableParameterMaintenance()
        {
        }
        #endregion Modes

        /// <summary>
        /// A false result from SetConversionFactors only ends this method early; SolveInstance
        /// still runs afterwards.
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
            bool SetConversionFactors = Utilities.SetConversionFactors();
            if (!SetConversionFactors)
            {
                return;
            }

        }
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
        }
        /// <summary>
        /// Ret is left unset whenever Run is missing or false, no model is attached, or a required
        /// input is missing, because each of those cases returns before SetData.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool run = false;
            if (!DA.GetData(0, ref run))
            {
                return;
            }
            if (!run)
            {
                return;
            }
            if (!Utilities.IsAttached())
            {
                return;
            }
            // The defaults here match the inputs' persistent defaults, so an unconnected optional
            // input leaves these values as they are.
            int RetVal = 0;
            string name = string.Empty;
            string LoadPat = string.Empty;
            List<double> Value = new List<double>();
            bool replace = false;
            string CSys = "Global";
            int ItemMode = 0;
            // Six-slot buffer passed by ref to the API: three translational components followed by
            // three rotational ones.
            double[] value = new double[6];
            switch (GetMode())
            {
                // Because of the && short-circuit, ItemType is read in the check below only when
                // Name is missing; with Name missing and ItemType 2, name stays empty, which the
                // ItemType description says is ignored for SelectedObjects.
                case Mode.Force:
                    // LoadPat and Value are required for the call, and Name is too unless ItemType
                    // is SelectedObjects. If any of them is missing, the solve stops without output.
                    if (!DA.GetData(1, ref name) && !(DA.GetData(6, ref ItemMode) && ItemMode == 2))
                    {
                        return;
                    }
                    if (!DA.GetData(2, ref LoadPat))
                    {
                        return;
                    }
                    // An empty or unconnected list stops the solve; otherwise the list must hold
                    // at least six numbers, since indices 0 to 5 are read directly, and any beyond
                    // the sixth are ignored.
                    if (!DA.GetDataList(3, Value))
                    {
                        return;
                    }
                    DA.GetData(4, ref replace);
                    DA.GetData(5, ref CSys);
                    // ItemType is read again here because the check above skipped it whenever Name
                    // was present.
                    DA.GetData(6, ref ItemMode);

                    // set the values in the default unit system
                    double F1 = Value[0];
                    double F2 = Value[1];
                    double F3 = Value[2];
                    double M1 = Value[3];
                    double M2 = Value[4];
                    double M3 = Value[5];
                    // The first three values are converted as forces and the last three as
                    // moments, so the two groups can scale by different factors.
                    Utilities.ConvertToDefaultUnits(ref F1, Utilities.Unit.Force);
                    Utilities.ConvertToDefaultUnits(ref F2, Utilities.Unit.Force);
                    Utilities.ConvertToDefaultUnits(ref F3, Utilities.Unit.Force);
                    Utilities.ConvertToDefaultUnits(ref M1, Utilities.Unit.Moment);
                    Utilities.ConvertToDefaultUnits(ref M2, Utilities.Unit.Moment);
                    Utilities.ConvertToDefaultUnits(ref M3, Utilities.Unit.Moment);
                    value[0] = F1;
                    value[1] = F2;
                    value[2] = F3;
                    value[3] = M1;
                    value[4] = M2;
                    value[5] = M3;

                    // ItemMode is cast straight to eItemType, following the ItemType input's named
                    // values: 0 Object, 1 Group, 2 SelectedObjects.
                    RetVal = Utilities.SapModel.PointObj.SetLoadForce(name, LoadPat, ref value, replace, CSys, (eItemType)ItemMode);
                    break;
                case Mode.GroundDisplacement:
                    // Same input rules as Force mode: Name may be absent only when ItemType is 2.
                    if (!DA.GetData(1, ref name) && !(DA.GetData(6, ref ItemMode) && ItemMode == 2))
                    {
                        return;
                    }
                    if (!DA.GetData(2, ref LoadPat))
                    {
                        return;
                    }
                    if (!DA.GetDataList(3, Value))
                    {
                        return;
                    }
                    DA.GetData(4, ref replace);
                    DA.GetData(5, ref CSys);
                    DA.GetData(6, ref ItemMode);

                    // set the values in the default unit system
                    double displ1 = Value[0];
                    double displ2 = Value[1];
                    double displ3 = Value[2];
                    double rot1 = Value[3];
                    double rot2 = Value[4];
                    double rot3 = Value[5];
                    // The first three values are converted as translational displacements and the
                    // last three as rotational displacements.
                    Utilities.ConvertToDefaultUnits(ref displ1, Utilities.Unit.TranslationalDispl);
                    Utilities.ConvertToDefaultUnits(ref displ2, Utilities.Unit.TranslationalDispl);
                    Utilities.ConvertToDefaultUnits(ref displ3, Utilities.Unit.TranslationalDispl);
                    Utilities.ConvertToDefaultUnits(ref rot1, Utilities.Unit.RotationalDispl);
                    Utilities.ConvertToDefaultUnits(ref rot2, Utilities.Unit.RotationalDispl);
                    Utilities.ConvertToDefaultUnits(ref rot3, Utilities.Unit.RotationalDispl);
                    value[0] = displ1;
                    value[1] = displ2;
                    value[2] = displ3;
                    value[3] = rot1;
                    value[4] = rot2;
                    value[5] = rot3;

                    RetVal = Utilities.SapModel.PointObj.SetLoadDispl(name, LoadPat, ref value, replace, CSys, (eItemType)ItemMode);
                    Utilities.CheckRet(RetVal);
                    break;
            }

            // Ret carries the raw API code, which the Ret description defines as zero on success.
            DA.SetData(0, RetVal);
        }

        /// <summary>
        /// MakeTransparent with no argument makes the bitmap's lower-left pixel colour transparent.
        /// </summary>
        protected override Bitmap Icon
        {
            get
            {
                var bmp = Resources.AssignJointLoads;
                bmp.MakeTransparent();
                return bmp;
            }
        }
        /// <summary>
        /// Grasshopper matches saved instances to this class by this GUID, so changing it stops
        /// existing documents from loading the component.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("feababa6-f1a5-45b2-a9bf-cbbb505d52fb"); }
        }

        /// <summary>
        /// Run defaults to false, so the API is not called until the user sets it true.
        /// </summary>
        internal static IGH_Param Run()
        {
            var param = new Param_Boolean()
            {
                Name = "Run?",
                NickName = "R?",
                Description = "Run?",
                Access = GH_ParamAccess.item,
                Optional = false

            };
            param.SetPersistentData(false);
            return param;
        }
        /// <summary>
        /// Optional at the parameter level because SelectedObjects doesn't need it; SolveInstance
        /// requires it for the other item types.
        /// </summary>
        internal static IGH_Param Name()
        {
            return new Param_String()
            {
                Name = "Name",
                NickName = "N",
                Description = "The name of an existing point object or group depending on the value of the ItemType item.",
                Access = GH_ParamAccess.item,
                Optional = true
            };
        }
        internal static IGH_Param LoadPat()
        {
            return new Param_String()
            {
                Name = "LoadPat",
                NickName = "LP",
                Description = "The name of the load pattern.",
                Access = GH_ParamAccess.item,
                Optional = false
            };
        }
        /// <summary>
        /// The description names force units, but in GroundDisplacement mode the same six slots are
        /// read as three displacements and three rotations.
        /// </summary>
        internal static IGH_Param Value()
        {
            return new Param_Number()
            {
                Name = "Value",
                NickName = "V",
                Description = "This is a list of six point load values. Value(0) = F1[F]; Value(1) = F2[F]; Value(2) = F3[F]; Value(3) = M1[FL]; Value(4) = M2[FL]; Value(5) = M3[FL].",
                Access = GH_ParamAccess.list,
                Optional = false
            };
        }
        /// <summary>
        /// Defaults to true, so unless set false any earlier loads in the same pattern on the
        /// targets are deleted first.
        /// </summary>
        internal static IGH_Param Replace()
        {
            var param = new Param_Boolean()
            {
                Name = "Replace",
                NickName = "R",
                Description = "If this item is True, all previous loads, if any, assigned to the specified point object(s) in the specified load pattern are deleted before making the new assignment.",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            param.SetPersistentData(true);
            return param;
        }
        /// <summary>
        /// The persistent value "Global" is used whenever nothing is connected.
        /// </summary>
        internal static IGH_Param CSys()
        {
            var param = new Param_String()
            {
                Name = "CSys",
                NickName = "CS",
                Description = "The name of the coordinate system for the considered point load. This is Local or the name of a defined coordinate system.",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            param.SetPersistentData(new string[] { "Global" });
            return param;
        }
        /// <summary>
        /// The named values let the user pick by label; the stored integer is what SolveInstance
        /// casts to eItemType, defaulting to 0 (Object).
        /// </summary>
        internal static IGH_Param ItemType()
        {
            var param = new Param_Integer()
            {
                Name = "ItemType",
                NickName = "IT",
                Description = "This is one of the following items in the eItemType enumeration. If this item is Objects, the assignment is made to the point object specified by the Name item. If this item is Group, the assignment is made to all point objects in the group specified by the Name item. If this item is SelectedObjects, the assignment is made to all selected point objects and the Name item is ignored.",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            param.AddNamedValue("Object, 0", 0);
            param.AddNamedValue("Group, 1", 1);
            param.AddNamedValue("SelectedObjects, 2", 2);
            param.SetPersistentData(0);
            return param;
        }
        /// <summary>
        /// Holds a value only when a solve reaches the API call.
        /// </summary>
        internal static IGH_Param Ret()
        {
            var param = new Param_Integer()
            {
                Name = "Ret",
                NickName = "R",
                Description = "Returns zero if the data is successfully assigned, otherwise it returns a nonzero value.",
                Access = GH_ParamAccess.item
            };
            return param;
        }
    }
}
