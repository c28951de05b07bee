/// <summary>
/// Kudu
/// </summary>
namespace Kudu.Design
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Grasshopper.Kernel;
    using Grasshopper.Kernel.Parameters;
    using Grasshopper.Kernel.Types;
    using CSiAPIv1;
    using Rhino;
    using Grasshopper.Kernel.Data;
    using Grasshopper.Kernel.Types.Transforms;
    using GH_IO.Serialization;

    /// <summary>
    /// Represents the class
    /// </summary>
    public class CompositeBeamDesign : GH_Component, IGH_VariableParameterComponent
    {
        #region Overrides
        /// <inheritdoc />
        public CompositeBeamDesign() : base(nickname: "CmpstBmDsgn*", description: "CSiAPIv1.SapModel.DesignCompositeBeam.", name: "Composite Beam Design*", category: "Kudu", subCategory: "=Design")
        {
            // Runs after the base constructor, which has already built the parameter layout for
            // the default mode. The return value is not stored here.
            Utilities.GetRhinoDocUnitSystemName();
        }

        /// <inheritdoc />
        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        /// <inheritdoc />       
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // Resources are fetched on each access of this property, so the bitmap below is
                // changed before it is handed to Grasshopper.
                Bitmap output = Properties.Resources.StartCompositeBeamDesign;
                // Makes the bitmap's default transparent colour see-through, so the icon's
                // background does not show on the canvas.
                output.MakeTransparent();
                return output;

            }
        }

        /// <inheritdoc />       
        public override Guid ComponentGuid => new Guid("81bc7578-5ba2-4442-acae-8fbd960953a9");

        #endregion
                
        #region Params
        /// <inheritdoc />
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The manager is not used. UpdateParameters clears and registers both the input and
            // output sides, so the input and output hooks each rebuild the whole layout. The
            // second call rebuilds the same layout for the same mode. On a new component the value
            // table is empty, so GetMode yields DisplayDesignInfo.
            UpdateParameters(this.GetMode());
        }

        /// <inheritdoc />
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Same call as in RegisterInputParams. Rebuilding the full layout again gives the same
            // parameters, because GetMode has not changed between the two calls.
            UpdateParameters(this.GetMode());
        }

        /// <summary>
        /// Replaces every input and output with the fixed set for the given mode. Each branch
        /// clears first, so old parameters and the wires on them are dropped. SolveInstance reads
        /// and writes by index, so the order registered here must match the indices used there. A
        /// mode value with no case leaves the parameters as they were, but still raises the change
        /// notice.
        /// </summary>
        private void UpdateParameters(Mode mode)
        {
            // Every layout puts Run at input 0 and Ret at output 0. SolveInstance relies on both
            // positions in every mode.
            switch (mode)
            {
                    case Mode.ViewRevisePreferences:
                    this.Params.Clear();
                    // Registrations without an index are appended. Since Clear ran just before,
                    // Run lands at input 0 and CodeName at input 1.
                    this.Params.RegisterInputParam(RunIn());
                    this.Params.RegisterInputParam(CodeNmIn());
                    this.Params.RegisterOutputParam(RetOut());
                    break;

                    case Mode.SelectDesignGroups:
                    this.Params.Clear();
                    this.Params.RegisterInputParam(RunIn());
                    this.Params.RegisterInputParam(NameIn());
                    this.Params.RegisterInputParam(SelectedIn());
                    this.Params.RegisterOutputParam(RetOut());
                    break;

                    // Inputs are Run, Name, Selected and Type at indices 0 to 3. Type chooses
                    // which of the two API calls SolveInstance makes.
                    case Mode.SelectDesignCombinations:
                    this.Params.Clear();
                    this.Params.RegisterInputParam(RunIn());
                    this.Params.RegisterInputParam(NameIn());
                    this.Params.RegisterInputParam(SelectedIn());
                    this.Params.RegisterInputParam(TypeIn());
                    this.Params.RegisterOutputParam(RetOut());
                    break;

                    case Mode.StartDesignCheck:
                    this.Params.Clear();
                    this.Params.RegisterInputParam(RunIn());
                    this.Params.RegisterOutputParam(RetOut());
                    break;

                    // The 27 outputs here are filled by index in SolveInstance, from 0 to 26.
                    // Output 1 reuses the Name factory, so it echoes the name that was passed to
                    // GetSummaryResults. Outputs 3 to 26 take the 24 arrays returned, in the order
                    // they come back. Inserting or moving one output here without the matching
                    // SetDataList change shifts every later column onto the wrong parameter.
                    case Mode.DisplayDesignInfo:
                    this.Params.Clear();
                    this.Params.RegisterInputParam(RunIn());
                    this.Params.RegisterInputParam(NameIn());
                    this.Params.RegisterInputParam(ItemTypeIn());
                    this.Params.RegisterOutputParam(RetOut(), 0);
                    this.Params.RegisterOutputParam(NameIn(), 1);
                    this.Params.RegisterOutputParam(NumberItemsOut(), 2);
                    // Index 3 takes the first returned array, a string array. Index 7 further down
                    // is the Boolean parameter, matching the bool array at the same position in
                    // the call.
                    this.Params.RegisterOutputParam(DesignSectOut(), 3);
                    this.Params.RegisterOutputParam(BFyOut(), 4);
                    this.Params.RegisterOutputParam(StudDiaOut(), 5);
                    this.Params.RegisterOutputParam(StudLayoutOut(), 6);
                    this.Params.RegisterOutputParam(BeamShorredOut(), 7);
                    this.Params.RegisterOutputParam(BeamCamberOut(), 8);
                    this.Params.RegisterOutputParam(PassFailOut(), 9);
                    this.Params.RegisterOutputParam(ReacLeftOut(), 10);
                    this.Params.RegisterOutputParam(ReacRtOut(), 11);
                    this.Params.RegisterOutputParam(MMaxNegOut(), 12);
                    this.Params.RegisterOutputParam(MMaxPosOut(), 13);
                    this.Params.RegisterOutputParam(PCCOut(), 14);
                    this.Params.RegisterOutputParam(OverallRatioOut(), 15);
                    this.Params.RegisterOutputParam(StudRatioOut(), 16);
                    this.Params.RegisterOutputParam(StrPMRatOut(), 17);
                    this.Params.RegisterOutputParam(ConstPMRatOut(), 18);
                    this.Params.RegisterOutputParam(StrShrRatOut(), 19);
                    this.Params.RegisterOutputParam(ConShrRatOut(), 20);
                    this.Params.RegisterOutputParam(PCDLDfRatOut(), 21);
                    this.Params.RegisterOutputParam(SDLDfRatOut(), 22);
                    this.Params.RegisterOutputParam(LLDfRatOut(), 23);
                    this.Params.RegisterOutputParam(TotCamDfRatOut(), 24);
                    this.Params.RegisterOutputParam(FreqRatOut(), 25);
                    this.Params.RegisterOutputParam(MDampRatOut(), 26);

                    break;

                    case Mode.MakeAutoSelectSectionNull:
                    this.Params.Clear();
                    this.Params.RegisterInputParam(RunIn());
                    this.Params.RegisterInputParam(NameIn());
                    this.Params.RegisterInputParam(ItemTypeIn());
                    this.Params.RegisterOutputParam(RetOut());
                    break;

                    // Inputs are Run, Name, PropName, LastAnalysis and ItemType at indices 0 to 4,
                    // matching the GetData indices in the ChangeDesignSection branch.
                    case Mode.ChangeDesignSection:
                    this.Params.Clear();
                    this.Params.RegisterInputParam(RunIn());
                    this.Params.RegisterInputParam(NameIn());
                    this.Params.RegisterInputParam(PropNameIn());
                    this.Params.RegisterInputParam(LastAnalysisIn());
                    this.Params.RegisterInputParam(ItemTypeIn());
                    this.Params.RegisterOutputParam(RetOut());
                    break;
                    // Output 2 is built by a factory on another component class. It receives the
                    // list of names that VerifySections writes back.
                    case Mode.VerifyAnalysisVsDesignSection:
                    this.Params.Clear();
                    this.Params.RegisterInputParam(RunIn());
                    this.Params.RegisterOutputParam(RetOut(), 0);
                    this.Params.RegisterOutputParam(NumberItemsOut(), 1);
                    this.Params.RegisterOutputParam(SteelFrameDesign.FrameNameParam(), 2);
                    break;

                    // Outputs 0 to 4 are Ret, NumberItems, N1, N2 and the name list. They are
                    // written in that order by the VerifyAllMembersPassed branch.
                    case Mode.VerifyAllMembersPassed:
                    this.Params.Clear();
                    this.Params.RegisterInputParam(RunIn());
                    this.Params.RegisterOutputParam(RetOut(), 0);
                    this.Params.RegisterOutputParam(NumberItemsOut(), 1);
                    this.Params.RegisterOutputParam(N1Out(), 2);
                    this.Params.RegisterOutputParam(N2Out(), 3);
                    this.Params.RegisterOutputParam(SteelFrameDesign.FrameNameParam(), 4);
                    break;

                    case Mode.ResetAllOverwrites:
                    this.Params.Clear();
                    this.Params.RegisterInputParam(RunIn());
                    this.Params.RegisterOutputParam(RetOut());
                    break;

                    case Mode.DeleteDesignResults:
                    this.Params.Clear();
                    this.Params.RegisterInputParam(RunIn());
                    this.Params.RegisterOutputParam(RetOut());
                    break;
            }
            // Tells Grasshopper the parameter set changed, so the component is redrawn with the
            // new inputs and outputs.
            this.Params.OnParametersChanged();
        }

        /// <inheritdoc />
        public bool CanInsertParameter(GH_ParameterSide side, int index)
        {
            // With insertion refused, the zoomable user interface offers no way to add inputs or
            // outputs. Each layout stays exactly as UpdateParameters built it.
            return false;
        }

        /// <inheritdoc />
        public bool CanRemoveParameter(GH_ParameterSide side, int index)
        {
            // Removal is refused for the same reason: the index-based reads in SolveInstance
            // assume the full layout for the mode.
            return false;
        }

        /// <inheritdoc />
        public IGH_Param CreateParameter(GH_ParameterSide side, int index)
        {
            // Not reached through the interface, because CanInsertParameter never allows an
            // insert.
            return null;
        }

        /// <summary>
        /// Builds the layout for the stored mode before the saved parameters are read onto it.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            // The stored mode is read with the same default that GetMode uses. The layout must
            // exist before base.Read, because the saved parameter data is matched onto parameters
            // by position and count.
            UpdateParameters((Mode)Utilities.StoredMode(reader, (int)Mode.DisplayDesignInfo));
            return base.Read(reader);
        }

        /// <inheritdoc />
        public bool DestroyParameter(GH_ParameterSide side, int index)
        {
            // Lets Grasshopper discard a parameter when asked. No extra cleanup is needed, since
            // the component keeps no per-parameter state.
            return true;
        }

        /// <inheritdoc />
        public void VariableParameterMaintenance()
        {
        }
        #endregion

        #region Menu
        /// <inheritdoc />
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            // Read once so each menu item can be checked against the current mode.
            Mode mode = this.GetMode();

            // Adds one checkable item per Mode value. The item that equals the current mode shows
            // a check mark.
            foreach (Mode i in Utilities.GetEnumValues<Mode>())
            {
                // Every item shares one click handler, Menu_ChangeMode. It tells the modes apart
                // by the tag set below.
                ToolStripMenuItem item = Menu_AppendItem(menu, GetModeName(i), Menu_ChangeMode, true, mode == i);
                // GetModeDescription gives null for an undefined mode. The empty string keeps the
                // tooltip blank in that case.
                item.ToolTipText = GetModeDescription(i) ?? "";
                // The Mode stored in the tag is what Menu_ChangeMode casts back to pick the new
                // layout.
                item.Tag = i;
            }
        }

        /// <summary>
        /// Switches the component to the mode picked from the menu. It records undo, rebuilds the
        /// parameters, stores the mode and then recomputes.
        /// </summary>
        private void Menu_ChangeMode(object sender, EventArgs e)
        {
            Mode oldMode = this.GetMode();

            Mode newMode = (Mode)((ToolStripMenuItem)sender).Tag;

            // Choosing the current mode again returns before any undo record or rebuild. A rebuild
            // would clear the parameters and drop their wires for nothing.
            if (oldMode == newMode)
                return;

            // Recorded before anything changes, so undo restores the previous mode together with
            // its parameters and wires.
            this.RecordUndoEvent("Change mode");

            // The layout is rebuilt before the mode is stored. The new parameters are in place
            // when the stored mode next drives GetMode and ValuesChanged.
            UpdateParameters(newMode);
            // The stored value is what GetMode, the menu check marks and saved files read
            // afterwards.
            this.SetMode(newMode);

            // Recomputes with the new layout. Until Run is supplied and true, the new outputs stay
            // empty.
            this.ExpireSolution(true);
        }

        /// <summary>
        /// The value table holds the mode as an int under the key "Mode". When it is absent,
        /// DisplayDesignInfo is assumed, which is the layout a new component starts with.
        /// </summary>
        private Mode GetMode() => (Mode)GetValue("Mode", (int)Mode.DisplayDesignInfo);

        /// <summary>
        /// Gives the menu caption and component message for a mode, or null for a value outside the
        /// enum.
        /// </summary>
        private static string GetModeName(Mode mode)
        {
            switch (mode)
            {
                case Mode.ViewRevisePreferences: return "View/Revise Preferences";
                case Mode.SelectDesignGroups: return "Select Design Groups";
                case Mode.SelectDesignCombinations: return "Select Design Combinations";
                case Mode.StartDesignCheck: return "Start Design/Check";
                case Mode.DisplayDesignInfo: return "Display Design Info";
                case Mode.MakeAutoSelectSectionNull: return "Make Auto Select Section Null";
                case Mode.ChangeDesignSection: return "Change Design Section";
                case Mode.VerifyAnalysisVsDesignSection: return "Verify Analysis vs Design Section";
                case Mode.VerifyAllMembersPassed: return "Verify All Members Passed";
                case Mode.ResetAllOverwrites: return "Reset All Overwrites";
                case Mode.DeleteDesignResults: return "Delete Design Results";
                default: return null;
            }
        }

        /// <summary>
        /// Gives the tooltip for each menu item, naming the SapModel.DesignCompositeBeam call or
        /// calls each mode makes. It returns null for an unlisted value.
        /// </summary>
        private static string GetModeDescription(Mode mode)
        {
            switch (mode)
            {
                case Mode.ViewRevisePreferences: return "CSiAPIv1.SapModel.DesignCompositeBeam.SetCode()";
                case Mode.SelectDesignGroups: return "CSiAPIv1.SapModel.DesignCompositeBeam.SetGroup()";
                case Mode.SelectDesignCombinations: return "CSiAPIv1.SapModel.DesignCompositeBeam.SetComboStrength(),SetComboDeflection()";
                case Mode.StartDesignCheck: return "CSiAPIv1.SapModel.DesignCompositeBeam.StartDesign()";
                case Mode.DisplayDesignInfo: return "CSiAPIv1.SapModel.DesignCompositeBeam.GetSummaryResults()";
                case Mode.MakeAutoSelectSectionNull: return "CSiAPIv1.SapModel.DesignCompositeBeam.SetAutoSelectNull()";
                case Mode.ChangeDesignSection: return "CSiAPIv1.SapModel.DesignCompositeBeam.SetDesignSection()";
                case Mode.VerifyAnalysisVsDesignSection: return "CSiAPIv1.SapModel.DesignCompositeBeam.VerifySections()";
                case Mode.VerifyAllMembersPassed: return "CSiAPIv1.SapModel.DesignCompositeBeam.VerifyPassed()";
                case Mode.ResetAllOverwrites: return "CSiAPIv1.SapModel.DesignCompositeBeam.ResetOverwrites()";
                case Mode.DeleteDesignResults: return "CSiAPIv1.SapModel.DesignCompositeBeam.DeleteResults()";
                default: return null;
            }
        }

        private void SetMode(Mode mode) => SetValue("Mode", (int)mode);

        /// <inheritdoc />
        protected override void ValuesChanged()
        {
            // Shows the current mode's name under the component, so the active layout can be seen
            // without opening the menu.
            this.Message = GetModeName(GetMode());

            // Clears warnings and errors from the component and every input, so messages from a
            // previous mode do not linger after a switch.
            this.ClearRuntimeMessages();
            foreach (IGH_Param i in this.Params.Input)
                i.ClearRuntimeMessages();
        }

        #endregion

        #region SolvingContext
        /// <inheritdoc />
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();

            // Registers this component with Utilities before solving. The Utilities calls made
            // during the solve can then refer to it.
            Utilities.SetGH_ActiveObject(this);

            // The same check is repeated in SolveInstance, which stops there if it fails. Nothing
            // else in this method depends on its result.
            if (!Utilities.SetConversionFactors()) return;

        }

        /// <inheritdoc />
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool flag = false;
            // Input 0 is Run in every layout. A missing or false value leaves every output unset.
            // Because RunIn's persistent value is false, a newly placed component makes no API
            // call until Run is set true.
            if (!DA.GetData(0, ref flag)) { return; }
            if (!flag) { return; }
            if (!Utilities.SetConversionFactors()) { return; }
            // Holds 0 unless a branch below assigns the API's return code. That 0 is what reaches
            // output 0 when no call is made.
            int ret = 0;
            string name = null;
            bool selected = false;
            int itemTypeInt = 0;
            int numberItems = 0;
            string codeName = null;
            // Starts empty because the value is passed by reference, which needs an assigned
            // value. The verify branches receive whatever array the API writes back.
            string[] name2 = new string[0];

            switch (this.GetMode())
            {
                case Mode.ViewRevisePreferences:
                    
                    // CodeName has no persistent value and is not optional, so this mode stops
                    // here until a code name is supplied.
                    if (!DA.GetData(1, ref codeName)) { return; }
                    ret = Utilities.SapModel.DesignCompositeBeam.SetCode( codeName);
                    DA.SetData(0, ret);
                    break;

                case Mode.SelectDesignGroups:
                    
                    // An unset Name stops the solve here. Selected defaults to true through its
                    // persistent data, so it is normally present.
                    if (!DA.GetData(1, ref name)) { return; }
                    if (!DA.GetData(2, ref selected)) { return; }
                    ret = Utilities.SapModel.DesignCompositeBeam.SetGroup(name, selected);
                    DA.SetData(0, ret);
                    break;

                    case Mode.SelectDesignCombinations:

                    int type1 = 0;
                    if (!DA.GetData(1, ref name)) { return; }
                    if (!DA.GetData(2, ref selected)) { return; }
                    if (!DA.GetData(3, ref type1)) { return; }
                    
                    // Type chooses the call. For example, 0 sets a strength combination and 1 sets
                    // a deflection combination. Any other value, such as 2, makes no call, so ret
                    // stays 0 and output 0 shows 0.
                    if (type1 == 0)
                    {
                        ret = Utilities.SapModel.DesignCompositeBeam.SetComboStrength(name, selected);
                    }
                    if (type1 == 1)
                    {
                        ret = Utilities.SapModel.DesignCompositeBeam.SetComboDeflection(name, selected);
                    }
                        DA.SetData(0, ret);
                    break;

                 case Mode.StartDesignCheck:

                    // Takes no inputs besides Run, so each solve with Run true starts the design
                    // again.
                    ret = Utilities.SapModel.DesignCompositeBeam.StartDesign();
                    DA.SetData(0, ret);
                    break;

                 case Mode.DisplayDesignInfo:

                    // Both reads ignore failure. An unset Name stays null and is passed on as is.
                    // ItemType normally arrives as 0 from its persistent value.
                    DA.GetData(1, ref name);
                    DA.GetData(2, ref itemTypeInt);

                    // All 24 arrays start empty only because they are passed by reference. The API
                    // supplies the arrays that are actually output.
                    string[] outputs = new string[0];
                    double[] outputs1 = new double[0];
                    double[] outputs2 = new double[0];
                    string[] outputs3 = new string[0];
                    bool[] outputs4 = new bool[0];
                    double[] outputs5 = new double[0];
                    string[] outputs6 = new string[0];
                    double[] outputs7 = new double[0];
                    double[] outputs8 = new double[0];
                    double[] outputs9 = new double[0];
                    double[] outputs10 = new double[0];
                    double[] outputs11 = new double[0];
                    double[] outputs12 = new double[0];
                    double[] outputs13 = new double[0];
                    double[] outputs14 = new double[0];
                    double[] outputs15 = new double[0];
                    double[] outputs16 = new double[0];
                    double[] outputs17 = new double[0];
                    double[] outputs18 = new double[0];
                    double[] outputs19 = new double[0];
                    double[] outputs20 = new double[0];
                    double[] outputs21 = new double[0];
                    double[] outputs22 = new double[0];
                    double[] outputs23 = new double[0];


                    // Fills numberItems and the 24 arrays in one call. The int item type is cast
                    // to eItemType. With ItemTypeIn's named values, 0 is Object, 1 is Group and 2
                    // is SelectedObjects.
                    ret = Utilities.SapModel.DesignCompositeBeam.GetSummaryResults(name, ref numberItems, ref outputs, ref outputs1, ref outputs2, ref outputs3, ref outputs4, ref outputs5, ref outputs6, ref outputs7, ref outputs8, ref outputs9, ref outputs10, ref outputs11, ref outputs12, ref outputs13, ref outputs14, ref outputs15, ref outputs16, ref outputs17, ref outputs18, ref outputs19, ref outputs20, ref outputs21, ref outputs22, ref outputs23, (eItemType)itemTypeInt);
                    DA.SetData(0, ret);
                    // Echoes the name actually sent, which is null when the Name input was left
                    // unset.
                    DA.SetData(1, name);
                    DA.SetData(2, numberItems);
                    // Each array goes to the output with the same position as in the layout, from
                    // index 3 to 26. ToList comes from System.Linq.
                    DA.SetDataList(3, outputs.ToList());
                    DA.SetDataList(4, outputs1.ToList());
                    DA.SetDataList(5, outputs2.ToList());
                    DA.SetDataList(6, outputs3.ToList());
                    DA.SetDataList(7, outputs4.ToList());
                    DA.SetDataList(8, outputs5.ToList());
                    DA.SetDataList(9, outputs6.ToList());
                    DA.SetDataList(10, outputs7.ToList());
                    DA.SetDataList(11, outputs8.ToList());
                    DA.SetDataList(12, outputs9.ToList());
                    DA.SetDataList(13, outputs10.ToList());
                    DA.SetDataList(14, outputs11.ToList());
                    DA.SetDataList(15, outputs12.ToList());
                    DA.SetDataList(16, outputs13.ToList());
                    DA.SetDataList(17, outputs14.ToList());
                    DA.SetDataList(18, outputs15.ToList());
                    DA.SetDataList(19, outputs16.ToList());
                    DA.SetDataList(20, outputs17.ToList());
                    DA.SetDataList(21, outputs18.ToList());
                    DA.SetDataList(22, outputs19.ToList());
                    DA.SetDataList(23, outputs20.ToList());
                    DA.SetDataList(24, outputs21.ToList());
                    DA.SetDataList(25, outputs22.ToList());
                    DA.SetDataList(26, outputs23.ToList());

                    break;

                    case Mode.MakeAutoSelectSectionNull:
                                        
                    // Name is optional and its failure is ignored, so it may stay null. ItemType
                    // must resolve, but its persistent value of 0 normally supplies it.
                    DA.GetData(1, ref name);
                    if (!DA.GetData(2, ref itemTypeInt)) { return; }
                    ret = Utilities.SapModel.DesignCompositeBeam.SetAutoSelectNull(name, (eItemType)itemTypeInt);
                    DA.SetData(0, ret);
                    break;

                    case Mode.ChangeDesignSection:
                    string PropNameInput = null;
                    bool lastAnalysisInput = false;
                    DA.GetData(1, ref name);
                    // PropName is required and has no persistent value, so this mode stops here
                    // until a section name is given. LastAnalysis defaults to true and ItemType
                    // defaults to 0.
                    if (!DA.GetData(2, ref PropNameInput)) { return; }
                    if (!DA.GetData(3, ref lastAnalysisInput)) { return; }
                    if (!DA.GetData(4, ref itemTypeInt)) { return; }
                    // The four inputs go to the API in the same order as inputs 1 to 4.
                    ret = Utilities.SapModel.DesignCompositeBeam.SetDesignSection(name, PropNameInput, lastAnalysisInput, (eItemType)itemTypeInt);
                    DA.SetData(0, ret);
                    break;

                    case Mode.VerifyAnalysisVsDesignSection:

                    // numberItems and name2 are passed by reference, so the outputs show what the
                    // API wrote back.
                    ret = Utilities.SapModel.DesignCompositeBeam.VerifySections(ref numberItems, ref name2);
                    DA.SetData(0, ret);
                    DA.SetData(1, numberItems);
                    DA.SetDataList(2, name2);

                    break;

                    case Mode.VerifyAllMembersPassed:
                    int OutputN1 = 0;
                    int OutputN2 = 0;
                    // numberItems, both counters and the name list are written back by reference.
                    // They then fill outputs 1 to 4 in that order.
                    ret = Utilities.SapModel.DesignCompositeBeam.VerifyPassed(ref numberItems, ref OutputN1, ref OutputN2, ref name2);
                    DA.SetData(0, ret);
                    DA.SetData(1, numberItems);
                    DA.SetData(2, OutputN1);
                    DA.SetData(3, OutputN2);
                    DA.SetDataList(4, name2);
                    break;

                    case Mode.ResetAllOverwrites:
                    // Like StartDesign and DeleteResults, this takes no arguments, so each solve
                    // with Run true repeats the call on the whole model.
                    ret = Utilities.SapModel.DesignCompositeBeam.ResetOverwrites();
                    DA.SetData(0, ret);
                    break;

                    case Mode.DeleteDesignResults:

                    ret = Utilities.SapModel.DesignCompositeBeam.DeleteResults();
                    DA.SetData(0, ret);
                    break;

            }

            // Runs after every output has been written, so the Ret output carries the code whether
            // or not the check passes.
            if (!Utilities.CheckRet(ret)) { return; }

        }

        /// <inheritdoc />
        protected override void AfterSolveInstance()
        {
            // Adds nothing to the base behaviour. It is kept so the solve hooks appear together.
            base.AfterSolveInstance();
        }
        #endregion

        /// <summary>
        /// Each factory builds a new parameter on every call, so every rebuild in UpdateParameters
        /// gets fresh objects. Run defaults to false, which keeps the component idle until it is
        /// set true.
        /// </summary>
        internal static IGH_Param RunIn() { Param_Boolean param = new Param_Boolean() { Name = "Run?", NickName = @"R?", Description = @"Run?", Access = GH_ParamAccess.item, Optional = false }; param.SetPersistentData(false); return param; }
        /// <summary>
        /// Optional, so modes can read it with GetData and carry on with null when it is unset. It
        /// is also used as output 1 in DisplayDesignInfo.
        /// </summary>
        internal static IGH_Param NameIn() { Param_String param = new Param_String() { Name = "Name", NickName = @"N", Description = @"", Access = GH_ParamAccess.item, Optional = true }; return param; }
        /// <summary>
        /// Not optional and without a default, so ChangeDesignSection cannot solve until it is
        /// connected or set.
        /// </summary>
        internal static IGH_Param PropNameIn() { Param_String param = new Param_String() { Name = "PropName", NickName = @"PN", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        /// <summary>
        /// The named values give a picker for 0, 1 and 2, which SolveInstance casts straight to
        /// eItemType. The persistent 0 means Object when nothing is set.
        /// </summary>
        internal static IGH_Param ItemTypeIn() { Param_Integer param = new Param_Integer() { Name = "ItemType", NickName = @"IT", Description = @"This is one of the following items in the eItemType enumeration. If this item is Objects, the assignment is made to the frame object specified by the Name item. If this item is Group, the assignment is made to all frame objects in the group specified by the Name item. If this item is SelectedObjects, the assignment is made to all selected frame objects and the Name item is ignored.", Access = GH_ParamAccess.item, Optional = true }; param.AddNamedValue("Object, 0", 0); param.AddNamedValue("Group, 1", 1); param.AddNamedValue("SelectedObjects, 2", 2); param.SetPersistentData(0); return param; }
        internal static IGH_Param MyTypeIn() { Param_Integer param = new Param_Integer() { Name = "MyType", NickName = @"MT", Description = @"", Access = GH_ParamAccess.item, Optional = false }; param.AddNamedValue("Specify Point Bracing, 1", 1); param.AddNamedValue("Specify Uniform Bracing, 2", 2); param.SetPersistentData(2); return param; }
        internal static IGH_Param LocIn() { Param_Integer param = new Param_Integer() { Name = "Loc", NickName = @"L", Description = @"", Access = GH_ParamAccess.item, Optional = false }; param.AddNamedValue("Top, 1", 1); param.AddNamedValue("Bottom, 2", 2); param.AddNamedValue("All, 3", 3); param.SetPersistentData(3); return param; }
        internal static IGH_Param Dist1In() { Param_Number param = new Param_Number() { Name = "Dist1", NickName = @"D1", Description = @"", Access = GH_ParamAccess.item, Optional = false }; param.SetPersistentData(0); return param; }
        internal static IGH_Param Dist2In() { Param_Number param = new Param_Number() { Name = "Dist2", NickName = @"D2", Description = @"", Access = GH_ParamAccess.item, Optional = false }; param.SetPersistentData(1); return param; }
        internal static IGH_Param RelDistIn() { Param_Boolean param = new Param_Boolean() { Name = "RelDist", NickName = @"RD", Description = @"", Access = GH_ParamAccess.item, Optional = false }; param.SetPersistentData(true); return param; }
        /// <summary>
        /// Required string with no default. The ViewRevisePreferences branch passes it unchanged to
        /// SetCode.
        /// </summary>
        internal static IGH_Param CodeNmIn() { Param_String param = new Param_String() { Name = "CodeName", NickName = @"CN", Description = @"For ETABS, this is one of the following steel design code names: AISC 360-10, AISC 360 - 05, BS 5950 - 1990, Chinese 2010, CSA S16 - 14, CSA S16 - 09, Eurocode 4 - 2004", Access = GH_ParamAccess.item, Optional = false }; return param; }
        /// <summary>
        /// The named values 0 and 1 are the only ones SolveInstance acts on. It defaults to 0, the
        /// strength call.
        /// </summary>
        internal static IGH_Param TypeIn() { Param_Integer param = new Param_Integer() { Name = "Type", NickName = @"T", Description = @"0 = Strength; 1 = Deflection", Access = GH_ParamAccess.item, Optional = false }; param.AddNamedValue("Strength, 0", 0); param.AddNamedValue("Deflection, 1", 1); param.SetPersistentData(0); return param; }
        /// <summary>
        /// Defaults to true, so SelectDesignGroups and SelectDesignCombinations select the named
        /// item unless this is set to false.
        /// </summary>
        internal static IGH_Param SelectedIn() { Param_Boolean param = new Param_Boolean() { Name = "Selected", NickName = @"S", Description = @"", Access = GH_ParamAccess.item, Optional = false }; param.SetPersistentData(true); return param; }
        /// <summary>
        /// Shared by three modes. It carries the count written back by GetSummaryResults,
        /// VerifySections or VerifyPassed.
        /// </summary>
        internal static IGH_Param NumberItemsOut() { Param_Integer param = new Param_Integer() { Name = "NumberItems", NickName = @"NI", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        internal static IGH_Param SelectedOut() { Param_Boolean param = new Param_Boolean() { Name = "Selected", NickName = @"S", Description = @"", Access = GH_ParamAccess.item, Optional = false }; param.SetPersistentData(true); return param; }
        /// <summary>
        /// Carries OutputN1 from VerifyPassed at output 2. N2Out carries OutputN2 at output 3.
        /// </summary>
        internal static IGH_Param N1Out() { Param_Integer param = new Param_Integer() { Name = "N1", NickName = @"N1", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        internal static IGH_Param N2Out() { Param_Integer param = new Param_Integer() { Name = "N2", NickName = @"N2", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        /// <summary>
        /// Defaults to true and is passed as the third argument to SetDesignSection.
        /// </summary>
        internal static IGH_Param LastAnalysisIn() { Param_Boolean param = new Param_Boolean() { Name = "LastAnalysis", NickName = @"LA", Description = @"", Access = GH_ParamAccess.item, Optional = false }; param.SetPersistentData(true); return param; }
        internal static IGH_Param DesignSectOut() { Param_String param = new Param_String() { Name = "DesignSect", NickName = @"DS", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        internal static IGH_Param BFyOut() { Param_Number param = new Param_Number() { Name = "BeamFy", NickName = @"BFy", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        internal static IGH_Param StudDiaOut() { Param_Number param = new Param_Number() { Name = "StudDia", NickName = @"SD", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        internal static IGH_Param StudLayoutOut() { Param_String param = new Param_String() { Name = "StudLayout", NickName = @"SL", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        /// <summary>
        /// A Boolean parameter, matching the bool array written to output 7.
        /// </summary>
        internal static IGH_Param BeamShorredOut() { Param_Boolean param = new Param_Boolean() { Name = "BeamShored", NickName = @"BS", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        internal static IGH_Param BeamCamberOut() { Param_Number param = new Param_Number() { Name = "BeamCamber", NickName = @"BC", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        /// <summary>
        /// A string parameter, matching the string array written to output 9.
        /// </summary>
        internal static IGH_Param PassFailOut() { Param_String param = new Param_String() { Name = "PassFail", NickName = @"PF", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        internal static IGH_Param ReacLeftOut() { Param_Number param = new Param_Number() { Name = "ReacLeft", NickName = @"RL", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        internal static IGH_Param ReacRtOut() { Param_Number param = new Param_Number() { Name = "ReacRt", NickName = @"RR", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        internal static IGH_Param MMaxNegOut() { Param_Number param = new Param_Number() { Name = "MMaxNeg", NickName = @"MMN", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        internal static IGH_Param MMaxPosOut() { Param_Number param = new Param_Number() { Name = "MMaxPos", NickName = @"MMP", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        internal static IGH_Param PCCOut() { Param_Number param = new Param_Number() { Name = "PCC", NickName = @"PCC", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        internal static IGH_Param OverallRatioOut() { Param_Number param = new Param_Number() { Name = "OverallRatio", NickName = @"OR", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        internal static IGH_Param StudRatioOut() { Param_Number param = new Param_Number() { Name = "StudRatio", NickName = @"SR", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        internal static IGH_Param StrPMRatOut() { Param_Number param = new Param_Number() { Name = "StrPMRat", NickName = @"SPMR", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        internal static IGH_Param ConstPMRatOut() { Param_Number param = new Param_Number() { Name = "ConstPMRat", NickName = @"CPMR", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        internal static IGH_Param StrShrRatOut() { Param_Number param = new Param_Number() { Name = "StrShrRat", NickName = @"SSR", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        internal static IGH_Param ConShrRatOut() { Param_Number param = new Param_Number() { Name = "ConShrRat", NickName = @"CSR", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        internal static IGH_Param PCDLDfRatOut() { Param_Number param = new Param_Number() { Name = "PCDLDfRat", NickName = @"PCDLDR", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        internal static IGH_Param SDLDfRatOut() { Param_Number param = new Param_Number() { Name = "SDLDfRat", NickName = @"SDLDR", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        internal static IGH_Param LLDfRatOut() { Param_Number param = new Param_Number() { Name = "LLDfRat", NickName = @"LLDR", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        internal static IGH_Param TotCamDfRatOut() { Param_Number param = new Param_Number() { Name = "TotCamDfRat", NickName = @"TCDR", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        internal static IGH_Param FreqRatOut() { Param_Number param = new Param_Number() { Name = "FreqRat", NickName = @"FR", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        internal static IGH_Param MDampRatOut() { Param_Number param = new Param_Number() { Name = "MDampRat", NickName = @"MDR", Description = @"", Access = GH_ParamAccess.item, Optional = false }; return param; }
        /// <summary>
        /// Output 0 of every layout. It receives ret, which is the API's return code or the initial
        /// 0 when no call was made.
        /// </summary>
        internal static IGH_Param RetOut() { Param_Integer param = new Param_Integer() { Name = "Ret", NickName = @"R", Description = @"Ret", Access = GH_ParamAccess.item, Optional = false }; return param; }

        /// <summary>
        /// Operating modes of the component.
        /// </summary>
        public enum Mode : int
        {
            /// <summary>
            /// The int values are stored in the value table and in saved files, and read back
            /// through GetMode and Read. Renumbering a member would load existing components in a
            /// different mode.
            /// </summary>
            ViewRevisePreferences = 0,
            SelectDesignGroups = 1,
            SelectDesignCombinations = 2,
            StartDesignCheck = 3,
            DisplayDesignInfo = 4,
            MakeAutoSelectSectionNull = 5,
            ChangeDesignSection = 6,
            VerifyAnalysisVsDesignSection = 7,
            VerifyAllMembersPassed = 8,
            ResetAllOverwrites = 9,
            /// <summary>
            /// A new member needs its own case in UpdateParameters, GetModeName, GetModeDescription
            /// and SolveInstance. Without one, its menu item has a null caption and it gives no
            /// layout or action.
            /// </summary>
            DeleteDesignResults = 10,
        }
    }
}
