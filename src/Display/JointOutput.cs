/*
 * Exposes joint displacement, velocity and acceleration results and story drifts from the attached
 * model as one Grasshopper component whose inputs and outputs change with a mode picked from its
 * context menu. The mode is kept as an integer in the component's value table. UpdateParameters
 * clears and rebuilds both parameter sides for that mode when parameters are registered, when a
 * file is read and when the menu changes the mode. Each solution resets an iteration counter in
 * BeforeSolveInstance. SolveInstance then selects the requested load cases and combos for output,
 * calls the matching results function, converts units and writes outputs by index.
 * AfterSolveInstance runs once at the end.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Rhino.Geometry;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;

using CSiAPIv1;
using GH_IO.Serialization;

namespace Kudu.Display
{
    /// <summary>
    /// Implements IGH_VariableParameterComponent so the parameter lists can be cleared and rebuilt
    /// at runtime, while the Can, Create and Destroy members keep canvas users from editing them by
    /// hand.
    /// </summary>
    public class JointOutput : GH_Component, IGH_VariableParameterComponent
    {
        /// <summary>
        /// Registers under category Kudu and subcategory :Display; the description string is the
        /// results path of the API that the component reads from.
        /// </summary>
        public JointOutput() : base("Joint Output*", "JntOtpt*", "CSiAPIv1.SapModel.AnalysisResults()", "Kudu", ":Display")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }

        public override GH_Exposure Exposure
        {
            // Places the component in the third group of its subcategory's toolbar panel.
            get => GH_Exposure.tertiary;
        }

        #region REGISTER PARAMS
        /// <summary>
        /// UpdateParameters clears and registers both sides through Params, so this call and the
        /// one in RegisterOutputParams each produce the full layout for the stored mode.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            UpdateParameters(GetMode());
        }

        /// <summary>
        /// Repeats the full rebuild; both calls read the same stored mode, so the layout left
        /// afterwards is the same whichever of them runs last.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            UpdateParameters(GetMode());
        }

        /// <summary>
        /// Clears every parameter and registers the layout for the given mode. The three joint
        /// modes share one identical layout of 4 inputs and 13 outputs. The output order here must
        /// match the DA.SetData indices in the matching branch of SolveInstance. For an integer
        /// outside the four modes, no case matches and the existing parameters stay, though
        /// OnParametersChanged is still raised.
        /// </summary>
        private void UpdateParameters(Mode mode)
        {
            switch (mode)
            {
                case Mode.JointDisplacements:
                    Params.Clear();
                    Params.RegisterInputParam(Run());               // 0 input
                    Params.RegisterInputParam(Name());              // 1 input
                    Params.RegisterInputParam(ItemType());          // 2 input
                    Params.RegisterInputParam(LoadCaseComboName()); // 3 input
                    Params.RegisterOutputParam(Ret());              // 0 output
                    Params.RegisterOutputParam(NumberResults());    // 1 output
                    Params.RegisterOutputParam(Obj());              // 2 output
                    Params.RegisterOutputParam(Elm());              // 3 output
                    Params.RegisterOutputParam(LoadCase());         // 4 output
                    Params.RegisterOutputParam(StepType());         // 5 output
                    Params.RegisterOutputParam(StepNum());          // 6 output
                    Params.RegisterOutputParam(U1());               // 7 output
                    Params.RegisterOutputParam(U2());               // 8 output
                    Params.RegisterOutputParam(U3());               // 9 output
                    Params.RegisterOutputParam(R1());               // 10 output
                    Params.RegisterOutputParam(R2());               // 11 output
                    Params.RegisterOutputParam(R3());               // 12 output
                    break;
                case Mode.JointVelocities:
                    Params.Clear();
                    Params.RegisterInputParam(Run());               // 0 input
                    Params.RegisterInputParam(Name());              // 1 input
                    Params.RegisterInputParam(ItemType());          // 2 input
                    Params.RegisterInputParam(LoadCaseComboName()); // 3 input
                    Params.RegisterOutputParam(Ret());              // 0 output
                    Params.RegisterOutputParam(NumberResults());    // 1 output
                    Params.RegisterOutputParam(Obj());              // 2 output
                    Params.RegisterOutputParam(Elm());              // 3 output
                    Params.RegisterOutputParam(LoadCase());         // 4 output
                    Params.RegisterOutputParam(StepType());         // 5 output
                    Params.RegisterOutputParam(StepNum());          // 6 output
                    Params.RegisterOutputParam(U1());               // 7 output
                    Params.RegisterOutputParam(U2());               // 8 output
                    Params.RegisterOutputParam(U3());               // 9 output
                    Params.RegisterOutputParam(R1());               // 10 output
                    Params.RegisterOutputParam(R2());               // 11 output
                    Params.RegisterOutputParam(R3());               // 12 output
                    break;
                case Mode.JointAccelerations:
                    Params.Clear();
                    Params.RegisterInputParam(Run());               // 0 input
                    Params.RegisterInputParam(Name());              // 1 input
                    Params.RegisterInputParam(ItemType());          // 2 input
                    Params.RegisterInputParam(LoadCaseComboName()); // 3 input
                    Params.RegisterOutputParam(Ret());              // 0 output
                    Params.RegisterOutputParam(NumberResults());    // 1 output
                    Params.RegisterOutputParam(Obj());              // 2 output
                    Params.RegisterOutputParam(Elm());              // 3 output
                    Params.RegisterOutputParam(LoadCase());         // 4 output
                    Params.RegisterOutputParam(StepType());         // 5 output
                    Params.RegisterOutputParam(StepNum());          // 6 output
                    Params.RegisterOutputParam(U1());               // 7 output
                    Params.RegisterOutputParam(U2());               // 8 output
                    Params.RegisterOutputParam(U3());               // 9 output
                    Params.RegisterOutputParam(R1());               // 10 output
                    Params.RegisterOutputParam(R2());               // 11 output
                    Params.RegisterOutputParam(R3());               // 12 output
                    break;
                // Story drift takes no Name or ItemType, so LoadCaseComboName moves to input 1,
                // and the outputs drop Obj, Elm and the six components in favour of story rows and
                // their points.
                case Mode.StoryDrift:
                    Params.Clear();
                    Params.RegisterInputParam(Run());               // 0 input
                    Params.RegisterInputParam(LoadCaseComboName()); // 1 input
                    Params.RegisterOutputParam(Ret());              // 0 output
                    Params.RegisterOutputParam(NumberResults());    // 1 output
                    Params.RegisterOutputParam(Story());            // 2 output
                    Params.RegisterOutputParam(LoadCase());         // 3 output
                    Params.RegisterOutputParam(StepType());         // 4 output
                    Params.RegisterOutputParam(StepNum());          // 5 output
                    Params.RegisterOutputParam(Direction());        // 6 output
                    Params.RegisterOutputParam(Drift());            // 7 output
                    Params.RegisterOutputParam(Label());            // 8 output
                    Params.RegisterOutputParam(Point());            // 9 output
                    break;
            }
            // Notifies Grasshopper after every rebuild that the parameter set changed, so the
            // component's layout is recomputed.
            Params.OnParametersChanged();
        }
        #endregion

        #region SOLVE INSTANCE

        /// <summary>
        /// Members hold the values 0 to 3 in declaration order; the integer stored under "Mode" is
        /// cast to and from this enum, so reordering or inserting members changes which mode a
        /// saved file reopens in.
        /// </summary>
        public enum Mode
        {
            JointDisplacements,
            JointVelocities,
            JointAccelerations,
            StoryDrift,
        };

        /// <summary>
        /// Reads the "Mode" entry from the component's value table, giving 0 (JointDisplacements)
        /// when none has been stored; the cast does not check that the value is in range.
        /// </summary>
        private Mode GetMode()
        {
            return (Mode)GetValue("Mode", 0);
        }

        /// <summary>
        /// Enum.GetValues returns the members sorted by underlying value, which here is the
        /// declaration order, so the menu lists the modes from JointDisplacements to StoryDrift.
        /// </summary>
        public static IEnumerable<T> GetEnumValues<T>() => System.Enum.GetValues(typeof(T)).Cast<T>();

        /// <summary>
        /// Supplies both the menu label and the component Message for a mode; it returns null for a
        /// value outside the enum.
        /// </summary>
        private static string GetModeName(Mode mode)
        {
            switch (mode)
            {
                case Mode.JointDisplacements:
                    return "Joint Displacements";
                case Mode.JointVelocities:
                    return "Joint Velocities";
                case Mode.JointAccelerations:
                    return "Joint Accelerations";
                case Mode.StoryDrift:
                    return "Story Drift";
            }
            return null;
        }

        /// <summary>
        /// Every mode maps to an empty string, so menu tooltips are blank; a null for any other
        /// value is turned into an empty tooltip by the caller.
        /// </summary>
        private static string GetModeDescription(Mode mode)
        {
            switch (mode)
            {
                case Mode.JointDisplacements:
                    return "";
                case Mode.JointVelocities:
                    return "";
                case Mode.JointAccelerations:
                    return "";
                case Mode.StoryDrift:
                    return "";
            }
            return null;
        }

        /// <summary>
        /// Adds one item per mode, checks the one equal to the stored mode, and tags each item with
        /// its Mode so Menu_changeMode can read the choice back from the sender.
        /// </summary>
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            var current = GetMode();

            foreach (Mode mode in GetEnumValues<Mode>())
            {
                var Item = Menu_AppendItem(menu, GetModeName(mode), Menu_changeMode, true, current == mode);
                Item.ToolTipText = GetModeDescription(mode) ?? "";
                Item.Tag = mode;
            }
        }

        /// <summary>
        /// Stores the mode as an int under the same "Mode" key that GetMode reads.
        /// </summary>
        private void SetMode(Mode mode)
        {
            SetValue("Mode", (int)mode);
        }

        /// <summary>
        /// Choosing the item that is already checked does nothing. Otherwise the undo record is
        /// taken before the layout and the stored mode change, so undo can return to the previous
        /// mode. The Message then shows the new mode's name, and ExpireSolution(true) schedules a
        /// fresh solve on the new layout.
        /// </summary>
        private void Menu_changeMode(object sender, EventArgs e)
        {
            Mode current = GetMode();
            Mode desired = (Mode)((ToolStripMenuItem)sender).Tag;
            if (current == desired)
                return;

            RecordUndoEvent("Change mode");
            // UpdateParameters gets the desired mode as an argument, so it does not depend on
            // SetMode having run first.
            UpdateParameters(desired);
            SetMode(desired);

            Message = GetModeName(desired);
            ExpireSolution(true);
        }

        /// <summary>
        /// Returning false for every side and index keeps users from adding or removing parameters
        /// on the canvas, so only UpdateParameters changes the layout.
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
        /// Insertion is refused above, so no parameter is built here.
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

        /// <summary>
        /// Accepts every removal request; with CanRemoveParameter returning false, users have no
        /// canvas path that leads here.
        /// </summary>
        public bool DestroyParameter(GH_ParameterSide side, int index)
        {
            return true;
        }

        public void VariableParameterMaintenance()
        {

        }

        // Declarations
        int i;

        /// <summary>
        /// The LoadCaseComboName list last sent to the model in the current solution.
        /// </summary>
        private List<string> lastLoadCaseList;

        /// <summary>
        /// Runs once per solution, before any iteration. It sets this component as the active
        /// object and then sets the conversion factors. The counter reset is skipped when
        /// SetConversionFactors returns false, so i then keeps its count from the previous
        /// solution. In that case the i == 0 test in SolveInstance depends only on the null and
        /// list checks.
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();

            // Set the data
            Utilities.SetGH_ActiveObject(this);

            // Get the conversion factors from assumed model settings
            if (!Utilities.SetConversionFactors())
                return;

            // Reset the counter for the first solve
            i = 0;
        }

        /// <summary>
        /// Runs once after all iterations of a solution; Utilities.SetSapModelTempPresentUnits is
        /// called only when Utilities.IsAttached returns true, and otherwise nothing happens.
        /// </summary>
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();

            // Attached
            if (Utilities.IsAttached())
            {
                Utilities.SetSapModelTempPresentUnits();
            }
        }

        /// <summary>
        /// An iteration ends early, with no outputs set, when the Run input can't be read, is
        /// false, or the conversion factors can't be set; those exits also skip the i increment at
        /// the end. Otherwise the stored mode picks one branch. That branch reads its own inputs,
        /// updates the output selection when needed, calls its results function, checks Ret,
        /// converts units and writes outputs at the indices UpdateParameters registered for that
        /// mode.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool _Run = false;

            #region INPUTS

            if (!DA.GetData(0, ref _Run))
                return;

            #endregion

            // Gets out ASAP
            if (!_Run)
                return;

            // Get the conversion factors from assumed model settings
            if (!Utilities.SetConversionFactors())
                return;

            // Declare outputs
            int Ret = 0;

            // Get the JointDispl data
            int NumberResults = 0;
            // Every output array starts empty, so an array the results call leaves unchanged still
            // converts with ToList to an empty list rather than failing on null.
            string[] Obj = new string[0], Elm = new string[0], LoadCase = new string[0], StepType = new string[0];
            double[] StepNum = new double[0], U1 = new double[0], U2 = new double[0], U3 = new double[0], R1 = new double[0], R2 = new double[0], R3 = new double[0];

            // Get the story drifts
            string[] Story = new string[0], Direction = new string[0], Label = new string[0];
            // x, y and z receive story-drift coordinates and are only used to build Point.
            double[] Drift = new double[0], x = new double[0], y = new double[0], z = new double[0];
            // Filled only in StoryDrift mode, with one point per result row.
            List<Point3d> Point = new List<Point3d>();

            switch (GetMode())
            {
                case (Mode.JointDisplacements):

                    #region INPUTS

                    // Stays null when input 1 has no data and is passed to JointDispl as null in
                    // that case.
                    string Name = null;
                    // The int is cast to eItemTypeElm for the call. The named values 0 to 3
                    // come from the ItemType parameter.
                    int ItemType = 0; // eItemTypeElm
                    List<string> LoadCaseComboName = new List<string>();

                    // Get the input data
                    DA.GetData(1, ref Name);
                    DA.GetData(2, ref ItemType);
                    DA.GetDataList(3, LoadCaseComboName);

                    #endregion

                    // The output selection is reset and applied on the first iteration of a
                    // solution, since i is reset in BeforeSolveInstance. Later branches reuse it
                    // unless their LoadCaseComboName list differs from the one last sent.
                    if (i == 0 || lastLoadCaseList == null || !lastLoadCaseList.SequenceEqual(LoadCaseComboName))
                    {
                        // The stored copy is compared with SequenceEqual, which is
                        // order-sensitive. For example, iteration 0 sends ["DEAD"]; iteration 1
                        // with ["DEAD"] skips this block; iteration 2 with ["LIVE", "DEAD"]
                        // deselects everything and selects both names again. ["DEAD", "LIVE"]
                        // following ["LIVE", "DEAD"] also counts as changed.
                        lastLoadCaseList = new List<string>(LoadCaseComboName);
                        // Deselecting first means that an empty LoadCaseComboName list leaves no
                        // case or combo selected for output.
                        Utilities.SapModel.Results.Setup.DeselectAllCasesAndCombosForOutput();

                        // Sets the load cases to receive output data
                        for (int j = 0; j < LoadCaseComboName.Count(); j++)
                        {
                            // Each name is flagged both as a case and as a combo. The return
                            // values of both setup calls are discarded, so a name that matches
                            // only one kind, or neither, does not stop the loop.
                            Utilities.SapModel.Results.Setup.SetCaseSelectedForOutput(LoadCaseComboName[j], true);
                            Utilities.SapModel.Results.Setup.SetComboSelectedForOutput(LoadCaseComboName[j], true);
                        }
                    }

                    // Run for the function
                    Ret = Utilities.SapModel.Results.JointDispl(Name, (eItemTypeElm)ItemType, ref NumberResults,
                        ref Obj, ref Elm, ref LoadCase, ref StepType, ref StepNum,
                        ref U1, ref U2, ref U3, ref R1, ref R2, ref R3);

                    // Evaluate the answer
                    Utilities.CheckRet(Ret);

                    // Convert length and angle units
                    Utilities.ConvertFromDefaultUnits(ref U1, Utilities.Unit.TranslationalDispl);
                    // Each array is passed by ref and updated from the model's default units:
                    // translational components with TranslationalDispl and rotations with
                    // RotationalDispl.
                    Utilities.ConvertFromDefaultUnits(ref U2, Utilities.Unit.TranslationalDispl);
                    Utilities.ConvertFromDefaultUnits(ref U3, Utilities.Unit.TranslationalDispl);
                    Utilities.ConvertFromDefaultUnits(ref R1, Utilities.Unit.RotationalDispl);
                    Utilities.ConvertFromDefaultUnits(ref R2, Utilities.Unit.RotationalDispl);
                    Utilities.ConvertFromDefaultUnits(ref R3, Utilities.Unit.RotationalDispl);

                    // Indices 0 to 12 follow the joint-mode output order in UpdateParameters;
                    // moving a registration there means moving the matching index here and in the
                    // velocity and acceleration branches.
                    DA.SetData(0, Ret);
                    DA.SetData(1, NumberResults);
                    DA.SetDataList(2, Obj.ToList());
                    DA.SetDataList(3, Elm.ToList());
                    DA.SetDataList(4, LoadCase.ToList());
                    DA.SetDataList(5, StepType.ToList());
                    DA.SetDataList(6, StepNum.ToList());
                    DA.SetDataList(7, U1.ToList());
                    DA.SetDataList(8, U2.ToList());
                    DA.SetDataList(9, U3.ToList());
                    DA.SetDataList(10, R1.ToList());
                    DA.SetDataList(11, R2.ToList());
                    DA.SetDataList(12, R3.ToList());
                    break;

                // The locals declared in the displacement section are scoped to the whole switch
                // block. This section therefore reassigns Name, ItemType and LoadCaseComboName
                // instead of declaring them again, and each must be assigned here before it is
                // read.
                case (Mode.JointVelocities):

                    #region INPUTS

                    // Declaration
                    Name = null;
                    LoadCaseComboName = new List<string>();
                    ItemType = 0; 

                    // Get the input data
                    DA.GetData(1, ref Name);
                    DA.GetData(2, ref ItemType);
                    DA.GetDataList(3, LoadCaseComboName);

                    #endregion

                    // The reuse rule is the same as in the displacement branch; lastLoadCaseList
                    // is one field shared by all four branches, so the comparison is made against
                    // whichever branch last sent a selection.
                    if (i == 0 || lastLoadCaseList == null || !lastLoadCaseList.SequenceEqual(LoadCaseComboName))
                    {
                        lastLoadCaseList = new List<string>(LoadCaseComboName);
                        Utilities.SapModel.Results.Setup.DeselectAllCasesAndCombosForOutput();

                        // Sets the load cases to receive output data
                        for (int j = 0; j < LoadCaseComboName.Count(); j++)
                        {
                            Utilities.SapModel.Results.Setup.SetCaseSelectedForOutput(LoadCaseComboName[j], true);
                            Utilities.SapModel.Results.Setup.SetComboSelectedForOutput(LoadCaseComboName[j], true);
                        }
                    }

                    // Run for the function
                    Ret = Utilities.SapModel.Results.JointVel(Name, (eItemTypeElm)ItemType, ref NumberResults, 
                        ref Obj, ref Elm, ref LoadCase, ref StepType, ref StepNum, 
                        ref U1, ref U2, ref U3, ref R1, ref R2, ref R3);

                    // Evaluate the answer
                    Utilities.CheckRet(Ret);

                    // Convert length and angle units
                    Utilities.ConvertFromDefaultUnits(ref U1, Utilities.Unit.VelocityTrans);
                    // Translational velocities use the VelocityTrans unit, while R1 to R3 are
                    // converted with RotationalDispl.
                    Utilities.ConvertFromDefaultUnits(ref U2, Utilities.Unit.VelocityTrans);
                    Utilities.ConvertFromDefaultUnits(ref U3, Utilities.Unit.VelocityTrans);
                    Utilities.ConvertFromDefaultUnits(ref R1, Utilities.Unit.RotationalDispl);
                    Utilities.ConvertFromDefaultUnits(ref R2, Utilities.Unit.RotationalDispl);
                    Utilities.ConvertFromDefaultUnits(ref R3, Utilities.Unit.RotationalDispl);

                    // Writes the outputs with the same index layout as the displacement branch.
                    DA.SetData(0, Ret);
                    DA.SetData(1, NumberResults);
                    DA.SetDataList(2, Obj.ToList());
                    DA.SetDataList(3, Elm.ToList());
                    DA.SetDataList(4, LoadCase.ToList());
                    DA.SetDataList(5, StepType.ToList());
                    DA.SetDataList(6, StepNum.ToList());
                    DA.SetDataList(7, U1.ToList());
                    DA.SetDataList(8, U2.ToList());
                    DA.SetDataList(9, U3.ToList());
                    DA.SetDataList(10, R1.ToList());
                    DA.SetDataList(11, R2.ToList());
                    DA.SetDataList(12, R3.ToList());
                    break;

                case (Mode.JointAccelerations):

                    #region INPUTS

                    // Declaration
                    Name = null;
                    LoadCaseComboName = new List<string>();
                    ItemType = 0;

                    // Get the input data
                    DA.GetData(1, ref Name);
                    DA.GetData(2, ref ItemType);
                    DA.GetDataList(3, LoadCaseComboName);

                    #endregion

                    if (i == 0 || lastLoadCaseList == null || !lastLoadCaseList.SequenceEqual(LoadCaseComboName))
                    {
                        lastLoadCaseList = new List<string>(LoadCaseComboName);
                        Utilities.SapModel.Results.Setup.DeselectAllCasesAndCombosForOutput();

                        // Sets the load cases to receive output data
                        for (int j = 0; j < LoadCaseComboName.Count(); j++)
                        {
                            Utilities.SapModel.Results.Setup.SetCaseSelectedForOutput(LoadCaseComboName[j], true);
                            Utilities.SapModel.Results.Setup.SetComboSelectedForOutput(LoadCaseComboName[j], true);
                        }
                    }

                    // Run for the function
                    Ret = Utilities.SapModel.Results.JointAcc(Name, (eItemTypeElm)ItemType, ref NumberResults, 
                        ref Obj, ref Elm, ref LoadCase, ref StepType, ref StepNum, 
                        ref U1, ref U2, ref U3, ref R1, ref R2, ref R3);

                    // Evaluate the answer
                    Utilities.CheckRet(Ret);

                    // Convert length and angle units
                    Utilities.ConvertFromDefaultUnits(ref U1, Utilities.Unit.AccelerationTrans);
                    // Translational accelerations use the AccelerationTrans unit, and the
                    // rotational arrays again use RotationalDispl.
                    Utilities.ConvertFromDefaultUnits(ref U2, Utilities.Unit.AccelerationTrans);
                    Utilities.ConvertFromDefaultUnits(ref U3, Utilities.Unit.AccelerationTrans);
                    Utilities.ConvertFromDefaultUnits(ref R1, Utilities.Unit.RotationalDispl);
                    Utilities.ConvertFromDefaultUnits(ref R2, Utilities.Unit.RotationalDispl);
                    Utilities.ConvertFromDefaultUnits(ref R3, Utilities.Unit.RotationalDispl);

                    DA.SetData(0, Ret);
                    DA.SetData(1, NumberResults);
                    DA.SetDataList(2, Obj.ToList());
                    DA.SetDataList(3, Elm.ToList());
                    DA.SetDataList(4, LoadCase.ToList());
                    DA.SetDataList(5, StepType.ToList());
                    DA.SetDataList(6, StepNum.ToList());
                    DA.SetDataList(7, U1.ToList());
                    DA.SetDataList(8, U2.ToList());
                    DA.SetDataList(9, U3.ToList());
                    DA.SetDataList(10, R1.ToList());
                    DA.SetDataList(11, R2.ToList());
                    DA.SetDataList(12, R3.ToList());
                    break;

                // StoryDrifts takes no Name or ItemType, so this branch reads only the load case
                // list, from input 1 in this layout.
                case (Mode.StoryDrift):

                    #region INPUTS

                    // Declaration
                    LoadCaseComboName = new List<string>();

                    // Get the input data
                    DA.GetDataList(1, LoadCaseComboName);

                    #endregion

                    // Applies the same selection rule as the joint branches, against the same
                    // shared lastLoadCaseList.
                    if (i == 0 || lastLoadCaseList == null || !lastLoadCaseList.SequenceEqual(LoadCaseComboName))
                    {
                        lastLoadCaseList = new List<string>(LoadCaseComboName);
                        Utilities.SapModel.Results.Setup.DeselectAllCasesAndCombosForOutput();

                        // Sets the load cases to receive output data
                        for (int j = 0; j < LoadCaseComboName.Count(); j++)
                        {
                            Utilities.SapModel.Results.Setup.SetCaseSelectedForOutput(LoadCaseComboName[j], true);
                            Utilities.SapModel.Results.Setup.SetComboSelectedForOutput(LoadCaseComboName[j], true);
                        }
                    }

                    // Run for the function
                    Ret = Utilities.SapModel.Results.StoryDrifts(ref NumberResults, ref Story, ref LoadCase, ref StepType, ref StepNum, 
                        ref Direction, ref Drift, ref Label, ref x, ref y, ref z);

                    // Evaluate the answer
                    Utilities.CheckRet(Ret);

                    // Convert length and angle units
                    Utilities.ConvertFromDefaultUnits(ref x, Utilities.Unit.AbsoluteDistance);
                    // Only the coordinates are converted, as AbsoluteDistance, and this happens
                    // before the points are built, so the points carry the converted values.
                    Utilities.ConvertFromDefaultUnits(ref y, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertFromDefaultUnits(ref z, Utilities.Unit.AbsoluteDistance);

                    // Creates the points with the coordinates
                    for (int k = 0; k < NumberResults; k++)
                    {
                        // The loop runs NumberResults times and indexes x, y and z directly, so
                        // each array must hold at least that many entries. For example,
                        // NumberResults = 2 with x = [0, 5], y = [0, 0] and z = [3, 3] gives the
                        // points (0,0,3) and (5,0,3). With 0 results, output 9 is an empty list.
                        Point3d Pt = new Point3d(x[k], y[k], z[k]);
                        Point.Add(Pt);
                    }

                    #region OUTPUTS

                    // Set the data
                    DA.SetData(0, Ret);
                    // Indices 0 to 9 follow the StoryDrift output order in UpdateParameters, which
                    // differs from the joint modes from index 2 on.
                    DA.SetData(1, NumberResults);
                    DA.SetDataList(2, Story.ToList());
                    DA.SetDataList(3, LoadCase.ToList());
                    DA.SetDataList(4, StepType.ToList());
                    DA.SetDataList(5, StepNum.ToList());
                    DA.SetDataList(6, Direction.ToList());
                    DA.SetDataList(7, Drift.ToList());
                    DA.SetDataList(8, Label.ToList());
                    DA.SetDataList(9, Point);

                    #endregion

                    break;
            }

            // Increments the counter for the next solve
            i += 1;
        }
        #endregion
        #region PARAM DEFINITION

        public override Guid ComponentGuid
        {
            // Identifies the component in saved definitions; it must stay fixed for existing files
            // to find this component again.
            get => new Guid("0e296edc-4c84-457e-848f-bbf0b9954e63");
        }

        protected override Bitmap Icon
        {
            get
            {
                // On every access, the resource bitmap's default transparent color is made
                // transparent before the bitmap is returned as the icon.
                Bitmap bm = Properties.Resources.DrawJointObjects;
                bm.MakeTransparent();
                return bm;
            }
        }

        // INPUT...............................................................................
        internal static IGH_Param Run()
        {
            // Run defaults to false through persistent data, so an unwired component solves
            // without calling the model until the input is set to true.
            Param_Boolean param = new Param_Boolean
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

        internal static IGH_Param Name()
        {
            // The parameter is optional and has no default, so SolveInstance sees Name as null
            // when nothing is supplied.
            Param_String param = new Param_String
            {
                Name = "Name",
                NickName = "N",
                Description = "The name of an existing object or group depending on the value of the ItemType item.",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            return param;
        }

        internal static IGH_Param ItemType()
        {
            Param_Integer param = new Param_Integer
            {
                Name = "ItemType",
                NickName = "IT",
                Description = "This is one of the following items in the eItemTypeElm enumeration. If this item is ObjectElm, the result request is for the point element corresponding to the point object specified by the Name item. If this item is Element, the result request is for the point element specified by the Name item. If this item is GroupElm, the result request is for all point elements directly or indirectly specified in the group specified by the Name item. If this item is SelectionElm, the result request is for all point elements directly or indirectly selected and the Name item is ignored.",
                Access = GH_ParamAccess.item,
                Optional = true
            };

            // The named values only label entries in the input's menu; they don't limit the
            // integer that SolveInstance reads and casts.
            param.AddNamedValue("ObjectElm, 0", 0);
            param.AddNamedValue("Element, 1", 1);
            param.AddNamedValue("GroupElm, 2", 2);
            param.AddNamedValue("SelectionElm, 3", 3);

            // Defaults to 0, matching the ObjectElm entry above.
            param.SetPersistentData(0);
            return param;
        }

        // OUTPUT......................................................................
        internal static IGH_Param Ret()
        {
            // Carries the status code from the results call, the same value passed to
            // Utilities.CheckRet.
            return new Param_Integer
            {
                Name = "Ret",
                NickName = "R",
                Description = "Ret",
                Access = GH_ParamAccess.item
            };
        }

        /// <summary>
        /// Carries the row count reported by the results call; in StoryDrift mode it also bounds
        /// the loop that builds points.
        /// </summary>
        internal static IGH_Param NumberResults()
        {
            return new Param_Integer
            {
                Name = "NumberResults",
                NickName = "NR",
                Description = "NumberResults",
                Access = GH_ParamAccess.item
            };
        }

        /// <summary>
        /// This and the list outputs below use list access to match the SetDataList calls that fill
        /// them from the result arrays.
        /// </summary>
        internal static IGH_Param Obj()
        {
            return new Param_String
            {
                Name = "Obj",
                NickName = "O",
                Description = "This is a list that includes the line object name associated with each result, if any.",
                Access = GH_ParamAccess.list
            };
        }

        internal static IGH_Param Elm()
        {
            return new Param_String
            {
                Name = "Elm",
                NickName = "E",
                Description = "This is a list that includes the line element name associated with each result.",
                Access = GH_ParamAccess.list
            };
        }

        internal static IGH_Param LoadCase()
        {
            return new Param_String
            {
                Name = "LoadCase",
                NickName = "LC",
                Description = "This is a list that includes the name of the analysis case or load combination associated with each result.",
                Access = GH_ParamAccess.list
            };
        }

        internal static IGH_Param StepType()
        {
            return new Param_String
            {
                Name = "StepType",
                NickName = "ST",
                Description = "This is a list that includes the step type, if any, for each result.",
                Access = GH_ParamAccess.list
            };
        }

        internal static IGH_Param StepNum()
        {
            return new Param_Number
            {
                Name = "StepNum",
                NickName = "SN",
                Description = "This is a list that includes the step number, if any, for each result.",
                Access = GH_ParamAccess.list
            };
        }

        /// <summary>
        /// U1 to U3 and R1 to R3 are shared by the three joint modes, and their units depend on the
        /// mode, set by the conversions in each branch of SolveInstance.
        /// </summary>
        internal static IGH_Param U1()
        {
            return new Param_Number
            {
                Name = "U1",
                NickName = "U1",
                Description = "",
                Access = GH_ParamAccess.list
            };
        }

        internal static IGH_Param U2()
        {
            return new Param_Number
            {
                Name = "U2",
                NickName = "U2",
                Description = "",
                Access = GH_ParamAccess.list
            };
        }

        internal static IGH_Param U3()
        {
            return new Param_Number
            {
                Name = "U3",
                NickName = "U3",
                Description = "",
                Access = GH_ParamAccess.list
            };
        }

        internal static IGH_Param R1()
        {
            return new Param_Number
            {
                Name = "R1",
                NickName = "R1",
                Description = "",
                Access = GH_ParamAccess.list
            };
        }

        internal static IGH_Param R2()
        {
            return new Param_Number
            {
                Name = "R2",
                NickName = "R2",
                Description = "",
                Access = GH_ParamAccess.list
            };
        }

        internal static IGH_Param R3()
        {
            return new Param_Number
            {
                Name = "R3",
                NickName = "R3",
                Description = "",
                Access = GH_ParamAccess.list
            };
        }

        /// <summary>
        /// Only the StoryDrift layout registers this output; it is filled from the converted x, y
        /// and z arrays.
        /// </summary>
        internal static IGH_Param Point()
        {
            return new Param_Point
            {
                Name = "Point",
                NickName = "P",
                Description = "",
                Access = GH_ParamAccess.list
            };
        }

        internal static IGH_Param Drift()
        {
            return new Param_Number
            {
                Name = "Drift",
                NickName = "D",
                Description = "",
                Access = GH_ParamAccess.list
            };
        }

        /// <summary>
        /// Story, Direction, Label and Drift appear only in the StoryDrift layout, at outputs 2, 6,
        /// 8 and 7.
        /// </summary>
        internal static IGH_Param Story()
        {
            return new Param_String
            {
                Name = "Story",
                NickName = "S",
                Description = "",
                Access = GH_ParamAccess.list
            };
        }

        internal static IGH_Param Direction()
        {
            return new Param_String
            {
                Name = "Direction",
                NickName = "D",
                Description = "",
                Access = GH_ParamAccess.list
            };
        }

        internal static IGH_Param Label()
        {
            return new Param_String
            {
                Name = "Label",
                NickName = "L",
                Description = "",
                Access = GH_ParamAccess.list
            };
        }

        /// <summary>
        /// Read as a list at input 3 in the joint modes and at input 1 in StoryDrift; a missing or
        /// empty list stays empty, so the deselect in SolveInstance leaves nothing selected for
        /// output.
        /// </summary>
        internal static IGH_Param LoadCaseComboName()
        {
            return new Param_String
            {
                Name = "LoadCaseComboName",
                NickName = "LCCN",
                Description = "Sets a load case or combo selected for output flag.",
                Access = GH_ParamAccess.list
            };
        }
        #endregion
    }
}
