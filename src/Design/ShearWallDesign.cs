/*
 * Reads shear wall design summary results from the attached CSi model and sends them to the
 * component's outputs. It has two modes, pier results and spandrel results, and the mode is stored
 * as an integer under the "Mode" key. UpdateParameters rebuilds the whole input and output layout
 * for a mode. It runs on registration, on a menu change and before a saved file's parameters are
 * read back. On each solution, BeforeSolveInstance prepares messages and unit factors, and
 * SolveInstance calls the API for the current mode and writes every returned array to an output
 * index. AfterSolveInstance then resets the model's units if a model is attached. The output
 * indices written in SolveInstance must match the registration order in UpdateParameters for the
 * same mode.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Kudu.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using GH_IO.Serialization;

namespace Kudu.Design
{
    /// <summary>
    /// Implementing IGH_VariableParameterComponent is what lets UpdateParameters clear and
    /// re-register parameters at runtime. The interface methods below still stop the user from
    /// inserting or removing parameters on the canvas.
    /// </summary>
    public class ShearWallDesign : GH_Component, IGH_VariableParameterComponent
    {   // Name, Abbreviation, Description (null), SubCategory (Tools available)
        /// <summary>
        /// The description string passed to the base constructor names the API path, so the
        /// component tooltip shows where the results come from.
        /// </summary>
        public ShearWallDesign()
          : base("Shear Wall Design*", "ShrWllDsgn*", "CSiAPIv1.SapModel.DesignShearWall.", "Kudu", "=Design")
        {
            // Runs once per instance, when the component is created and before any solve; the
            // constructor keeps nothing from it.
            Utilities.GetRhinoDocUnitSystemName();
        }

        // Set exposure level
        public override GH_Exposure Exposure { get => GH_Exposure.quarternary; }
        // Set icon
        protected override Bitmap Icon
        {   
            get 
            {
                // The icon comes from the same resource used for wall section definitions.
                Bitmap icon = Resources.DefineWallSections;
                // Transparency is applied every time the getter runs, to whatever bitmap the
                // resource property returns.
                icon.MakeTransparent();
                return icon;
            }   
        }
        // Set unique ID
        public override Guid ComponentGuid { get => new Guid("81bc7578-5ba2-4442-acae-8fbd960953a3"); }
        #region Menu
        // Update parameters with mode selection
        public enum Mode
        {
            /// <summary>
            /// Enum values are saved as integers (0 for this one), so changing their order would
            /// change which mode a saved file restores.
            /// </summary>
            DisplayPierDesignInfo,
            /// <summary>
            /// Stored as 1; GetMode falls back to the pier mode when nothing has been stored.
            /// </summary>
            DisplaySpandrelDesignInfo
        }
        /// <summary>
        /// Both registration overrides ignore pManager and build everything through
        /// UpdateParameters. Because UpdateParameters starts with Params.Clear, calling it from
        /// both overrides still leaves a single layout for the stored mode.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager) => UpdateParameters(GetMode());
        /// <summary>
        /// Builds the same full layout again, inputs included, rather than registering outputs
        /// only.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) => UpdateParameters(GetMode());
        /// <summary>
        /// Each case clears the component and registers one Run? input plus that mode's outputs in
        /// a fixed order. Pier mode has 37 outputs, indices 0 to 36, and spandrel mode has 21,
        /// indices 0 to 20. SolveInstance writes by those indices. Adding, removing or reordering a
        /// registration here needs the matching DA.SetData or DA.SetDataList index changed in
        /// SolveInstance.
        /// </summary>
        private void UpdateParameters(Mode mode)
        {
            // A Mode value outside both cases registers nothing, so the component would be left
            // with whatever parameters it already had.
            switch (mode)
            {
                case Mode.DisplayPierDesignInfo:
                    // Clearing first ensures no parameter from the other mode remains when this
                    // mode's outputs are added.
                    Params.Clear();
                    // Run? is always input 0, which SolveInstance reads with DA.GetData(0, ...).
                    Params.RegisterInputParam(RunInput());
                    // Ret is output 0 in both modes and receives the integer the API call returns.
                    Params.RegisterOutputParam(Ret());
                    // Story and Station sit at indices 1 and 3 in both modes, so wires on them
                    // keep the same meaning after a mode switch.
                    Params.RegisterOutputParam(StoryOutput());
                    Params.RegisterOutputParam(PierLabelOutput());
                    Params.RegisterOutputParam(StationOutput());
                    Params.RegisterOutputParam(DesignTypeOutput());
                    Params.RegisterOutputParam(PierSectionTypeOutput());
                    Params.RegisterOutputParam(EdgeBarOutput());
                    Params.RegisterOutputParam(EndBarOutput());
                    Params.RegisterOutputParam(BarSpacingOutput());
                    Params.RegisterOutputParam(RebarPercentOutput());
                    Params.RegisterOutputParam(CurrentPercentOutput());
                    Params.RegisterOutputParam(DemandCapacityRatioOutput());
                    // PierLeg is output 12. LegCG, next at 13, holds lines built from four
                    // coordinate arrays instead of a raw array.
                    Params.RegisterOutputParam(PierLegOutput());
                    // The lines for this output are built in SolveInstance from LegX1, LegY1,
                    // LegX2 and LegY2 after unit conversion.
                    Params.RegisterOutputParam(LegCGOutput());
                    Params.RegisterOutputParam(EdgeLeftOutput());
                    Params.RegisterOutputParam(EdgeRightOutput());
                    Params.RegisterOutputParam(AsLeftOutput());
                    Params.RegisterOutputParam(AsRightOutput());
                    Params.RegisterOutputParam(ShearAvOutput());
                    Params.RegisterOutputParam(StressCompLeftOutput());
                    Params.RegisterOutputParam(StressCompRightOutput());
                    Params.RegisterOutputParam(StressLimitLeftOutput());
                    Params.RegisterOutputParam(StressLimitRightOutput());
                    Params.RegisterOutputParam(CDepthLeftOutput());
                    Params.RegisterOutputParam(CLimitLeftOutput());
                    Params.RegisterOutputParam(CDepthRightOutput());
                    Params.RegisterOutputParam(CLimitRightOutput());
                    Params.RegisterOutputParam(InelasticRotDemandOutput());
                    Params.RegisterOutputParam(InelasticRotCapacityOutput());
                    Params.RegisterOutputParam(NormCompStressOutput());
                    Params.RegisterOutputParam(NormCompStressLimitOutput());
                    Params.RegisterOutputParam(CDepthOutput());
                    Params.RegisterOutputParam(BZoneLOutput());
                    Params.RegisterOutputParam(BZoneROutput());
                    Params.RegisterOutputParam(BZoneLengthOutput());
                    // Warning and error messages are the last two outputs, 35 and 36 in pier mode.
                    Params.RegisterOutputParam(WarningMessagesOutput());
                    Params.RegisterOutputParam(ErrorMessagesOutput());
                    break;
                // Spandrel mode reuses Ret, Story and Station but puts Spandrel at index 2, where
                // pier mode has PierLabel.
                case Mode.DisplaySpandrelDesignInfo:
                    Params.Clear();
                    Params.RegisterInputParam(RunInput());
                    Params.RegisterOutputParam(Ret());
                    Params.RegisterOutputParam(StoryOutput());
                    // Index 2 here matches DA.SetDataList(2, spandrels) in SolveInstance.
                    Params.RegisterOutputParam(SpandrelOutput());
                    Params.RegisterOutputParam(StationOutput());
                    Params.RegisterOutputParam(TopRebarOutput());
                    Params.RegisterOutputParam(TopRebarRatioOutput());
                    Params.RegisterOutputParam(TopRebarComboOutput());
                    Params.RegisterOutputParam(MuTopOutput());
                    Params.RegisterOutputParam(BotRebarOutput());
                    Params.RegisterOutputParam(BotRebarRatioOutput());
                    Params.RegisterOutputParam(BotRebarComboOutput());
                    Params.RegisterOutputParam(MuBotOutput());
                    Params.RegisterOutputParam(AVertOutput());
                    Params.RegisterOutputParam(AHorzOutput());
                    Params.RegisterOutputParam(ShearComboOutput());
                    Params.RegisterOutputParam(VuOutput());
                    Params.RegisterOutputParam(ADiagOutput());
                    Params.RegisterOutputParam(ShearDiagComboOutput());
                    Params.RegisterOutputParam(VuDiagOutput());
                    // Warnings and errors are 19 and 20 in spandrel mode, so their indices differ
                    // between the two modes.
                    Params.RegisterOutputParam(WarningMessagesOutput());
                    Params.RegisterOutputParam(ErrorMessagesOutput());
                    break;
            }
            // Runs after either case so the canvas redraws the component with its new parameter
            // set.
            Params.OnParametersChanged();
        }
        // The types of parameters cannot be altered in this component's staic parameterization
        public bool CanInsertParameter(GH_ParameterSide side, int index) => false;
        /// <summary>
        /// Refusing removal means the parameter list changes only through UpdateParameters.
        /// </summary>
        public bool CanRemoveParameter(GH_ParameterSide side, int index) => false;
        /// <summary>
        /// Returns no parameter; with insertion refused, the user cannot request new ones.
        /// </summary>
        public IGH_Param CreateParameter(GH_ParameterSide side, int index) => null;

        /// <summary>
        /// Builds the layout for the stored mode before the saved parameters are read onto it.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            // The pier mode is passed as the default for files that carry no stored mode. The
            // layout must exist before base.Read restores saved parameter data onto it.
            UpdateParameters((Mode)Utilities.StoredMode(reader, (int)Mode.DisplayPierDesignInfo));
            // Restores the saved values and parameter data onto the layout just built.
            return base.Read(reader);
        }
        /// <summary>
        /// Returns true for any side and index; removal is already refused by CanRemoveParameter.
        /// </summary>
        public bool DestroyParameter(GH_ParameterSide side, int index) => true;
        // Nothing to do here
        public void VariableParameterMaintenance() { }
        // Add mode options to menu
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            // Get current mode
            Mode mode = GetMode();
            // Loop through available options
            foreach (Mode m in Utilities.GetEnumValues<Mode>())
            {
                // Add menu item for option
                var item = GH_DocumentObject.Menu_AppendItem(menu, GetModeName(m), Menu_ChangeMode, true, mode == m);
                // Falls back to an empty tooltip if a mode has no description.
                item.ToolTipText = GetModeDescription(m) ?? "";
                // Storing the enum in Tag is how Menu_ChangeMode learns which mode was chosen.
                item.Tag = m;
            }
        }
        // Change mode to selected
        private void Menu_ChangeMode(object sender, EventArgs e)
        {
            // Get current mode
            Mode current = GetMode();
            // Get the mode to change to
            Mode newMode = (Mode)((ToolStripMenuItem)sender).Tag;
            // If they are the same then return
            if (current == newMode) return;
            // The undo record is taken before anything changes, so undo brings back the old mode
            // and its layout.
            RecordUndoEvent("Change mode");
            // Perform actions to change mode
            UpdateParameters(newMode);
            // Saves the mode under the same "Mode" key that GetMode and Read use, so it survives
            // saving and reopening.
            SetMode(newMode);
            // Expiring with recompute true runs a new solution, and SolveInstance then takes the
            // branch for the new mode.
            ExpireSolution(true);
        }
        // Get current mode
        private Mode GetMode() => (Mode)GetValue("Mode", (int)Mode.DisplayPierDesignInfo);
        /// <summary>
        /// Gives the menu label and the text shown at the bottom of the component, and returns null
        /// for an undefined enum value.
        /// </summary>
        private static string GetModeName(Mode mode)
        {
            // Only the two defined modes have names.
            switch (mode)
            {
                case Mode.DisplayPierDesignInfo:
                    return "Display Pier Design Info";
                case Mode.DisplaySpandrelDesignInfo:
                    return "Display Spandrel Design Info";
                default:
                    return null;
            }
        }
        /// <summary>
        /// The tooltip names the API call that SolveInstance makes in that mode.
        /// </summary>
        private static string GetModeDescription(Mode mode)
        {
            switch (mode)
            {
                case Mode.DisplayPierDesignInfo:
                    return "CSiAPIv1.SapModel.DesignShearWall.GetPierSummaryResults()";
                case Mode.DisplaySpandrelDesignInfo:
                    return "CSiAPIv1.SapModel.DesignShearWall.GetSpandrelSummaryResults()";
                default:
                    return null;
            }
        }
        // Set mode to save between sessions
        private void SetMode(Mode mode) => SetValue("Mode", (int)mode);
        // Indicate current mode and clear warning and error messages
        protected override void ValuesChanged()
        {
            // Show current mode at bottom of component
            Message = GetModeName(GetMode());
            // Clear warnings and errors
            ClearRuntimeMessages();
            // Messages on each input are cleared too, not only the component's own messages.
            foreach (var input in Params.Input) input.ClearRuntimeMessages();
        }
        #endregion
        #region Utilities
        /// <summary>
        /// Runs once per solution before any SolveInstance call.
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            // The base implementation runs first, then the component's own setup.
            base.BeforeSolveInstance();
            // Set object for warning or error messages
            Utilities.SetGH_ActiveObject(this);
            // Set unit conversion factors
            if (!Utilities.SetConversionFactors())
            {
                // AddWarningmessage() is called in called function
            }
        }
        /// <summary>
        /// Reads Run?, and if it is true calls the summary results API for the current mode. Each
        /// returned array goes to its output index; for pier mode the leg coordinates are first
        /// converted and turned into lines. When Run? is false, or the conversion factors cannot be
        /// set, the method returns before any output is set.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Initialize input variables
            bool run = false;
            // Check if input variables are not valid
            if (!DA.GetData(0, ref run))
            {
                // This happens when input 0 cannot be read.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "One or more inputs are invalid");
                return;
            }
            // Do not run if not requested
            if (!run) return;
            // Set unit conversion factors
            if (!Utilities.SetConversionFactors()) return;
            // Initialize output variables.
            int ret = 0;
            // The output arrays start empty, not null, and are passed by ref so the API call can
            // replace them with its results.
            string[] stories = new string[] { };
            // Stations are shared by both modes and go to output 3 in each.
            string[] stations = new string[] { };
            // Warnings and errors are shared by both modes and go to the last two outputs of each.
            string[] warnings = new string[] { };
            string[] errors = new string[] { };
            // The branch comes from the stored mode. Menu_ChangeMode rebuilds the layout and
            // stores the mode before it expires the solution, so the outputs written here match
            // the registered layout.
            switch (GetMode())
            {
                // Pier mode fills 37 outputs from one GetPierSummaryResults call.
                case Mode.DisplayPierDesignInfo:
                    // Declare variables
                    string[] pierLabels = new string[] { };
                    string[] designTypes = new string[] { };
                    string[] pierSectionTypes = new string[] { };
                    string[] edgeBar = new string[] { };
                    string[] endBar = new string[] { };
                    double[] barSpacing = new double[] { };
                    double[] rebarPercent = new double[] { };
                    double[] currentPercent = new double[] { };
                    double[] demandCapacityRatio = new double[] { };
                    string[] pierLeg = new string[] { };
                    // These four coordinate arrays are never sent out directly. Each index gives
                    // one leg's two end points.
                    double[] legX1 = new double[] { };
                    double[] legY1 = new double[] { };
                    double[] legX2 = new double[] { };
                    double[] legY2 = new double[] { };
                    // Collects the leg lines that go to output 13.
                    List<Rhino.Geometry.Line> legCG_l = new List<Rhino.Geometry.Line>();
                    double[] edgeLeft = new double[] { };
                    double[] edgeRight = new double[] { };
                    double[] asLeft = new double[] { };
                    double[] asRight = new double[] { };
                    double[] shearAv = new double[] { };
                    double[] stressCompLeft = new double[] { };
                    double[] stressCompRight = new double[] { };
                    double[] stressLimitLeft = new double[] { };
                    double[] stressLimitRight = new double[] { };
                    double[] currentDepthLeft = new double[] { };
                    double[] compLimitDepthLeft = new double[] { };
                    double[] currentDepthRight = new double[] { };
                    double[] compLimitDepthRight = new double[] { };
                    double[] inelasticRotDemand = new double[] { };
                    double[] inelasticRotCapacity = new double[] { };
                    double[] normCompStress = new double[] { };
                    double[] normCompStressLimit = new double[] { };
                    double[] currentDepth = new double[] { };
                    double[] bZoneLeft = new double[] { };
                    double[] bZoneRight = new double[] { };
                    double[] bZoneLength = new double[] { };
                    // Call function
                    ret = Utilities.SapModel.DesignShearWall.GetPierSummaryResults(ref stories, ref pierLabels, ref stations, ref designTypes, ref pierSectionTypes
                        , ref edgeBar, ref endBar, ref barSpacing, ref rebarPercent, ref currentPercent, ref demandCapacityRatio, ref pierLeg
                        , ref legX1, ref legY1, ref legX2, ref legY2, ref edgeLeft, ref edgeRight, ref asLeft, ref asRight, ref shearAv
                        , ref stressCompLeft, ref stressCompRight, ref stressLimitLeft, ref stressLimitRight
                        , ref currentDepthLeft, ref compLimitDepthLeft, ref currentDepthRight, ref compLimitDepthRight
                        , ref inelasticRotDemand, ref inelasticRotCapacity, ref normCompStress, ref normCompStressLimit, ref currentDepth
                        , ref bZoneLeft, ref bZoneRight, ref bZoneLength
                        , ref warnings, ref errors);

                    // Only the leg coordinates are converted from the model's default units here;
                    // every other numeric array goes out as returned.
                    Utilities.ConvertFromDefaultUnits(ref legX1, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertFromDefaultUnits(ref legY1, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertFromDefaultUnits(ref legX2, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertFromDefaultUnits(ref legY2, Utilities.Unit.AbsoluteDistance);

                    // Builds one line per entry in legX1, in the XY plane at z = 0, from (X1, Y1)
                    // to (X2, Y2). For example, legX1 = [0], legY1 = [0], legX2 = [3], legY2 = [4]
                    // gives one line of length 5. The loop count comes from legX1 alone, and each
                    // index is read from all four arrays.
                    for (int legCG = 0; legCG < legX1.Count(); legCG++) 
                    { 
                        // Each line's z coordinates are fixed at 0, whatever the story's
                        // elevation.
                        legCG_l.Add(new Rhino.Geometry.Line(legX1[legCG], legY1[legCG], 0, legX2[legCG], legY2[legCG], 0));
                    }

                    // Ret is written before any check, so a failing return code still reaches
                    // output 0.
                    DA.SetData(0, ret);
                    // Arrays become lists because DA.SetDataList takes a collection; an empty
                    // array gives an empty output.
                    DA.SetDataList(1, stories.ToList());
                    DA.SetDataList(2, pierLabels.ToList());
                    DA.SetDataList(3, stations.ToList());
                    DA.SetDataList(4, designTypes.ToList());
                    DA.SetDataList(5, pierSectionTypes.ToList());
                    DA.SetDataList(6, edgeBar.ToList());
                    DA.SetDataList(7, endBar.ToList());
                    DA.SetDataList(8, barSpacing.ToList());
                    DA.SetDataList(9, rebarPercent.ToList());
                    DA.SetDataList(10, currentPercent.ToList());
                    DA.SetDataList(11, demandCapacityRatio.ToList());
                    DA.SetDataList(12, pierLeg.ToList());
                    // The leg lines are already a list, so no ToList call is needed.
                    DA.SetDataList(13, legCG_l);
                    DA.SetDataList(14, edgeLeft.ToList());
                    DA.SetDataList(15, edgeRight.ToList());
                    DA.SetDataList(16, asLeft.ToList());
                    DA.SetDataList(17, asRight.ToList());
                    DA.SetDataList(18, shearAv.ToList());
                    DA.SetDataList(19, stressCompLeft.ToList());
                    DA.SetDataList(20, stressCompRight.ToList());
                    DA.SetDataList(21, stressLimitLeft.ToList());
                    DA.SetDataList(22, stressLimitRight.ToList());
                    DA.SetDataList(23, currentDepthLeft.ToList());
                    DA.SetDataList(24, compLimitDepthLeft.ToList());
                    DA.SetDataList(25, currentDepthRight.ToList());
                    DA.SetDataList(26, compLimitDepthRight.ToList());
                    DA.SetDataList(27, inelasticRotDemand.ToList());
                    DA.SetDataList(28, inelasticRotCapacity.ToList());
                    DA.SetDataList(29, normCompStress.ToList());
                    DA.SetDataList(30, normCompStressLimit.ToList());
                    DA.SetDataList(31, currentDepth.ToList());
                    DA.SetDataList(32, bZoneLeft.ToList());
                    DA.SetDataList(33, bZoneRight.ToList());
                    DA.SetDataList(34, bZoneLength.ToList());
                    // Warning and error messages from the API go to outputs 35 and 36 as plain
                    // strings.
                    DA.SetDataList(35, warnings.ToList());
                    DA.SetDataList(36, errors.ToList());
                    // Leaves the switch; the return code is checked after it.
                    break;
                // Spandrel mode fills 21 outputs from one GetSpandrelSummaryResults call.
                case Mode.DisplaySpandrelDesignInfo:
                    // Declare variables
                    string[] spandrels = new string[] { };
                    // No coordinate arrays come back in spandrel mode, so nothing here is
                    // converted.
                    double[] topRebar = new double[] { };
                    double[] topRebarRatio = new double[] { };
                    string[] topRebarCombo = new string[] { };
                    double[] muTop = new double[] { };
                    double[] botRebar = new double[] { };
                    double[] botRebarRatio = new double[] { };
                    string[] botRebarCombo = new string[] { };
                    double[] muBot = new double[] { };
                    double[] aVert = new double[] { };
                    double[] aHorz = new double[] { };
                    string[] shearCombo = new string[] { };
                    double[] vu = new double[] { };
                    double[] aDiag = new double[] { };
                    string[] shearDiagCombo = new string[] { };
                    double[] vuDiag = new double[] { };
                    // Call function
                    ret = Utilities.SapModel.DesignShearWall.GetSpandrelSummaryResults(ref stories, ref spandrels, ref stations
                        , ref topRebar, ref topRebarRatio, ref topRebarCombo, ref muTop, ref botRebar
                        , ref botRebarRatio, ref botRebarCombo, ref muBot, ref aVert, ref aHorz, ref shearCombo, ref vu
                        , ref aDiag, ref shearDiagCombo, ref vuDiag, ref warnings, ref errors);
                    // As in pier mode, the return code is written before it is checked.
                    DA.SetData(0, ret);
                    DA.SetDataList(1, stories.ToList());
                    DA.SetDataList(2, spandrels.ToList());
                    DA.SetDataList(3, stations.ToList());
                    DA.SetDataList(4, topRebar.ToList());
                    DA.SetDataList(5, topRebarRatio.ToList());
                    DA.SetDataList(6, topRebarCombo.ToList());
                    DA.SetDataList(7, muTop.ToList());
                    DA.SetDataList(8, botRebar.ToList());
                    DA.SetDataList(9, botRebarRatio.ToList());
                    DA.SetDataList(10, botRebarCombo.ToList());
                    DA.SetDataList(11, muBot.ToList());
                    DA.SetDataList(12, aVert.ToList());
                    DA.SetDataList(13, aHorz.ToList());
                    DA.SetDataList(14, shearCombo.ToList());
                    DA.SetDataList(15, vu.ToList());
                    DA.SetDataList(16, aDiag.ToList());
                    DA.SetDataList(17, shearDiagCombo.ToList());
                    DA.SetDataList(18, vuDiag.ToList());
                    // Indices 19 and 20 here match the last two outputs registered for spandrel
                    // mode.
                    DA.SetDataList(19, warnings.ToList());
                    DA.SetDataList(20, errors.ToList());
                    break;
            }

            // Check return value
            if (!Utilities.CheckRet(ret)) return;
        }
        /// <summary>
        /// Runs after the solution finishes, whatever the result of SolveInstance.
        /// </summary>
        protected override void AfterSolveInstance()
        {
            // The base implementation runs first, then the unit reset.
            base.AfterSolveInstance();

            // Return to original units
            if (Utilities.IsAttached())
            {
                // Called only when Utilities.IsAttached() is true.
                Utilities.SetSapModelTempPresentUnits();
            }
        }
        #endregion
        #region Parameters
        /// <summary>
        /// Run? input,
        /// bool
        /// </summary>
        internal static IGH_Param RunInput()
        {
            // Run? is required and reads one boolean per solution.
            Param_Boolean p = new Param_Boolean
            {
                Name = "Run?",
                NickName = "R?",
                Description = "Run?",
                Access = GH_ParamAccess.item,
                Optional = false
            };
            // A persistent default of false means an unwired component does nothing until Run? is
            // set to true.
            p.SetPersistentData(new GH_Boolean(false));
            return p;
        }
        /// <summary>
        /// Name of pier or spandrel for which results have been fetched,
        /// string
        /// </summary>
        internal static IGH_Param NameInput()
        {
            // Optional, so a solve would not fail for lack of a name if this input were
            // registered.
            Param_String p = new Param_String
            {
                Name = "Name",
                NickName = "N",
                Description = "",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            // Like every builder here, this returns a new parameter on each call, so
            // UpdateParameters can clear and re-register without reusing objects.
            return p;
        }
        /// <summary>
        /// Input PropName,
        /// string
        /// </summary>
        internal static IGH_Param PropNameInput()
        {
            // Not optional, unlike Name.
            Param_String p = new Param_String
            {
                Name = "PropName",
                NickName = "PN",
                Description = "",
                Access = GH_ParamAccess.item,
                Optional = false
            };
            return p;
        }
        /// <summary>
        /// Output Story,
        /// string
        /// </summary>
        internal static IGH_Param StoryOutput()
        {
            // Nickname "S" is also used by Station and Spandrel, so on the canvas the index, not
            // the nickname, tells these outputs apart.
            Param_String p = new Param_String
            {
                Name = "Story",
                NickName = "S",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output PierLabel,
        /// string
        /// </summary>
        internal static IGH_Param PierLabelOutput()
        {
            Param_String p = new Param_String
            {
                Name = "PierLabel",
                NickName = "PL",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output Station,
        /// string
        /// </summary>
        internal static IGH_Param StationOutput()
        {
            // Shares nickname "S" with Story and Spandrel.
            Param_String p = new Param_String
            {
                Name = "Station",
                NickName = "S",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output DesignType,
        /// string
        /// </summary>
        internal static IGH_Param DesignTypeOutput()
        {
            Param_String p = new Param_String
            {
                Name = "DesignType",
                NickName = "DT",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output PierType,
        /// string
        /// </summary>
        internal static IGH_Param PierSectionTypeOutput()
        {
            Param_String p = new Param_String
            {
                Name = "PierSecType",
                NickName = "PST",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output EdgeBar,
        /// string
        /// </summary>
        internal static IGH_Param EdgeBarOutput()
        {
            // EdgeBar and EndBar both use nickname "EB".
            Param_String p = new Param_String
            {
                Name = "EdgeBar",
                NickName = "EB",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output EndBar,
        /// string
        /// </summary>
        internal static IGH_Param EndBarOutput()
        {
            // Same nickname as EdgeBar, output 6; this one is output 7.
            Param_String p = new Param_String
            {
                Name = "EndBar",
                NickName = "EB",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output BarSpacing,
        /// double
        /// </summary>
        internal static IGH_Param BarSpacingOutput()
        {
            // Number output, filled from the barSpacing array at index 8.
            Param_Number p = new Param_Number
            {
                Name = "BarSpacing",
                NickName = "BS",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output RebarPercent,
        /// double
        /// </summary>
        internal static IGH_Param RebarPercentOutput()
        {
            Param_Number p = new Param_Number
            {
                Name = "ReinfPercent",
                NickName = "RP",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output CurrPercent,
        /// double
        /// </summary>
        internal static IGH_Param CurrentPercentOutput()
        {
            Param_Number p = new Param_Number
            {
                Name = "CurrPercent",
                NickName = "CP",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output DemandCapacityRatio,
        /// double
        /// </summary>
        internal static IGH_Param DemandCapacityRatioOutput()
        {
            Param_Number p = new Param_Number
            {
                Name = "DCRatio",
                NickName = "DCR",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output Leg,
        /// string
        /// </summary>
        internal static IGH_Param PierLegOutput()
        {
            // Nickname "PL" is also used by PierLabel.
            Param_String p = new Param_String
            {
                Name = "PierLeg",
                NickName = "PL",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output leg line from LegX1, LegY1 to LegX2, LegY2,
        /// line
        /// </summary>
        internal static IGH_Param LegCGOutput()
        {
            // The only geometry output; it receives Rhino lines, not numbers, at index 13.
            Param_Line p = new Param_Line
            {
                Name = "LegCG",
                NickName = "LCG",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output EdgeLeft,
        /// double
        /// </summary>
        internal static IGH_Param EdgeLeftOutput()
        {
            // The number outputs from here to BZoneLength carry values as the API returns them,
            // with no unit conversion.
            Param_Number p = new Param_Number
            {
                Name = "EdgeLeft",
                NickName = "EL",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output EdgeRight,
        /// double
        /// </summary>
        internal static IGH_Param EdgeRightOutput()
        {
            Param_Number p = new Param_Number
            {
                Name = "EdgeRight",
                NickName = "ER",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output AsLeft,
        /// double
        /// </summary>
        internal static IGH_Param AsLeftOutput()
        {
            // Output 16 in pier mode, filled from asLeft.
            Param_Number p = new Param_Number
            {
                Name = "AsLeft",
                NickName = "AsL",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output AsRight,
        /// double
        /// </summary>
        internal static IGH_Param AsRightOutput()
        {
            Param_Number p = new Param_Number
            {
                Name = "AsRight",
                NickName = "AsR",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output ShearAv,
        /// double
        /// </summary>
        internal static IGH_Param ShearAvOutput()
        {
            // Output 18 in pier mode, filled from shearAv.
            Param_Number p = new Param_Number
            {
                Name = "ShearAv",
                NickName = "SAv",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output StressCompLeft,
        /// double
        /// </summary>
        internal static IGH_Param StressCompLeftOutput()
        {
            Param_Number p = new Param_Number
            {
                Name = "StressCompLeft",
                NickName = "SCL",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output StressCompRight,
        /// double
        /// </summary>
        internal static IGH_Param StressCompRightOutput()
        {
            Param_Number p = new Param_Number
            {
                Name = "StressCompRight",
                NickName = "SCR",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output StressLimitLeft,
        /// double
        /// </summary>
        internal static IGH_Param StressLimitLeftOutput()
        {
            Param_Number p = new Param_Number
            {
                Name = "StressLimitLeft",
                NickName = "SLL",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output StressLimitRight,
        /// double
        /// </summary>
        internal static IGH_Param StressLimitRightOutput()
        {
            Param_Number p = new Param_Number
            {
                Name = "StressLimitRight",
                NickName = "SLR",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output CurrentDepthLeft,
        /// double
        /// </summary>
        internal static IGH_Param CDepthLeftOutput()
        {
            // CDepthLeft is filled from currentDepthLeft at index 23.
            Param_Number p = new Param_Number
            {
                Name = "CDepthLeft",
                NickName = "CDL",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output CompLimitDepthLeft,
        /// double
        /// </summary>
        internal static IGH_Param CLimitLeftOutput()
        {
            // CLimitLeft is filled from compLimitDepthLeft at index 24.
            Param_Number p = new Param_Number
            {
                Name = "CLimitLeft",
                NickName = "CLL",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output CurrentDepthRight,
        /// double
        /// </summary>
        internal static IGH_Param CDepthRightOutput()
        {
            Param_Number p = new Param_Number
            {
                Name = "CDepthRight",
                NickName = "CDR",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output CompLimitDepthRight,
        /// double
        /// </summary>
        internal static IGH_Param CLimitRightOutput()
        {
            Param_Number p = new Param_Number
            {
                Name = "CLimitRight",
                NickName = "CLR",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output InelasticRotDemand,
        /// double
        /// </summary>
        internal static IGH_Param InelasticRotDemandOutput()
        {
            Param_Number p = new Param_Number
            {
                Name = "InelasticRotDemand",
                NickName = "IRD",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output InelasticRotCapacity,
        /// double
        /// </summary>
        internal static IGH_Param InelasticRotCapacityOutput()
        {
            Param_Number p = new Param_Number
            {
                Name = "InelasticRotCapacity",
                NickName = "IRC",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output NormCompStress,
        /// double
        /// </summary>
        internal static IGH_Param NormCompStressOutput()
        {
            Param_Number p = new Param_Number
            {
                Name = "NormCompStress",
                NickName = "NCS",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output NormCompStressLimit,
        /// double
        /// </summary>
        internal static IGH_Param NormCompStressLimitOutput()
        {
            Param_Number p = new Param_Number
            {
                Name = "NormCompStressLimit",
                NickName = "NCSL",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output CurrentDepth,
        /// double
        /// </summary>
        internal static IGH_Param CDepthOutput()
        {
            // CDepth is filled from currentDepth at index 31.
            Param_Number p = new Param_Number
            {
                Name = "CDepth",
                NickName = "CD",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output BZoneL,
        /// double
        /// </summary>
        internal static IGH_Param BZoneLOutput()
        {
            // Nickname "BZL" is also used by BZoneLength.
            Param_Number p = new Param_Number
            {
                Name = "BZoneL",
                NickName = "BZL",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output BZoneR,
        /// double
        /// </summary>
        internal static IGH_Param BZoneROutput()
        {
            Param_Number p = new Param_Number
            {
                Name = "BZoneR",
                NickName = "BZR",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output BoundaryElementLength,
        /// double
        /// </summary>
        internal static IGH_Param BZoneLengthOutput()
        {
            // Shares nickname "BZL" with BZoneL; this is output 34.
            Param_Number p = new Param_Number
            {
                Name = "BZoneLength",
                NickName = "BZL",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output Spandrel,
        /// string
        /// </summary>
        internal static IGH_Param SpandrelOutput()
        {
            // Spandrel mode only, at index 2; nickname "S" is shared with Story and Station.
            Param_String p = new Param_String
            {
                Name = "Spandrel",
                NickName = "S",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output TopRebar,
        /// double
        /// </summary>
        internal static IGH_Param TopRebarOutput()
        {
            // TopRebar and TopRebarCombo both use nickname "TR".
            Param_Number p = new Param_Number
            {
                Name = "TopRebar",
                NickName = "TR",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output TopRebarRatio,
        /// double
        /// </summary>
        internal static IGH_Param TopRebarRatioOutput()
        {
            Param_Number p = new Param_Number
            {
                Name = "TopRebarRatio",
                NickName = "TRR",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output TopRebarCombo,
        /// string
        /// </summary>
        internal static IGH_Param TopRebarComboOutput()
        {
            // String output for the combination name, at index 6 in spandrel mode.
            Param_String p = new Param_String
            {
                Name = "TopRebarCombo",
                NickName = "TR",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output MuTop,
        /// double
        /// </summary>
        internal static IGH_Param MuTopOutput()
        {
            Param_Number p = new Param_Number
            {
                Name = "MuTop",
                NickName = "MuT",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output BotRebar,
        /// double
        /// </summary>
        internal static IGH_Param BotRebarOutput()
        {
            // BotRebar and BotRebarCombo both use nickname "BR".
            Param_Number p = new Param_Number
            {
                Name = "BotRebar",
                NickName = "BR",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output BotRebarRatio,
        /// double
        /// </summary>
        internal static IGH_Param BotRebarRatioOutput()
        {
            Param_Number p = new Param_Number
            {
                Name = "BotRebarRatio",
                NickName = "BRR",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output BotRebarCombo,
        /// string
        /// </summary>
        internal static IGH_Param BotRebarComboOutput()
        {
            // String output at index 10 in spandrel mode.
            Param_String p = new Param_String
            {
                Name = "BotRebarCombo",
                NickName = "BR",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output MuBot,
        /// double
        /// </summary>
        internal static IGH_Param MuBotOutput()
        {
            Param_Number p = new Param_Number
            {
                Name = "MuBot",
                NickName = "MuB",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output AVert,
        /// double
        /// </summary>
        internal static IGH_Param AVertOutput()
        {
            Param_Number p = new Param_Number
            {
                Name = "AVert",
                NickName = "AV",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output AHorz,
        /// double
        /// </summary>
        internal static IGH_Param AHorzOutput()
        {
            Param_Number p = new Param_Number
            {
                Name = "AHorz",
                NickName = "AH",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output ShearCombo,
        /// string
        /// </summary>
        internal static IGH_Param ShearComboOutput()
        {
            // String output at index 14 in spandrel mode.
            Param_String p = new Param_String
            {
                Name = "ShearCombo",
                NickName = "SC",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output Vu,
        /// double
        /// </summary>
        internal static IGH_Param VuOutput()
        {
            Param_Number p = new Param_Number
            {
                Name = "Vu",
                NickName = "Vu",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output ADiag,
        /// double
        /// </summary>
        internal static IGH_Param ADiagOutput()
        {
            // Output 16 in spandrel mode, filled from aDiag.
            Param_Number p = new Param_Number
            {
                Name = "ADiag",
                NickName = "AD",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output ShearDiagCombo,
        /// string
        /// </summary>
        internal static IGH_Param ShearDiagComboOutput()
        {
            Param_String p = new Param_String
            {
                Name = "ShearDiagCombo",
                NickName = "SDC",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output VuDiag,
        /// double
        /// </summary>
        internal static IGH_Param VuDiagOutput()
        {
            // Last numeric output in spandrel mode, at index 18.
            Param_Number p = new Param_Number
            {
                Name = "VuDiag",
                NickName = "VuD",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output WarnMsg,
        /// string
        /// </summary>
        internal static IGH_Param WarningMessagesOutput()
        {
            // Always the second-to-last output in either mode; it lists the API's warning strings.
            Param_String p = new Param_String
            {
                Name = "WarnMsg",
                NickName = "WM",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Output ErrMsg,
        /// string
        /// </summary>
        internal static IGH_Param ErrorMessagesOutput()
        {
            // Always the last output in either mode; it lists the API's error strings.
            Param_String p = new Param_String
            {
                Name = "ErrMsg",
                NickName = "EM",
                Description = "",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        /// <summary>
        /// Variable signifying successful function completion,
        /// int
        /// </summary>
        internal static IGH_Param Ret()
        {
            // Integer output at index 0 in both modes, holding the code the API call returns,
            // which CheckRet then evaluates.
            Param_Integer p = new Param_Integer
            {   // The locked parameter is following a naming convention of the objects in CSi
                Name = "Ret",
                NickName = "R",
                Description = "Ret",
                Access = GH_ParamAccess.item
            };
            return p;
        }
        #endregion
    }
}
