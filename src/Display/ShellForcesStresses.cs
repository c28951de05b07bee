/*
 * Reads shell results from the connected analysis model through the CSiAPIv1 results calls and
 * returns them as Grasshopper lists, with one of three result sets chosen from the right-click
 * menu. The chosen Mode is kept as an integer in the component's value table. UpdateParameters
 * rebuilds the whole input and output layout for that mode at registration, on a menu change and
 * before saved data is read. On each solve with Run true, SolveInstance selects the requested
 * cases and combos for output, calls the results method for the mode, builds a point for every
 * reported point element, converts the arrays from default units and writes them to outputs whose
 * indices must match the registration order. The counter i, reset in BeforeSolveInstance, and
 * lastLoadCaseList decide when the output selection is sent to the model again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Kudu;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Undo;
using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Geometry.Collections;
using CSiAPIv1;
using Kudu.Properties;
using System.Runtime.InteropServices;
using GH_IO.Serialization;

namespace Kudu.Display
{
    /// <summary>
    /// Implements IGH_VariableParameterComponent but refuses every user insert and remove, so the
    /// parameter list changes only through UpdateParameters.
    /// </summary>
    public class ShellForcesStresses : GH_Component, IGH_VariableParameterComponent
    {
        /// <summary>
        /// Places the component in the "Kudu" category under the ":Display" subcategory; the
        /// description string names the API area that the three modes call into.
        /// </summary>
        public ShellForcesStresses() : base("Shell Forces/Stresses*", "ShllFrcsStrsss*", "CSiAPIv1.SapModel.AnalysisResults.", "Kudu", ":Display")
        {
            // Always set unit system before inputs and outputs are registered.
            Utilities.GetRhinoDocUnitSystemName();
        }

        /// <summary>
        /// Tertiary exposure puts the component in the third group of its subcategory panel on the
        /// toolbar.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        #region Inputs & Outputs

        /// <summary>
        /// BeforeSolveInstance sets it back to 0 and every SolveInstance call that gets past the
        /// Run check increments it, so 0 marks the first such call of a solution.
        /// </summary>
        private int i = 0; //This counter is used to differentiate when a function is being called from the GUI vs being called from Grasshopper.

        /// <summary>
        /// The LoadCaseComboName list last sent to the model in the current solution.
        /// </summary>
        private List<string> lastLoadCaseList;

        #endregion

        #region AddRegisterParams

        /// <summary>
        /// Ignores pManager and builds both sides through UpdateParameters for the stored mode;
        /// with nothing stored yet, GetMode yields 0, so a new component starts in ShellForces
        /// layout.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            UpdateParameters(GetMode());
        }

        /// <summary>
        /// Repeats the full rebuild; because UpdateParameters clears everything first, running it
        /// from both register methods still leaves one copy of each parameter, not two.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            UpdateParameters(GetMode());
        }

        /// <summary>
        /// Rebuilds the layout for a mode by clearing every existing parameter and registering
        /// fresh ones at fixed indices, so the new parameters start without sources. The four
        /// inputs are the same in every mode, and outputs 0–7 plus the final Point output are
        /// shared, with the mode-specific lists between them. SolveInstance writes outputs by
        /// index, so adding, removing or reordering a registration here needs the matching
        /// DA.SetData and DA.SetDataList indices changed as well.
        /// </summary>
        private void UpdateParameters(Mode mode)
        {
            switch (mode)
            {
                case Mode.ShellForces:

                    Params.Clear();
                    // Run sits at input 0 because SolveInstance reads it first and stops there
                    // when it is false or missing.
                    Params.RegisterInputParam(Param_Run()                           , 0);
                    Params.RegisterInputParam(Param_Name()                          , 1);
                    Params.RegisterInputParam(Param_ItemTypeElm()                   , 2);
                    Params.RegisterInputParam(Param_LoadCaseComboName()             , 3);

                    // Ret and NumberResults are single items; every later output is a list with
                    // one entry per result row returned by the results call.
                    Params.RegisterOutputParam(Param_Ret()                          , 0);
                    Params.RegisterOutputParam(Param_NumberResults()                , 1);
                    Params.RegisterOutputParam(Param_Obj()                          , 2);
                    Params.RegisterOutputParam(Param_Elm()                          , 3);
                    Params.RegisterOutputParam(Param_PointElm()                     , 4);
                    Params.RegisterOutputParam(Param_LoadCase()                     , 5);
                    Params.RegisterOutputParam(Param_StepType()                     , 6);
                    Params.RegisterOutputParam(Param_StepNum()                      , 7);
                    Params.RegisterOutputParam(Param_F11()                          , 8);
                    Params.RegisterOutputParam(Param_F22()                          , 9);
                    Params.RegisterOutputParam(Param_F12()                          , 10);
                    Params.RegisterOutputParam(Param_FMax()                         , 11);
                    Params.RegisterOutputParam(Param_FMin()                         , 12);
                    Params.RegisterOutputParam(Param_FAngle()                       , 13);
                    Params.RegisterOutputParam(Param_FVM()                          , 14);
                    Params.RegisterOutputParam(Param_M11()                          , 15);
                    Params.RegisterOutputParam(Param_M22()                          , 16);
                    Params.RegisterOutputParam(Param_M12()                          , 17);
                    Params.RegisterOutputParam(Param_MMax()                         , 18);
                    Params.RegisterOutputParam(Param_MMin()                         , 19);
                    Params.RegisterOutputParam(Param_MAngle()                       , 20);
                    Params.RegisterOutputParam(Param_V13()                          , 21);
                    Params.RegisterOutputParam(Param_V23()                          , 22);
                    Params.RegisterOutputParam(Param_VMax()                         , 23);
                    Params.RegisterOutputParam(Param_VAngle()                       , 24);
                    // This mode has 26 outputs, 0–25. Point is always registered last, so its
                    // index differs per mode: 25 here, 14 for joint forces and 26 for stresses.
                    Params.RegisterOutputParam(Param_Point()                        , 25);

                    break;

                case Mode.ShellJointForces:

                    Params.Clear();
                    Params.RegisterInputParam(Param_Run()                           , 0);
                    Params.RegisterInputParam(Param_Name()                          , 1);
                    Params.RegisterInputParam(Param_ItemTypeElm()                   , 2);
                    Params.RegisterInputParam(Param_LoadCaseComboName()             , 3);

                    Params.RegisterOutputParam(Param_Ret()                          , 0);
                    Params.RegisterOutputParam(Param_NumberResults()                , 1);
                    Params.RegisterOutputParam(Param_Obj()                          , 2);
                    Params.RegisterOutputParam(Param_Elm()                          , 3);
                    Params.RegisterOutputParam(Param_PointElm()                     , 4);
                    Params.RegisterOutputParam(Param_LoadCase()                     , 5);
                    Params.RegisterOutputParam(Param_StepType()                     , 6);
                    Params.RegisterOutputParam(Param_StepNum()                      , 7);
                    // Joint-force mode replaces the per-length lists with six joint force and
                    // moment lists at outputs 8–13.
                    Params.RegisterOutputParam(Param_F1()                           , 8);
                    Params.RegisterOutputParam(Param_F2()                           , 9);
                    Params.RegisterOutputParam(Param_F3()                           , 10);
                    Params.RegisterOutputParam(Param_M1()                           , 11);
                    Params.RegisterOutputParam(Param_M2()                           , 12);
                    Params.RegisterOutputParam(Param_M3()                           , 13);
                    Params.RegisterOutputParam(Param_Point()                        , 14);

                    break;

                case Mode.ShellStresses:

                    Params.Clear();
                    Params.RegisterInputParam(Param_Run()                           , 0);
                    Params.RegisterInputParam(Param_Name()                          , 1);
                    Params.RegisterInputParam(Param_ItemTypeElm()                   , 2);
                    Params.RegisterInputParam(Param_LoadCaseComboName()             , 3);

                    Params.RegisterOutputParam(Param_Ret()                          , 0);
                    Params.RegisterOutputParam(Param_NumberResults()                , 1);
                    Params.RegisterOutputParam(Param_Obj()                          , 2);
                    Params.RegisterOutputParam(Param_Elm()                          , 3);
                    Params.RegisterOutputParam(Param_PointElm()                     , 4);
                    Params.RegisterOutputParam(Param_LoadCase()                     , 5);
                    Params.RegisterOutputParam(Param_StepType()                     , 6);
                    Params.RegisterOutputParam(Param_StepNum()                      , 7);
                    // Stress mode places seven Top lists at outputs 8–14, seven Bot lists at 15–21
                    // and four Avg lists at 22–25.
                    Params.RegisterOutputParam(Param_S11Top()                       , 8);
                    Params.RegisterOutputParam(Param_S22Top()                       , 9);
                    Params.RegisterOutputParam(Param_S12Top()                       , 10);
                    Params.RegisterOutputParam(Param_SMaxTop()                      , 11);
                    Params.RegisterOutputParam(Param_SMinTop()                      , 12);
                    Params.RegisterOutputParam(Param_SAngleTop()                    , 13);
                    Params.RegisterOutputParam(Param_SVMTop()                       , 14);
                    Params.RegisterOutputParam(Param_S11Bot()                       , 15);
                    Params.RegisterOutputParam(Param_S22Bot()                       , 16);
                    Params.RegisterOutputParam(Param_S12Bot()                       , 17);
                    Params.RegisterOutputParam(Param_SMaxBot()                      , 18);
                    Params.RegisterOutputParam(Param_SMinBot()                      , 19);
                    Params.RegisterOutputParam(Param_SAngleBot()                    , 20);
                    Params.RegisterOutputParam(Param_SVMBot()                       , 21);
                    Params.RegisterOutputParam(Param_S13Avg()                       , 22);
                    Params.RegisterOutputParam(Param_S23Avg()                       , 23);
                    Params.RegisterOutputParam(Param_SMaxAvg()                      , 24);
                    Params.RegisterOutputParam(Param_SAngleAvg()                    , 25);
                    Params.RegisterOutputParam(Param_Point()                        , 26);

                    break;

                // A Mode value outside the three cases registers nothing and also leaves the
                // existing parameters in place, because Clear is only called inside the named
                // cases.
                default:
                    break;
            }

            // Tells Grasshopper the parameter layout changed so the component's attributes are
            // rebuilt for the new inputs and outputs.
            Params.OnParametersChanged();
        }

        /// <summary>
        /// Reads the mode stored as an int under "Mode"; an unset value yields 0, the first member,
        /// ShellForces. An integer outside 0–2 casts without error and then falls into the default
        /// branches, which register and output nothing.
        /// </summary>
        private Mode GetMode()
        {
            return (Mode)GetValue("Mode", 0);
        }

        /// <summary>
        /// Lists every member of enum T in declaration order; the menu uses it, so a new Mode
        /// member gets an item automatically, but it also needs cases in the name, description,
        /// UpdateParameters and SolveInstance switches to do anything.
        /// </summary>
        public static IEnumerable<T> GetEnumValues<T>() => Enum.GetValues(typeof(T)).Cast<T>();

        /// <summary>
        /// Supplies the menu item text and the canvas Message text for a mode; any value outside
        /// the three cases gives null.
        /// </summary>
        private static string GetModeName(Mode mode)
        {
            switch (mode)
            {
                case Mode.ShellForces:
                    return "Shell Forces";
                case Mode.ShellJointForces:
                    return "Shell Joint Forces";
                case Mode.ShellStresses:
                    return "Shell Stresses";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Names the API method each mode calls, shown as the menu tooltip; unknown modes give
        /// null, which the caller turns into an empty string.
        /// </summary>
        private static string GetModeDescription(Mode mode)
        {
            switch (mode)
            {
                case Mode.ShellForces:
                    return "CSiAPIv1.SapModel.AnalysisResults.AreaForceShell().";
                case Mode.ShellJointForces:
                    return "CSiAPIv1.SapModel.AnalysisResults.AreaJointForceShell().";
                case Mode.ShellStresses:
                    return "CSiAPIv1.SapModel.AnalysisResults.AreaStressShell().";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Adds one checkable item per Mode member and ticks the one in effect; the Mode itself is
        /// stored in each item's Tag so Menu_changeMode reads it back without parsing the text.
        /// </summary>
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            Mode currentMode = GetMode();

            foreach (Mode mode in GetEnumValues<Mode>())
            {
                // The first true enables every item; the last argument ticks only the item whose
                // mode equals the current one.
                var item = Menu_AppendItem(menu, GetModeName(mode), Menu_changeMode, true, currentMode == mode);
                // An empty tooltip replaces null so an unknown mode never sets a null tooltip
                // text.
                item.ToolTipText = GetModeDescription(mode) ?? "";
                item.Tag = mode;
            }
        }

        /// <summary>
        /// Stores the mode as its integer value, so the member order of the Mode enum is what
        /// persists; reordering members would change what stored values mean.
        /// </summary>
        private void SetMode(Mode mode)
        {
            SetValue("Mode", (int)mode);
        }

        /// <summary>
        /// Handles a click on a mode item. The steps run in a fixed order: the undo record is taken
        /// before anything changes, the parameters are rebuilt, then the new mode is stored and
        /// shown, and the solution is expired last so the next solve reads the new mode and fills
        /// the freshly registered outputs.
        /// </summary>
        private void Menu_changeMode(Object sender, EventArgs e)
        {
            Mode oldMode = GetMode();

            // Tag holds the Mode set in AppendAdditionalComponentMenuItems; the cast expects the
            // sender to be one of those menu items.
            Mode newMode = (Mode)((ToolStripMenuItem)sender).Tag;

            // Nothing changed
            if (oldMode == newMode) return;

            // Recording first means the undo record holds the layout and mode as they were before
            // this change.
            RecordUndoEvent("Change mode");

            // The rebuild uses newMode directly, since the value table still holds the old mode
            // until SetMode runs on the next line.
            UpdateParameters(newMode);

            SetMode(newMode);

            // Shows the selected mode's name under the component on the canvas.
            Message = GetModeName(newMode);

            // recompute: true schedules a new solution at once, which runs SolveInstance against
            // the new outputs; Run must still be true for any results to appear.
            ExpireSolution(recompute: true);
        }

        /// <summary>
        /// Returning false for every side and index blocks adding inputs or outputs from the
        /// canvas, leaving the layout to UpdateParameters alone.
        /// </summary>
        public bool CanInsertParameter(GH_ParameterSide side, int index)
        {
            return false;
        }

        /// <summary>
        /// Likewise, no input or output can be removed by the user from the canvas.
        /// </summary>
        public bool CanRemoveParameter(GH_ParameterSide side, int index)
        {
            return false;
        }

        /// <summary>
        /// Returns no parameter; with insertion refused above, no canvas action asks for one.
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
            // The value returned by Utilities.StoredMode is cast straight to Mode, using the same
            // integer-to-member order that SetMode writes.
            UpdateParameters((Mode)Utilities.StoredMode(reader, 0));
            // base.Read runs after the rebuild so the saved parameter data finds parameters of the
            // right count and type; before this point the component still has the ShellForces
            // layout it was constructed with.
            return base.Read(reader);
        }

        /// <summary>
        /// Reports success for any removal request; CanRemoveParameter already refuses removals
        /// from the canvas.
        /// </summary>
        public bool DestroyParameter(GH_ParameterSide side, int index)
        {
            return true;
        }

        /// <summary>
        /// Nothing to maintain, since names, nicknames and access of every parameter are fixed by
        /// the Param_ factories.
        /// </summary>
        public void VariableParameterMaintenance()
        {

        }
        #endregion

        #region Before, After, and Solve Instances

        /// <summary>
        /// Runs once before the solve iterations of a solution. It records this component as the
        /// active object and sets the conversion factors; only when that succeeds is i reset, so
        /// the next SolveInstance counts as the first of the solution.
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();

            // Get the active document.
            Utilities.SetGH_ActiveObject(this);

            // Set the conversion factors
            if (!Utilities.SetConversionFactors()) return;
            // Reaching this line means the factors were set; when SetConversionFactors returns
            // false, i keeps the value it had at the end of the previous solution.
            i = 0;
        }

        /// <summary>
        /// Adds nothing beyond the base behaviour.
        /// </summary>
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
        }

        /// <summary>
        /// Runs once per data iteration. It checks Run, re-selects cases and combos for output when
        /// needed, calls the results method for the current mode, builds points for the reported
        /// point elements, converts every result array from the model's default units by quantity
        /// kind and writes the outputs by index.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            #region If Instances

            bool run = false;
            // A missing Run value ends the call before any API call, leaving every output empty
            // and i unchanged for this iteration.
            if (!DA.GetData(0, ref run)) return; //Catch Run input.
            // Run false also returns here, so i is not incremented and nothing is selected or
            // read.
            if (!run) { return; } //If Run is false, return.

            // Set the conversion factors
            if (!Utilities.SetConversionFactors()) return;

            #endregion

            #region Get Data, Get Component Specific Data

            // Every array starts empty and is filled through the ref arguments of the results
            // call; if the call fills nothing, the outputs are written as empty lists.
            int ret = 0;
            // name stays null when the optional Name input has no data, and null is what the
            // results call then receives.
            string name = null;
            // Stays 0 if the input gives nothing; the value is cast unchecked to eItemTypeElm, so
            // any integer entered is passed through as is.
            int itemtypeelm = 0;
            int numberResults = 0;
            string[] obj = new string[] { };
            string[] elm = new string[] { };
            string[] pointElm = new string[] { };
            string[] loadCase = new string[] { };
            string[] stepType = new string[] { };
            double[] stepNum = new double[] { };

            // Holds the LoadCaseComboName input; an empty list still reaches the deselect call
            // below on the first iteration, leaving nothing selected for output.
            List<string> loadCaseComboName = new List<string>();
            // Receives one point per entry of pointElm in the same order, so entry k of Point
            // lines up with entry k of every result list.
            List<Point3d> pts = new List<Point3d>();

            // The return values of these three reads are ignored; an input without data keeps the
            // default assigned above.
            DA.GetData(1, ref name);
            DA.GetData(2, ref itemtypeelm);
            DA.GetDataList(3, loadCaseComboName);

            //Call this before the first iterated call.
            //We don't want to have to call it on each loop, so a counter i is used.
            if (this.i == 0 || lastLoadCaseList == null || !lastLoadCaseList.SequenceEqual(loadCaseComboName))
            {
                // A copy is kept as the baseline for the next iteration's comparison. Worked
                // example: with ["DEAD","LIVE"] in iterations 1 and 2 and ["WIND"] in iteration 3,
                // iteration 1 (i is 0) deselects all and selects DEAD and LIVE, iteration 2
                // matches the copy and skips these API calls, and iteration 3 differs, so
                // selection is reset to WIND alone. SequenceEqual is order-sensitive, so
                // ["LIVE","DEAD"] also counts as a change.
                lastLoadCaseList = new List<string>(loadCaseComboName);
                //Deselect everything.
                Utilities.SapModel.Results.Setup.DeselectAllCasesAndCombosForOutput();

                // Each name is flagged both as a case and as a combo because the input does not
                // say which it is; the return codes of both calls are ignored, so a name that is
                // neither raises no message here.
                for (int j = 0; j < loadCaseComboName.Count; j++)
                {
                    Utilities.SapModel.Results.Setup.SetCaseSelectedForOutput(loadCaseComboName[j], true);
                    Utilities.SapModel.Results.Setup.SetComboSelectedForOutput(loadCaseComboName[j], true);
                }
            }

            #endregion
            #region SolveInstance

            // The branch taken must be the one UpdateParameters built the layout for, since every
            // output below is written by index.
            switch (GetMode())
            {
                case Mode.ShellForces:

                    double[] f11 = new double[] { };
                    double[] f22 = new double[] { };
                    double[] f12 = new double[] { };
                    double[] fMax = new double[] { };
                    double[] fMin = new double[] { };
                    double[] fAngle = new double[] { };
                    double[] fVM = new double[] { };
                    double[] m11 = new double[] { };
                    double[] m22 = new double[] { };
                    double[] m12 = new double[] { };
                    double[] mMax = new double[] { };
                    double[] mMin = new double[] { };
                    double[] mAngle = new double[] { };
                    double[] v13 = new double[] { };
                    double[] v23 = new double[] { };
                    double[] vMax = new double[] { };
                    double[] vAngle = new double[] { };

                    // One call fills all the ref arrays; the outputs below treat entry k of each
                    // array as the same result row. ret is passed straight to output 0.
                    ret = Utilities.SapModel.Results.AreaForceShell(name, (eItemTypeElm)itemtypeelm, ref numberResults, ref obj, ref elm, ref pointElm, ref loadCase, ref stepType, ref stepNum, ref f11, ref f22, ref f12, ref fMax, ref fMin, ref fAngle, ref fVM, ref m11, ref m22, ref m12, ref mMax, ref mMin, ref mAngle, ref v13, ref v23, ref vMax, ref vAngle);

                    // Looks up every entry of pointElm, including names that repeat across rows,
                    // so pts always ends with exactly as many points as pointElm has names.
                    for (int j = 0; j < pointElm.Count(); j++)
                    {
                        double X = 0;
                        double Y = 0;
                        double Z = 0;
                        // Coordinates are read into zero-initialised locals in the model's default
                        // units and each is converted as an absolute distance before the point is
                        // built.
                        Utilities.SapModel.PointElm.GetCoordCartesian(pointElm[j], ref X, ref Y, ref Z);
                        Utilities.ConvertFromDefaultUnits(ref X, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref Y, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref Z, Utilities.Unit.AbsoluteDistance);
                        Point3d p = new Point3d(X, Y, Z);
                        pts.Add(p);
                    }

                    // Membrane forces and transverse shears are per-length values converted with
                    // Force_Length, the bending and twisting moments use Moment_Length, and the
                    // three angle arrays use Angles; stepNum is not converted.
                    Utilities.ConvertFromDefaultUnits(ref f11, Utilities.Unit.Force_Length);
                    Utilities.ConvertFromDefaultUnits(ref f22, Utilities.Unit.Force_Length);
                    Utilities.ConvertFromDefaultUnits(ref f12, Utilities.Unit.Force_Length);
                    Utilities.ConvertFromDefaultUnits(ref fMax, Utilities.Unit.Force_Length);
                    Utilities.ConvertFromDefaultUnits(ref fMin, Utilities.Unit.Force_Length);
                    Utilities.ConvertFromDefaultUnits(ref fAngle, Utilities.Unit.Angles);
                    Utilities.ConvertFromDefaultUnits(ref fVM, Utilities.Unit.Force_Length);
                    Utilities.ConvertFromDefaultUnits(ref m11, Utilities.Unit.Moment_Length);
                    Utilities.ConvertFromDefaultUnits(ref m22, Utilities.Unit.Moment_Length);
                    Utilities.ConvertFromDefaultUnits(ref m12, Utilities.Unit.Moment_Length);
                    Utilities.ConvertFromDefaultUnits(ref mMax, Utilities.Unit.Moment_Length);
                    Utilities.ConvertFromDefaultUnits(ref mMin, Utilities.Unit.Moment_Length);
                    Utilities.ConvertFromDefaultUnits(ref mAngle, Utilities.Unit.Angles);
                    Utilities.ConvertFromDefaultUnits(ref v13, Utilities.Unit.Force_Length);
                    Utilities.ConvertFromDefaultUnits(ref v23, Utilities.Unit.Force_Length);
                    Utilities.ConvertFromDefaultUnits(ref vMax, Utilities.Unit.Force_Length);
                    Utilities.ConvertFromDefaultUnits(ref vAngle, Utilities.Unit.Angles);

                    // Writes outputs 0–25 in the order registered for ShellForces; each array is
                    // turned into a list for SetDataList.
                    DA.SetData(0, ret);
                    DA.SetData(1, numberResults);
                    DA.SetDataList(2, obj.ToList());
                    DA.SetDataList(3, elm.ToList());
                    DA.SetDataList(4, pointElm.ToList());
                    DA.SetDataList(5, loadCase.ToList());
                    DA.SetDataList(6, stepType.ToList());
                    DA.SetDataList(7, stepNum.ToList());
                    DA.SetDataList(8, f11.ToList());
                    DA.SetDataList(9, f22.ToList());
                    DA.SetDataList(10, f12.ToList());
                    DA.SetDataList(11, fMax.ToList());
                    DA.SetDataList(12, fMin.ToList());
                    DA.SetDataList(13, fAngle.ToList());
                    DA.SetDataList(14, fVM.ToList());
                    DA.SetDataList(15, m11.ToList());
                    DA.SetDataList(16, m22.ToList());
                    DA.SetDataList(17, m12.ToList());
                    DA.SetDataList(18, mMax.ToList());
                    DA.SetDataList(19, mMin.ToList());
                    DA.SetDataList(20, mAngle.ToList());
                    DA.SetDataList(21, v13.ToList());
                    DA.SetDataList(22, v23.ToList());
                    DA.SetDataList(23, vMax.ToList());
                    DA.SetDataList(24, vAngle.ToList());
                    // pts is already a List<Point3d>, so it goes out unchanged at the last index
                    // of this layout.
                    DA.SetDataList(25, pts);
                    break;

                case Mode.ShellJointForces:

                    double[] F1 = new double[] { };
                    double[] F2 = new double[] { };
                    double[] F3 = new double[] { };
                    double[] M1 = new double[] { };
                    double[] M2 = new double[] { };
                    double[] M3 = new double[] { };

                    // Fills the shared row arrays (obj, elm, pointElm, loadCase, stepType,
                    // stepNum) as the ShellForces call does, plus the six joint component arrays.
                    ret = Utilities.SapModel.Results.AreaJointForceShell(name, (eItemTypeElm)itemtypeelm, ref numberResults, ref obj, ref elm, ref pointElm, ref loadCase, ref stepType, ref stepNum, ref F1, ref F2, ref F3, ref M1, ref M2, ref M3);

                    // Same point lookup as in ShellForces mode: one converted point per pointElm
                    // entry, in order.
                    for (int j = 0; j < pointElm.Count(); j++)
                    {
                        double X = 0;
                        double Y = 0;
                        double Z = 0;
                        Utilities.SapModel.PointElm.GetCoordCartesian(pointElm[j], ref X, ref Y, ref Z);
                        Utilities.ConvertFromDefaultUnits(ref X, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref Y, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref Z, Utilities.Unit.AbsoluteDistance);
                        Point3d p = new Point3d(X, Y, Z);
                        pts.Add(p);
                    }

                    // Joint results are whole forces and moments, so they use Force and Moment
                    // instead of the per-length units of ShellForces mode.
                    Utilities.ConvertFromDefaultUnits(ref F1, Utilities.Unit.Force);
                    Utilities.ConvertFromDefaultUnits(ref F2, Utilities.Unit.Force);
                    Utilities.ConvertFromDefaultUnits(ref F3, Utilities.Unit.Force);
                    Utilities.ConvertFromDefaultUnits(ref M1, Utilities.Unit.Moment);
                    Utilities.ConvertFromDefaultUnits(ref M2, Utilities.Unit.Moment);
                    Utilities.ConvertFromDefaultUnits(ref M3, Utilities.Unit.Moment);

                    // Outputs 0–14 follow the ShellJointForces registration, with Point at 14.
                    DA.SetData(0, ret);
                    DA.SetData(1, numberResults);
                    DA.SetDataList(2, obj.ToList());
                    DA.SetDataList(3, elm.ToList());
                    DA.SetDataList(4, pointElm.ToList());
                    DA.SetDataList(5, loadCase.ToList());
                    DA.SetDataList(6, stepType.ToList());
                    DA.SetDataList(7, stepNum.ToList());
                    DA.SetDataList(8, F1.ToList());
                    DA.SetDataList(9, F2.ToList());
                    DA.SetDataList(10, F3.ToList());
                    DA.SetDataList(11, M1.ToList());
                    DA.SetDataList(12, M2.ToList());
                    DA.SetDataList(13, M3.ToList());
                    DA.SetDataList(14, pts);
                    break;

                case Mode.ShellStresses:

                    double[] s11Top = new double[] { };
                    double[] s22Top = new double[] { };
                    double[] s12Top = new double[] { };
                    double[] sMaxTop = new double[] { };
                    double[] sMinTop = new double[] { };
                    double[] sAngleTop = new double[] { };
                    double[] sVMTop = new double[] { };
                    double[] s11Bot = new double[] { };
                    double[] s22Bot = new double[] { };
                    double[] s12Bot = new double[] { };
                    double[] sMaxBot = new double[] { };
                    double[] sMinBot = new double[] { };
                    double[] sAngleBot = new double[] { };
                    double[] sVMBot = new double[] { };
                    double[] s13Avg = new double[] { };
                    double[] s23Avg = new double[] { };
                    double[] sMaxAvg = new double[] { };
                    double[] sAngleAvg = new double[] { };

                    // Stress mode fills seven Top arrays, seven Bot arrays and four Avg arrays
                    // alongside the shared row arrays.
                    ret = Utilities.SapModel.Results.AreaStressShell(name, (eItemTypeElm)itemtypeelm, ref numberResults, ref obj, ref elm, ref pointElm, ref loadCase, ref stepType, ref stepNum, ref s11Top, ref s22Top, ref s12Top, ref sMaxTop, ref sMinTop, ref sAngleTop, ref sVMTop, ref s11Bot, ref s22Bot, ref s12Bot, ref sMaxBot, ref sMinBot, ref sAngleBot, ref sVMBot, ref s13Avg, ref s23Avg, ref sMaxAvg, ref sAngleAvg);
                    // ret is handed to Utilities.CheckRet before the point lookups, and is still
                    // written to output 0 afterwards.
                    Utilities.CheckRet(ret);
                    // Same point lookup as the other modes, so Point stays aligned with PointElm.
                    for (int j = 0; j < pointElm.Count(); j++)
                    {
                        double X = 0;
                        double Y = 0;
                        double Z = 0;
                        Utilities.SapModel.PointElm.GetCoordCartesian(pointElm[j], ref X, ref Y, ref Z);
                        Utilities.ConvertFromDefaultUnits(ref X, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref Y, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref Z, Utilities.Unit.AbsoluteDistance);
                        Point3d p = new Point3d(X, Y, Z);
                        pts.Add(p);
                    }

                    // Every non-angle stress array converts with StressOutput; sAngleTop,
                    // sAngleBot and sAngleAvg convert with Angles.
                    Utilities.ConvertFromDefaultUnits(ref s11Top, Utilities.Unit.StressOutput);
                    Utilities.ConvertFromDefaultUnits(ref s22Top, Utilities.Unit.StressOutput);
                    Utilities.ConvertFromDefaultUnits(ref s12Top, Utilities.Unit.StressOutput);
                    Utilities.ConvertFromDefaultUnits(ref sMaxTop, Utilities.Unit.StressOutput);
                    Utilities.ConvertFromDefaultUnits(ref sMinTop, Utilities.Unit.StressOutput);
                    Utilities.ConvertFromDefaultUnits(ref sAngleTop, Utilities.Unit.Angles);
                    Utilities.ConvertFromDefaultUnits(ref sVMTop, Utilities.Unit.StressOutput);
                    Utilities.ConvertFromDefaultUnits(ref s11Bot, Utilities.Unit.StressOutput);
                    Utilities.ConvertFromDefaultUnits(ref s22Bot, Utilities.Unit.StressOutput);
                    Utilities.ConvertFromDefaultUnits(ref s12Bot, Utilities.Unit.StressOutput);
                    Utilities.ConvertFromDefaultUnits(ref sMaxBot, Utilities.Unit.StressOutput);
                    Utilities.ConvertFromDefaultUnits(ref sMinBot, Utilities.Unit.StressOutput);
                    Utilities.ConvertFromDefaultUnits(ref sAngleBot, Utilities.Unit.Angles);
                    Utilities.ConvertFromDefaultUnits(ref sVMBot, Utilities.Unit.StressOutput);
                    Utilities.ConvertFromDefaultUnits(ref s13Avg, Utilities.Unit.StressOutput);
                    Utilities.ConvertFromDefaultUnits(ref s23Avg, Utilities.Unit.StressOutput);
                    Utilities.ConvertFromDefaultUnits(ref sMaxAvg, Utilities.Unit.StressOutput);
                    Utilities.ConvertFromDefaultUnits(ref sAngleAvg, Utilities.Unit.Angles);

                    // Outputs 0–26 follow the ShellStresses registration, with Point last at 26.
                    DA.SetData(0, ret);
                    DA.SetData(1, numberResults);
                    DA.SetDataList(2, obj.ToList());
                    DA.SetDataList(3, elm.ToList());
                    DA.SetDataList(4, pointElm.ToList());
                    DA.SetDataList(5, loadCase.ToList());
                    DA.SetDataList(6, stepType.ToList());
                    DA.SetDataList(7, stepNum.ToList());
                    DA.SetDataList(8, s11Top.ToList());
                    DA.SetDataList(9, s22Top.ToList());
                    DA.SetDataList(10, s12Top.ToList());
                    DA.SetDataList(11, sMaxTop.ToList());
                    DA.SetDataList(12, sMinTop.ToList());
                    DA.SetDataList(13, sAngleTop.ToList());
                    DA.SetDataList(14, sVMTop.ToList());
                    DA.SetDataList(15, s11Bot.ToList());
                    DA.SetDataList(16, s22Bot.ToList());
                    DA.SetDataList(17, s12Bot.ToList());
                    DA.SetDataList(18, sMaxBot.ToList());
                    DA.SetDataList(19, sMinBot.ToList());
                    DA.SetDataList(20, sAngleBot.ToList());
                    DA.SetDataList(21, sVMBot.ToList());
                    DA.SetDataList(22, s13Avg.ToList());
                    DA.SetDataList(23, s23Avg.ToList());
                    DA.SetDataList(24, sMaxAvg.ToList());
                    DA.SetDataList(25, sAngleAvg.ToList());
                    DA.SetDataList(26, pts);

                    break;

                // An unknown mode writes no outputs, but the call still reaches the increment of i
                // below.
                default:
                    break;
            }

            //In the GUI scenario, the function is called in the first iteration. The variables are defined in the second iteration, so they are empty in the first one. 
            i++;
            #endregion
        }

        #endregion

        /// <summary>
        /// Uses the DisplayShellStressesForces resource for all three modes and applies the default
        /// transparent colour of System.Drawing before returning the bitmap.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                System.Drawing.Bitmap icon = Resources.DisplayShellStressesForces;
                icon.MakeTransparent();
                return icon;
            }
        }

        /// <summary>
        /// Grasshopper identifies saved instances of this component by this value, so it has to
        /// stay the same for existing files to load it.
        /// </summary>
        public override Guid ComponentGuid => new Guid("cae89070-f4ad-426d-97db-c9f9df84a613");

        /// <summary>
        /// Member order fixes the stored integers used by GetMode, SetMode and Read (ShellForces 0,
        /// ShellJointForces 1, ShellStresses 2), so new members belong at the end.
        /// </summary>
        public enum Mode
        {
            ShellForces,
            ShellJointForces,
            ShellStresses
        }

        #region These have been abstracted out
        /// <summary>
        /// Builds the required Boolean Run input with persistent value false, so a newly placed
        /// component makes no API calls until the user sets it to true.
        /// </summary>
        internal static IGH_Param Param_Run()
        {
            Param_Boolean param = new Param_Boolean
            {
                Name = "Run?",
                NickName = "R?",
                Description = "Run?",
                Access = GH_ParamAccess.item,
                Optional = false,
            };
            param.SetPersistentData(false);
            return param;
        }

        /// <summary>
        /// Optional string input; when it has no data, SolveInstance passes null as the name to the
        /// results call.
        /// </summary>
        internal static IGH_Param Param_Name()
        {
            Param_String param = new Param_String
            {
                Name = "Name",
                NickName = "N",
                Description = "The name of an existing object or group depending on the value of the ItemType item.",
                Access = GH_ParamAccess.item,
                Optional = true,
            };
            return param;
        }

        /// <summary>
        /// Integer input whose named values label the eItemTypeElm members so the user can pick one
        /// from a list; persistent data 0, the value labelled ObjectElm, applies when nothing is
        /// connected.
        /// </summary>
        internal static IGH_Param Param_ItemTypeElm()
        {
            Param_Integer param = new Param_Integer
            {
                Name = "ItemTypeElm",
                NickName = "ITE",
                Description = "This is one of the following items in the eItemTypeElm enumeration. " +
                "If this item is ObjectElm, the result request is for the area elements corresponding to the area object specified by the Name item. " +
                "If this item is Element, the result request is for the area element specified by the Name item. " +
                "If this item is GroupElm, the result request is for the area elements corresponding to all area objects included in the group specified by the Name item. " +
                "If this item is SelectionElm, the result request is for area elements corresponding to all selected area objects and the Name item is ignored.",
                Access = GH_ParamAccess.item,
                Optional = true,
            };
            // Each label carries its number as text, while the value stored for it comes from the
            // enum member.
            param.AddNamedValue("ObjectElm, 0", (int)eItemTypeElm.ObjectElm);
            param.AddNamedValue("Element, 1", (int)eItemTypeElm.Element);
            param.AddNamedValue("GroupElm, 2", (int)eItemTypeElm.GroupElm);
            param.AddNamedValue("SelectionElm, 3", (int)eItemTypeElm.SelectionElm);
            param.SetPersistentData(0);
            return param;
        }

        /// <summary>
        /// Item output for the integer code returned by the results call of the current mode.
        /// </summary>
        internal static IGH_Param Param_Ret()
        {
            Param_Integer param = new Param_Integer
            {
                Name = "Ret",
                NickName = "R",
                Description = "Ret",
                Access = GH_ParamAccess.item,
            };
            return param;
        }

        /// <summary>
        /// Item output for the count the results call writes into numberResults.
        /// </summary>
        internal static IGH_Param Param_NumberResults()
        {
            Param_Integer param = new Param_Integer
            {
                Name = "NumberResults",
                NickName = "NR",
                Description = "NumberResults",
                Access = GH_ParamAccess.item,
            };
            return param;
        }

        /// <summary>
        /// This and the following list outputs are written from the arrays of the results call, one
        /// entry per result row.
        /// </summary>
        internal static IGH_Param Param_Obj()
        {
            Param_String param = new Param_String
            {
                Name = "Obj",
                NickName = "O",
                Description = "This is a list that includes the area object name associated with each result, if any.",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_Elm()
        {
            Param_String param = new Param_String
            {
                Name = "Elm",
                NickName = "E",
                Description = "This is a list that includes the area element name associated with each result.",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        /// <summary>
        /// The names at this output are the ones SolveInstance looks up to build the Point output,
        /// entry for entry.
        /// </summary>
        internal static IGH_Param Param_PointElm()
        {
            Param_String param = new Param_String
            {
                Name = "PointElm",
                NickName = "PE",
                Description = "This is a list that includes the name of the point element where the results are reported.",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        /// <summary>
        /// Filled from the loadCase array of the results call, which is separate from the
        /// LoadCaseComboName input used only to select output.
        /// </summary>
        internal static IGH_Param Param_LoadCase()
        {
            Param_String param = new Param_String
            {
                Name = "LoadCase",
                NickName = "LC",
                Description = "This is a list that includes the name of the analysis case or load combination associated with each result.",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_StepType()
        {
            Param_String param = new Param_String
            {
                Name = "StepType",
                NickName = "ST",
                Description = "This is a list that includes the step type, if any, for each result.",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        /// <summary>
        /// A number list because stepNum is a double array; it is written without unit conversion.
        /// </summary>
        internal static IGH_Param Param_StepNum()
        {
            Param_Number param = new Param_Number
            {
                Name = "StepNum",
                NickName = "SN",
                Description = "This is a list that includes the step number, if any, for each result.",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        /// <summary>
        /// Registered only in ShellForces mode at output 8; SolveInstance converts its values with
        /// Force_Length before writing them.
        /// </summary>
        internal static IGH_Param Param_F11()
        {
            Param_Number param = new Param_Number
            {
                Name = "F11",
                NickName = "F11",
                Description = "The area element internal F11 membrane direct force per length reported in the area element local coordinate system. [F/L].",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_F22()
        {
            Param_Number param = new Param_Number
            {
                Name = "F22",
                NickName = "F22",
                Description = "The area element internal F22 membrane direct force per length reported in the area element local coordinate system. [F/L].",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_F12()
        {
            Param_Number param = new Param_Number
            {
                Name = "F12",
                NickName = "F12",
                Description = "The area element internal F12 membrane shear force per length reported in the area element local coordinate system. [F/L].",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_FMax()
        {
            Param_Number param = new Param_Number
            {
                Name = "FMax",
                NickName = "FMax",
                Description = "The maximum principal membrane force per length. [F/L].",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_FMin()
        {
            Param_Number param = new Param_Number
            {
                Name = "FMin",
                NickName = "FMin",
                Description = "The minimum principal membrane force per length. [F/L].",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        /// <summary>
        /// Converted with Utilities.Unit.Angles in SolveInstance, as are MAngle and VAngle.
        /// </summary>
        internal static IGH_Param Param_FAngle()
        {
            Param_Number param = new Param_Number
            {
                Name = "FAngle",
                NickName = "FA",
                Description = "The angle measured counter clockwise (when the local 3 axis is pointing toward you) from the area local 1 axis to the direction of the maximum principal membrane force. [deg].",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_FVM()
        {
            Param_Number param = new Param_Number
            {
                Name = "FVM",
                NickName = "FVM",
                Description = "The area element internal Von Mises membrane force per length. [F/L].",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        /// <summary>
        /// M11, M22, M12, MMax and MMin are converted with Moment_Length and fill outputs 15–19 in
        /// ShellForces mode.
        /// </summary>
        internal static IGH_Param Param_M11()
        {
            Param_Number param = new Param_Number
            {
                Name = "M11",
                NickName = "M11",
                Description = "The area element internal M11 plate bending moment per length reported in the area element local coordinate system. This item is only reported for area elements with properties that allow plate bending behavior. [FL/L].",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_M22()
        {
            Param_Number param = new Param_Number
            {
                Name = "M22",
                NickName = "M22",
                Description = "The area element internal M22 plate bending moment per length reported in the area element local coordinate system. This item is only reported for area elements with properties that allow plate bending behavior. [FL/L].",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_M12()
        {
            Param_Number param = new Param_Number
            {
                Name = "M12",
                NickName = "M12",
                Description = "The area element internal M12 plate twisting moment per length reported in the area element local coordinate system. This item is only reported for area elements with properties that allow plate bending behavior. [FL/L].",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_MMax()
        {
            Param_Number param = new Param_Number
            {
                Name = "MMax",
                NickName = "MMax",
                Description = "The maximum principal plate moment per length. This item is only reported for area elements with properties that allow plate bending behavior. [FL/L].",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_MMin()
        {
            Param_Number param = new Param_Number
            {
                Name = "MMin",
                NickName = "MMin",
                Description = "The minimum principal plate moment per length. This item is only reported for area elements with properties that allow plate bending behavior. [FL/L].",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_MAngle()
        {
            Param_Number param = new Param_Number
            {
                Name = "MAngle",
                NickName = "MA",
                Description = "The angle measured counter clockwise (when the local 3 axis is pointing toward you) from the area local 1 axis to the direction of the maximum principal plate moment. This item is only reported for area elements with properties that allow plate bending behavior. [deg].",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        /// <summary>
        /// V13, V23 and VMax use Force_Length, the same conversion as the membrane force lists.
        /// </summary>
        internal static IGH_Param Param_V13()
        {
            Param_Number param = new Param_Number
            {
                Name = "V13",
                NickName = "V13",
                Description = "The area element internal V13 plate transverse shear force per length reported in the area element local coordinate system. This item is only reported for area elements with properties that allow plate bending behavior. [F/L].",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_V23()
        {
            Param_Number param = new Param_Number
            {
                Name = "V23",
                NickName = "V23",
                Description = "The area element internal V23 plate transverse shear force per length reported in the area element local coordinate system. This item is only reported for area elements with properties that allow plate bending behavior. [F/L].",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_VMax()
        {
            Param_Number param = new Param_Number
            {
                Name = "VMax",
                NickName = "VMax",
                Description = "The maximum plate transverse shear force. It is equal to the square root of the sum of the squares of V13 and V23. This item is only reported for area elements with properties that allow plate bending behavior. [F/L].",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_VAngle()
        {
            Param_Number param = new Param_Number
            {
                Name = "VAngle",
                NickName = "VA",
                Description = "The angle measured counter clockwise (when the local 3 axis is pointing toward you) from the area local 1 axis to the direction of Vmax. This item is only reported for area elements with properties that allow plate bending behavior. [deg].",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        //ShellJoints
        internal static IGH_Param Param_F1()
        {
            // F1–F3 are converted with Force in SolveInstance and fill outputs 8–10 of
            // ShellJointForces mode.
            Param_Number param = new Param_Number
            {
                Name = "F1",
                NickName = "F1",
                Description = "This is a list that contains the joint force component in the point element local 1 axis direction. [F].",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_F2()
        {
            Param_Number param = new Param_Number
            {
                Name = "F2",
                NickName = "F2",
                Description = "This is a list that contains the joint force component in the point element local 2 axis direction. [F].",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_F3()
        {
            Param_Number param = new Param_Number
            {
                Name = "F3",
                NickName = "F3",
                Description = "This is a list that contains the joint force component in the point element local 3 axis direction. [F].",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_M1()
        {
            // M1–M3 are converted with Moment and fill outputs 11–13 of ShellJointForces mode.
            Param_Number param = new Param_Number
            {
                Name = "M1",
                NickName = "M1",
                Description = "This is a list that contains the joint moment component about the point element local 1 axis direction. [FL].",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_M2()
        {
            Param_Number param = new Param_Number
            {
                Name = "M2",
                NickName = "M2",
                Description = "This is a list that contains the joint moment component about the point element local 2 axis direction. [FL].",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_M3()
        {
            Param_Number param = new Param_Number
            {
                Name = "M3",
                NickName = "M3",
                Description = "This is a list that contains the joint moment component about the point element local 3 axis direction. [FL].",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        //ShellStress
        internal static IGH_Param Param_S11Top()
        {
            // Each stress factory fills one output of ShellStresses mode; its values are converted
            // with StressOutput, except the three angle lists.
            Param_Number param = new Param_Number
            {
                Name = "S11Top",
                NickName = "S11T",
                Description = "",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_S22Top()
        {
            Param_Number param = new Param_Number
            {
                Name = "S22Top",
                NickName = "S22T",
                Description = "",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_S12Top()
        {
            Param_Number param = new Param_Number
            {
                Name = "S12Top",
                NickName = "S12T",
                Description = "",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_SMaxTop()
        {
            Param_Number param = new Param_Number
            {
                Name = "SMaxTop",
                NickName = "SMaxT",
                Description = "",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_SMinTop()
        {
            Param_Number param = new Param_Number
            {
                Name = "SMinTop",
                NickName = "SMinT",
                Description = "",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_SAngleTop()
        {
            // Converted with Angles rather than StressOutput, like SAngleBot and SAngleAvg.
            Param_Number param = new Param_Number
            {
                Name = "SAngleTop",
                NickName = "SAT",
                Description = "",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_SVMTop()
        {
            Param_Number param = new Param_Number
            {
                Name = "SVMTop",
                NickName = "SVMT",
                Description = "",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_S11Bot()
        {
            // The Bot lists mirror the Top lists in order, at outputs 15–21.
            Param_Number param = new Param_Number
            {
                Name = "S11Bot",
                NickName = "S11B",
                Description = "",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_S22Bot()
        {
            Param_Number param = new Param_Number
            {
                Name = "S22Bot",
                NickName = "S22B",
                Description = "",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_S12Bot()
        {
            Param_Number param = new Param_Number
            {
                Name = "S12Bot",
                NickName = "S12B",
                Description = "",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_SMaxBot()
        {
            Param_Number param = new Param_Number
            {
                Name = "SMaxBot",
                NickName = "SMaxB",
                Description = "",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_SMinBot()
        {
            Param_Number param = new Param_Number
            {
                Name = "SMinBot",
                NickName = "SMinB",
                Description = "",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_SAngleBot()
        {
            Param_Number param = new Param_Number
            {
                Name = "SAngleBot",
                NickName = "SAB",
                Description = "",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_SVMBot()
        {
            Param_Number param = new Param_Number
            {
                Name = "SVMBot",
                NickName = "SVMB",
                Description = "",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_S13Avg()
        {
            // The four Avg lists occupy outputs 22–25, just before Point.
            Param_Number param = new Param_Number
            {
                Name = "S13Avg",
                NickName = "S13A",
                Description = "",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_S23Avg()
        {
            Param_Number param = new Param_Number
            {
                Name = "S23Avg",
                NickName = "S23A",
                Description = "",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_SMaxAvg()
        {
            Param_Number param = new Param_Number
            {
                Name = "SMaxAvg",
                NickName = "SMaxA",
                Description = "",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_SAngleAvg()
        {
            Param_Number param = new Param_Number
            {
                Name = "SAngleAvg",
                NickName = "SAA",
                Description = "",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        internal static IGH_Param Param_LoadCaseComboName()
        {
            // Input 3 in every mode; each entry is flagged for output both as a case and as a
            // combo, and changing the list between iterations makes SolveInstance redo the
            // selection.
            Param_String param = new Param_String
            {
                Name = "LoadCaseComboName",
                NickName = "LCCN",
                Description = "Sets a load case or combo selected for output flag.",
                Access = GH_ParamAccess.list,
            };
            return param;
        }
        internal static IGH_Param Param_Point()
        {
            // Last output in every mode: one point per PointElm entry, with coordinates converted
            // from default units using AbsoluteDistance.
            Param_Point param = new Param_Point
            {
                Name = "Point",
                NickName = "P",
                Description = "Point",
                Access = GH_ParamAccess.list,
            };
            return param;
        }

        #endregion
    }
}
