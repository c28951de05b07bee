/*
 * Wraps the concrete frame design calls of the CSiAPIv1 model in one Grasshopper component with
 * five modes, each making a different DesignConcrete call. The chosen mode is stored as an integer
 * under the key "Mode". UpdateParameters rebuilds the inputs and outputs for that mode, and it is
 * called from both registration overrides, from Read and from the menu handler, so the layout
 * follows the stored mode. SolveInstance reads the Run input first, then reads inputs and writes
 * outputs by position, so those positions must stay in step with the order in which
 * UpdateParameters registers parameters. The static factories build a new parameter object on each
 * call, so no two layouts share a parameter instance.
 */
using System;
using System.Linq;
using CSiAPIv1;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using GH_IO.Serialization;
namespace Kudu.Design
{
    /// <summary>
    /// Implements IGH_VariableParameterComponent so the parameter lists may be rebuilt at runtime,
    /// while the insert and remove hooks below refuse every user edit.
    /// </summary>
    public class ConcreteFrameDesign : GH_Component, IGH_VariableParameterComponent
    {
        public ConcreteFrameDesign()
          : base("Concrete Frame Design*", "CncrtFrmDsgn*", "CSiAPIv1.SapModel.DesignConcrete.", "Kudu", "=Design")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }
        /// <summary>
        /// Secondary exposure places the component in the second group of its subcategory panel.
        /// </summary>
        public override GH_Exposure Exposure { get => GH_Exposure.secondary; }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                var icon = Properties.Resources.StartConcreteDesign;
                // MakeTransparent with no argument clears the bitmap's default transparent color,
                // so the icon background drops out on the canvas.
                icon.MakeTransparent();
                return icon;
            }
        }
        /// <summary>
        /// The GUID identifies this component type in saved definitions, so it must not change or
        /// saved files will no longer find the component.
        /// </summary>
        public override Guid ComponentGuid { get => new Guid("81bc7578-5ba2-4442-acae-8fbd960953a8"); }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The pManager argument is unused because UpdateParameters registers through Params
            // directly and builds both inputs and outputs in one pass.
            UpdateParameters(GetMode());
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Repeats the full rebuild; since each case in UpdateParameters starts with
            // Params.Clear(), this second call replaces the first layout rather than doubling it.
            UpdateParameters(GetMode());
        }
        /// <summary>
        /// Replaces every input and output with the set for the given mode, then signals the
        /// change. Each case clears first, so parameters and wires from the previous mode are
        /// dropped, not merged. A value outside the five cases matches nothing and leaves the
        /// existing parameters in place, though OnParametersChanged still runs.
        /// </summary>
        private void UpdateParameters(Mode mode)
        {
            switch (mode)
            {
                // Input 1 is the code name that SolveInstance passes to SetCode.
                case Mode.ViewRevisePreferences:
                    Params.Clear();
                    Params.RegisterInputParam(BoolRun());
                    Params.RegisterInputParam(CodeName());
                    Params.RegisterOutputParam(Ret());
                    break;
                // StartDesign takes no argument, so the Run toggle is the only input.
                case Mode.StartDesignCheck:
                    Params.Clear();
                    Params.RegisterInputParam(BoolRun());
                    Params.RegisterOutputParam(Ret());
                    break;
                // Registers 26 outputs at explicit positions 0 to 25, and the DisplayBeamDesign
                // branch of SolveInstance writes to exactly these positions, so inserting one
                // output here means shifting every later index there as well.
                case Mode.DisplayBeamDesign:
                    Params.Clear();
                    Params.RegisterInputParam(BoolRun());
                    Params.RegisterInputParam(StrName());
                    Params.RegisterInputParam(IntItemType());
                    Params.RegisterOutputParam(Ret(), 0);
                    // Output 1 echoes the Name input back, using the same factory as the input.
                    Params.RegisterOutputParam(StrName(), 1);
                    Params.RegisterOutputParam(NumberItem(), 2);
                    Params.RegisterOutputParam(StrFrameName(), 3);
                    Params.RegisterOutputParam(NumLocation(), 4);
                    Params.RegisterOutputParam(StrTopCombo(), 5);
                    Params.RegisterOutputParam(NumTopArea(), 6);
                    Params.RegisterOutputParam(NumTopAreaReqd(), 7);
                    Params.RegisterOutputParam(NumTopAreaMin(), 8);
                    Params.RegisterOutputParam(NumTopAreaProvd(), 9);
                    Params.RegisterOutputParam(StrBotCombo(), 10);
                    Params.RegisterOutputParam(NumBotArea(), 11);
                    Params.RegisterOutputParam(NumBotAreaReqd(), 12);
                    Params.RegisterOutputParam(NumBotAreaMin(), 13);
                    Params.RegisterOutputParam(NumBotAreaProvd(), 14);
                    Params.RegisterOutputParam(StrMajVCombo(), 15);
                    Params.RegisterOutputParam(NumVMajorArea(), 16);
                    Params.RegisterOutputParam(NumVMajAreaReqd(), 17);
                    Params.RegisterOutputParam(NumVMajAreaMin(), 18);
                    Params.RegisterOutputParam(NumVMajAreaProvd(), 19);
                    Params.RegisterOutputParam(StrTLCombo(), 20);
                    Params.RegisterOutputParam(NumTLArea(), 21);
                    Params.RegisterOutputParam(StrTTCombo(), 22);
                    Params.RegisterOutputParam(NumTTArea(), 23);
                    Params.RegisterOutputParam(StrErrSummary(), 24);
                    Params.RegisterOutputParam(StrWarnSummary(), 25);
                    break;
                // Registers 15 outputs at positions 0 to 14, matching the DisplayDesignInfo branch
                // of SolveInstance; the shear outputs here use the AVMajor and AVMinor parameters
                // instead of the beam layout's area parameters.
                case Mode.DisplayDesignInfo:
                    Params.Clear();
                    Params.RegisterInputParam(BoolRun());
                    Params.RegisterInputParam(StrName());
                    Params.RegisterInputParam(IntItemType());
                    Params.RegisterOutputParam(Ret(), 0);
                    Params.RegisterOutputParam(StrName(), 1);
                    Params.RegisterOutputParam(NumberItem(), 2);
                    Params.RegisterOutputParam(StrFrameName(), 3);
                    Params.RegisterOutputParam(IntMyOption(), 4);
                    Params.RegisterOutputParam(NumLocation(), 5);
                    Params.RegisterOutputParam(StrPMMCombo(), 6);
                    Params.RegisterOutputParam(NumPMMArea(), 7);
                    Params.RegisterOutputParam(NumPMMRatio(), 8);
                    Params.RegisterOutputParam(StrMajVCombo(), 9);
                    Params.RegisterOutputParam(NumVMajArea(), 10);
                    Params.RegisterOutputParam(StrMinVCombo(), 11);
                    Params.RegisterOutputParam(NumVMinArea(), 12);
                    Params.RegisterOutputParam(StrErrSummary(), 13);
                    Params.RegisterOutputParam(StrWarnSummary(), 14);
                    break;
                case Mode.ChangeDesignSection:
                    Params.Clear();
                    // Inputs Run, Name, PropName, LastAnalysis and ItemType sit at indices 0 to 4,
                    // the positions read by the ChangeDesignSection branch of SolveInstance.
                    Params.RegisterInputParam(BoolRun());
                    Params.RegisterInputParam(StrName());
                    Params.RegisterInputParam(StrPropName());
                    Params.RegisterInputParam(BoolLastAnalysis());
                    Params.RegisterInputParam(IntItemType());
                    Params.RegisterOutputParam(Ret());
                    break;
            }
            // Runs after every rebuild so the canvas picks up the new parameter set.
            Params.OnParametersChanged();
        }
        public bool CanInsertParameter(GH_ParameterSide side, int index)
        {
            // Refusing every side and index keeps users from adding parameters through the
            // zoomable interface, so the layout changes only through the mode menu.
            return false;
        }
        public bool CanRemoveParameter(GH_ParameterSide side, int index)
        {
            return false;
        }
        public IGH_Param CreateParameter(GH_ParameterSide side, int index)
        {
            // Returns no parameter; user insertion never gets this far because CanInsertParameter
            // refuses it.
            return null;
        }

        /// <summary>
        /// Builds the layout for the stored mode before the saved parameters are read onto it.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            // The stored integer is cast straight to Mode, with DisplayDesignInfo, value 3, passed
            // as the fallback, the same default that GetMode uses.
            UpdateParameters((Mode)Utilities.StoredMode(reader, (int)Mode.DisplayDesignInfo));
            return base.Read(reader);
        }
        public bool DestroyParameter(GH_ParameterSide side, int index)
        {
            return true;
        }

        public void VariableParameterMaintenance()
        {
            return;
        }
        /// <summary>
        /// Adds one entry per Mode value in enum order and ticks the current one. The Mode value is
        /// stored in Tag so the single shared click handler can tell which entry was picked; for
        /// example, the fifth entry carries ChangeDesignSection and shows its SetDesignSection call
        /// as the tooltip.
        /// </summary>
        protected override void AppendAdditionalComponentMenuItems(System.Windows.Forms.ToolStripDropDown menu)
        {
            var mode = GetMode();
            foreach (var m in Utilities.GetEnumValues<Mode>())
            {
                var menuItem = Menu_AppendItem(menu, GetModeName(m), Menu_ChangeMode, enabled: true, @checked: mode == m);
                // A value without a description gets an empty tooltip instead of null.
                menuItem.ToolTipText = GetModeDescription(m) ?? "";
                menuItem.Tag = m;
            }
        }
        private void Menu_ChangeMode(object sender, EventArgs e)
        {
            var currentMode = GetMode();
            // Unboxes the Tag set when the menu was built; a sender of any other type, or one with
            // a non-Mode tag, would fail this cast.
            var newMode = (Mode)(((System.Windows.Forms.ToolStripMenuItem)sender).Tag);
            // Clicking the mode that is already ticked returns early, so no undo record is made,
            // nothing is recomputed and existing wires stay connected.
            if (currentMode == newMode)
                return;
            // Recorded before the rebuild and the stored mode change, so the undo snapshot holds
            // the state from before both.
            RecordUndoEvent("Change mode");
            // Parameters are rebuilt before the mode is stored and the solution is expired.
            // ExpireSolution(true) requests a new solve, which then runs SolveInstance under the
            // new mode and its new parameter indices.
            UpdateParameters(newMode);
            SetMode(newMode);
            ExpireSolution(true);
        }
        private Mode GetMode()
        {
            // With no stored value the default 3 gives DisplayDesignInfo, so a newly placed
            // component starts in that mode.
            return (Mode)GetValue(nameof(Mode), (int)Mode.DisplayDesignInfo);
        }
        /// <summary>
        /// These names label the menu entries and become the component's Message; any value outside
        /// the five cases yields null.
        /// </summary>
        private static string GetModeName(Mode mode)
        {
            switch (mode)
            {
                case Mode.ViewRevisePreferences: return "View/Revise Preferences";
                case Mode.StartDesignCheck: return "Start Design/Check";
                case Mode.DisplayBeamDesign: return "Display Beam Design";
                case Mode.DisplayDesignInfo: return "Display Design Info";
                case Mode.ChangeDesignSection: return "Change Design Section";
                default: return null;
            }
        }
        /// <summary>
        /// Each description is the full DesignConcrete call that the mode makes, shown as the menu
        /// tooltip. The interpolated strings hold no placeholders, so they are constant text.
        /// </summary>
        private static string GetModeDescription(Mode mode)
        {
            switch (mode)
            {
                case Mode.ViewRevisePreferences: return $"CSiAPIv1.SapModel.DesignConcrete.SetCode()";
                case Mode.StartDesignCheck: return $"CSiAPIv1.SapModel.DesignConcrete.StartDesign()";
                case Mode.DisplayBeamDesign: return $"CSiAPIv1.SapModel.DesignConcrete.GetSummaryResultsBeam_2()";
                case Mode.DisplayDesignInfo: return $"CSiAPIv1.SapModel.DesignConcrete.GetSummaryResultsColumn()";
                case Mode.ChangeDesignSection: return $"CSiAPIv1.SapModel.DesignConcrete.SetDesignSection()";
                default: return null;
            }
        }
        private void SetMode(Mode mode)
        {
            // The literal "Mode" equals nameof(Mode) in GetMode, so both methods use the same key;
            // the two must stay equal or the stored mode will not be read back.
            SetValue("Mode", (int)mode);
        }
        /// <summary>
        /// Runs when a stored value such as the mode changes. It sets the label under the component
        /// to the mode name and clears runtime messages left from the previous mode on the
        /// component and on each input.
        /// </summary>
        protected override void ValuesChanged()
        {
            Message = GetModeName(GetMode());
            ClearRuntimeMessages();
            foreach (var input in Params.Input) input.ClearRuntimeMessages();
        }
        /// <summary>
        /// Runs once per solution, before the per-item SolveInstance calls, handing this component
        /// to Utilities and setting conversion factors.
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
            if (!Utilities.SetConversionFactors()) return;
        }
        /// <summary>
        /// Returns without any output when Run is missing or false, so the model is touched only on
        /// an explicit true. Each mode then reads its inputs by index, makes one DesignConcrete
        /// call and writes the integer return code to output 0. Ret starts at 0 and stays 0 if the
        /// stored mode matches no case.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            var BoolRun = false;
            if (!DA.GetData(0, ref BoolRun)) return;
            if (!BoolRun) return;
            // Conversion factors are set again for each solve, and a false result stops before any
            // model call.
            if (!Utilities.SetConversionFactors()) return;
            var Ret = 0;
            var StrCodeName = default(string);
            var nItemType = default(int);
            var nNumberItems = default(int);
            // Shared by more than one mode. The arrays start empty rather than null, so each is a
            // valid reference when it is passed by ref.
            var StrFrameNames = new string[0];
            var NumLocations = new double[0];
            var StrVMajorCombos = new string[0];
            var StrErrSummary = new string[0];
            var StrWarnSummary = new string[0];
            switch (GetMode())
            {
                case Mode.ViewRevisePreferences:
                    var credName = default(string);
                    // CodeName is required here: without it the method returns before SetCode and
                    // output 0 is left unset.
                    if (!DA.GetData(1, ref credName)) return;
                    Ret = Utilities.SapModel.DesignConcrete.SetCode(credName);
                    DA.SetData(0, Ret);
                    break;
                case Mode.StartDesignCheck:
                    Ret = Utilities.SapModel.DesignConcrete.StartDesign();
                    DA.SetData(0, Ret);
                    break;
                case Mode.DisplayBeamDesign:
                    // Neither read is checked. An unwired Name leaves StrCodeName null, and
                    // ItemType falls back to its persistent value 0, which casts to the Object
                    // item.
                    DA.GetData(1, ref StrCodeName);
                    DA.GetData(2, ref nItemType);

                    var StrTopCombos = new string[0];
                    var NumTopAreas = new double[0];
                    var NumTopAreasReqd = new double[0];
                    var NumTopAreasMin = new double[0];
                    var NumTopAreasProvd = new double[0];
                    var StrBotCombos = new string[0];
                    var NumBotAreas = new double[0];
                    var NumBotAreasReqd = new double[0];
                    var NumBotAreasMin = new double[0];
                    var NumBotAreasProvd = new double[0];
                    var NumVMajorAreas = new double[0];
                    var NumVMajorAreasReqd = new double[0];
                    var NumVMajorAreasMin = new double[0];
                    var NumVMajorAreasProvd = new double[0];
                    var StrTLCombos = new string[0];
                    var NumTLAreas = new double[0];
                    var StrTTCombos = new string[0];
                    var NumTTAreas = new double[0];

                    // Every result array and nNumberItems are passed by ref for the call to fill,
                    // in the exact argument order of GetSummaryResultsBeam_2. The integer item
                    // type is cast directly, so a value outside 0 to 2 reaches the API unchanged.
                    Ret = Utilities.SapModel.DesignConcrete.GetSummaryResultsBeam_2(StrCodeName, ref nNumberItems, ref StrFrameNames, ref NumLocations,
                    ref StrTopCombos, ref NumTopAreas, ref NumTopAreasReqd, ref NumTopAreasMin, ref NumTopAreasProvd,
                    ref StrBotCombos, ref NumBotAreas, ref NumBotAreasReqd, ref NumBotAreasMin, ref NumBotAreasProvd,
                    ref StrVMajorCombos, ref NumVMajorAreas, ref NumVMajorAreasReqd, ref NumVMajorAreasMin, ref NumVMajorAreasProvd,
                    ref StrTLCombos, ref NumTLAreas, ref StrTTCombos, ref NumTTAreas, ref StrErrSummary, ref StrWarnSummary, (eItemType)nItemType);

                    // Output order follows the registration in UpdateParameters: 0 is the return
                    // code, 1 echoes the Name input, 2 is the item count, and positions 3 to 25
                    // each take one result array.
                    DA.SetData(0, Ret);
                    DA.SetData(1, StrCodeName);
                    DA.SetData(2, nNumberItems);
                    // ToList copies each array into a list for SetDataList; an array that stays
                    // empty gives an empty output list.
                    DA.SetDataList(3, StrFrameNames.ToList());
                    DA.SetDataList(4, NumLocations.ToList());
                    DA.SetDataList(5, StrTopCombos.ToList());
                    DA.SetDataList(6, NumTopAreas.ToList());
                    DA.SetDataList(7, NumTopAreasReqd.ToList());
                    DA.SetDataList(8, NumTopAreasMin.ToList());
                    DA.SetDataList(9, NumTopAreasProvd.ToList());
                    DA.SetDataList(10, StrBotCombos.ToList());
                    DA.SetDataList(11, NumBotAreas.ToList());
                    DA.SetDataList(12, NumBotAreasReqd.ToList());
                    DA.SetDataList(13, NumBotAreasMin.ToList());
                    DA.SetDataList(14, NumBotAreasProvd.ToList());
                    DA.SetDataList(15, StrVMajorCombos.ToList());
                    DA.SetDataList(16, NumVMajorAreas.ToList());
                    DA.SetDataList(17, NumVMajorAreasReqd.ToList());
                    DA.SetDataList(18, NumVMajorAreasMin.ToList());
                    DA.SetDataList(19, NumVMajorAreasProvd.ToList());
                    DA.SetDataList(20, StrTLCombos.ToList());
                    DA.SetDataList(21, NumTLAreas.ToList());
                    DA.SetDataList(22, StrTTCombos.ToList());
                    DA.SetDataList(23, NumTTAreas.ToList());
                    DA.SetDataList(24, StrErrSummary.ToList());
                    DA.SetDataList(25, StrWarnSummary.ToList());
                    break;
                case Mode.DisplayDesignInfo:
                    DA.GetData(1, ref StrCodeName);
                    DA.GetData(2, ref nItemType);

                    // Column results add the integer MyOption array and separate minor shear
                    // entries; all of them start empty for the same ref reason.
                    var MyOption = new int[0];
                    var PMMCombo = new string[0];
                    var PMMArea = new double[0];
                    var PMMRatio = new double[0];
                    var VArea = new double[0];
                    var VMinCombo = new string[0];
                    var VMinArea = new double[0];

                    // Frame names, locations, major shear combos and the summaries reuse the
                    // shared declarations. The argument order must match the column signature,
                    // with MyOption placed between the frame names and the locations.
                    Ret = Utilities.SapModel.DesignConcrete.GetSummaryResultsColumn(StrCodeName, ref nNumberItems, ref StrFrameNames, ref MyOption, ref NumLocations,
                    ref PMMCombo, ref PMMArea, ref PMMRatio, ref StrVMajorCombos, ref VArea, ref VMinCombo, ref VMinArea, ref StrErrSummary, ref StrWarnSummary, (eItemType)nItemType);

                    DA.SetData(0, Ret);
                    DA.SetData(1, StrCodeName);
                    DA.SetData(2, nNumberItems);
                    DA.SetDataList(3, StrFrameNames.ToList());
                    // MyOption takes output 4, which moves locations to 5, unlike the beam layout
                    // where locations sit at 4.
                    DA.SetDataList(4, MyOption.ToList());
                    DA.SetDataList(5, NumLocations.ToList());
                    DA.SetDataList(6, PMMCombo.ToList());
                    DA.SetDataList(7, PMMArea.ToList());
                    DA.SetDataList(8, PMMRatio.ToList());
                    DA.SetDataList(9, StrVMajorCombos.ToList());
                    DA.SetDataList(10, VArea.ToList());
                    DA.SetDataList(11, VMinCombo.ToList());
                    DA.SetDataList(12, VMinArea.ToList());
                    DA.SetDataList(13, StrErrSummary.ToList());
                    DA.SetDataList(14, StrWarnSummary.ToList());
                    break;
                case Mode.ChangeDesignSection:
                    var StrPropName = default(string);
                    var bLastAnalysis = default(bool);
                    // Name is read unchecked as in the display modes, but PropName, LastAnalysis
                    // and ItemType must all resolve, or the method returns before SetDesignSection
                    // is called.
                    DA.GetData(1, ref StrCodeName);
                    if (!DA.GetData(2, ref StrPropName)) return;
                    if (!DA.GetData(3, ref bLastAnalysis)) return;
                    if (!DA.GetData(4, ref nItemType)) return;
                    Ret = Utilities.SapModel.DesignConcrete.SetDesignSection(StrCodeName, StrPropName, bLastAnalysis, (eItemType)nItemType);
                    DA.SetData(0, Ret);
                    break;
            }
            // Checks the return code from whichever branch ran.
            if (!Utilities.CheckRet(Ret)) return;
        }
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
        }
        /// <summary>
        /// Run has persistent value false, so a newly placed component does nothing until it is
        /// given true. Because the parameter is required, an empty wire also stops the solve at the
        /// first read.
        /// </summary>
        internal static IGH_Param BoolRun()
        {
            var varBool = new Param_Boolean();
            varBool.Name = "Run?";
            varBool.NickName = "R?";
            varBool.Description = "Run?";
            varBool.Access = GH_ParamAccess.item;
            varBool.Optional = false;
            varBool.SetPersistentData(false);
            return varBool;
        }
        /// <summary>
        /// Optional with no persistent value, so when it is unwired GetData leaves the target
        /// variable unchanged. The same factory also builds output 1 in both display modes.
        /// </summary>
        internal static IGH_Param StrName()
        {
            var varStrName = new Param_String();
            varStrName.Name = "Name";
            varStrName.NickName = "N";
            varStrName.Description = "";
            varStrName.Access = GH_ParamAccess.item;
            varStrName.Optional = true;
            return varStrName;
        }
        /// <summary>
        /// Required with no default, so ChangeDesignSection cannot run until PropName receives a
        /// value.
        /// </summary>
        internal static IGH_Param StrPropName()
        {
            var varStrPropName = new Param_String();
            varStrPropName.Name = "PropName";
            varStrPropName.NickName = "PN";
            varStrPropName.Description = "";
            varStrPropName.Access = GH_ParamAccess.item;
            varStrPropName.Optional = false;
            return varStrPropName;
        }
        /// <summary>
        /// The named values give a picker for the three item types, and persistent value 0 selects
        /// Object when nothing is wired. The values are plain integers that SolveInstance casts to
        /// eItemType without a range check.
        /// </summary>
        internal static IGH_Param IntItemType()
        {
            var varIntItemType = new Param_Integer();
            varIntItemType.Name = "ItemType";
            varIntItemType.NickName = "IT";
            varIntItemType.Description = "This is one of the following items in the eItemType enumeration. If this item is Objects, the assignment is made to the frame object specified by the Name item. If this item is Group, the assignment is made to all frame objects in the group specified by the Name item. If this item is SelectedObjects, the assignment is made to all selected frame objects and the Name item is ignored.";
            varIntItemType.Access = GH_ParamAccess.item;
            varIntItemType.Optional = true;
            varIntItemType.AddNamedValue("Object, 0", 0);
            varIntItemType.AddNamedValue("Group, 1", 1);
            varIntItemType.AddNamedValue("SelectedObjects, 2", 2);
            varIntItemType.SetPersistentData(0);
            return varIntItemType;
        }
        /// <summary>
        /// Defaults to 2, the uniform-bracing entry; only 1 and 2 have names.
        /// </summary>
        internal static IGH_Param IntMyType()
        {
            var varIntMyType = new Param_Integer();
            varIntMyType.Name = "MyType";
            varIntMyType.NickName = "MT";
            varIntMyType.Description = "";
            varIntMyType.Access = GH_ParamAccess.item;
            varIntMyType.Optional = false;
            varIntMyType.AddNamedValue("Specify Point Bracing, 1", 1);
            varIntMyType.AddNamedValue("Specify Uniform Bracing, 2", 2);
            varIntMyType.SetPersistentData(2);
            return varIntMyType;
        }
        /// <summary>
        /// Named values 1 to 3, with a default of 3, the All entry.
        /// </summary>
        internal static IGH_Param IntLoc()
        {
            var varIntLoc = new Param_Integer();
            varIntLoc.Name = "Loc";
            varIntLoc.NickName = "L";
            varIntLoc.Description = "";
            varIntLoc.Access = GH_ParamAccess.item;
            varIntLoc.Optional = false;
            varIntLoc.AddNamedValue("Top, 1", 1);
            varIntLoc.AddNamedValue("Bottom, 2", 2);
            varIntLoc.AddNamedValue("All, 3", 3);
            varIntLoc.SetPersistentData(3);
            return varIntLoc;
        }
        /// <summary>
        /// Dist1 defaults to 0 and Dist2 to 1, and BoolRelDist below defaults to true.
        /// </summary>
        internal static IGH_Param NumDist1()
        {
            var varNumDist1 = new Param_Number();
            varNumDist1.Name = "Dist1";
            varNumDist1.NickName = "D1";
            varNumDist1.Description = "";
            varNumDist1.Access = GH_ParamAccess.item;
            varNumDist1.Optional = false;
            varNumDist1.SetPersistentData(0);
            return varNumDist1;
        }
        internal static IGH_Param NumDist2()
        {
            var varNumDist2 = new Param_Number();
            varNumDist2.Name = "Dist2";
            varNumDist2.NickName = "D2";
            varNumDist2.Description = "";
            varNumDist2.Access = GH_ParamAccess.item;
            varNumDist2.Optional = false;
            varNumDist2.SetPersistentData(1);
            return varNumDist2;
        }
        internal static IGH_Param BoolRelDist()
        {
            var varBoolRelDist = new Param_Boolean();
            varBoolRelDist.Name = "RelDist";
            varBoolRelDist.NickName = "RD";
            varBoolRelDist.Description = "";
            varBoolRelDist.Access = GH_ParamAccess.item;
            varBoolRelDist.Optional = false;
            varBoolRelDist.SetPersistentData(true);
            return varBoolRelDist;
        }
        /// <summary>
        /// Required with no default, and read at index 1 in ViewRevisePreferences.
        /// </summary>
        internal static IGH_Param CodeName()
        {
            var varCodeName = new Param_String();
            varCodeName.Name = "CodeName";
            varCodeName.NickName = "CN";
            varCodeName.Description = "For ETABS, this is one of the following steel design code names: ACI 318-14, ACI 318 - 11, ACI 318 - 08, AS 3600 - 2018, AS 3600 - 09, BS 8110 - 97, Chinese 2010, CSA A23.3 - 14, CSA A23.3 - 04, Eurocode 2 - 2004, Hong Kong CP 2013, IS 456:2000, Italian NTC 2008, KBC 2016, KBC 2009, Mexican RCDF 2017, Mexican RCDF 2004, NZS 3101:2006, Singapore CP 65:99, SP 63.13330.2012, TS 500 - 2000(R2018), TS 500 - 2000, TCVN 5574:2012";
            varCodeName.Access = GH_ParamAccess.item;
            varCodeName.Optional = false;
            return varCodeName;
        }
        /// <summary>
        /// Persistent value 0 selects the Strength entry.
        /// </summary>
        internal static IGH_Param IntType()
        {
            var varIntType = new Param_Integer();
            varIntType.Name = "Type";
            varIntType.NickName = "T";
            varIntType.Description = "0 = Strength; 1 = Deflection";
            varIntType.Access = GH_ParamAccess.item;
            varIntType.Optional = false;
            varIntType.AddNamedValue("Strength, 0", 0);
            varIntType.AddNamedValue("Deflection, 1", 1);
            varIntType.SetPersistentData(0);
            return varIntType;
        }
        internal static IGH_Param BoolSelected()
        {
            var varBoolSelected = new Param_Boolean();
            varBoolSelected.Name = "Selected";
            varBoolSelected.NickName = "S";
            varBoolSelected.Description = "";
            varBoolSelected.Access = GH_ParamAccess.item;
            varBoolSelected.Optional = false;
            varBoolSelected.SetPersistentData(true);
            return varBoolSelected;
        }
        internal static IGH_Param NumberItem()
        {
            var varNumberItem = new Param_Integer();
            varNumberItem.Name = "NumberItems";
            varNumberItem.NickName = "NI";
            varNumberItem.Description = "";
            varNumberItem.Access = GH_ParamAccess.item;
            varNumberItem.Optional = false;
            return varNumberItem;
        }
        /// <summary>
        /// Builds a parameter identical to the one from BoolSelected, with the same name, nickname
        /// and default.
        /// </summary>
        internal static IGH_Param BoolSelected2()
        {
            var varBoolSelected2 = new Param_Boolean();
            varBoolSelected2.Name = "Selected";
            varBoolSelected2.NickName = "S";
            varBoolSelected2.Description = "";
            varBoolSelected2.Access = GH_ParamAccess.item;
            varBoolSelected2.Optional = false;
            varBoolSelected2.SetPersistentData(true);
            return varBoolSelected2;
        }
        /// <summary>
        /// N1 and N2 leave Optional at the parameter's default setting.
        /// </summary>
        internal static IGH_Param N1()
        {
            var varN1 = new Param_Integer();
            varN1.Name = "N1";
            varN1.NickName = "N1";
            varN1.Description = "";
            varN1.Access = GH_ParamAccess.item;
            return varN1;
        }
        internal static IGH_Param N2()
        {
            var varN2 = new Param_Integer();
            varN2.Name = "N2";
            varN2.NickName = "N2";
            varN2.Description = "";
            varN2.Access = GH_ParamAccess.item;
            return varN2;
        }
        /// <summary>
        /// Defaults to true, so ChangeDesignSection passes true unless it is given false.
        /// </summary>
        internal static IGH_Param BoolLastAnalysis()
        {
            var varBoolLastAnalysis = new Param_Boolean();
            varBoolLastAnalysis.Name = "LastAnalysis";
            varBoolLastAnalysis.NickName = "LA";
            varBoolLastAnalysis.Description = "";
            varBoolLastAnalysis.Access = GH_ParamAccess.item;
            varBoolLastAnalysis.Optional = false;
            varBoolLastAnalysis.SetPersistentData(true);
            return varBoolLastAnalysis;
        }
        /// <summary>
        /// Carries the frame names at output 3 in both display modes.
        /// </summary>
        internal static IGH_Param StrFrameName()
        {
            var varStrFrameName = new Param_String();
            varStrFrameName.Name = "FrameName";
            varStrFrameName.NickName = "FN";
            varStrFrameName.Description = "";
            varStrFrameName.Access = GH_ParamAccess.item;
            return varStrFrameName;
        }
        /// <summary>
        /// Appears at output 4 of the DisplayDesignInfo layout.
        /// </summary>
        internal static IGH_Param IntMyOption()
        {
            var varIntMyOption = new Param_Integer();
            varIntMyOption.Name = "MyOption";
            varIntMyOption.NickName = "MO";
            varIntMyOption.Description = "";
            varIntMyOption.Access = GH_ParamAccess.item;
            return varIntMyOption;
        }
        internal static IGH_Param NumLocation()
        {
            var varNumLocation = new Param_Number();
            varNumLocation.Name = "Location";
            varNumLocation.NickName = "L";
            varNumLocation.Description = "";
            varNumLocation.Access = GH_ParamAccess.item;
            return varNumLocation;
        }
        internal static IGH_Param StrPMMCombo()
        {
            var varStrPMMCombo = new Param_String();
            varStrPMMCombo.Name = "PMMCombo";
            varStrPMMCombo.NickName = "PMMC";
            varStrPMMCombo.Description = "";
            varStrPMMCombo.Access = GH_ParamAccess.item;
            return varStrPMMCombo;
        }
        internal static IGH_Param NumPMMArea()
        {
            var varNumPMMArea = new Param_Number();
            varNumPMMArea.Name = "PMMArea";
            varNumPMMArea.NickName = "PMMA";
            varNumPMMArea.Description = "";
            varNumPMMArea.Access = GH_ParamAccess.item;
            return varNumPMMArea;
        }
        internal static IGH_Param NumPMMRatio()
        {
            var varNumPMMRatio = new Param_Number();
            varNumPMMRatio.Name = "PMMRatio";
            varNumPMMRatio.NickName = "PMMR";
            varNumPMMRatio.Description = "";
            varNumPMMRatio.Access = GH_ParamAccess.item;
            return varNumPMMRatio;
        }
        /// <summary>
        /// Shared by both display layouts, at output 15 for beams and output 9 for columns.
        /// </summary>
        internal static IGH_Param StrMajVCombo()
        {
            var varStrMajVCombo = new Param_String();
            varStrMajVCombo.Name = "VMajorCombo";
            varStrMajVCombo.NickName = "VMC";
            varStrMajVCombo.Description = "";
            varStrMajVCombo.Access = GH_ParamAccess.item;
            return varStrMajVCombo;
        }
        /// <summary>
        /// Appears at output 10 of the DisplayDesignInfo layout; the beam layout uses NumVMajorArea
        /// for its major shear area.
        /// </summary>
        internal static IGH_Param NumVMajArea()
        {
            var varNumVMajArea = new Param_Number();
            varNumVMajArea.Name = "AVMajor";
            varNumVMajArea.NickName = "AVM";
            varNumVMajArea.Description = "";
            varNumVMajArea.Access = GH_ParamAccess.item;
            return varNumVMajArea;
        }
        internal static IGH_Param StrMinVCombo()
        {
            var varStrMinVCombo = new Param_String();
            varStrMinVCombo.Name = "VMinorCombo";
            varStrMinVCombo.NickName = "VMC";
            varStrMinVCombo.Description = "";
            varStrMinVCombo.Access = GH_ParamAccess.item;
            return varStrMinVCombo;
        }
        internal static IGH_Param NumVMinArea()
        {
            var varNumVMinArea = new Param_Number();
            varNumVMinArea.Name = "AVMinor";
            varNumVMinArea.NickName = "AVM";
            varNumVMinArea.Description = "";
            varNumVMinArea.Access = GH_ParamAccess.item;
            return varNumVMinArea;
        }
        /// <summary>
        /// The factories from TopCombo through TTArea supply outputs 5 to 23 of DisplayBeamDesign,
        /// in the order registered there.
        /// </summary>
        internal static IGH_Param StrTopCombo()
        {
            var varStrTopCombo = new Param_String();
            varStrTopCombo.Name = "TopCombo";
            varStrTopCombo.NickName = "TC";
            varStrTopCombo.Description = "";
            varStrTopCombo.Access = GH_ParamAccess.item;
            return varStrTopCombo;
        }
        internal static IGH_Param NumTopArea()
        {
            var varNumTopArea = new Param_Number();
            varNumTopArea.Name = "TopArea";
            varNumTopArea.NickName = "TA";
            varNumTopArea.Description = "";
            varNumTopArea.Access = GH_ParamAccess.item;
            return varNumTopArea;
        }
        internal static IGH_Param NumTopAreaReqd()
        {
            var varNumTopAreaReqd = new Param_Number();
            varNumTopAreaReqd.Name = "TopAreaReq";
            varNumTopAreaReqd.NickName = "TAR";
            varNumTopAreaReqd.Description = "";
            varNumTopAreaReqd.Access = GH_ParamAccess.item;
            return varNumTopAreaReqd;
        }
        internal static IGH_Param NumTopAreaMin()
        {
            var varNumTopAreaMin = new Param_Number();
            varNumTopAreaMin.Name = "TopAreaMin";
            varNumTopAreaMin.NickName = "TAM";
            varNumTopAreaMin.Description = "";
            varNumTopAreaMin.Access = GH_ParamAccess.item;
            return varNumTopAreaMin;
        }
        internal static IGH_Param NumTopAreaProvd()
        {
            var varNumTopAreaProvd = new Param_Number();
            varNumTopAreaProvd.Name = "TopAreaProvided";
            varNumTopAreaProvd.NickName = "TAP";
            varNumTopAreaProvd.Description = "";
            varNumTopAreaProvd.Access = GH_ParamAccess.item;
            return varNumTopAreaProvd;
        }
        internal static IGH_Param StrBotCombo()
        {
            var varStrBotCombo = new Param_String();
            varStrBotCombo.Name = "BotCombo";
            varStrBotCombo.NickName = "BC";
            varStrBotCombo.Description = "";
            varStrBotCombo.Access = GH_ParamAccess.item;
            return varStrBotCombo;
        }
        internal static IGH_Param NumBotArea()
        {
            var varNumBotArea = new Param_Number();
            varNumBotArea.Name = "BotArea";
            varNumBotArea.NickName = "BA";
            varNumBotArea.Description = "";
            varNumBotArea.Access = GH_ParamAccess.item;
            return varNumBotArea;
        }
        internal static IGH_Param NumBotAreaReqd()
        {
            var varNumBotAreaReqd = new Param_Number();
            varNumBotAreaReqd.Name = "BotAreaReq";
            varNumBotAreaReqd.NickName = "BAR";
            varNumBotAreaReqd.Description = "";
            varNumBotAreaReqd.Access = GH_ParamAccess.item;
            return varNumBotAreaReqd;
        }
        internal static IGH_Param NumBotAreaMin()
        {
            var varNumBotAreaMin = new Param_Number();
            varNumBotAreaMin.Name = "BotAreaMin";
            varNumBotAreaMin.NickName = "BAM";
            varNumBotAreaMin.Description = "";
            varNumBotAreaMin.Access = GH_ParamAccess.item;
            return varNumBotAreaMin;
        }
        internal static IGH_Param NumBotAreaProvd()
        {
            var varNumBotAreaProvd = new Param_Number();
            varNumBotAreaProvd.Name = "BotAreaProvided";
            varNumBotAreaProvd.NickName = "BAP";
            varNumBotAreaProvd.Description = "";
            varNumBotAreaProvd.Access = GH_ParamAccess.item;
            return varNumBotAreaProvd;
        }
        internal static IGH_Param NumVMajorArea()
        {
            var varNumVMajorArea = new Param_Number();
            varNumVMajorArea.Name = "VMajorArea";
            varNumVMajorArea.NickName = "VMA";
            varNumVMajorArea.Description = "";
            varNumVMajorArea.Access = GH_ParamAccess.item;
            return varNumVMajorArea;
        }
        internal static IGH_Param NumVMajAreaReqd()
        {
            var varNumVMajAreaReqd = new Param_Number();
            varNumVMajAreaReqd.Name = "VMajorAreaReq";
            varNumVMajAreaReqd.NickName = "VMAR";
            varNumVMajAreaReqd.Description = "";
            varNumVMajAreaReqd.Access = GH_ParamAccess.item;
            return varNumVMajAreaReqd;
        }
        internal static IGH_Param NumVMajAreaMin()
        {
            var varNumVMajAreaMin = new Param_Number();
            varNumVMajAreaMin.Name = "VMajorAreaMin";
            varNumVMajAreaMin.NickName = "VMAM";
            varNumVMajAreaMin.Description = "";
            varNumVMajAreaMin.Access = GH_ParamAccess.item;
            return varNumVMajAreaMin;
        }
        internal static IGH_Param NumVMajAreaProvd()
        {
            var varNumVMajAreaProvd = new Param_Number();
            varNumVMajAreaProvd.Name = "VMajorAreaProvided";
            varNumVMajAreaProvd.NickName = "VMAP";
            varNumVMajAreaProvd.Description = "";
            varNumVMajAreaProvd.Access = GH_ParamAccess.item;
            return varNumVMajAreaProvd;
        }
        internal static IGH_Param StrTLCombo()
        {
            var varStrTLCombo = new Param_String();
            varStrTLCombo.Name = "TLCombo";
            varStrTLCombo.NickName = "TLC";
            varStrTLCombo.Description = "";
            varStrTLCombo.Access = GH_ParamAccess.item;
            return varStrTLCombo;
        }
        internal static IGH_Param NumTLArea()
        {
            var varNumTLArea = new Param_Number();
            varNumTLArea.Name = "TLArea";
            varNumTLArea.NickName = "TLA";
            varNumTLArea.Description = "";
            varNumTLArea.Access = GH_ParamAccess.item;
            return varNumTLArea;
        }
        internal static IGH_Param StrTTCombo()
        {
            var varStrTTCombo = new Param_String();
            varStrTTCombo.Name = "TTCombo";
            varStrTTCombo.NickName = "TTC";
            varStrTTCombo.Description = "";
            varStrTTCombo.Access = GH_ParamAccess.item;
            return varStrTTCombo;
        }
        internal static IGH_Param NumTTArea()
        {
            var varNumTTArea = new Param_Number();
            varNumTTArea.Name = "TTArea";
            varNumTTArea.NickName = "TTA";
            varNumTTArea.Description = "";
            varNumTTArea.Access = GH_ParamAccess.item;
            return varNumTTArea;
        }
        /// <summary>
        /// The error and warning summaries are the last two outputs in both display layouts: 24 and
        /// 25 for beams, 13 and 14 for columns.
        /// </summary>
        internal static IGH_Param StrErrSummary()
        {
            var varStrErrSummary = new Param_String();
            varStrErrSummary.Name = "ErrorSummary";
            varStrErrSummary.NickName = "ES";
            varStrErrSummary.Description = "";
            varStrErrSummary.Access = GH_ParamAccess.item;
            varStrErrSummary.Optional = false;
            return varStrErrSummary;
        }
        internal static IGH_Param StrWarnSummary()
        {
            var varStrWarnSummary = new Param_String();
            varStrWarnSummary.Name = "WarningSummary";
            varStrWarnSummary.NickName = "WS";
            varStrWarnSummary.Description = "";
            varStrWarnSummary.Access = GH_ParamAccess.item;
            varStrWarnSummary.Optional = false;
            return varStrWarnSummary;
        }
        /// <summary>
        /// Return code output, registered first and so at position 0 in every mode.
        /// </summary>
        internal static IGH_Param Ret()
        {
            var varRet = new Param_Integer();
            varRet.Name = "Ret";
            varRet.NickName = "R";
            varRet.Description = "Ret";
            varRet.Access = GH_ParamAccess.item;
            return varRet;
        }
        /// <summary>
        /// Modes are stored as their integers 0 to 4 and read back with a cast, so reordering or
        /// inserting members changes which mode a saved component reopens in; for example,
        /// DisplayDesignInfo is 3.
        /// </summary>
        public enum Mode
        {
            ViewRevisePreferences,
            StartDesignCheck,
            DisplayBeamDesign,
            DisplayDesignInfo,
            ChangeDesignSection
        }
    }
}
