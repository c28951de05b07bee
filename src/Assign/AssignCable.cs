/*
 * Grasshopper component that writes cable assignments into an attached CSi model through
 * CSiAPIv1's SapModel.CableObj, using one of six assignment kinds chosen from the context menu.
 * The chosen kind is kept as an integer "Mode" value that GetMode reads back. UpdateParameters
 * clears and rebuilds every input and output to that mode's layout when the component is created,
 * read from a file, or switched by Menu_ChangeMode. On each solve nothing happens until Run is
 * true and a model is attached; SolveInstance then reads inputs at the indices UpdateParameters
 * gave them, converts dimensional values to the model's default units, makes the one CableObj call
 * for the mode and writes its integer return code to Ret. The static parameter factories create a
 * new parameter object on every call, so a rebuilt layout never reuses an old instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using CSiAPIv1;
using GH_IO.Serialization;

namespace Kudu.Assign
{
    /// <summary>
    /// Implements IGH_VariableParameterComponent so the parameter set can be swapped at run time,
    /// while the members below refuse any insertion or removal by the user.
    /// </summary>
    public class AssignCable : GH_Component, IGH_VariableParameterComponent
    {
        /// <summary>
        /// No mode is stored here, so GetMode falls back to 0, Cable Data, until a mode value is
        /// stored.
        /// </summary>
        public AssignCable() : base("Assign Cable*", "AssgnCbl*", "CSiAPIv1.SapModel.CableObj.", "Kudu", "+Assign")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                var icon = Properties.Resources.DrawTendons;
                icon.MakeTransparent();
                return icon;
            }
        }

        /// <summary>
        /// Grasshopper matches saved components to this type by this GUID, so it must stay fixed
        /// for existing definitions to load.
        /// </summary>
        public override Guid ComponentGuid => new Guid("81bc7578-5ba2-4442-acae-8fbd960953b4");

        /// <summary>
        /// Both register methods rebuild the full layout for the stored mode, inputs and outputs
        /// together, through UpdateParameters.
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
        /// Clears every parameter, which also drops its wires, then registers the mode's inputs at
        /// fixed indices that SolveInstance reads by number, so an index changed here must change
        /// there too. Every layout starts with Run at 0 and Name at 1 and ends in the single Ret
        /// output. A mode value outside the enum matches no case, so nothing is cleared or
        /// registered, yet OnParametersChanged still runs.
        /// </summary>
        private void UpdateParameters(Mode mode)
        {
            switch (mode)
            {
                case Mode.CableData:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam(), 0);
                    Params.RegisterInputParam(NameParam(), 1);
                    Params.RegisterInputParam(CableTypeParam(), 2);
                    Params.RegisterInputParam(NumSegsParam(), 3);
                    Params.RegisterInputParam(WeightParam(), 4);
                    Params.RegisterInputParam(ProjectedLoadParam(), 5);
                    Params.RegisterInputParam(ValueParam(), 6);
                    Params.RegisterInputParam(UseDeformedGeomParam(), 7);
                    Params.RegisterInputParam(ModelUsingFramesParam(), 8);
                    Params.RegisterOutputParam(RetParam());
                    break;
                // Section Property and Material Overwrite share this same four-input layout, with
                // PropName at 2 and ItemType at 3.
                case Mode.SectionProperty:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam(), 0);
                    Params.RegisterInputParam(NameParam(), 1);
                    Params.RegisterInputParam(PropNameParam(), 2);
                    Params.RegisterInputParam(ItemTypeParam(), 3);
                    Params.RegisterOutputParam(RetParam());
                    break;
                case Mode.PropertyModifier:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam(), 0);
                    Params.RegisterInputParam(NameParam(), 1);
                    Params.RegisterInputParam(ModifiersParam(), 2);
                    Params.RegisterInputParam(ItemTypeParam(), 3);
                    Params.RegisterOutputParam(RetParam());
                    break;
                // ItemType sits at 7 here, after the five station inputs, so its index differs
                // from the other modes.
                case Mode.OutputStations:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam(), 0);
                    Params.RegisterInputParam(NameParam(), 1);
                    Params.RegisterInputParam(MyTypeParam(), 2);
                    Params.RegisterInputParam(MaxSegSizeParam(), 3);
                    Params.RegisterInputParam(MinSectionsParam(), 4);
                    Params.RegisterInputParam(NoOutputAtElementEndsParam(), 5);
                    Params.RegisterInputParam(NoOutputAtPointLoadsParam(), 6);
                    Params.RegisterInputParam(ItemTypeParam(), 7);
                    Params.RegisterOutputParam(RetParam());
                    break;
                case Mode.AdditionalMass:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam(), 0);
                    Params.RegisterInputParam(NameParam(), 1);
                    Params.RegisterInputParam(MassOverLParam(), 2);
                    Params.RegisterInputParam(ReplaceParam(), 3);
                    Params.RegisterInputParam(ItemTypeParam(), 4);
                    Params.RegisterOutputParam(RetParam());
                    break;
                case Mode.MaterialOverwrite:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam(), 0);
                    Params.RegisterInputParam(NameParam(), 1);
                    Params.RegisterInputParam(PropNameParam(), 2);
                    Params.RegisterInputParam(ItemTypeParam(), 3);
                    Params.RegisterOutputParam(RetParam());
                    break;
            }
            // Tells Grasshopper the parameter lists changed so the component's layout is
            // refreshed.
            Params.OnParametersChanged();
        }

        #region IGH_VariableParameterComponent

        /// <summary>
        /// Returning false for both sides and every index stops the user from inserting or removing
        /// parameters through the zoomable interface, so only UpdateParameters changes the layout.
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
        /// Grasshopper asks for a new parameter only after an insertion is allowed, which never
        /// happens here, hence null.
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
            return true;
        }

        public void VariableParameterMaintenance()
        { }

        #endregion

        #region Menu

        /// <summary>
        /// Adds one checkable item per Mode member, checked for the current mode; each item carries
        /// its Mode in Tag, which Menu_ChangeMode reads back.
        /// </summary>
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            var mode = GetMode();
            var modes = Utilities.GetEnumValues<Mode>();

            foreach (var m in modes)
            {
                var menuItem = GH_DocumentObject.Menu_AppendItem(menu, GetModeName(m), Menu_ChangeMode, true, mode == m);
                // The ?? keeps the tooltip non-null when a mode has no description.
                menuItem.ToolTipText = GetModeDescription(m) ?? "";
                menuItem.Tag = m;
            }
        }

        private void Menu_ChangeMode(object sender, EventArgs e)
        {
            var currentMode = GetMode();
            var newMode = (Mode)((ToolStripMenuItem)sender).Tag;

            // Picking the already active mode returns at once, so the parameters are not cleared
            // and existing wires survive.
            if (currentMode == newMode)
                return;

            // The undo record is taken before anything changes, so undo restores the previous mode
            // and its layout.
            RecordUndoEvent("Change mode");

            // The layout is rebuilt first and the mode stored after; ExpireSolution(true) then
            // recomputes with the new inputs.
            UpdateParameters(newMode);
            SetMode(newMode);

            ExpireSolution(true);
        }

        /// <summary>
        /// The underlying integers 0 to 5 are what SetMode stores and GetMode casts back, so
        /// reordering or inserting members changes how saved components are read.
        /// </summary>
        public enum Mode
        {
            CableData,
            SectionProperty,
            PropertyModifier,
            OutputStations,
            AdditionalMass,
            MaterialOverwrite,
        }

        private Mode GetMode()
        {
            // With no stored value the default 0 gives Cable Data.
            return (Mode)GetValue("Mode", default(int));
        }

        /// <summary>
        /// Returns null for any integer outside the enum, which then shows as an empty message
        /// under the component.
        /// </summary>
        private static string GetModeName(Mode mode)
        {
            switch (mode)
            {
                case Mode.CableData: return "Cable Data";
                case Mode.SectionProperty: return "Section Property";
                case Mode.PropertyModifier: return "Property Modifiers";
                case Mode.OutputStations: return "Output Stations";
                case Mode.AdditionalMass: return "Additional Mass";
                case Mode.MaterialOverwrite: return "Material Overwrite";
                default: return null;
            }
        }

        private static string GetModeDescription(Mode mode)
        {
            switch (mode)
            {
                case Mode.CableData: return "CSiAPIv1.SapModel.CableObj.SetSection(). Assigns the cable definition parameters to a cable object.";
                case Mode.SectionProperty: return "CSiAPIv1.SapModel.CableObj.SetSection(). Assigns a cable property to a cable object.";
                case Mode.PropertyModifier: return "CSiAPIv1.SapModel.CableObj.SetModifiers(). Sets the cable modifier assignment for cable objects. The default value for all modifiers is one.";
                case Mode.OutputStations: return "CSiAPIv1.SapModel.CableObj.SetOutputStations(). Assigns cable object output station data.";
                case Mode.AdditionalMass: return "CSiAPIv1.SapModel.CableObj.SetMass(). Assigns mass per unit length to cable objects.";
                case Mode.MaterialOverwrite: return "CSiAPIv1.SapModel.CableObj.SetMaterialOverwrite(). Sets the material overwrite assignment for cable objects.";
                default: return null;
            }
        }

        /// <summary>
        /// Stores the mode as an int under the "Mode" key, the same key GetMode reads.
        /// </summary>
        private void SetMode(Mode mode)
        {
            SetValue("Mode", (int)mode);
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Runs after a stored value such as Mode changes, showing the mode name under the
        /// component and clearing runtime messages left on the component and on its inputs from
        /// earlier solves.
        /// </summary>
        protected override void ValuesChanged()
        {
            Message = GetModeName(GetMode());

            ClearRuntimeMessages();
            // Clear any message from input params
            foreach (var param in Params.Input)
            {
                param.ClearRuntimeMessages();
            }
        }

        #endregion

        // Runs on start of run
        protected override void BeforeSolveInstance()
        {
            // Runs once per solution before SolveInstance is called for any data item, so the
            // active object and conversion factors set here are shared by every iteration of that
            // solution.
            base.BeforeSolveInstance();

            // Initialize -----------------------------
            Utilities.SetGH_ActiveObject(this);
            if (!Utilities.SetConversionFactors()) { }
        }

        // Calculate once when solution is called
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Run must be supplied and true; otherwise nothing is sent to the model and Ret gets
            // no data.
            bool run = false;
            if (!DA.GetData(0, ref run)) { return; }
            else if (!run) { return; }

            // With no attached model the method returns before reading any mode inputs.
            if (!Utilities.IsAttached()) { return; }

            // Shared locals for the modes below: myInt holds the ItemType integer and stays 0,
            // Object, when its read yields nothing. Each early return below leaves Ret without
            // data, so Ret is only set once the mode's CableObj call is made.
            int ret = 0;
            string name = null;
            int myInt = 0;
            string propName = null;

            switch (GetMode())
            {
                case Mode.CableData:
                    int CableType = 0;
                    int NumSegs = 0;
                    double Weight = 0;
                    double ProjectedLoad = 0;
                    double Value = 0;
                    bool UseDeformedGeom = false;
                    bool ModelUsingFrames = false;

                    // Cable Data needs all eight inputs, Name included; any missing one ends the
                    // solve before the API is called.
                    if (!DA.GetData(1, ref name)) { return; }
                    if (!DA.GetData(2, ref CableType)) { return; }
                    if (!DA.GetData(3, ref NumSegs)) { return; }
                    if (!DA.GetData(4, ref Weight)) { return; }
                    if (!DA.GetData(5, ref ProjectedLoad)) { return; }
                    if (!DA.GetData(6, ref Value)) { return; }
                    if (!DA.GetData(7, ref UseDeformedGeom)) { return; }
                    if (!DA.GetData(8, ref ModelUsingFrames)) { return; }
                    // Weight and ProjectedLoad are [F/L]; Value is a tension [F] for CableType 1 to
                    // 5, a sag or length [L] for 6 to 8 and a unitless ratio for 9.
                    Utilities.ConvertToDefaultUnits(ref Weight, Utilities.Unit.Force_Length);
                    Utilities.ConvertToDefaultUnits(ref ProjectedLoad, Utilities.Unit.Force_Length);
                    // CableType at most 5, including the persistent default 0, converts Value as a
                    // force, and 6 to 8 convert it as a length; 9 and above pass through
                    // unconverted. For example, CableType 3 converts Value as an end tension,
                    // CableType 6 as a sag length.
                    if (CableType <= 5) Utilities.ConvertToDefaultUnits(ref Value, Utilities.Unit.Force);
                    else if (CableType <= 8) Utilities.ConvertToDefaultUnits(ref Value, Utilities.Unit.Length);

                    ret = Utilities.SapModel.CableObj.SetCableData(name, CableType, NumSegs, Weight, ProjectedLoad, Value, UseDeformedGeom, ModelUsingFrames);

                    break;
                case Mode.SectionProperty:
                    // Only PropName is required here; the Name and ItemType reads are not checked,
                    // so missing values leave null and 0.
                    DA.GetData(1, ref name);
                    if (!DA.GetData(2, ref propName)) { return; }
                    DA.GetData(3, ref myInt);

                    // The ItemType integer is cast directly, so the named values 0, 1 and 2 reach
                    // the API as the eItemType members with those numbers.
                    ret = Utilities.SapModel.CableObj.SetProperty(name, propName, (eItemType)myInt);
                    break;
                case Mode.PropertyModifier:
                    var myDoubleList = new List<double>();

                    DA.GetData(1, ref name);
                    // All values in the list are passed through; the persistent default is eight
                    // ones, matching the eight modifiers the description lists.
                    if (!DA.GetDataList(2, myDoubleList)) { return; }
                    DA.GetData(3, ref myInt);

                    // A ref argument needs a variable, so the list is copied into a local array
                    // first.
                    var value = myDoubleList.ToArray();
                    ret = Utilities.SapModel.CableObj.SetModifiers(name, ref value, (eItemType)myInt);

                    break;
                case Mode.OutputStations:
                    int MyType = 0;
                    double MaxSegSize = 0;
                    int MinSections = 0;
                    bool NoOutputAndDesignAtElementEnds = false;
                    bool NoOutputAndDesignAtPointLoads = false;

                    // MyType, MaxSegSize and MinSections are all required, even though only one of
                    // the last two applies for a given MyType.
                    DA.GetData(1, ref name);
                    if (!DA.GetData(2, ref MyType)) { return; }
                    if (!DA.GetData(3, ref MaxSegSize)) { return; }
                    if (!DA.GetData(4, ref MinSections)) { return; }
                    if (!DA.GetData(5, ref NoOutputAndDesignAtElementEnds)) { return; }
                    if (!DA.GetData(6, ref NoOutputAndDesignAtPointLoads)) { return; }
                    DA.GetData(7, ref myInt);
                    // MaxSegSize is converted as a length whatever MyType is; MinSections is a
                    // count and is passed as entered.
                    Utilities.ConvertToDefaultUnits(ref MaxSegSize, Utilities.Unit.Length);

                    ret = Utilities.SapModel.CableObj.SetOutputStations(name, MyType, MaxSegSize, MinSections, NoOutputAndDesignAtElementEnds, NoOutputAndDesignAtPointLoads, (eItemType)myInt);

                    break;
                case Mode.AdditionalMass:
                    double massOverL = 0;
                    bool replace = false;

                    // Only MassOverL is required; Replace and ItemType are unchecked and normally
                    // come from their persistent defaults, true and Object.
                    DA.GetData(1, ref name);
                    if (!DA.GetData(2, ref massOverL)) { return; }
                    DA.GetData(3, ref replace);
                    DA.GetData(4, ref myInt);

                    // The mass per length is converted to the model's default units.
                    Utilities.ConvertToDefaultUnits(ref massOverL, Utilities.Unit.Mass_Length);

                    ret = Utilities.SapModel.CableObj.SetMass(name, massOverL, replace, (eItemType)myInt);
                    break;
                case Mode.MaterialOverwrite:
                    DA.GetData(1, ref name);
                    // PropName is required; Name and ItemType follow the unchecked pattern of
                    // Section Property.
                    if (!DA.GetData(2, ref propName)) { return; }
                    DA.GetData(3, ref myInt);

                    ret = Utilities.SapModel.CableObj.SetMaterialOverwrite(name, propName, (eItemType)myInt);

                    break;
            }
            // Ret is written before CheckRet, so the raw return code reaches the output whatever
            // CheckRet decides.
            DA.SetData(0, ret);
            if (!Utilities.CheckRet(ret)) { return; }
        }

        // Runs after solution calculation is completed
        protected override void AfterSolveInstance()
        {
            // Only defers to the base class; no per-solution cleanup is done here.
            base.AfterSolveInstance();
        }

        #region Input/Output parameters

        /// <summary>
        /// Defaults to false so a newly placed component sends nothing to the model until Run is
        /// set true.
        /// </summary>
        internal static IGH_Param RunParam()
        {
            var p = new Param_Boolean();
            p.Name = "Run?";
            p.NickName = "R?";
            p.Description = "Run?";
            p.Access = GH_ParamAccess.item;
            p.Optional = false;

            p.SetPersistentData(false);
            return p;
        }

        internal static IGH_Param NameParam()
        {
            var p = new Param_String();
            p.Name = "Name";
            p.NickName = "N";
            p.Description = "The name of an existing cable object or group depending on the value of the ItemType item.";
            p.Access = GH_ParamAccess.item;
            // Optional, as SelectedObjects ignores it; only Cable Data returns early without a name.
            p.Optional = true;

            return p;
        }

        /// <summary>
        /// The persistent default 0 is not one of the named values 1 to 9; SolveInstance converts
        /// it in the force branch and passes it to SetCableData as is.
        /// </summary>
        internal static IGH_Param CableTypeParam()
        {
            var p = new Param_Integer();
            p.Name = "CableType";
            p.NickName = "CT";
            p.Description = "This is 1, 2, 3, 4, 5, 6, 7, 8, or 9, indicating the cable definition parameter. 1 = Minimum tension at I - End; 2 = Minimum tension at J - End; 3 = Tension at I - End; 4 = Tension at J - End; 5 = Horizontal tension component; 6 = Maximum vertical sag; 7 = Low - point vertical sag; 8 = Undeformed length; 9 = Relative undeformed length";
            p.AddNamedValue("Minimum tension at I - End, 1", 1);
            p.AddNamedValue("Minimum tension at J - End, 2", 2);
            p.AddNamedValue("Tension at I-End, 3", 3);
            p.AddNamedValue("Tension at J-End, 4", 4);
            p.AddNamedValue("Horizontal tension component, 5", 5);
            p.AddNamedValue("Maximum vertical sag, 6", 6);
            p.AddNamedValue("Low-point vertical sag, 7", 7);
            p.AddNamedValue("Undeformed length, 8", 8);
            p.AddNamedValue("Relative undeformed length, 9", 9);
            p.Access = GH_ParamAccess.item;
            p.Optional = false;

            p.SetPersistentData(0);
            return p;
        }

        /// <summary>
        /// NumSegs, Weight, ProjectedLoad and Value are required and have no persistent data, so
        /// Cable Data does not reach SetCableData until each is supplied.
        /// </summary>
        internal static IGH_Param NumSegsParam()
        {
            var p = new Param_Integer();
            p.Name = "NumSegs";
            p.NickName = "NS";
            p.Description = "This is the number of segments into which the program internally divides the cable.";
            p.Access = GH_ParamAccess.item;
            p.Optional = false;

            return p;
        }

        internal static IGH_Param WeightParam()
        {
            var p = new Param_Number();
            p.Name = "Weight";
            p.NickName = "W";
            p.Description = "The added weight per unit length used when calculating the cable shape. [F/L]";
            p.Access = GH_ParamAccess.item;
            p.Optional = false;

            return p;
        }

        internal static IGH_Param ProjectedLoadParam()
        {
            var p = new Param_Number();
            p.Name = "ProjectedLoad";
            p.NickName = "PL";
            p.Description = "The projected uniform gravity load used when calculating the cable shape. [F/L]";
            p.Access = GH_ParamAccess.item;
            p.Optional = false;

            return p;
        }

        /// <summary>
        /// Its unit depends on CableType, so SolveInstance picks the conversion only after reading
        /// both.
        /// </summary>
        internal static IGH_Param ValueParam()
        {
            var p = new Param_Number();
            p.Name = "Value";
            p.NickName = "V";
            p.Description = "This is the value of the parameter used to define the cable shape. The item that Value represents depends on the CableType item.";
            p.Access = GH_ParamAccess.item;
            p.Optional = false;

            return p;
        }

        /// <summary>
        /// UseDeformedGeom and ModelUsingFrames are optional and default to false, so Cable Data
        /// can run without them being wired.
        /// </summary>
        internal static IGH_Param UseDeformedGeomParam()
        {
            var p = new Param_Boolean();
            p.Name = "UseDeformedGeom";
            p.NickName = "UDG";
            p.Description = "If this item is True, the program uses the deformed geometry for the cable object; otherwise it uses the undeformed geometry.";
            p.Access = GH_ParamAccess.item;
            p.Optional = true;

            p.SetPersistentData(false);
            return p;
        }

        internal static IGH_Param ModelUsingFramesParam()
        {
            var p = new Param_Boolean();
            p.Name = "ModelUsingFrames";
            p.NickName = "MUF";
            p.Description = "If this item is True, the analysis model uses frame elements to model the cable instead of using cable elements.";
            p.Access = GH_ParamAccess.item;
            p.Optional = true;

            p.SetPersistentData(false);
            return p;
        }

        /// <summary>
        /// Shared by Section Property and Material Overwrite; required and without a default, so
        /// either mode returns before its API call until a name is given.
        /// </summary>
        internal static IGH_Param PropNameParam()
        {
            var p = new Param_String();
            p.Name = "PropName";
            p.NickName = "PN";
            p.Description = "This is None or the name of a cable section property to be assigned to the specified cable object(s).";
            p.Access = GH_ParamAccess.item;
            p.Optional = false;

            return p;
        }

        /// <summary>
        /// The default 0 targets the single object named by Name; SolveInstance casts the integer
        /// straight to eItemType. Optional, so every mode that uses it runs without wiring it.
        /// </summary>
        internal static IGH_Param ItemTypeParam()
        {
            var p = new Param_Integer();
            p.Name = "ItemType";
            p.NickName = "IT";
            p.Description = "This is one of the following items in the eItemType enumeration. If this item is Objects, the assignment is made to the cable object specified by the Name item. If this item is Group, the assignment is made to all cable objects in the group specified by the Name item. If this item is SelectedObjects, the assignment is made to all selected cable objects and the Name item is ignored.";
            p.AddNamedValue("Object, 0", 0);
            p.AddNamedValue("Group, 1", 1);
            p.AddNamedValue("SelectedObjects, 2", 2);
            p.Access = GH_ParamAccess.item;
            p.Optional = true;

            p.SetPersistentData(0);
            return p;
        }

        /// <summary>
        /// Shares the name Value and nickname V with ValueParam; the two never appear in the same
        /// layout, as Property Modifiers does not use ValueParam.
        /// </summary>
        internal static IGH_Param ModifiersParam()
        {
            var p = new Param_Number();
            p.Name = "Value";
            p.NickName = "V";
            p.Description = "This is a list of eight unitless modifiers. Value(0) = Cross sectional area modifier, Value(1) = Shear area in local 2 direction modifier, Value(2) = Shear area in local 3 direction modifier. Value(3) = Torsional constant modifier, Value(4) = Moment of inertia about local 2 axis modifier, Value(5) = Moment of inertia about local 3 axis modifier, Value(6) = Mass modifier, Value(7) = Weight modifier.";
            p.Access = GH_ParamAccess.list;
            p.Optional = true;

            // The default list is eight ones, leaving every property unmodified.
            p.SetPersistentData(new double[] { 1, 1, 1, 1, 1, 1, 1, 1 });
            return p;
        }

        /// <summary>
        /// Defaults to 1, maximum segment size, so MaxSegSize governs unless MyType is changed.
        /// </summary>
        internal static IGH_Param MyTypeParam()
        {
            var p = new Param_Integer();
            p.Name = "MyType";
            p.NickName = "MT";
            p.Description = "This is 1 or 2, indicating how the output stations are specified. 1. Maximum segment size, that is, maximum station spacing; 2. Minimum number of stations.";
            p.AddNamedValue("Maximum segment size, 1", 1);
            p.AddNamedValue("Minimum number of stations, 2", 2);
            p.Access = GH_ParamAccess.item;
            p.Optional = false;

            p.SetPersistentData(1);
            return p;
        }

        /// <summary>
        /// Required with no default, and converted to the default length unit in SolveInstance
        /// before SetOutputStations.
        /// </summary>
        internal static IGH_Param MaxSegSizeParam()
        {
            var p = new Param_Number();
            p.Name = "MaxSegSize";
            p.NickName = "MSS";
            p.Description = "The maximum segment size, that is, the maximum station spacing. This item applies only when Type = 1. [L]";
            p.Access = GH_ParamAccess.item;
            p.Optional = false;

            return p;
        }

        /// <summary>
        /// Required with no default even when MyType is 1, so Output Stations needs a value here to
        /// run.
        /// </summary>
        internal static IGH_Param MinSectionsParam()
        {
            var p = new Param_Integer();
            p.Name = "MinSections";
            p.NickName = "MS";
            p.Description = "The minimum number of stations. This item applies only when Type = 2.";
            p.Access = GH_ParamAccess.item;
            p.Optional = false;

            return p;
        }

        /// <summary>
        /// Both NoOutput flags are required yet default to false, so they are satisfied without
        /// wiring.
        /// </summary>
        internal static IGH_Param NoOutputAtElementEndsParam()
        {
            var p = new Param_Boolean();
            p.Name = "NoOutputAndDesignAtElementEnds";
            p.NickName = "NOADAEE";
            p.Description = "If this item is True, no additional output stations are added at the ends of line elements when the cable object is internally meshed.";
            p.Access = GH_ParamAccess.item;
            p.Optional = false;

            p.SetPersistentData(false);
            return p;
        }

        internal static IGH_Param NoOutputAtPointLoadsParam()
        {
            var p = new Param_Boolean();
            p.Name = "NoOutputAndDesignAtPointLoads";
            p.NickName = "NOADAPL";
            p.Description = "If this item is True, no additional output stations are added at point load locations.";
            p.Access = GH_ParamAccess.item;
            p.Optional = false;

            p.SetPersistentData(false);
            return p;
        }

        /// <summary>
        /// Read as a mass per length and converted with Mass_Length before SetMass.
        /// </summary>
        internal static IGH_Param MassOverLParam()
        {
            var p = new Param_Number();
            p.Name = "MassOverL";
            p.NickName = "MOL";
            p.Description = "Mass Over length.";
            p.Access = GH_ParamAccess.item;
            p.Optional = false;

            return p;
        }

        /// <summary>
        /// Defaults to true, so a new mass assignment replaces earlier ones unless set false.
        /// </summary>
        internal static IGH_Param ReplaceParam()
        {
            var p = new Param_Boolean();
            p.Name = "Replace";
            p.NickName = "R";
            p.Description = "If this item is True, all previous, if any, assigned to the specified cable object(s) are deleted before making the new assignment.";
            p.Access = GH_ParamAccess.item;
            p.Optional = true;

            p.SetPersistentData(true);
            return p;
        }

        /// <summary>
        /// The only output in every mode, carrying the integer returned by the CableObj call; it
        /// holds no data when SolveInstance returns early.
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
