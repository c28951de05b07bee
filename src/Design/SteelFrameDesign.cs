/*
 * A Grasshopper component that drives steel frame design through the CSi API, with one operation
 * chosen at a time from the component's context menu. The chosen mode is stored as an integer in
 * the component's value table; UpdateParameters rebuilds every input and output to fit it, and
 * SolveInstance switches on the same mode to read those inputs by index and call the matching API
 * method. Nothing is sent to the model unless the Run input is true and the unit conversion
 * factors are set. Each branch writes the API return code to output 0 before anything else, and
 * any arrays the API fills are written out as lists.
 */
using CSiAPIv1;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using System;
using System.Linq;
using System.Windows.Forms;
using GH_IO.Serialization;

//Code references
//If you have any question, Please visit offical CSI API Documentation 
//https://wiki.csiamerica.com/display/kb/API+Homepage

namespace Kudu.Design
{
    /// <summary>
    /// Keeps the component's input and output layout in step with the selected mode. It reports
    /// that parameters can't be inserted or removed, so the layout changes only through the mode
    /// menu.
    /// </summary>
    public class SteelFrameDesign : GH_Component, IGH_VariableParameterComponent
    {
        /// <summary>
        /// The base arguments are the display name, nickname, description, tab and panel. The unit
        /// system call is made only for its effect; its result is discarded.
        /// </summary>
        public SteelFrameDesign()
          : base("Steel Frame Design*", "StlFrmDsgn*", "CSiAPIv1.SapModel.DesignSteel.", "Kudu", "=Design")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // MakeTransparent is called on the bitmap each time the icon is read, before it is
                // returned.
                System.Drawing.Bitmap icon = Properties.Resources.StartSteelDesign;
                icon.MakeTransparent();
                return icon;
            }
        }

        /// <summary>
        /// Grasshopper uses this identifier to match saved definitions to this class, so it has to
        /// stay fixed.
        /// </summary>
        public override Guid ComponentGuid => new Guid("81bc7578-5ba2-4442-acae-8fbd960953a7");

        /// <summary>
        /// pManager is not used. UpdateParameters clears and registers both inputs and outputs, so
        /// this and RegisterOutputParams each build the full layout for the stored mode. The second
        /// call rebuilds the same layout.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // GetMode falls back to DisplayDesignInfo when no mode has been stored yet, so a new
            // component starts in that layout.
            UpdateParameters(GetMode());
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            UpdateParameters(GetMode());
        }

        /// <summary>
        /// Every case clears all parameters first and then registers them at fixed indices.
        /// SolveInstance reads and writes by those same indices, so a parameter added or reordered
        /// here has to be matched in the SolveInstance case for that mode. Run always sits at input
        /// 0 and Ret at output 0.
        /// </summary>
        private void UpdateParameters(Mode mode)
        {
            switch (mode)
            {
                
                case Mode.ViewRevisePreferences:
                    // Clearing drops any wires on the old parameters, so switching modes
                    // disconnects the inputs.
                    Params.Clear();
                    Params.RegisterInputParam(RunParam(), 0);
                    Params.RegisterInputParam(CodeNameParam(), 1);
                    Params.RegisterOutputParam(RetParam());
                    break;
                case Mode.LateralBracing:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam(), 0);
                    Params.RegisterInputParam(NameParam(), 1);
                    Params.RegisterInputParam(MyTypeParam(), 2);
                    Params.RegisterInputParam(LocParam(), 3);
                    Params.RegisterInputParam(Dist1Param(), 4);
                    Params.RegisterInputParam(Dist2Param(), 5);
                    Params.RegisterInputParam(RelDistParam(), 6);
                    Params.RegisterInputParam(ItemTypeParam(), 7);
                    Params.RegisterOutputParam(RetParam());
                    break;
                case Mode.SelectDesignGroups:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam(), 0);
                    Params.RegisterInputParam(NameParam(), 1);
                    Params.RegisterInputParam(SelectedParam(), 2);
                    Params.RegisterOutputParam(RetParam());
                    break;
                case Mode.SelectDesignCombinations:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam(), 0);
                    Params.RegisterInputParam(NameParam(), 1);
                    Params.RegisterInputParam(SelectedParam(), 2);
                    Params.RegisterInputParam(ComboTypeParam(), 3);
                    Params.RegisterOutputParam(RetParam());
                    break;
                case Mode.StartDesignCheck:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam(), 0);
                    Params.RegisterOutputParam(RetParam());
                    break;
                case Mode.DisplayDesignInfo:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam(), 0);
                    Params.RegisterInputParam(NameParam(), 1);
                    Params.RegisterInputParam(ItemTypeParam(), 2);
                    // This is the only mode with many outputs. Outputs 3 to 14 receive the arrays
                    // that GetSummaryResults_2 fills, and the same index in each array refers to
                    // the same frame.
                    Params.RegisterOutputParam(RetParam(), 0);
                    Params.RegisterOutputParam(NameParam(), 1);
                    Params.RegisterOutputParam(NumberItemsParam(), 2);
                    Params.RegisterOutputParam(FrameTypeParam(), 3);
                    Params.RegisterOutputParam(DesignSectParam(), 4);
                    Params.RegisterOutputParam(StatusParam(), 5);
                    Params.RegisterOutputParam(PMMComboParam(), 6);
                    Params.RegisterOutputParam(PMMRatioParam(), 7);
                    Params.RegisterOutputParam(PRatioParam(), 8);
                    Params.RegisterOutputParam(MMajRatioParam(), 9);
                    Params.RegisterOutputParam(MMinRatioParam(), 10);
                    Params.RegisterOutputParam(VMajComboParam(), 11);
                    Params.RegisterOutputParam(VMajRatioParam(), 12);
                    Params.RegisterOutputParam(VMinComboParam(), 13);
                    Params.RegisterOutputParam(VMinRatioParam(), 14);
                    break;
                case Mode.MakeAutoSelectSectionNull:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam(), 0);
                    Params.RegisterInputParam(NameParam(), 1);
                    Params.RegisterInputParam(ItemTypeParam(), 2);
                    Params.RegisterOutputParam(RetParam());
                    break;
                case Mode.ChangeDesignSection:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam(), 0);
                    Params.RegisterInputParam(NameParam(), 1);
                    Params.RegisterInputParam(PropNameParam(), 2);
                    Params.RegisterInputParam(LastAnalysisParam(), 3);
                    Params.RegisterInputParam(ItemTypeParam(), 4);
                    Params.RegisterOutputParam(RetParam());
                    break;
                case Mode.VerifyAnalysisVsDesignSection:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam(), 0);
                    Params.RegisterOutputParam(RetParam(), 0);
                    Params.RegisterOutputParam(NumberItemsParam(), 1);
                    Params.RegisterOutputParam(FrameNameParam(), 2);
                    break;
                case Mode.VerifyAllMembersPassed:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam(), 0);
                    Params.RegisterOutputParam(RetParam(), 0);
                    Params.RegisterOutputParam(NumberItemsParam(), 1);
                    Params.RegisterOutputParam(N1Param(), 2);
                    Params.RegisterOutputParam(N2Param(), 3);
                    Params.RegisterOutputParam(FrameNameParam(), 4);
                    break;
                case Mode.ResetAllOverwrites:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam(), 0);
                    Params.RegisterOutputParam(RetParam());
                    break;
                case Mode.DeleteDesignResults:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam(), 0);
                    Params.RegisterOutputParam(RetParam());
                    break;
            }

            // Tells Grasshopper the parameter set has changed so the component's layout is
            // redrawn.
            Params.OnParametersChanged();
        }

        #region VariableParameterMaintenance methods

        /// <summary>
        /// Returning false here and in CanRemoveParameter keeps the user from adding or removing
        /// parameters by hand. Only the mode menu changes the layout.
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
        /// No parameter is ever created through this route because insertion is refused.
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
            // The stored mode is read from the file first. The layout has to exist before
            // base.Read restores the saved parameters, or the saved data would have no matching
            // slots. The fallback again is DisplayDesignInfo.
            UpdateParameters((Mode)Utilities.StoredMode(reader, (int)Mode.DisplayDesignInfo));
            return base.Read(reader);
        }

        public bool DestroyParameter(GH_ParameterSide side, int index)
        {
            return true;
        }

        /// <summary>
        /// Nothing to maintain here, because every parameter comes fully set up from its factory
        /// method.
        /// </summary>
        public void VariableParameterMaintenance()
        {

        }

        #endregion

        /// <summary>
        /// Adds one checkable menu item per Mode value and ticks the current one. The Tag carries
        /// the Mode so Menu_ChangeMode can read it back without matching text.
        /// </summary>
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            Mode current = GetMode();
            foreach (var value in Utilities.GetEnumValues<Mode>())
            {
                ToolStripMenuItem menuItem = Menu_AppendItem(menu, GetModeName(value), Menu_ChangeMode, true, current == value);
                // GetModeDescription returns null for a value it doesn't list, and ?? turns that
                // into an empty tooltip. For listed modes the tooltip names the API call the mode
                // makes.
                menuItem.ToolTipText = GetModeDescription(value) ?? "";
                menuItem.Tag = value;
            }
        }

        /// <summary>
        /// The undo record comes before any change so that undo brings back the earlier layout and
        /// mode. The layout is built from the new mode passed in as an argument, so it doesn't
        /// matter that the stored mode still holds the old value at that point.
        /// </summary>
        private void Menu_ChangeMode(Object sender, EventArgs e)
        {
            Mode current = GetMode();
            Mode _new = (Mode)(((ToolStripMenuItem)sender).Tag);

            if (current == _new)
                return; // nothing to do

            this.RecordUndoEvent("Change mode");
            UpdateParameters(_new);
            // The mode is stored so that GetMode, SolveInstance and the next Read all agree with
            // the new layout.
            SetMode(_new);

            // ExpireSolution(true) asks for a new solution right away, so the new mode runs
            // against the fresh inputs.
            this.ExpireSolution(true);
        }

        /// <summary>
        /// The mode is kept as an int under the key "Mode", and the cast back relies on the Mode
        /// enum's numeric values. For example, a stored 5 reads back as DisplayDesignInfo.
        /// </summary>
        private Mode GetMode()
        {
            return (Mode)GetValue("Mode", (int)Mode.DisplayDesignInfo);
        }

        /// <summary>
        /// These labels appear both as the menu text and as the component's Message. An unknown
        /// value gives null.
        /// </summary>
        private static string GetModeName(Mode mode)
        {
            switch (mode)
            {
                case Mode.ViewRevisePreferences: return "View/Revise Preferences";
                case Mode.LateralBracing: return "Lateral Bracing";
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

        private static string GetModeDescription(Mode mode)
        {
            switch (mode)
            {
                case Mode.ViewRevisePreferences: return "CSiAPIv1.SapModel.DesignSteel.SetCode()";
                case Mode.LateralBracing: return "CSiAPIv1.SapModel.FrameObj.SetLateralBracing()";
                case Mode.SelectDesignGroups: return "CSiAPIv1.SapModel.DesignSteel.SetGroup()";
                case Mode.SelectDesignCombinations: return "CSiAPIv1.SapModel.DesignSteel.SetComboStrength(),SetComboDeflection()";
                case Mode.StartDesignCheck: return "CSiAPIv1.SapModel.DesignSteel.StartDesign()";
                case Mode.DisplayDesignInfo: return "CSiAPIv1.SapModel.DesignSteel.GetSummaryResults_2()";
                case Mode.MakeAutoSelectSectionNull: return "CSiAPIv1.SapModel.DesignSteel.SetAutoSelectNull()";
                case Mode.ChangeDesignSection: return "CSiAPIv1.SapModel.DesignSteel.SetDesignSection()";
                case Mode.VerifyAnalysisVsDesignSection: return "CSiAPIv1.SapModel.DesignSteel.VerifySections()";
                case Mode.VerifyAllMembersPassed: return "CSiAPIv1.SapModel.DesignSteel.VerifyPassed()";
                case Mode.ResetAllOverwrites: return "CSiAPIv1.SapModel.DesignSteel.ResetOverwrites()";
                case Mode.DeleteDesignResults: return "CSiAPIv1.SapModel.DesignSteel.DeleteResults()";
                default: return null;
            }
        }

        /// <summary>
        /// The int is written to the component's value table. That table is what GetMode and saved
        /// files read back, and changing it leads to ValuesChanged.
        /// </summary>
        private void SetMode(Mode mode)
        {
            SetValue("Mode", (int)mode);
        }

        /// <summary>
        /// Grasshopper calls this when a stored value changes. It shows the new mode under the
        /// component and clears runtime messages left by the previous mode on the component and its
        /// inputs.
        /// </summary>
        protected override void ValuesChanged()
        {
            Message = GetModeName(GetMode());
            ClearRuntimeMessages();
            foreach (var input in Params.Input)
                input.ClearRuntimeMessages();
        }

        /// <summary>
        /// Registers this component with Utilities as the active object before solving. Conversion
        /// factors are also set here, before any SolveInstance call.
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
            bool runAgain = Utilities.SetConversionFactors();
        }

        /// <summary>
        /// Runs only while Utilities reports an attached model, and restores that model's present
        /// units after the solve.
        /// </summary>
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
            if (Utilities.IsAttached())
            {
                Utilities.SetSapModelTempPresentUnits();
            }
        }

        /// <summary>
        /// Run at input 0 gates every mode. It returns without setting outputs when Run is missing
        /// or false, or when the conversion factors can't be set. After that the inputs are read by
        /// the indices UpdateParameters gave the current mode.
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
            if (!Utilities.SetConversionFactors())
            {
                return;
            }

            // These are shared across cases. Each starts empty or zero, so a mode that doesn't
            // touch one still passes a defined value to the API or the outputs.
            int ret = 0;
            string name = null;
            bool selected = false;
            int itemType = 0;
            int numberItems = 0;
            string[] frameNames = new string[] { };

            switch (GetMode())
            {
                case Mode.ViewRevisePreferences:
                    string codeName = null;
                    // CodeName has no default value, so if nothing is connected the method returns
                    // here without calling SetCode.
                    if (!DA.GetData(1, ref codeName))
                    {
                        return;
                    }
                    ret = Utilities.SapModel.DesignSteel.SetCode(codeName);
                    DA.SetData(0, ret);
                    break;
                case Mode.LateralBracing:
                    int myType = 0;
                    int loc = 0;
                    double dist1 = 0d;
                    double dist2 = 0d;
                    bool relDist = false;
                    // None of these reads is checked. An input with no data keeps the local
                    // default shown above, while connected or default parameter values overwrite
                    // it.
                    DA.GetData(1, ref name);
                    DA.GetData(2, ref myType);
                    DA.GetData(3, ref loc);
                    DA.GetData(4, ref dist1);
                    DA.GetData(5, ref dist2);
                    DA.GetData(6, ref relDist);
                    DA.GetData(7, ref itemType);
                    // itemType is cast straight to eItemType. The ItemType input's named values
                    // give 0 for Object, 1 for Group and 2 for SelectedObjects.
                    ret = Utilities.SapModel.FrameObj.SetLateralBracing(name, myType, loc, dist1, dist2, relDist, (eItemType)itemType);
                    DA.SetData(0, ret);
                    break;
                case Mode.SelectDesignGroups:
                    if (!DA.GetData(1, ref name))
                    {
                        return;
                    }
                    if (!DA.GetData(2, ref selected))
                    {
                        return;
                    }
                    ret = Utilities.SapModel.DesignSteel.SetGroup(name, selected);
                    DA.SetData(0, ret);
                    break;
                case Mode.SelectDesignCombinations:
                    int comboType = 0;
                    if (!DA.GetData(1, ref name))
                    {
                        return;
                    }
                    if (!DA.GetData(2, ref selected))
                    {
                        return;
                    }
                    if (!DA.GetData(3, ref comboType))
                    {
                        return;
                    }
                    // The Type input picks the API call. For example, Type 1 with Name "COMB1" and
                    // Selected true calls SetComboDeflection("COMB1", true).
                    if(comboType == 0)
                    {
                        ret = Utilities.SapModel.DesignSteel.SetComboStrength(name, selected);
                    }
                    if (comboType == 1)
                    {
                        ret = Utilities.SapModel.DesignSteel.SetComboDeflection(name, selected);
                    }
                    DA.SetData(0, ret);
                    break;
                case Mode.StartDesignCheck:
                    ret = Utilities.SapModel.DesignSteel.StartDesign();
                    DA.SetData(0, ret);
                    break;
                case Mode.DisplayDesignInfo:
                    string[] frameType = new string[] { };
                    string[] designSect = new string[] { };
                    string[] status = new string[] { };
                    string[] pmmCombo = new string[] { };
                    double[] pmmRatio = new double[] { };
                    double[] pRatio = new double[] { };
                    double[] mMajRatio = new double[] { };
                    double[] mMinRatio = new double[] { };
                    string[] vMajCombo = new string[] { };
                    double[] vMajRatio = new double[] { };
                    string[] vMinCombo = new string[] { };
                    double[] vMinRatio = new double[] { };
                    // Name is optional here, so name stays null if nothing is connected. The item
                    // type is still passed to the API, which uses it together with name.
                    DA.GetData(1, ref name);
                    DA.GetData(2, ref itemType);
                    // The API resizes and fills these arrays by ref and sets numberItems. Their
                    // starting empty arrays only serve as placeholders until the call returns.
                    ret = Utilities.SapModel.DesignSteel.GetSummaryResults_2(name, ref numberItems, ref frameType, ref designSect, ref status, ref pmmCombo, ref pmmRatio, ref pRatio, ref mMajRatio, ref mMinRatio, 
                        ref vMajCombo, ref vMajRatio, ref vMinCombo, ref vMinRatio, (eItemType)itemType);
                    DA.SetData(0, ret);
                    // The input name is echoed back on output 1 so the results stay tied to the
                    // name they were requested for.
                    DA.SetData(1, name);
                    DA.SetData(2, numberItems);
                    // The arrays are written as lists so each frame's values come out as separate
                    // items.
                    DA.SetDataList(3, frameType.ToList());
                    DA.SetDataList(4, designSect.ToList());
                    DA.SetDataList(5, status.ToList());
                    DA.SetDataList(6, pmmCombo.ToList());
                    DA.SetDataList(7, pmmRatio.ToList());
                    DA.SetDataList(8, pRatio.ToList());
                    DA.SetDataList(9, mMajRatio.ToList());
                    DA.SetDataList(10, mMinRatio.ToList());
                    DA.SetDataList(11, vMajCombo.ToList());
                    DA.SetDataList(12, vMajRatio.ToList());
                    DA.SetDataList(13, vMinCombo.ToList());
                    DA.SetDataList(14, vMinRatio.ToList());
                    break;
                case Mode.MakeAutoSelectSectionNull:
                    DA.GetData(1, ref name);
                    // Name is read without a check, but the item type must be present; otherwise
                    // nothing is sent to the model.
                    if (!DA.GetData(2, ref itemType))
                    {
                        return;
                    }
                    ret = Utilities.SapModel.DesignSteel.SetAutoSelectNull(name, (eItemType)itemType);
                    DA.SetData(0, ret);
                    break;
                case Mode.ChangeDesignSection:
                    string propName = null;
                    bool lastAnalysis = false;
                    // Name may be missing, but PropName, LastAnalysis and ItemType must each
                    // supply data before SetDesignSection is called.
                    DA.GetData(1, ref name);
                    if (!DA.GetData(2, ref propName))
                    {
                        return;
                    }
                    if (!DA.GetData(3, ref lastAnalysis))
                    {
                        return;
                    }
                    if (!DA.GetData(4, ref itemType))
                    {
                        return;
                    }
                    ret = Utilities.SapModel.DesignSteel.SetDesignSection(name, propName, lastAnalysis, (eItemType)itemType);
                    DA.SetData(0, ret);
                    break;
                // Fills numberItems and frameNames with the frames whose analysis and design
                // sections differ.
                case Mode.VerifyAnalysisVsDesignSection:
                    // No inputs beyond Run are used. Both values come back through the ref
                    // arguments.
                    ret = Utilities.SapModel.DesignSteel.VerifySections(ref numberItems, ref frameNames);
                    DA.SetData(0, ret);
                    DA.SetData(1, numberItems);
                    DA.SetDataList(2, frameNames);
                    break;
                //(Modified from C:\Program Files\Computers and Structures\SAP2000 22\SAP2000v1.chm)
                case Mode.VerifyAllMembersPassed:
                    // n1 and n2 start at zero and are filled by VerifyPassed alongside the count
                    // and the frame names. They are output unchanged at indices 2 and 3.
                    int n1 = 0;
                    int n2 = 0;
                    ret = Utilities.SapModel.DesignSteel.VerifyPassed(ref numberItems, ref n1, ref n2, ref frameNames);
                    DA.SetData(0, ret);
                    DA.SetData(1, numberItems);
                    DA.SetData(2, n1);
                    DA.SetData(3, n2);
                    DA.SetDataList(4, frameNames);
                    break;
                case Mode.ResetAllOverwrites:
                    // This and DeleteDesignResults take no inputs beyond Run and act on the whole
                    // model.
                    ret = Utilities.SapModel.DesignSteel.ResetOverwrites();
                    DA.SetData(0, ret);
                    break;
                case Mode.DeleteDesignResults:
                    ret = Utilities.SapModel.DesignSteel.DeleteResults();
                    DA.SetData(0, ret);
                    break;
            }
            // Every branch that reaches here has already written ret to output 0, so whatever
            // CheckRet does with a nonzero code, the Ret output still carries it. Both paths end
            // the method the same way.
            if(!Utilities.CheckRet(ret))
            {
                return;
            }
            return;
        }

        /// <summary>
        /// The numeric value of each member is what gets stored under "Mode" and in saved files.
        /// Reordering or inserting members would make existing components open in a different mode.
        /// For example, stored value 5 is DisplayDesignInfo only while it keeps that position.
        /// </summary>
        public enum Mode
        {
            ViewRevisePreferences,
            LateralBracing,
            SelectDesignGroups,
            SelectDesignCombinations,
            StartDesignCheck,
            DisplayDesignInfo,
            MakeAutoSelectSectionNull,
            ChangeDesignSection,
            VerifyAnalysisVsDesignSection,
            VerifyAllMembersPassed,
            ResetAllOverwrites,
            DeleteDesignResults,
        }

        #region
        /// <summary>
        /// Run defaults to false, so a newly placed component does nothing to the model until Run
        /// is set to true.
        /// </summary>
        internal static IGH_Param RunParam()
        {
            Grasshopper.Kernel.Parameters.Param_Boolean param = new Grasshopper.Kernel.Parameters.Param_Boolean();
            param.Name = "Run?";
            param.NickName = "R?";
            param.Description = "Run?";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.SetPersistentData(false);
            return param;
        }

        /// <summary>
        /// Optional, so a missing Name reaches SolveInstance as null rather than turning the
        /// component into a warning state. Some modes then stop, and others pass null to the API.
        /// </summary>
        internal static IGH_Param NameParam()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "Name";
            param.NickName = "N";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            return param;
        }

        internal static IGH_Param PropNameParam()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "PropName";
            param.NickName = "PN";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }

        /// <summary>
        /// The named values match eItemType as cast in SolveInstance. The default 0 makes a single
        /// named object the target unless changed.
        /// </summary>
        internal static IGH_Param ItemTypeParam()
        {
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            param.Name = "ItemType";
            param.NickName = "IT";
            param.Description = "This is one of the following items in the eItemType enumeration. If this item is Objects, the assignment is made to the frame object specified by the Name item. If this item is Group, the assignment is made to all frame objects in the group specified by the Name item. If this item is SelectedObjects, the assignment is made to all selected frame objects and the Name item is ignored.";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            param.AddNamedValue("Object, 0", Convert.ToInt32(0));
            param.AddNamedValue("Group, 1", Convert.ToInt32(1));
            param.AddNamedValue("SelectedObjects, 2", Convert.ToInt32(2));
            param.SetPersistentData(0);
            return param;
        }

        /// <summary>
        /// Only 1 and 2 are offered as named values. The default is 2, uniform bracing.
        /// </summary>
        internal static IGH_Param MyTypeParam()
        {
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            param.Name = "MyType";
            param.NickName = "MT";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.AddNamedValue("Specify Point Bracing, 1", Convert.ToInt32(1));
            param.AddNamedValue("Specify Uniform Bracing, 2", Convert.ToInt32(2));
            param.SetPersistentData(2);
            return param;
        }

        /// <summary>
        /// The default 3 is the "All" entry among the three offered locations.
        /// </summary>
        internal static IGH_Param LocParam()
        {
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            param.Name = "Loc";
            param.NickName = "L";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.AddNamedValue("Top, 1", 1);
            param.AddNamedValue("Bottom, 2", 2);
            param.AddNamedValue("All, 3", 3);
            param.SetPersistentData(3);
            return param;
        }

        /// <summary>
        /// Dist1 defaults to 0 and Dist2 to 1, with RelDist defaulting to true. These are the
        /// values LateralBracing sends when the inputs are left alone.
        /// </summary>
        internal static IGH_Param Dist1Param()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "Dist1";
            param.NickName = "D1";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.SetPersistentData(0);
            return param;
        }

        internal static IGH_Param Dist2Param()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "Dist2";
            param.NickName = "D2";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.SetPersistentData(1);
            return param;
        }

        internal static IGH_Param RelDistParam()
        {
            Grasshopper.Kernel.Parameters.Param_Boolean param = new Grasshopper.Kernel.Parameters.Param_Boolean();
            param.Name = "RelDist";
            param.NickName = "RD";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.SetPersistentData(true);
            return param;
        }

        /// <summary>
        /// There is no default code name, so this input has to be supplied for
        /// ViewRevisePreferences to make any call.
        /// </summary>
        internal static IGH_Param CodeNameParam()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "CodeName";
            param.NickName = "CN";
            param.Description = "For ETABS, this is one of the following steel design code names: AISC 360 - 10, AISC 360 - 05, AISC LRFD 93, AISC ASD 89, AS 4100 - 1998, BS 5950 - 2000, Chinese 2010, Chinese 2018, CSA S16 - 14, CSA S16 - 09, Eurocode 3 - 2005, IS 800:2007, Italian NTC 2018, Italian NTC 2008, KBC 2009, NZS 3404:1997, SP 16.13330.2017";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }

        /// <summary>
        /// Only 0 and 1 are handled in SolveInstance, matching the two named values. The default is
        /// 0, strength.
        /// </summary>
        internal static IGH_Param ComboTypeParam()
        {
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            param.Name = "Type";
            param.NickName = "T";
            param.Description = "0 = Strength; 1 = Deflection";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.AddNamedValue("Strength, 0", 0);
            param.AddNamedValue("Deflection, 1", 1);
            param.SetPersistentData(0);
            return param;
        }
        /// <summary>
        /// Defaults to true, so connecting only a name adds that group or combination to the
        /// selection.
        /// </summary>
        internal static IGH_Param SelectedParam()
        {
            Grasshopper.Kernel.Parameters.Param_Boolean param = new Grasshopper.Kernel.Parameters.Param_Boolean();
            param.Name = "Selected";
            param.NickName = "S";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.SetPersistentData(true);
            return param;
        }

        /// <summary>
        /// Used only as an output for the count the API reports, and shared by three modes.
        /// </summary>
        internal static IGH_Param NumberItemsParam()
        {
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            param.Name = "NumberItems";
            param.NickName = "NI";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }

        /// <summary>
        /// Builds a Boolean parameter with the same settings as SelectedParam.
        /// </summary>
        internal static IGH_Param SelectedOutputParam()
        {
            Grasshopper.Kernel.Parameters.Param_Boolean param = new Grasshopper.Kernel.Parameters.Param_Boolean();
            param.Name = "Selected";
            param.NickName = "S";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.SetPersistentData(true);
            return param;
        }

        /// <summary>
        /// N1 and N2 carry the two counts VerifyPassed returns, and are shown without further
        /// processing.
        /// </summary>
        internal static IGH_Param N1Param()
        {
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            param.Name = "N1";
            param.NickName = "N1";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            return param;
        }

        internal static IGH_Param N2Param()
        {
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            param.Name = "N2";
            param.NickName = "N2";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            return param;
        }

        /// <summary>
        /// Defaults to true, and is passed as the third argument of SetDesignSection.
        /// </summary>
        internal static IGH_Param LastAnalysisParam()
        {
            Grasshopper.Kernel.Parameters.Param_Boolean param = new Grasshopper.Kernel.Parameters.Param_Boolean();
            param.Name = "LastAnalysis";
            param.NickName = "LA";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.SetPersistentData(true);
            return param;
        }

        /// <summary>
        /// Used only as an output. It receives the frameNames array that VerifySections or
        /// VerifyPassed fills.
        /// </summary>
        internal static IGH_Param FrameNameParam()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "FrameName";
            param.NickName = "FN";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            return param;
        }

        /// <summary>
        /// This output and the result outputs after it are declared with item access, while
        /// SolveInstance writes whole lists to them with SetDataList.
        /// </summary>
        internal static IGH_Param FrameTypeParam()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "FrameType";
            param.NickName = "FT";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            return param;
        }

        internal static IGH_Param DesignSectParam()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "DesignSect";
            param.NickName = "DS";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            return param;
        }

        internal static IGH_Param StatusParam()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "Status";
            param.NickName = "S";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            return param;
        }

        internal static IGH_Param PMMComboParam()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "PMMCombo";
            param.NickName = "PMMC";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            return param;
        }

        internal static IGH_Param PMMRatioParam()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "PMMRatio";
            param.NickName = "PMMR";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            return param;
        }

        internal static IGH_Param PRatioParam()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "PRatio";
            param.NickName = "PR";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            return param;
        }

        internal static IGH_Param MMajRatioParam()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "MMajRatio";
            param.NickName = "MMR";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            return param;
        }

        internal static IGH_Param MMinRatioParam()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "MMinRatio";
            param.NickName = "MMR";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            return param;
        }

        internal static IGH_Param VMajComboParam()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "VMajCombo";
            param.NickName = "VMC";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            return param;
        }

        internal static IGH_Param VMajRatioParam()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "VMajRatio";
            param.NickName = "VMR";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            return param;
        }

        internal static IGH_Param VMinComboParam()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "VMinCombo";
            param.NickName = "VMC";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            return param;
        }

        internal static IGH_Param VMinRatioParam()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "VMinRatio";
            param.NickName = "VMR";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            return param;
        }

        /// <summary>
        /// Every mode registers this as output 0 and writes the raw return code from the API call
        /// into it.
        /// </summary>
        internal static IGH_Param RetParam()
        {
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            param.Name = "Ret";
            param.NickName = "R";
            param.Description = "Ret";
            param.Access = GH_ParamAccess.item;
            return param;
        }
        #endregion
    }
}
