/*
 * Reads joint displacements, velocities or accelerations, or story drifts, from the analysis model
 * held in Utilities.SapModel and passes them to Grasshopper outputs. A right-click menu picks one
 * of four modes, and the mode is stored as an integer under the key "Mode". GetMode reads that
 * key, and UpdateParameters rebuilds every input and output to fit it, both when the parameters
 * are registered and when the menu changes the mode. On each solution, BeforeSolveInstance resets
 * the counter i. SolveInstance then selects the requested cases and combos for output only while i
 * is 0, queries the model, converts units and writes the arrays to the outputs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using GH = Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Rhino;
using Rhino.Geometry;
 
namespace Kudu
{   
    namespace Display
    {
        /// <summary>
        /// Grasshopper component whose inputs and outputs depend on the stored mode. It has no
        /// per-instance state besides the counter i and the mode value kept through GetValue and
        /// SetValue.
        /// </summary>
        public class JointOutput241022_OBSOLETE : GH_Component
        {
            /// <summary>
            /// Counts how many SolveInstance calls in the current solution got past the Run check.
            /// BeforeSolveInstance sets it to 0. While it is 0, the output-selection block runs, so
            /// cases and combos are deselected and reselected once per solution and not once per
            /// data-tree branch.
            /// </summary>
            int i = 0;

            /// <summary>
            /// The base call gives the display name, nickname, description, category "Kudu" and
            /// subcategory ":Display".
            /// </summary>
            public JointOutput241022_OBSOLETE()
              : base("Joint Output*", "JntOtpt*", @"CSiAPIv1.SapModel.AnalysisResults()", "Kudu", ":Display")
            {
                Utilities.GetRhinoDocUnitSystemName();
            }

            /// <summary>
            /// GH_Exposure.hidden keeps the component off the toolbar panels. Existing instances in
            /// saved definitions still load through ComponentGuid.
            /// </summary>
            public override GH_Exposure Exposure
            {
                get { return GH_Exposure.hidden; }
            }
            /// <summary>
            /// pManager is not used. UpdateParameters registers inputs through Params for the
            /// stored mode. Because that method clears Params first, calling it again from
            /// RegisterOutputParams gives the same final set and does not duplicate it.
            /// </summary>
            protected override void RegisterInputParams(GH_InputParamManager pManager)
            {
                UpdateParameters(GetMode());
            }

            /// <summary>
            /// Same call as RegisterInputParams. Whichever of the two runs last leaves the full
            /// input and output set for the current mode.
            /// </summary>
            protected override void RegisterOutputParams(GH_OutputParamManager pManager)
            {
                UpdateParameters(GetMode());
            }

            /// <summary>
            /// Replaces all parameters with fresh ones for the given mode. The three joint modes
            /// share one layout of 4 inputs and 13 outputs. StoryDrift has 2 inputs and 10 outputs.
            /// The order of registration fixes the indices that SolveInstance reads and writes, so
            /// a change here must be matched there; for example, output 7 is U1 in the joint modes
            /// and Drift in StoryDrift.
            /// </summary>
            private void UpdateParameters(Mode mode)
            {
                switch (mode)
                {
                    // Inputs 0 to 3 are Run, Name, ItemType and LoadCaseComboName. Outputs 0 to 12
                    // are Ret, NumberResults, Obj, Elm, LoadCase, StepType, StepNum, U1 to U3 and
                    // R1 to R3.
                    case Mode.JointDisplacements:
                        Params.Clear();
                        Params.RegisterInputParam(_Run_());
                        Params.RegisterInputParam(_Name_());
                        Params.RegisterInputParam(_ItemType_());
                        Params.RegisterInputParam(_LoadCaseComboName_());
                        Params.RegisterOutputParam(_Ret_());
                        Params.RegisterOutputParam(_NumberResults_());
                        Params.RegisterOutputParam(_Obj_());
                        Params.RegisterOutputParam(_Elm_());
                        Params.RegisterOutputParam(_LoadCase_());
                        Params.RegisterOutputParam(_StepType_());
                        Params.RegisterOutputParam(_StepNum_());
                        Params.RegisterOutputParam(_U1_());
                        Params.RegisterOutputParam(_U2_());
                        Params.RegisterOutputParam(_U3_());
                        Params.RegisterOutputParam(_R1_());
                        Params.RegisterOutputParam(_R2_());
                        Params.RegisterOutputParam(_R3_());
                        break;
                    case Mode.JointVelocities:
                        Params.Clear();
                        Params.RegisterInputParam(_Run_());
                        Params.RegisterInputParam(_Name_());
                        Params.RegisterInputParam(_ItemType_());
                        Params.RegisterInputParam(_LoadCaseComboName_());
                        Params.RegisterOutputParam(_Ret_());
                        Params.RegisterOutputParam(_NumberResults_());
                        Params.RegisterOutputParam(_Obj_());
                        Params.RegisterOutputParam(_Elm_());
                        Params.RegisterOutputParam(_LoadCase_());
                        Params.RegisterOutputParam(_StepType_());
                        Params.RegisterOutputParam(_StepNum_());
                        Params.RegisterOutputParam(_U1_());
                        Params.RegisterOutputParam(_U2_());
                        Params.RegisterOutputParam(_U3_());
                        Params.RegisterOutputParam(_R1_());
                        Params.RegisterOutputParam(_R2_());
                        Params.RegisterOutputParam(_R3_());
                        break;
                    case Mode.JointAccelerations:
                        Params.Clear();
                        Params.RegisterInputParam(_Run_());
                        Params.RegisterInputParam(_Name_());
                        Params.RegisterInputParam(_ItemType_());
                        Params.RegisterInputParam(_LoadCaseComboName_());
                        Params.RegisterOutputParam(_Ret_());
                        Params.RegisterOutputParam(_NumberResults_());
                        Params.RegisterOutputParam(_Obj_());
                        Params.RegisterOutputParam(_Elm_());
                        Params.RegisterOutputParam(_LoadCase_());
                        Params.RegisterOutputParam(_StepType_());
                        Params.RegisterOutputParam(_StepNum_());
                        Params.RegisterOutputParam(_U1_());
                        Params.RegisterOutputParam(_U2_());
                        Params.RegisterOutputParam(_U3_());
                        Params.RegisterOutputParam(_R1_());
                        Params.RegisterOutputParam(_R2_());
                        Params.RegisterOutputParam(_R3_());
                        break;
                    // No Name or ItemType input, so LoadCaseComboName moves to input 1. Outputs
                    // are Ret, NumberResults, Story, LoadCase, StepType, StepNum, Direction,
                    // Drift, Label and Point.
                    case Mode.StoryDrift:
                        Params.Clear();
                        Params.RegisterInputParam(_Run_());
                        Params.RegisterInputParam(_LoadCaseComboName_());
                        Params.RegisterOutputParam(_Ret_());
                        Params.RegisterOutputParam(_NumberResults_());
                        Params.RegisterOutputParam(_Story_());
                        Params.RegisterOutputParam(_LoadCase_());
                        Params.RegisterOutputParam(_StepType_());
                        Params.RegisterOutputParam(_StepNum_());
                        Params.RegisterOutputParam(_Direction_());
                        Params.RegisterOutputParam(_Drift_());
                        Params.RegisterOutputParam(_Label_());
                        Params.RegisterOutputParam(_Point_());
                        break;
                }
                // Tells Grasshopper the parameter set changed so the component layout is redrawn.
                // An unknown mode value falls through the switch and reaches this call without
                // changing the parameters.
                Params.OnParametersChanged();
            }
            /// <summary>
            /// A component that has never stored "Mode" gets the default 0, which casts to
            /// JointDisplacements, the first Mode member.
            /// </summary>
            private Mode GetMode()
            {
                return (Mode)GetValue("Mode", 0);
            }
            /// <summary>
            /// Lists the members of any enum T in declaration order. The menu uses it so that each
            /// Mode member gets one item without a hand-kept list.
            /// </summary>
            public static IEnumerable<T> GetEnumValues<T>()
            {
                return Enum.GetValues(typeof(T)).Cast<T>();
            }
            /// <summary>
            /// Text for the menu item and the component Message.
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
                // Reached only for an integer that is not a Mode member. The caller then gets null
                // as the item text.
                return null;
            }
            /// <summary>
            /// All four descriptions are empty strings, so the menu tooltips are currently blank.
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
                // Null for a value outside Mode. The menu replaces it with "" before using it as a
                // tooltip.
                return null;
            }
            /// <summary>
            /// Adds one checkable item per Mode member. Only the item equal to the stored mode is
            /// checked, and each item's Tag carries its Mode so that Menu_changeMode can read the
            /// choice back.
            /// </summary>
            protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
            {
                Mode mode = GetMode();

                foreach (Mode m in GetEnumValues<Mode>())
                {
                    ToolStripMenuItem item = Menu_AppendItem(menu, GetModeName(m), Menu_changeMode, true, mode == m);
                    // The ?? guard keeps the tooltip a non-null string even when
                    // GetModeDescription returns null.
                    item.ToolTipText = GetModeDescription(m) ?? "";
                    item.Tag = m;
                }
            }
            /// <summary>
            /// Stores the mode as its integer value. The Mode members therefore must keep their
            /// order, or saved components would reopen in a different mode.
            /// </summary>
            private void SetMode(Mode mode)
            {
                SetValue("Mode", (int)mode);
            }
            /// <summary>
            /// Handles a click on a mode menu item. Choosing the mode already active does nothing,
            /// which avoids a needless undo record and a rebuild of the parameters.
            /// </summary>
            private void Menu_changeMode(object sender, EventArgs e)
            {
                Mode mode = GetMode();

                Mode newMode = (Mode)((ToolStripMenuItem)sender).Tag;
                if (mode != newMode)
                {
                    // Recorded before anything changes, so that undo returns to the earlier mode
                    // and parameter set.
                    RecordUndoEvent("Change mode");

                    // Rebuilds the parameters before the new mode is saved. UpdateParameters takes
                    // the mode as an argument and does not read the stored value.
                    UpdateParameters(newMode);
                    SetMode(newMode);

                    // Shows the mode name under the component. This is set only when the mode
                    // changes through the menu.
                    Message = GetModeName(newMode);
                    // Passing true asks Grasshopper to recompute the solution at once, so the new
                    // outputs are filled.
                    ExpireSolution(true);
                }
            }
            /// <summary>
            /// These members report that the user may not add or remove parameters and that no
            /// parameter is created on request. The parameter set comes only from UpdateParameters.
            /// </summary>
            public bool CanInsertParameter(GH_ParameterSide side, int index)
            {
                return false;
            }
            public bool CanRemoveParameter(GH_ParameterSide side, int index)
            {
                return false;
            }
            public IGH_Param CreateParameter(GH_ParameterSide side, int index)
            {
                return null;
            }
            public bool DestroyParameter(GH_ParameterSide side, int index)
            {
                return true;
            }
            public void VariableParameterMaintenance()
            {
            }
            /// <summary>
            /// Runs once before the component is solved for all data branches. It points Utilities
            /// at this component and sets the conversion factors before the counter is reset.
            /// </summary>
            protected override void BeforeSolveInstance()
            {
                base.BeforeSolveInstance();
                Utilities.SetGH_ActiveObject(this);
                // When Utilities.SetConversionFactors returns false, the method leaves i at its
                // previous value and returns at once.
                if (!Utilities.SetConversionFactors()) return;
                // Resetting here, and not in SolveInstance, makes the case-selection block run for
                // the first executed call of each new solution only.
                i = 0;
            }
            /// <summary>
            /// Runs after all branches are solved. It calls Utilities.SetSapModelTempPresentUnits
            /// only when Utilities.IsAttached() is true.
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
            /// Does nothing until Run is true. It then reads the mode's inputs, selects cases and
            /// combos for output on the first run of the solution, calls the matching results
            /// function, converts the result arrays in place and writes them to the outputs.
            /// </summary>
            protected override void SolveInstance(IGH_DataAccess DA)
            {
                bool Run = false;
                // If the Run value cannot be read, the method returns without incrementing i. A
                // later branch in the same solution still sees i as 0.
                if (!DA.GetData(0, ref Run)) return;
                // A false Run also returns before i++. The first branch that does run therefore
                // still performs the case selection.
                if (!Run)
                {
                    return;
                }

                // The conversion factors are checked again for each branch. A failure leaves every
                // output unset for that call.
                if (!Utilities.SetConversionFactors()) { return; }

                // All result arrays start empty and are passed by ref, so the results call
                // replaces them. If the call fills nothing, the outputs become empty lists and not
                // null.
                int ret = 0;
                string Name = null;
                int NumberResults = 0;
                int ItemType = 0;
                string[] LoadCase = new string[0];
                string[] StepType = new string[0];
                double[] StepNum = new double[0];
                string[] obj = new string[0];
                string[] elm = new string[0];
                double[] U1 = new double[0];
                double[] U2 = new double[0];
                double[] U3 = new double[0];
                double[] R1 = new double[0];
                double[] R2 = new double[0];
                double[] R3 = new double[0];
                string[] story = new string[0];
                string[] label = new string[0];
                string[] direction = new string[0];
                double[] drift = new double[0];
                double[] x1 = new double[0];
                double[] y1 = new double[0];
                double[] z1 = new double[0];

                // Names wired to LoadCaseComboName. Each name is tried both as an analysis case
                // and as a load combination.
                List<string> loadCaseNames = new List<string>();
                                               
                // Used only in StoryDrift mode to turn the returned coordinate arrays into points.
                List<Point3d> AListOfPoints;

                // Mode is read again here and not passed in. The input and output indices below
                // must match the layout that UpdateParameters built for the same stored mode.
                switch (GetMode())
                {
                    case Mode.JointDisplacements:
                        // The return values are ignored. An empty Name input leaves Name null, and
                        // ItemType stays 0 (ObjectElm) when that input gives no data.
                        DA.GetData(1, ref Name);
                        DA.GetData(2, ref ItemType);

                        // This function must be called before running the analysis. Use this function to specify the names of the load cases and load combinations for which displacements, reactions, and frame springs/dampers results are to be obtained.
                        DA.GetDataList(3, loadCaseNames);

                        // With one branch the selection happens every solution. With several
                        // branches only the first executed branch changes the output selection,
                        // and later branches reuse it.
                        switch (i)
                        {
                            case 0:
                                _ = Utilities.SapModel.Results.Setup.DeselectAllCasesAndCombosForOutput();
                                // The selection is cleared first, so only the names in this list
                                // stay selected. With an empty list nothing is selected for
                                // output.
                                for (int p = 0; p < loadCaseNames.Count(); p++)
                                {
                                    // The return codes of both calls are discarded, so no name in
                                    // the list stops the loop, whether it matches only a case,
                                    // only a combo or neither.
                                    _ = Utilities.SapModel.Results.Setup.SetCaseSelectedForOutput(loadCaseNames[p], true);
                                    _ = Utilities.SapModel.Results.Setup.SetComboSelectedForOutput(loadCaseNames[p], true);
                                }
                                break;
                        }

                        // The integer ItemType is cast straight to the API enumeration, so input
                        // values 0 to 3 must follow its numbering. NumberResults and all the
                        // arrays are filled by ref.
                        ret = Utilities.SapModel.Results.JointDispl(Name, (CSiAPIv1.eItemTypeElm)ItemType, ref NumberResults, ref obj, ref elm, ref LoadCase, ref StepType, ref StepNum, ref U1, ref U2, ref U3, ref R1, ref R2, ref R3);
                        // ret is passed to Utilities.CheckRet, and it is also written to output 0
                        // below.
                        Utilities.CheckRet(ret);

                        // Translations use the translational-displacement factor and rotations the
                        // rotational one. Each array is converted in place before output.
                        Utilities.ConvertFromDefaultUnits(ref U1, Utilities.Unit.TranslationalDispl);
                        Utilities.ConvertFromDefaultUnits(ref U2, Utilities.Unit.TranslationalDispl);
                        Utilities.ConvertFromDefaultUnits(ref U3, Utilities.Unit.TranslationalDispl);
                        Utilities.ConvertFromDefaultUnits(ref R1, Utilities.Unit.RotationalDispl);
                        Utilities.ConvertFromDefaultUnits(ref R2, Utilities.Unit.RotationalDispl);
                        Utilities.ConvertFromDefaultUnits(ref R3, Utilities.Unit.RotationalDispl);

                        // Output indices 0 to 12 follow the joint layout registered in
                        // UpdateParameters.
                        DA.SetData(0, ret);
                        DA.SetData(1, NumberResults);
                        DA.SetDataList(2, obj.ToList());
                        DA.SetDataList(3, elm.ToList());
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
                    // Same flow as JointDisplacements, but it calls JointVel and converts U1 to U3
                    // with the translational-velocity factor.
                    case Mode.JointVelocities:
                        DA.GetData(1, ref Name);
                        DA.GetData(2, ref ItemType);

                        // This function must be called before running the analysis. Use this function to specify the names of the load cases and load combinations for which displacements, reactions, and frame springs/dampers results are to be obtained.
                        DA.GetDataList(3, loadCaseNames);
                        switch (i)
                        {
                            case 0:
                                _ = Utilities.SapModel.Results.Setup.DeselectAllCasesAndCombosForOutput();
                                for (int p = 0; p < loadCaseNames.Count(); p++)
                                {
                                    _ = Utilities.SapModel.Results.Setup.SetCaseSelectedForOutput(loadCaseNames[p], true);
                                    _ = Utilities.SapModel.Results.Setup.SetComboSelectedForOutput(loadCaseNames[p], true);
                                }
                                break;
                        }

                        // Same signature and output arrays as JointDispl, so the output block
                        // below is the same.
                        ret = Utilities.SapModel.Results.JointVel(Name, (CSiAPIv1.eItemTypeElm)ItemType, ref NumberResults, ref obj, ref elm, ref LoadCase, ref StepType, ref StepNum, ref U1, ref U2, ref U3, ref R1, ref R2, ref R3);
                        Utilities.CheckRet(ret);

                        // U1 to U3 use the VelocityTrans factor. R1 to R3 use RotationalDispl, as
                        // in the other joint modes.
                        Utilities.ConvertFromDefaultUnits(ref U1, Utilities.Unit.VelocityTrans);
                        Utilities.ConvertFromDefaultUnits(ref U2, Utilities.Unit.VelocityTrans);
                        Utilities.ConvertFromDefaultUnits(ref U3, Utilities.Unit.VelocityTrans);
                        Utilities.ConvertFromDefaultUnits(ref R1, Utilities.Unit.RotationalDispl);
                        Utilities.ConvertFromDefaultUnits(ref R2, Utilities.Unit.RotationalDispl);
                        Utilities.ConvertFromDefaultUnits(ref R3, Utilities.Unit.RotationalDispl);

                        DA.SetData(0, ret);
                        DA.SetData(1, NumberResults);
                        DA.SetDataList(2, obj.ToList());
                        DA.SetDataList(3, elm.ToList());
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
                    // Same flow again, calling JointAcc and converting U1 to U3 with the
                    // translational-acceleration factor.
                    case Mode.JointAccelerations:
                        DA.GetData(1, ref Name);
                        DA.GetData(2, ref ItemType);

                        // This function must be called before running the analysis. Use this function to specify the names of the load cases and load combinations for which displacements, reactions, and frame springs/dampers results are to be obtained.
                        DA.GetDataList(3, loadCaseNames);
                        switch (i)
                        {
                            case 0:
                                _ = Utilities.SapModel.Results.Setup.DeselectAllCasesAndCombosForOutput();
                                for (int p = 0; p < loadCaseNames.Count(); p++)
                                {
                                    _ = Utilities.SapModel.Results.Setup.SetCaseSelectedForOutput(loadCaseNames[p], true);
                                    _ = Utilities.SapModel.Results.Setup.SetComboSelectedForOutput(loadCaseNames[p], true);
                                }
                                break;
                        }
                        ret = Utilities.SapModel.Results.JointAcc(Name, (CSiAPIv1.eItemTypeElm)ItemType, ref NumberResults, ref obj, ref elm, ref LoadCase, ref StepType, ref StepNum, ref U1, ref U2, ref U3, ref R1, ref R2, ref R3);
                        Utilities.CheckRet(ret);

                        // U1 to U3 use the AccelerationTrans factor. R1 to R3 use RotationalDispl.
                        Utilities.ConvertFromDefaultUnits(ref U1, Utilities.Unit.AccelerationTrans);
                        Utilities.ConvertFromDefaultUnits(ref U2, Utilities.Unit.AccelerationTrans);
                        Utilities.ConvertFromDefaultUnits(ref U3, Utilities.Unit.AccelerationTrans);
                        Utilities.ConvertFromDefaultUnits(ref R1, Utilities.Unit.RotationalDispl);
                        Utilities.ConvertFromDefaultUnits(ref R2, Utilities.Unit.RotationalDispl);
                        Utilities.ConvertFromDefaultUnits(ref R3, Utilities.Unit.RotationalDispl);

                        DA.SetData(0, ret);
                        DA.SetData(1, NumberResults);
                        DA.SetDataList(2, obj.ToList());
                        DA.SetDataList(3, elm.ToList());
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
                    // StoryDrift takes no Name or ItemType, so the case and combo list is read
                    // from input 1, not from input 3.
                    case Mode.StoryDrift:
                        // This function must be called before running the analysis. Use this function to specify the names of the load cases and load combinations for which displacements, reactions, and frame springs/dampers results are to be obtained.
                        DA.GetDataList(1, loadCaseNames);
                        // Same once-per-solution output selection as the joint modes.
                        switch (i)
                        {
                            case 0:
                                _ = Utilities.SapModel.Results.Setup.DeselectAllCasesAndCombosForOutput();
                                for (int p = 0; p < loadCaseNames.Count(); p++)
                                {
                                    _ = Utilities.SapModel.Results.Setup.SetCaseSelectedForOutput(loadCaseNames[p], true);
                                    _ = Utilities.SapModel.Results.Setup.SetComboSelectedForOutput(loadCaseNames[p], true);
                                }
                                break;
                        }
                        // Returns one row per result across the parallel arrays story, LoadCase,
                        // StepType, StepNum, direction, drift, label and x1, y1, z1.
                        ret = Utilities.SapModel.Results.StoryDrifts(ref NumberResults, ref story, ref LoadCase, ref StepType, ref StepNum, ref direction, ref drift, ref label, ref x1, ref y1, ref z1);
                        Utilities.CheckRet(ret);

                        // Only the coordinates are converted, with the AbsoluteDistance factor.
                        // The drift values are passed on exactly as returned.
                        Utilities.ConvertFromDefaultUnits(ref x1, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref y1, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref z1, Utilities.Unit.AbsoluteDistance);

                        // Builds one point per result from the same index in x1, y1 and z1. For
                        // example, with NumberResults 2 the outputs are the points (x1[0], y1[0],
                        // z1[0]) and (x1[1], y1[1], z1[1]).
                        AListOfPoints = new List<Point3d>();
                        // The loop bound is NumberResults and not the array lengths, so each
                        // coordinate array must hold at least NumberResults entries.
                        for (int q = 0; q < NumberResults; q++)
                        {
                            Point3d aPoint = new Point3d(
                              x1[q],
                              y1[q],
                              z1[q]);
                            AListOfPoints.Add(aPoint);
                        }

                        // Output indices 0 to 9 follow the StoryDrift layout. Point is output 9.
                        DA.SetData(0, ret);
                        DA.SetData(1, NumberResults);
                        DA.SetDataList(2, story.ToList());
                        DA.SetDataList(3, LoadCase.ToList());
                        DA.SetDataList(4, StepType.ToList());
                        DA.SetDataList(5, StepNum.ToList());
                        DA.SetDataList(6, direction.ToList());
                        DA.SetDataList(7, drift.ToList());
                        DA.SetDataList(8, label.ToList());
                        DA.SetDataList(9, AListOfPoints);
                        break;
                }
                // Reached only by calls that passed the Run and conversion checks. Later branches
                // in the same solution then skip the selection block.
                i++;
            }
            /// <summary>
            /// Loads the shared resource bitmap and applies Bitmap.MakeTransparent() to it before
            /// returning it.
            /// </summary>
            protected override Bitmap Icon
            {
                get
                {
                    Bitmap bmp = Properties.Resources.DrawJointObjects;
                    bmp.MakeTransparent();
                    return bmp;
                }
            }
            /// <summary>
            /// Grasshopper matches saved components to this class by this fixed identifier, so
            /// changing it would break loading of existing definitions.
            /// </summary>
            public override Guid ComponentGuid
            {
                get { return new Guid("165f338c-71cc-4205-9919-c56a82393fa3"); }
            }
            /// <summary>
            /// The numeric values are stored under "Mode" and read back by GetMode. Members must
            /// not be reordered or inserted before others, or saved components would come back in
            /// the wrong mode.
            /// </summary>
            public enum Mode
            {
                JointDisplacements,
                JointVelocities,
                JointAccelerations,
                StoryDrift
            }
            /// <summary>
            /// The factories below each return a new parameter on every call. UpdateParameters
            /// needs this, because it clears Params and registers fresh instances each time.
            /// </summary>
            internal static IGH_Param _Run_()
            {
                var param = new Param_Boolean
                {
                    Name = "Run?",
                    NickName = "R?",
                    Description = "Run?",
                    Access = GH_ParamAccess.item,
                    Optional = false
                };
                // Defaults Run to false, so an unwired component returns at once and does not
                // touch the model.
                param.SetPersistentData(false);
                return param;
            }
            /// <summary>
            /// Optional, so an unwired Name leaves the string null in SolveInstance. That matters
            /// only when ItemType is not SelectionElm.
            /// </summary>
            internal static IGH_Param _Name_()
            {
                var param = new Param_String
                {
                    Name = "Name",
                    NickName = "N",
                    Description = "The name of an existing object or group depending on the value of the ItemType item.",
                    Access = GH_ParamAccess.item,
                    Optional = true
                };
                return param;
            }
            /// <summary>
            /// Integer input offering four named values. SolveInstance casts it to the API
            /// item-type enumeration without checking it.
            /// </summary>
            internal static IGH_Param _ItemType_()
            {
                var param = new Param_Integer
                {
                    Name = "ItemType",
                    NickName = "IT",
                    Description = "This is one of the following items in the eItemTypeElm enumeration. " +
                    "If this item is ObjectElm, the result request is for the point element corresponding to the point object specified by the Name item. " +
                    "If this item is Element, the result request is for the point element specified by the Name item. " +
                    "If this item is GroupElm, the result request is for all point elements directly or indirectly specified in the group specified by the Name item. " +
                    "If this item is SelectionElm, the result request is for all point elements directly or indirectly selected and the Name item is ignored.",
                    Access = GH_ParamAccess.item,
                    Optional = true
                };
                // The values 0 to 3 are cast directly to eItemTypeElm in SolveInstance, so they
                // must match that enumeration's numbering. The default is 0.
                param.AddNamedValue("ObjectElm, 0", 0);
                param.AddNamedValue("Element, 1", 1);
                param.AddNamedValue("GroupElm, 2", 2);
                param.AddNamedValue("SelectionElm, 3", 3);
                // Makes ObjectElm, 0 the value used when nothing is wired.
                param.SetPersistentData(0);
                return param;
            }
                 
            /// <summary>
            /// Output 0 in every mode, carrying the integer returned by the results call.
            /// </summary>
            internal static IGH_Param _Ret_()
            {
                var param = new Param_Integer
                {
                    Name = "Ret",
                    NickName = "R",
                    Description = "Ret",
                    Access = GH_ParamAccess.item
                };
                return param;
            }
            /// <summary>
            /// Output 1 in every mode. The number comes from the results call and is also the loop
            /// bound for building the StoryDrift points.
            /// </summary>
            internal static IGH_Param _NumberResults_()
            {
                var param = new Param_Integer
                {
                    Name = "NumberResults",
                    NickName = "NR",
                    Description = "NumberResults",
                    Access = GH_ParamAccess.item
                };
                return param;
            }
            /// <summary>
            /// Obj and Elm are filled only in the joint modes, as outputs 2 and 3.
            /// </summary>
            internal static IGH_Param _Obj_()
            {
                var param = new Param_String
                {
                    Name = "Obj",
                    NickName = "O",
                    Description = "This is a list that includes the line object name associated with each result, if any.",
                    Access = GH_ParamAccess.list
                };
                return param;
            }
            internal static IGH_Param _Elm_()
            {
                var param = new Param_String
                {
                    Name = "Elm",
                    NickName = "E",
                    Description = "This is a list that includes the line element name associated with each result.",
                    Access = GH_ParamAccess.list
                };
                return param;
            }
            internal static IGH_Param _LoadCase_()
            {
                var param = new Param_String
                {
                    Name = "LoadCase",
                    NickName = "LC",
                    Description = "This is a list that includes the name of the analysis case or load combination associated with each result.",
                    Access = GH_ParamAccess.list
                };
                return param;
            }
            internal static IGH_Param _StepType_()
            {
                var param = new Param_String
                {
                    Name = "StepType",
                    NickName = "ST",
                    Description = "This is a list that includes the step type, if any, for each result.",
                    Access = GH_ParamAccess.list
                };
                return param;
            }
            /// <summary>
            /// Param_Number because the step numbers come back as doubles.
            /// </summary>
            internal static IGH_Param _StepNum_()
            {
                var param = new Param_Number
                {
                    Name = "StepNum",
                    NickName = "SN",
                    Description = "This is a list that includes the step number, if any, for each result.",
                    Access = GH_ParamAccess.list
                };
                return param;
            }
            /// <summary>
            /// U1 to U3 carry translational values. Their units follow the factor applied for the
            /// current mode: displacement, velocity or acceleration.
            /// </summary>
            internal static IGH_Param _U1_()
            {
                var param = new Param_Number
                {
                    Name = "U1",
                    NickName = "U1",
                    Description = "",
                    Access = GH_ParamAccess.list
                };
                return param;
            }
            internal static IGH_Param _U2_()
            {
                var param = new Param_Number
                {
                    Name = "U2",
                    NickName = "U2",
                    Description = "",
                    Access = GH_ParamAccess.list
                };
                return param;
            }
            internal static IGH_Param _U3_()
            {
                var param = new Param_Number
                {
                    Name = "U3",
                    NickName = "U3",
                    Description = "",
                    Access = GH_ParamAccess.list
                };
                return param;
            }
            /// <summary>
            /// R1 to R3 are converted with the rotational-displacement factor in all three joint
            /// modes.
            /// </summary>
            internal static IGH_Param _R1_()
            {
                var param = new Param_Number
                {
                    Name = "R1",
                    NickName = "R1",
                    Description = "",
                    Access = GH_ParamAccess.list
                };
                return param;
            }
            internal static IGH_Param _R2_()
            {
                var param = new Param_Number
                {
                    Name = "R2",
                    NickName = "R2",
                    Description = "",
                    Access = GH_ParamAccess.list
                };
                return param;
            }
            internal static IGH_Param _R3_()
            {
                var param = new Param_Number
                {
                    Name = "R3",
                    NickName = "R3",
                    Description = "",
                    Access = GH_ParamAccess.list
                };
                return param;
            }
            /// <summary>
            /// StoryDrift output 9, built from the converted x1, y1 and z1 arrays.
            /// </summary>
            internal static IGH_Param _Point_()
            {
                var param = new Param_Point
                {
                    Name = "Point",
                    NickName = "P",
                    Description = "",
                    Access = GH_ParamAccess.list
                };
                return param;
            }
            /// <summary>
            /// Drift values are written exactly as the results call returns them, with no unit
            /// conversion.
            /// </summary>
            internal static IGH_Param _Drift_()
            {
                var param = new Param_Number
                {
                    Name = "Drift",
                    NickName = "D",
                    Description = "",
                    Access = GH_ParamAccess.list
                };
                return param;
            }
            internal static IGH_Param _Story_()
            {
                var param = new Param_String
                {
                    Name = "Story",
                    NickName = "S",
                    Description = "",
                    Access = GH_ParamAccess.list
                };
                return param;
            }
            /// <summary>
            /// Shares the nickname "D" with the Drift output, so the two are told apart by their
            /// full names.
            /// </summary>
            internal static IGH_Param _Direction_()
            {
                var param = new Param_String
                {
                    Name = "Direction",
                    NickName = "D",
                    Description = "",
                    Access = GH_ParamAccess.list
                };
                return param;
            }
            internal static IGH_Param _Label_()
            {
                var param = new Param_String
                {
                    Name = "Label",
                    NickName = "L",
                    Description = "",
                    Access = GH_ParamAccess.list
                };
                return param;
            }
            /// <summary>
            /// List input read at index 3 in the joint modes and at index 1 in StoryDrift. Each
            /// name is passed to both the case and the combo selection calls.
            /// </summary>
            internal static IGH_Param _LoadCaseComboName_()
            {
                var param = new Param_String
                {
                    Name = "LoadCaseComboName",
                    NickName = "LCCN",
                    Description = "Sets a load case or combo selected for output flag.",
                    Access = GH_ParamAccess.list
                };
                return param;
            }
        }
    }
}
