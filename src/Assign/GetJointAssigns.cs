/*
 * Builds a Grasshopper component that assigns one kind of joint property to point objects through
 * the CSiAPIv1 SapModel.PointObj calls, with the kind picked from a right-click mode menu. The
 * chosen mode is kept as an int in the component's stored values and drives three things in step:
 * the input list built by UpdateParameters, the canvas Message, and the branch taken in
 * SolveInstance. SolveInstance reads inputs by fixed index, so each branch depends on the exact
 * order in which UpdateParameters registered that mode's parameters. Picking a menu entry records
 * an undo event, rebuilds the parameters, stores the mode and expires the solution. On file load,
 * Read rebuilds the layout for the saved mode before the base class restores parameter data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Grasshopper.Kernel;
using CSiAPIv1;
using Rhino.Geometry;
using Kudu.Properties;
using Grasshopper.Kernel.Parameters;
using System.Windows.Forms;
using GH_IO.Serialization;

namespace Kudu.Assign
{
    /// <summary>
    /// A single component whose inputs change with the selected Mode; it implements
    /// IGH_VariableParameterComponent only so that its parameter list may be replaced at run time,
    /// not to let users add or remove parameters.
    /// </summary>
    public class GetJointAssigns : GH_Component, IGH_VariableParameterComponent
    {
        /// <summary>
        /// Assigned in the Restraints branch of SolveInstance.
        /// </summary>
        private int mmode;

        /// <summary>
        /// Arguments are, in order, the display name, nickname, description, tab and subcategory
        /// shown on the Grasshopper ribbon.
        /// </summary>
        public GetJointAssigns() : base("Assign Joint*", "AssgnJnt*", "CSiAPIv1.SapModel.PointObj.", "Kudu", "+Assign")
        {
            // Calls Utilities.GetRhinoDocUnitSystemName once at construction and discards the
            // returned value.
            _ = Utilities.GetRhinoDocUnitSystemName();
        }

        /// <summary>
        /// Builds both inputs and output for the mode returned by GetMode; pManager is unused
        /// because UpdateParameters registers directly on Params.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // To do this with the base Grasshopper IGH_vaiableparameter we need to overload the registerinputparams
            // Here we call updateparameters with whatever the dropdown default is set to at start
            // This means that we draw the initial parameters
            UpdateParameters(GetMode());
        }
        /// <summary>
        /// Runs the same full rebuild as RegisterInputParams; since UpdateParameters clears and
        /// re-registers both sides, the layout left after both calls is the one for the stored
        /// mode.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            UpdateParameters(GetMode());
        }


        /// <summary>
        /// Replaces every input and output with the list for the given mode; the registration order
        /// here fixes the indices that SolveInstance reads, so adding or moving a parameter means
        /// changing the matching DA.GetData index there too.
        /// </summary>
        private void UpdateParameters(Mode mode) // Register I/Os.
        {
            switch (mode)
            {
                case Mode.Restraints:
                    // Clearing first drops the previous mode's parameters, so each mode's inputs
                    // start again at index 0 with Run and Name at 0 and 1.
                    Params.Clear();
                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(NameParam());
                    // Restraint values sit at input index 2 and ItemType at index 3, matching the
                    // reads in the Restraints branch of SolveInstance.
                    Params.RegisterInputParam(RestraintValueParam());
                    Params.RegisterInputParam(ItemTypeParam());
                    Params.RegisterOutputParam(RetParam());
                    break;

                case Mode.Springs:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(NameParam());
                    // Springs layout: 0 Run, 1 Name, 2 K, 3 ItemType, 4 IsLocalCSys, 5 Replace,
                    // then the single Ret output.
                    Params.RegisterInputParam(SpringParam());
                    Params.RegisterInputParam(ItemTypeParam());
                    Params.RegisterInputParam(IsLocalCSysParam());
                    Params.RegisterInputParam(ReplaceParam());
                    Params.RegisterOutputParam(RetParam());
                    break;

                case Mode.Diaphragms:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(NameParam());
                    // Diaphragms has no ItemType input; index 2 is the option and index 3 the
                    // diaphragm name.
                    Params.RegisterInputParam(DiaphragmOptionParam());
                    Params.RegisterInputParam(DiaphragmNameParam());
                    Params.RegisterOutputParam(RetParam());
                    break;

                case Mode.PanelZone:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(NameParam());
                    // PanelZone uses indices 2 through 10 for its nine values, with ItemType last
                    // at index 10, the highest input index in any mode.
                    Params.RegisterInputParam(PropTypeParam());
                    Params.RegisterInputParam(ThicknessParam());
                    Params.RegisterInputParam(K1Param());
                    Params.RegisterInputParam(K2Param());
                    Params.RegisterInputParam(LinkPropParam());
                    Params.RegisterInputParam(ConnectivityParam());
                    Params.RegisterInputParam(LocalAxisFromParam());
                    Params.RegisterInputParam(LocalAxisAngleParam());
                    Params.RegisterInputParam(ItemTypeParam());
                    Params.RegisterOutputParam(RetParam());
                    break;

                case Mode.AdditionalMass:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(NameParam());
                    // AdditionalMass mirrors the Springs layout with M in place of K, so
                    // IsLocalCSys is index 4 and Replace index 5.
                    Params.RegisterInputParam(MassParam());
                    Params.RegisterInputParam(ItemTypeParam());
                    Params.RegisterInputParam(IsLocalCSysParam());
                    Params.RegisterInputParam(ReplaceParam());
                    Params.RegisterOutputParam(RetParam());
                    break;
            }

            // Tells Grasshopper the parameter set changed so the canvas redraws the component with
            // the new inputs and outputs.
            Params.OnParametersChanged();
        }

        //Return mode from compare dropdown.
        private Mode GetMode() => (Mode)GetValue("Mode", (int)Mode.Restraints);
        
        /// <summary>
        /// Enum.GetValues yields the members in ascending numeric order, which for Mode is
        /// declaration order, so the menu lists Restraints first and Additional Mass last.
        /// </summary>
        public static IEnumerable<T> GetEnumValues<T>()
        {
            // Get all values of the enum as an IEnumerable of type T.
            // Called by AppendAdditionalComponentMenuItems. Used for creation of the dropdown elements and handling.

            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        /// <summary>
        /// Supplies both the menu entry text and the Message under the component; an int outside
        /// the enum, such as 7 cast to Mode, falls to the default and yields null.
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

                default:
                    return null;
            }
        }
        
        /// <summary>
        /// Each text names the API call made by the matching SolveInstance branch; for an unknown
        /// mode the null result is turned into an empty tooltip by the caller.
        /// </summary>
        private static string GetModeDescription(Mode mode)
        {
            // Gets mode description which is shown as the tooltip of each mode in the right click menu.
            // Called in the AppendAdditionalComponentMenuItems method.
            switch (mode)
            {
                case Mode.Restraints:
                    return "CSiAPIv1.SapModel.PointObj.SetRestraint()";

                case Mode.Springs:
                    return "CSiAPIv1.SapModel.PointObj.SetSpring()";

                case Mode.Diaphragms:
                    return "CSiAPIv1.SapModel.PointObj.SetDiaphragm()";

                case Mode.PanelZone:
                    return "CSiAPIv1.SapModel.PointObj.SetPanelZone()";

                case Mode.AdditionalMass:
                    return "CSiAPIv1.SapModel.PointObj.SetMass()";

                default:
                    return null;
            }
        }

        // Dropdown mode changes
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            // Read once so each menu entry can be drawn checked when it equals the active mode.
            var currentMode = GetMode();

            // Iterate through the available modes
            foreach (var mode in GetEnumValues<Mode>())
            {
                // Draw menu elements
                var item = Menu_AppendItem(
                    menu,
                    GetModeName(mode),
                    Menu_changeMode,
                    true,
                    currentMode == mode);

                // Set descriptors for modes
                item.ToolTipText = GetModeDescription(mode) ?? "";

                // Tag menu item to the specific mode enum
                item.Tag = mode;
            }
        }

        //Saves mode in GH archive. 
        private void SetMode(Mode mode) => SetValue("Mode", (int)mode);

        // Called when stored values change to update the message to match the mode.
        protected override void ValuesChanged()
        {
            // Stored values can change without going through Menu_changeMode, so the Message is
            // recomputed here from the stored mode rather than from a menu pick.
            Message = GetModeName(GetMode());
            // Clearing both the component's and each input's runtime messages keeps warnings from
            // a previous mode, whose inputs may no longer exist, from staying on screen.
            ClearRuntimeMessages();

            // Clears the warning for each input parameter 
            foreach (var param in Params.Input)
            {
                param.ClearRuntimeMessages();
            }
        }

        // Event handler for when the mode is changed.
        private void Menu_changeMode(object sender, EventArgs e)
        {
            // Example: with Restraints active and the "Springs" entry clicked, selectedMode is
            // Springs, the early return is skipped and the component rebuilds to six inputs.
            var currentMode = GetMode();
            // The cast relies on every menu item having been tagged with its Mode in
            // AppendAdditionalComponentMenuItems.
            var selectedMode = (Mode)((ToolStripMenuItem)sender).Tag;

            // Unnecessary to change the input parameters if mode is the same. 
            if (currentMode == selectedMode)
            {
                // Returning here avoids clearing and re-registering the same parameters, which
                // would drop any wires connected to them.
                return;
            }

            // Recorded before any change so that undo restores the earlier parameters and mode
            // together.
            RecordUndoEvent("Change mode");
            
            // Change the availible parameters and enum type. Do so before setting the new mode as the new message
            // is based on GetMode(). 
            UpdateParameters(selectedMode);
            // Stored as an int under the key "Mode", the same key GetMode reads and Read restores
            // on load.
            SetMode(selectedMode);
            // Set directly so the label updates immediately along with the new parameters.
            Message = GetModeName(selectedMode);

            // Update solution for display
            ExpireSolution(true);
        }

        // The following
        // IGH_VariablParameterComponent
        // methods are redundant to what we have done above but are still here as they must be overwritten.
        public bool CanInsertParameter(GH_ParameterSide side, int index) => false;

        /// <summary>
        /// Returning false here and in CanInsertParameter hides the zoomable add and remove
        /// controls, so the parameter list changes only through the mode menu.
        /// </summary>
        public bool CanRemoveParameter(GH_ParameterSide side, int index) => false;

        /// <summary>
        /// Never reached while CanInsertParameter returns false.
        /// </summary>
        public IGH_Param CreateParameter(GH_ParameterSide side, int index) => null;

        /// <summary>
        /// Builds the layout for the stored mode before the saved parameters are read onto it.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            // The stored mode is read from the archive with Restraints as the fallback; for
            // example a file saved in PanelZone gets its eleven inputs built here, so base.Read
            // can restore data and wires onto parameters that line up by index.
            UpdateParameters((Mode)Utilities.StoredMode(reader, (int)Mode.Restraints));
            return base.Read(reader);
        }

        /// <summary>
        /// Reports that removal of a parameter may proceed.
        /// </summary>
        public bool DestroyParameter(GH_ParameterSide side, int index) => true;

        /// <summary>
        /// Left empty because every parameter is fully set up when UpdateParameters creates it.
        /// </summary>
        public void VariableParameterMaintenance() { }

        protected override void BeforeSolveInstance()
        {
            // Registers this component through Utilities.SetGH_ActiveObject before
            // Utilities.SetConversionFactors runs for the coming solve.
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
            if (!Utilities.SetConversionFactors()) return;
        }

        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Stops before reading any input when Utilities.IsAttached reports false, so no Ret is
            // output in that case.
            if (!Utilities.IsAttached()) return;

            bool run = false;
            // Run defaults to false from its persistent data, so nothing is sent to the model
            // until the user sets it to true.
            if (!DA.GetData(0, ref run)) return; // Run
            if (run == false) return;
            
            // Holds the code returned by whichever PointObj call the branch makes and is written
            // to the single output at the end.
            int Ret = 0;

            string pName = null; // Name
            int itemType = 0; // ItemType
            bool islocalCSys = false; // IsLocalCSys
            bool reaplace = false; // Replace

            // Custom params for mass
            List<double> mval = new List<double>(); // M

            // Each branch reads inputs by the indices UpdateParameters assigned for the same mode.
            switch (GetMode())
            {
                case Mode.Restraints:
                    mmode = 1;
                    List<bool> mrval = new List<bool>();
                    // The Name read is not checked, so with no input pName stays null and is
                    // passed on unchanged.
                    DA.GetData(1, ref pName); // Name
                    // With nothing connected, the persistent default of six false values is read,
                    // giving a restraint array with every degree of freedom free.
                    DA.GetDataList(2, mrval);   // Value
                    DA.GetData(3, ref itemType); // ItemType
                    // SetRestraint takes the values as a ref bool array, so the list is copied
                    // into one.
                    bool[] val = mrval.ToArray();
                    Ret = Utilities.SapModel.PointObj.SetRestraint(pName,ref val, (eItemType)itemType);
                    break;
                // CSiAPIv1.SapModel.PointObj.SetRestraint()

                case Mode.Springs:
                    List<double> spring = new List<double>(); // K
                    DA.GetData(1, ref pName); // Name
                    DA.GetDataList(2,spring);// K
                    DA.GetData(3, ref itemType); // ItemType
                    DA.GetData(4, ref islocalCSys); // IsLocalCSys
                    DA.GetData(5, ref reaplace); // Replace
                    // Entries 0 to 5 of the K list are read by index, so the list must hold at
                    // least six values; its persistent default is six zeros.
                    double[] springArray = new double[6];
                    double v0 = spring[0];
                    double v1 = spring[1];
                    double v2 = spring[2];
                    double v3 = spring[3];
                    double v4 = spring[4];
                    double v5 = spring[5];
                    // The first three stiffnesses (U1 to U3) go through translational stiffness
                    // conversion and the last three (R1 to R3) through rotational stiffness
                    // conversion before being packed in the same order.
                    Utilities.ConvertToDefaultUnits(ref v0, Utilities.Unit.TranslationalStiffness);
                    Utilities.ConvertToDefaultUnits(ref v1, Utilities.Unit.TranslationalStiffness);
                    Utilities.ConvertToDefaultUnits(ref v2, Utilities.Unit.TranslationalStiffness);
                    Utilities.ConvertToDefaultUnits(ref v3, Utilities.Unit.RotationalStiffness);
                    Utilities.ConvertToDefaultUnits(ref v4, Utilities.Unit.RotationalStiffness);
                    Utilities.ConvertToDefaultUnits(ref v5, Utilities.Unit.RotationalStiffness);
                    springArray[0] = v0;
                    springArray[1] = v1;
                    springArray[2] = v2;
                    springArray[3] = v3;
                    springArray[4] = v4;
                    springArray[5] = v5;
                    // The array is passed by ref along with the ItemType cast to eItemType and the
                    // two flags read from inputs 4 and 5.
                    Ret = Utilities.SapModel.PointObj.SetSpring(pName, ref springArray, (eItemType)itemType
                        , islocalCSys, reaplace);

                    break;
                // CSiAPIv1.SapModel.PointObj.SetSpring()

                case Mode.Diaphragms:
                    int diaphOp = 0; // DiaphragmOption
                    string diaphSName = null;// DiaphragmName
                    // Name and DiaphragmOption are both required here; if either yields no data
                    // the solve ends without output.
                    if (!DA.GetData(1, ref pName)) return; // Name
                    if (!DA.GetData(2, ref diaphOp)) return; // DiaphragmOption
                    // Left unchecked because the name is optional; with no input diaphSName stays
                    // null.
                    DA.GetData(3, ref diaphSName); // DiaphragmName
                    // The integer option is cast straight to eDiaphragmOption, whose named values
                    // on the input are 1, 2 and 3.
                    Ret = Utilities.SapModel.PointObj.SetDiaphragm(pName, (eDiaphragmOption)diaphOp, diaphSName);
                    break;
                case Mode.PanelZone:
                    int ptype = 0;
                    double thickness = 0;
                    double K1 = 0;
                    double K2 = 0;
                    string LinkProp = null;
                    int connectivity = 0;
                    int localaxisfrom = 0;
                    double localaxisangle = 0;
                    // Name is read without a check, while every later input down to ItemType must
                    // supply data or the solve ends with no Ret written.
                    DA.GetData(1, ref pName); // Name
                    if (!DA.GetData(2, ref ptype)) return;
                    if (!DA.GetData(3, ref thickness)) return;
                    if (!DA.GetData(4, ref K1)) return;
                    if (!DA.GetData(5, ref K2)) return;
                    if (!DA.GetData(6, ref LinkProp)) return;
                    if (!DA.GetData(7, ref connectivity)) return;
                    if (!DA.GetData(8, ref localaxisfrom)) return;
                    if (!DA.GetData(9, ref localaxisangle)) return;
                    if (!DA.GetData(10, ref itemType)) return; // ItemType
                    
                    // Unit conversions by param descriptor
                    Utilities.ConvertToDefaultUnits(ref thickness, Utilities.Unit.Length);
                    // K1 and K2 are converted as rotational stiffness and the angle as an angle,
                    // each by the unit kind named in its own call.
                    Utilities.ConvertToDefaultUnits(ref K1, Utilities.Unit.RotationalStiffness);
                    Utilities.ConvertToDefaultUnits(ref K2, Utilities.Unit.RotationalStiffness);
                    Utilities.ConvertToDefaultUnits(ref localaxisangle, Utilities.Unit.Angles);
                    // PropType, Connectivity and LocalAxisFrom are passed as raw integers without
                    // conversion, and ItemType is cast to eItemType.
                    Ret = Utilities.SapModel.PointObj.SetPanelZone(pName, ptype, thickness, K1, K2, LinkProp
                        , connectivity, localaxisfrom, localaxisangle, (eItemType)itemType);
                    break;
                case Mode.AdditionalMass:
                    // Reset per run so a value from an earlier branch can never carry over; the
                    // inputs below overwrite these defaults when data is present.
                    islocalCSys = false; // IsLocalCSys
                    reaplace = false; // Replace
                    int itemtype = 0; // ItemType
                    double[] mArray = new double[6];
                    DA.GetData(1, ref pName); // Name
                    // M has no persistent data, so an empty M input makes GetDataList return false
                    // and the solve stops here; otherwise entries 0 to 5 are read below.
                    if (!DA.GetDataList(2, mval)) return; // M
                    // Each read goes by input index, so the order of these three calls has no
                    // effect on which value each variable gets.
                    DA.GetData(5, ref reaplace);
                    DA.GetData(4, ref islocalCSys);
                    DA.GetData(3, ref itemtype);
                    double Mlp = mval[0];
                    double Mlp1 = mval[1];
                    double Mlp2 = mval[2];
                    double Mlp3 = mval[3];
                    double Mlp4 = mval[4];
                    double Mlp5 = mval[5];
                    // Entries 0 to 2 are converted with the Mass unit kind before being packed
                    // into positions 0 to 2 of the array; entries 3 to 5 are packed as read.
                    Utilities.ConvertToDefaultUnits(ref Mlp, Utilities.Unit.Mass);
                    Utilities.ConvertToDefaultUnits(ref Mlp1, Utilities.Unit.Mass);
                    Utilities.ConvertToDefaultUnits(ref Mlp2, Utilities.Unit.Mass);
                    mArray[0] = Mlp;
                    mArray[1] = Mlp1;
                    mArray[2] = Mlp2;
                    mArray[3] = Mlp3;
                    mArray[4] = Mlp4;
                    mArray[5] = Mlp5;
                    Ret = Utilities.SapModel.PointObj.SetMass(pName, ref mArray, (eItemType)itemtype
                        , islocalCSys, reaplace);
                    // Passes the SetMass return code to Utilities.CheckRet before the value
                    // reaches the output.
                    Utilities.CheckRet(Ret);     
                    break;
                // CSiAPIv1.SapModel.PointObj.SetMass()
            }
            // Reached only by branches that did not return early, so an early exit leaves the Ret
            // output without new data.
            DA.SetData(0, Ret);
        }

        protected override Bitmap Icon
        {
            get
            {
                // MakeTransparent with no argument turns the bitmap's default transparent colour,
                // taken from its lower-left pixel, clear before the icon is shown.
                var icon = Resources.AssignJoint;
                icon.MakeTransparent();
                return icon;
            }
        }

        /// <summary>
        /// Saved files look components up by this value, so changing it would stop existing
        /// definitions from finding this component.
        /// </summary>
        public override Guid ComponentGuid => new Guid("b6f735c0-7f0c-49ab-89e6-7077c447e00c");

        #region UI
        internal static IGH_Param RunParam()
        {
            var param = new Param_Boolean()
            {
                Name = "Run?",
                NickName = "R?",
                Description = "Run?",
                Access = GH_ParamAccess.item,
                Optional = false
            };
            // Persistent false keeps the component idle after placement until Run is switched on.
            param.SetPersistentData(false);
            return param;
        }
        internal static IGH_Param NameParam()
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
        internal static IGH_Param RestraintValueParam()
        {
            var param = new Param_Boolean()
            {
                Name = "Value",
                NickName = "V",
                Description = "This is a list of six restraint values: Value(0) = U1; Value(1) = U2; Value(2) = U3; Value(3) = R1; Value(4) = R2; Value(5) = R3.",
                Access = GH_ParamAccess.list,
                Optional = true
            };
            // A six-element bool array gives six false entries, one per degree of freedom U1, U2,
            // U3, R1, R2, R3.
            param.SetPersistentData(new bool[6]);
            return param;
        }
        internal static IGH_Param ItemTypeParam()
        {
            var param = new Param_Integer
            {
                Name = "ItemType",
                NickName = "IT",
                Description = "This is one of the following items in the eItemType enumeration. If this item is Objects, the assignment is made to the point object specified by the Name item. If this item is Group, the assignment is made to all point objects in the group specified by the Name item. If this item is SelectedObjects, the assignment is made to all selected point objects and the Name item is ignored.",
                Access = GH_ParamAccess.item,
                Optional = true // Default remains
            };
            // The labels show each option's number so users can type the integer; the values
            // themselves come from eItemType.
            param.AddNamedValue("Object, 0", (int)eItemType.Objects);
            param.AddNamedValue("Group, 1", (int)eItemType.Group);
            param.AddNamedValue("SelectedObjects, 2", (int)eItemType.SelectedObjects);
            // Defaults to Objects, so with ItemType left unset the assignment targets the single
            // point object named in Name.
            param.SetPersistentData((int)eItemType.Objects);
            return param;
        }
        internal static IGH_Param SpringParam()
        {
            var param = new Param_Number
            {
                Name = "K",
                NickName = "K",
                Description = "This is a list of six spring stiffness values. Value(0) = U1 [F/L]; Value(1) = U2 [F/L]; Value(2) = U3 [F/L]; Value(3) = U1 [FL/rad]; Value(4) = U2 [FL/rad]; Value(5) = U3 [FL/rad].",
                Access = GH_ParamAccess.list,
            };
            // Unlike the other inputs, K sets no Optional value; its six-zero persistent data
            // supplies a list when nothing is connected.
            param.SetPersistentData(new double[6]);
            return param;
        }
        internal static IGH_Param IsLocalCSysParam()
        {
            var param = new Param_Boolean
            {
                Name = "IsLocalCSys",
                NickName = "ILCS",
                Description = "If this item is True, the specified assignments are in the point object local coordinate system. If it is False, the assignments are in the Global coordinate system.",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            // Both IsLocalCSys here and Replace below default to true, so by default values are
            // applied in the local system and replace existing assignments.
            param.SetPersistentData(true);
            return param;
        }
        internal static IGH_Param ReplaceParam()
        {
            var param = new Param_Boolean
            {
                Name = "Replace",
                NickName = "R",
                Description = "If this item is True, all existing assignments to the specified point object(s) are deleted prior to making the assignment. If it is False, the assignments are added to any existing assignments.",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            param.SetPersistentData(true);
            return param;
        }
        internal static IGH_Param DiaphragmOptionParam()
        {
            var param = new Param_Integer
            {
                Name = "DiaphragmOption",
                NickName = "DO",
                Description = "This is an item from the eDiaphragmOption enumeration.",
                Access = GH_ParamAccess.item,
                Optional = true // Default remains
            };
            // The named values map to eDiaphragmOption members; only DefinedDiaphragm relies on
            // the DiaphragmName input.
            param.AddNamedValue("Disconnect, 1", (int)eDiaphragmOption.Disconnect);
            param.AddNamedValue("FromShellObject, 2", (int)eDiaphragmOption.FromShellObject);
            param.AddNamedValue("DefinedDiaphragm, 3", (int)eDiaphragmOption.DefinedDiaphragm);
            // Defaults to the first option, which needs no diaphragm name.
            param.SetPersistentData((int)eDiaphragmOption.Disconnect);
            return param;
        }
        /// <summary>
        /// Optional with no persistent data; SolveInstance then passes a null name to SetDiaphragm.
        /// </summary>
        internal static IGH_Param DiaphragmNameParam()
        {
            return new Param_String
            {
                Name = "DiaphragmName",
                NickName = "DN",
                Description = "The name of an existing diaphragm.",
                Access = GH_ParamAccess.item,
                Optional = true
            };
        }
        /// <summary>
        /// PropType, Thickness, K1, K2, LinkProp, Connectivity, LocalAxisFrom and LocalAxisAngle
        /// are marked optional, but SolveInstance returns early if any of them yields no data.
        /// </summary>
        internal static IGH_Param PropTypeParam()
        {
            return new Param_Integer
            {
                Name = "PropType",
                NickName = "PT",
                Description = "",
                Access = GH_ParamAccess.item,
                Optional = true
            };
        }
        internal static IGH_Param ThicknessParam()
        {
            return new Param_Number
            {
                Name = "Thickness",
                NickName = "T",
                Description = "",
                Access = GH_ParamAccess.item,
                Optional = true
            };
        }
        internal static IGH_Param K1Param()
        {
            return new Param_Number
            {
                Name = "K1",
                NickName = "K1",
                Description = "",
                Access = GH_ParamAccess.item,
                Optional = true
            };
        }
        internal static IGH_Param K2Param()
        {
            return new Param_Number
            {
                Name = "K2",
                NickName = "K2",
                Description = "",
                Access = GH_ParamAccess.item,
                Optional = true
            };
        }
        internal static IGH_Param LinkPropParam()
        {
            return new Param_String
            {
                Name = "LinkProp",
                NickName = "LP",
                Description = "",
                Access = GH_ParamAccess.item,
                Optional = true
            };
        }
        internal static IGH_Param ConnectivityParam()
        {
            return new Param_Integer
            {
                Name = "Connectivity",
                NickName = "C",
                Description = "",
                Access = GH_ParamAccess.item,
                Optional = true
            };
        }
        internal static IGH_Param LocalAxisFromParam()
        {
            return new Param_Integer
            {
                Name = "LocalAxisFrom",
                NickName = "LAF",
                Description = "",
                Access = GH_ParamAccess.item,
                Optional = true
            };
        }
        internal static IGH_Param LocalAxisAngleParam()
        {
            return new Param_Number
            {
                Name = "LocalAxisAngle",
                NickName = "LAA",
                Description = "",
                Access = GH_ParamAccess.item,
                Optional = true
            };
        }
        /// <summary>
        /// A list input with no persistent data, so the AdditionalMass branch stops unless values
        /// are connected.
        /// </summary>
        internal static IGH_Param MassParam()
        {
            return new Param_Number
            {
                Name = "M",
                NickName = "M",
                Description = "",
                Access = GH_ParamAccess.list,
                Optional = true
            };
        }
        /// <summary>
        /// The only output in every mode, carrying the integer returned by the PointObj call.
        /// </summary>
        internal static IGH_Param RetParam()
        {
            return new Param_Integer()
            {
                Name = "Ret",
                NickName = "R",
                Description = "Ret",
                Access = GH_ParamAccess.item,
                Optional = false
            };
        }
        #endregion UI

        #region Dropdown
        /// <summary>
        /// Members take the values 0 to 4 in declaration order, and that int is what SetMode stores
        /// and Read restores, so reordering or inserting members would change which mode saved
        /// files reopen in.
        /// </summary>
        public enum Mode
        {
            Restraints,
            Springs,
            Diaphragms,
            PanelZone,
            AdditionalMass
        };
        #endregion
    }
}
