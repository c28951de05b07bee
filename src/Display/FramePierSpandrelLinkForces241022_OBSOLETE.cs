/*
 * Reads force results from the attached analysis model through Utilities.SapModel.Results and
 * sends them to Grasshopper outputs, but only while the Run input is true. A right-click menu
 * picks one of five result modes. The mode is stored as an integer value on the component, and
 * every switch rebuilds the whole input and output set through UpdateParameters, so the data
 * indices used in SolveInstance must follow that registration order. The case/combo names are
 * pushed to the model's output selection on the first iteration of each solution and again
 * whenever they change. Then one results call fills arrays that are converted from default units
 * and written out. The component is hidden from the toolbar, and AfterSolveInstance calls
 * Utilities.SetSapModelTempPresentUnits when a model is attached.
 */
using CSiAPIv1;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Kudu.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Kudu.Display
{
    /// <summary>
    /// Derives from GH_Component directly. The parameter layout is not fixed at registration but
    /// rebuilt from the stored mode, and the two fields below carry state across the iterations of
    /// one solution.
    /// </summary>
    public class FramePierSpandrelLinkForces241022_OBSOLETE : GH_Component
    {
        // Track first run to clear table entries.
        private int i;

        /// <summary>
        /// The LoadCaseComboName list last sent to the model in the current solution.
        /// </summary>
        private List<string> lastLoadCaseList;
       
        /// <summary>
        /// Passes name, nickname, description, category and subcategory to GH_Component. The inputs
        /// and outputs come from RegisterInputParams and RegisterOutputParams, not from this
        /// constructor.
        /// </summary>
        public FramePierSpandrelLinkForces241022_OBSOLETE() : base("Frame/Pier/Spandrel/Link Forces*", "FrmPrSpndrlLnkFrcs*", "CSiAPIv1.SapModel.AnalysisResults.", "Kudu", ":Display")
        {
            var rhinoUnitSystemName = Utilities.GetRhinoDocUnitSystemName();
        }

        /// <summary>
        /// Hidden keeps the component off the toolbar tabs, while instances already placed in saved
        /// definitions still load and solve.
        /// </summary>
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.hidden;
            }
        }

        // Variable parameter maintenance

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // pManager is not used. UpdateParameters works on this.Params directly and clears and
            // re-registers both inputs and outputs, so each of the two register methods produces
            // the full set and the later call replaces the earlier one.
            UpdateParameters(GetMode());
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Same full rebuild as for inputs. The mode read here is FrameForces until a value
            // named "Mode" has been stored on the component.
            UpdateParameters(GetMode());
        }

        /// <summary>
        /// Each case clears every parameter and then registers inputs and outputs in a fixed order.
        /// SolveInstance reads and writes purely by position, so each parameter's registration
        /// position must equal the DA index used for it in the same mode. For example, in
        /// FrameForces ObjSta is the fourth output registered, and SolveInstance writes it with
        /// SetDataList(3, ...).
        /// </summary>
        private void UpdateParameters(Mode mode)
        {
            switch(mode)
            {
                case Mode.FrameForces:

                    // Clearing first means no parameter of the previous mode survives. Each one is
                    // a new instance from the factory methods below, so any wires attached to the
                    // old parameters are not carried over by this code.
                    this.Params.Clear();
                    // Inputs 0 to 3 are Run, Name, ItemType and LoadCaseComboName, which
                    // SolveInstance reads at those indices.
                    this.Params.RegisterInputParam(RunParam());
                    this.Params.RegisterInputParam(NameParam());
                    this.Params.RegisterInputParam(ItemTypeParam());
                    this.Params.RegisterInputParam(LoadCaseComboNameParam());

                    // Fifteen outputs at indices 0 to 14. This is the only mode with the station
                    // outputs ObjSta and ElmSta.
                    this.Params.RegisterOutputParam(RetParam());
                    this.Params.RegisterOutputParam(NumberResultsParam());
                    this.Params.RegisterOutputParam(ObjParam());
                    this.Params.RegisterOutputParam(ObjStaParam());
                    this.Params.RegisterOutputParam(ElmParam());
                    this.Params.RegisterOutputParam(ElmStaParam());
                    this.Params.RegisterOutputParam(LoadCaseParam());
                    this.Params.RegisterOutputParam(StepTypeParam());
                    this.Params.RegisterOutputParam(StepNumParam());
                    this.Params.RegisterOutputParam(PParam());
                    this.Params.RegisterOutputParam(V2Param());
                    this.Params.RegisterOutputParam(V3Param());
                    this.Params.RegisterOutputParam(TParam());
                    this.Params.RegisterOutputParam(M2Param());
                    this.Params.RegisterOutputParam(M3Param());

                    break;

                case Mode.FrameJointForces:

                    this.Params.Clear();
                    // Same four inputs as FrameForces.
                    this.Params.RegisterInputParam(RunParam());
                    this.Params.RegisterInputParam(NameParam());
                    this.Params.RegisterInputParam(ItemTypeParam());
                    this.Params.RegisterInputParam(LoadCaseComboNameParam());

                    // Fourteen outputs at indices 0 to 13. PointElm takes the place of the station
                    // lists, and F1, F2, F3 and M1 take the place of P, V2, V3 and T.
                    this.Params.RegisterOutputParam(RetParam());
                    this.Params.RegisterOutputParam(NumberResultsParam());
                    this.Params.RegisterOutputParam(ObjParam());
                    this.Params.RegisterOutputParam(ElmParam());
                    this.Params.RegisterOutputParam(PointElmParam());
                    this.Params.RegisterOutputParam(LoadCaseParam());
                    this.Params.RegisterOutputParam(StepTypeParam());
                    this.Params.RegisterOutputParam(StepNumParam());
                    this.Params.RegisterOutputParam(F1Param());
                    this.Params.RegisterOutputParam(F2Param());
                    this.Params.RegisterOutputParam(F3Param());
                    this.Params.RegisterOutputParam(M1Param());
                    this.Params.RegisterOutputParam(M2Param());
                    this.Params.RegisterOutputParam(M3Param());

                    break;

                case Mode.PierForces:

                    this.Params.Clear();
                    // Pier and spandrel modes take no Name or ItemType, so LoadCaseComboName moves
                    // to input 1, and SolveInstance reads it there.
                    this.Params.RegisterInputParam(RunParam());
                    this.Params.RegisterInputParam(LoadCaseComboNameParam());

                    // Twelve outputs at indices 0 to 11, keyed by story, pier and location rather
                    // than object and element.
                    this.Params.RegisterOutputParam(RetParam());
                    this.Params.RegisterOutputParam(NumberResultsParam());
                    this.Params.RegisterOutputParam(StoryNameParam());
                    this.Params.RegisterOutputParam(PierNameParam());
                    this.Params.RegisterOutputParam(LoadCaseParam());
                    this.Params.RegisterOutputParam(LocationParam());
                    this.Params.RegisterOutputParam(PParam());
                    this.Params.RegisterOutputParam(V2Param());
                    this.Params.RegisterOutputParam(V3Param());
                    this.Params.RegisterOutputParam(TParam());
                    this.Params.RegisterOutputParam(M2Param());
                    this.Params.RegisterOutputParam(M3Param());

                    break;

                case Mode.SpandrelForces:

                    this.Params.Clear();
                    // Same two inputs as PierForces.
                    this.Params.RegisterInputParam(RunParam());
                    this.Params.RegisterInputParam(LoadCaseComboNameParam());

                    // Same layout as PierForces, with SpandrelName at index 3 in place of
                    // PierName.
                    this.Params.RegisterOutputParam(RetParam());
                    this.Params.RegisterOutputParam(NumberResultsParam());
                    this.Params.RegisterOutputParam(StoryNameParam());
                    this.Params.RegisterOutputParam(SpandrelNameParam());
                    this.Params.RegisterOutputParam(LoadCaseParam());
                    this.Params.RegisterOutputParam(LocationParam());
                    this.Params.RegisterOutputParam(PParam());
                    this.Params.RegisterOutputParam(V2Param());
                    this.Params.RegisterOutputParam(V3Param());
                    this.Params.RegisterOutputParam(TParam());
                    this.Params.RegisterOutputParam(M2Param());
                    this.Params.RegisterOutputParam(M3Param());

                    break;

                case Mode.LinkForces:

                    this.Params.Clear();
                    // Same four inputs as the frame modes.
                    this.Params.RegisterInputParam(RunParam());
                    this.Params.RegisterInputParam(NameParam());
                    this.Params.RegisterInputParam(ItemTypeParam());
                    this.Params.RegisterInputParam(LoadCaseComboNameParam());

                    // Fourteen outputs, laid out like FrameJointForces through StepNum at index 7,
                    // followed by P, V2, V3, T, M2 and M3 at indices 8 to 13.
                    this.Params.RegisterOutputParam(RetParam());
                    this.Params.RegisterOutputParam(NumberResultsParam());
                    this.Params.RegisterOutputParam(ObjParam());
                    this.Params.RegisterOutputParam(ElmParam());
                    this.Params.RegisterOutputParam(PointElmParam());
                    this.Params.RegisterOutputParam(LoadCaseParam());
                    this.Params.RegisterOutputParam(StepTypeParam());
                    this.Params.RegisterOutputParam(StepNumParam());
                    this.Params.RegisterOutputParam(PParam());
                    this.Params.RegisterOutputParam(V2Param());
                    this.Params.RegisterOutputParam(V3Param());
                    this.Params.RegisterOutputParam(TParam());
                    this.Params.RegisterOutputParam(M2Param());
                    this.Params.RegisterOutputParam(M3Param());

                    break;
            }

            // Tells Grasshopper the parameter set changed so the component's layout is refreshed.
            // A value outside the five members matches no case, and only this call runs.
            Params.OnParametersChanged();
        }

        // Mode switching
        // https://www.rhino3d.com/features/custom-components/#heading_switchMode

        private Mode GetMode()
        {
            // Reads the component's stored value under the key "Mode" and returns FrameForces when
            // nothing is stored. The value is kept as an int, so the integer positions of the Mode
            // members are what gets saved. Reordering the enum would change which mode an existing
            // saved value selects.
            return (Mode)(this.GetValue("Mode", (int)Mode.FrameForces));
        }

        public static IEnumerable<T> GetEnumValues<T>()
        {
            // Enum.GetValues returns the members sorted by underlying value, so the menu lists
            // them in declaration order, FrameForces first and LinkForces last.
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        /// <summary>
        /// Supplies the menu labels and the component Message. Null comes back only for a value
        /// outside the five members.
        /// </summary>
        private static string GetModeName(Mode mode)
        {
            switch (mode)
            {
                case Mode.FrameForces: return "Frame Forces";
                case Mode.FrameJointForces: return "Frame Joint Forces";
                case Mode.PierForces: return "Pier Forces";
                case Mode.SpandrelForces: return "Spandrel Forces";
                case Mode.LinkForces: return "LinkForces";
            }

            return null;
        }

        /// <summary>
        /// Supplies the menu tooltips. AppendAdditionalComponentMenuItems replaces a null result
        /// with an empty string, so a tooltip is never null.
        /// </summary>
        private static string GetModeDescription(Mode mode)
        {
            switch (mode)
            {
                case Mode.FrameForces:
                    return "CSiAPIv1.SapModel.AnalysisResults.FrameForce(). Reports the frame forces " +
                        "for the specified line elements.";
                case Mode.FrameJointForces:
                    return "CSiAPIv1.SapModel.AnalysisResults.FrameJointForce(). Reports the frame joint forces " +
                        "for the point elements at each end of the specified line elements.";
                case Mode.PierForces:
                    return "CSiAPIv1.SapModel.AnalysisResults.PierForce(). " +
                        "Retrieves pier forces for any defined pier objects in the model.";
                case Mode.SpandrelForces:
                    return "CSiAPIv1.SapModel.AnalysisResults.SpandrelForce(). " +
                        "Retrieves spandrel forces for any defined spandrel objects in the model.";
                case Mode.LinkForces:
                    return "CSiAPIv1.SapModel.AnalysisResults.LinkForce(). Reports the link forces " +
                        "at the point elements at the ends of the specified link elements.";
            }

            return null;
        }

        protected override void AppendAdditionalComponentMenuItems(System.Windows.Forms.ToolStripDropDown menu)
        {
            // Read once so every item's checked state is compared against the same current mode.
            Mode mode = GetMode();
            foreach (Mode m in GetEnumValues<Mode>())
            {
                // Each item is enabled and is checked only when it matches the current mode. All
                // items share the Menu_changeMode handler, which tells them apart by Tag.
                ToolStripMenuItem item = Menu_AppendItem(menu, GetModeName(m), Menu_changeMode, true, mode == m);
                item.ToolTipText = GetModeDescription(m) ?? "";
                // Holds a boxed Mode value. Menu_changeMode unboxes it with a (Mode) cast, so Tag
                // must hold a Mode and nothing else.
                item.Tag = m;
            }
        }

        private void SetMode(Mode mode)
        {
            // Stored as an int under the same key that GetMode reads, which keeps the two in step.
            this.SetValue("Mode", (int)mode);
        }

        private void Menu_changeMode(Object sender, EventArgs e)
        {
            // Choosing the item that is already checked does nothing. Otherwise the undo event is
            // recorded before anything changes, so undoing returns both the mode and its parameter
            // set.
            Mode oldMode = GetMode();
            Mode newMode = (Mode)((ToolStripMenuItem)sender).Tag;
            if (oldMode != newMode)
            {
                RecordUndoEvent("Change mode");
                // Rebuilds from newMode directly, because the stored value still holds oldMode
                // until SetMode runs on the next line.
                UpdateParameters(newMode);
                SetMode(newMode);
                // Message shows the mode name under the component. ExpireSolution(true) then
                // starts a new solution with the new layout, whose BeforeSolveInstance resets i.
                Message = GetModeName(newMode);
                ExpireSolution(true);
            }
        }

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

        // Handle events, current use is to clear table on first solution.
        protected override void BeforeSolveInstance()
        {
            // Runs once before the iterations of a solution. It registers this component with
            // Utilities, prepares conversion factors, and resets i only when SetConversionFactors
            // returns true.
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
            if (!Utilities.SetConversionFactors())
            {
                return;
            }
            // Resetting here rather than inside SolveInstance means the first iteration of each
            // new solution resends the case/combo selection, even when the names equal those sent
            // in the previous solution.
            i = 0;
        }

        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
            // Runs once after every iteration of the solution has finished. The units call is made
            // only when Utilities.IsAttached reports a model.
            if (Utilities.IsAttached()) { Utilities.SetSapModelTempPresentUnits(); }
        }

        /// <summary>
        /// Per iteration, the method checks Run, sets conversion factors, then branches on the
        /// stored mode. Each branch reads its inputs, refreshes the output selection when needed,
        /// and calls one results method that fills the ref arrays. It then converts distances,
        /// forces and moments in place and writes every output by its registered index.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool run = false;
            // GetData returns false when Run has no data, and a false Run also ends the iteration.
            // In both cases no output is set and i is not incremented.
            if (!DA.GetData<bool>(0, ref run)) return;
            if (!run) return;

            // Called here as well as in BeforeSolveInstance. When it returns false, the iteration
            // ends before any input is read or any model call is made.
            if (!Utilities.SetConversionFactors())
            {
                return;
            }

            // Receives the results method's return code, which is also sent unchanged to output 0.
            int value = 0;
            string name = null;
            int itemType = 0;
            int numberResults = 0;
            // C# requires every ref argument to be definitely assigned, so the arrays start empty.
            // Each branch passes only the arrays its results method takes, and the rest stay empty
            // and unused.
            string[] obj = { };
            string[] elm = { };
            string[] pointElm = { };
            string[] loadCase = { };
            string[] stepType = { };
            double[] stepNum = { };
            double[] elmSta = { };
            double[] p = { };
            double[] v2 = { };
            double[] v3 = { };
            double[] t = { };
            double[] m2 = { };
            double[] m3 = { };
            double[] f1 = { };
            double[] f2 = { };
            double[] f3 = { };
            double[] m1 = { };
            string[] storyName = { };
            string[] pierName = { };
            string[] location = { };
            string[] spandrelName = { };
            // GetDataList fills this from the input. When the input has no items, it stays empty.
            List<string> loadCaseComboName = new List<string>();

            // A mode outside the five members matches no case, so no output is set, but i is still
            // incremented below.
            switch (GetMode())
            {
                case Mode.FrameForces:
                    // Declared in this section because only FrameForces takes object stations.
                    double[] objSta = { };
                    // The GetData results are not checked. With Name unconnected, name stays null
                    // and goes to the API as is. With ItemType unconnected, its persistent 0 is
                    // read.
                    DA.GetData(1, ref name);
                    DA.GetData(2, ref itemType);
                    DA.GetDataList(3, loadCaseComboName);
                    // Resends when this is the first iteration of the solution, when nothing has
                    // been sent yet, or when the names differ from the last list sent.
                    // SequenceEqual compares in order, so {A, B} after {B, A} triggers a resend.
                    // Equal lists on later iterations skip the model calls entirely.
                    if (i == 0 || lastLoadCaseList == null || !lastLoadCaseList.SequenceEqual(loadCaseComboName))
                    {
                        // Stores a copy, so the next iteration compares against what was actually
                        // sent, not against a list that DA may refill.
                        lastLoadCaseList = new List<string>(loadCaseComboName);
                        // Deselecting everything first makes the selection match the list exactly.
                        // With {A, B} sent and then {A}, B is no longer selected. An empty list
                        // leaves nothing selected.
                        Utilities.SapModel.Results.Setup.DeselectAllCasesAndCombosForOutput();
                        for (int j = 0; j < loadCaseComboName.Count<string>(); j++)
                        {
                            // One list serves both kinds, so each name is set as a case and again
                            // as a combo.
                            Utilities.SapModel.Results.Setup.SetCaseSelectedForOutput(loadCaseComboName[j], true);
                            Utilities.SapModel.Results.Setup.SetComboSelectedForOutput(loadCaseComboName[j], true);
                        }
                    }
                    // The ItemType integer (0 ObjectElm, 1 Element, 2 GroupElm, 3 SelectionElm) is
                    // cast straight to eItemTypeElm.
                    value = Utilities.SapModel.Results.FrameForce(name, (eItemTypeElm)itemType, ref numberResults, ref obj, ref objSta,
                        ref elm, ref elmSta, ref loadCase, ref stepType, ref stepNum, ref p, ref v2, ref v3, ref t, ref m2, ref m3);
                    // FrameForce has replaced the empty arrays with its results. The steps below
                    // convert them in place and publish them.
                    Utilities.CheckRet(value);

                    // Stations are distances and use AbsoluteDistance. P, V2 and V3 use Force, and
                    // T, M2 and M3 use Moment. StepNum and all text arrays pass through
                    // unconverted.
                    Utilities.ConvertFromDefaultUnits(ref elmSta, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertFromDefaultUnits(ref objSta, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertFromDefaultUnits(ref p, Utilities.Unit.Force);
                    Utilities.ConvertFromDefaultUnits(ref v2, Utilities.Unit.Force);
                    Utilities.ConvertFromDefaultUnits(ref v3, Utilities.Unit.Force);
                    Utilities.ConvertFromDefaultUnits(ref t, Utilities.Unit.Moment);
                    Utilities.ConvertFromDefaultUnits(ref m2, Utilities.Unit.Moment);
                    Utilities.ConvertFromDefaultUnits(ref m3, Utilities.Unit.Moment);

                    // Indices follow the FrameForces registration: Ret at 0, NumberResults at 1,
                    // then Obj through M3 at 2 to 14.
                    DA.SetData(0, value);
                    DA.SetData(1, numberResults);
                    // ToList turns each array into the list that SetDataList takes. An array that
                    // stayed empty gives an empty output list.
                    DA.SetDataList(2, obj.ToList());
                    DA.SetDataList(3, objSta.ToList());
                    DA.SetDataList(4, elm.ToList());
                    DA.SetDataList(5, elmSta.ToList());
                    DA.SetDataList(6, loadCase.ToList());
                    DA.SetDataList(7, stepType.ToList());
                    DA.SetDataList(8, stepNum.ToList());
                    DA.SetDataList(9, p.ToList());
                    DA.SetDataList(10, v2.ToList());
                    DA.SetDataList(11, v3.ToList());
                    DA.SetDataList(12, t.ToList());
                    DA.SetDataList(13, m2.ToList());
                    DA.SetDataList(14, m3.ToList());

                    break;

                case Mode.FrameJointForces:
                    DA.GetData(1, ref name);
                    DA.GetData(2, ref itemType);
                    DA.GetDataList(3, loadCaseComboName);
                    // Same selection refresh as FrameForces. lastLoadCaseList is one field for all
                    // modes, so the comparison is always against the last list sent, whichever
                    // mode sent it.
                    if (i == 0 || lastLoadCaseList == null || !lastLoadCaseList.SequenceEqual(loadCaseComboName))
                    {
                        lastLoadCaseList = new List<string>(loadCaseComboName);
                        Utilities.SapModel.Results.Setup.DeselectAllCasesAndCombosForOutput();
                        for (int j = 0; j < loadCaseComboName.Count<string>(); j++)
                        {
                            Utilities.SapModel.Results.Setup.SetCaseSelectedForOutput(loadCaseComboName[j], true);
                            Utilities.SapModel.Results.Setup.SetComboSelectedForOutput(loadCaseComboName[j], true);
                        }
                    }

                    // Name and itemType are handled as in FrameForces. C# does not range-check the
                    // cast to eItemTypeElm, so an integer outside 0 to 3 reaches the API
                    // unchanged.
                    value = Utilities.SapModel.Results.FrameJointForce(name, (eItemTypeElm)itemType, ref numberResults, ref obj, ref elm,
                        ref pointElm, ref loadCase, ref stepType, ref stepNum, ref f1, ref f2, ref f3, ref m1, ref m2, ref m3);
                    Utilities.CheckRet(value);

                    // Only the six force and moment components are converted, since this mode has
                    // no station arrays.
                    Utilities.ConvertFromDefaultUnits(ref f1, Utilities.Unit.Force);
                    Utilities.ConvertFromDefaultUnits(ref f2, Utilities.Unit.Force);
                    Utilities.ConvertFromDefaultUnits(ref f3, Utilities.Unit.Force);
                    Utilities.ConvertFromDefaultUnits(ref m1, Utilities.Unit.Moment);
                    Utilities.ConvertFromDefaultUnits(ref m2, Utilities.Unit.Moment);
                    Utilities.ConvertFromDefaultUnits(ref m3, Utilities.Unit.Moment);

                    // Indices follow the FrameJointForces registration, with PointElm at 4 and F1
                    // through M3 at 8 to 13.
                    DA.SetData(0, value);
                    DA.SetData(1, numberResults);
                    DA.SetDataList(2, obj.ToList());
                    DA.SetDataList(3, elm.ToList());
                    DA.SetDataList(4, pointElm.ToList());
                    DA.SetDataList(5, loadCase.ToList());
                    DA.SetDataList(6, stepType.ToList());
                    DA.SetDataList(7, stepNum.ToList());
                    DA.SetDataList(8, f1.ToList());
                    DA.SetDataList(9, f2.ToList());
                    DA.SetDataList(10, f3.ToList());
                    DA.SetDataList(11, m1.ToList());
                    DA.SetDataList(12, m2.ToList());
                    DA.SetDataList(13, m3.ToList());
                    break;

                case Mode.PierForces:
                    // Read from input 1, because pier mode registers only Run and the name list.
                    DA.GetDataList(1, loadCaseComboName);
                    if (i == 0 || lastLoadCaseList == null || !lastLoadCaseList.SequenceEqual(loadCaseComboName))
                    {
                        lastLoadCaseList = new List<string>(loadCaseComboName);
                        Utilities.SapModel.Results.Setup.DeselectAllCasesAndCombosForOutput();
                        for (int j = 0; j < loadCaseComboName.Count<string>(); j++)
                        {
                            Utilities.SapModel.Results.Setup.SetCaseSelectedForOutput(loadCaseComboName[j], true);
                            Utilities.SapModel.Results.Setup.SetComboSelectedForOutput(loadCaseComboName[j], true);
                        }
                    }

                    // No name or item type is passed. Which piers come back depends on the model
                    // and on the output selection set just above.
                    value = Utilities.SapModel.Results.PierForce(ref numberResults, ref storyName, ref pierName, ref loadCase, ref location, ref p,
                        ref v2, ref v3, ref t, ref m2, ref m3);
                    Utilities.CheckRet(value);

                    // There are no distance arrays here. Location is text and passes through
                    // unconverted.
                    Utilities.ConvertFromDefaultUnits(ref p, Utilities.Unit.Force);
                    Utilities.ConvertFromDefaultUnits(ref v2, Utilities.Unit.Force);
                    Utilities.ConvertFromDefaultUnits(ref v3, Utilities.Unit.Force);
                    Utilities.ConvertFromDefaultUnits(ref t, Utilities.Unit.Moment);
                    Utilities.ConvertFromDefaultUnits(ref m2, Utilities.Unit.Moment);
                    Utilities.ConvertFromDefaultUnits(ref m3, Utilities.Unit.Moment);

                    // Indices follow the PierForces registration, with PierName at 3 and Location
                    // at 5.
                    DA.SetData(0, value);
                    DA.SetData(1, numberResults);
                    DA.SetDataList(2, storyName.ToList());
                    DA.SetDataList(3, pierName.ToList());
                    DA.SetDataList(4, loadCase.ToList());
                    DA.SetDataList(5, location.ToList());
                    DA.SetDataList(6, p.ToList());
                    DA.SetDataList(7, v2.ToList());
                    DA.SetDataList(8, v3.ToList());
                    DA.SetDataList(9, t.ToList());
                    DA.SetDataList(10, m2.ToList());
                    DA.SetDataList(11, m3.ToList());
                    break;

                case Mode.SpandrelForces:
                    // Input 1, as in PierForces, with the same selection refresh.
                    DA.GetDataList(1, loadCaseComboName);
                    if (i == 0 || lastLoadCaseList == null || !lastLoadCaseList.SequenceEqual(loadCaseComboName))
                    {
                        lastLoadCaseList = new List<string>(loadCaseComboName);
                        Utilities.SapModel.Results.Setup.DeselectAllCasesAndCombosForOutput();
                        for (int j = 0; j < loadCaseComboName.Count<string>(); j++)
                        {
                            Utilities.SapModel.Results.Setup.SetCaseSelectedForOutput(loadCaseComboName[j], true);
                            Utilities.SapModel.Results.Setup.SetComboSelectedForOutput(loadCaseComboName[j], true);
                        }
                    }
                    // Same argument shape as PierForce, with spandrelName in place of pierName.
                    value = Utilities.SapModel.Results.SpandrelForce(ref numberResults, ref storyName, ref spandrelName, ref loadCase,
                        ref location, ref p, ref v2, ref v3, ref t, ref m2, ref m3);
                    Utilities.CheckRet(value);

                    Utilities.ConvertFromDefaultUnits(ref p, Utilities.Unit.Force);
                    Utilities.ConvertFromDefaultUnits(ref v2, Utilities.Unit.Force);
                    Utilities.ConvertFromDefaultUnits(ref v3, Utilities.Unit.Force);
                    Utilities.ConvertFromDefaultUnits(ref t, Utilities.Unit.Moment);
                    Utilities.ConvertFromDefaultUnits(ref m2, Utilities.Unit.Moment);
                    Utilities.ConvertFromDefaultUnits(ref m3, Utilities.Unit.Moment);

                    // Same layout as PierForces, except that index 3 carries spandrel names.
                    DA.SetData(0, value);
                    DA.SetData(1, numberResults);
                    DA.SetDataList(2, storyName.ToList());
                    DA.SetDataList(3, spandrelName.ToList());
                    DA.SetDataList(4, loadCase.ToList());
                    DA.SetDataList(5, location.ToList());
                    DA.SetDataList(6, p.ToList());
                    DA.SetDataList(7, v2.ToList());
                    DA.SetDataList(8, v3.ToList());
                    DA.SetDataList(9, t.ToList());
                    DA.SetDataList(10, m2.ToList());
                    DA.SetDataList(11, m3.ToList());
                    break;

                case Mode.LinkForces:
                    // Inputs 1 to 3 are read as in the frame modes.
                    DA.GetData(1, ref name);
                    DA.GetData(2, ref itemType);
                    DA.GetDataList(3, loadCaseComboName);
                    if (i == 0 || lastLoadCaseList == null || !lastLoadCaseList.SequenceEqual(loadCaseComboName))
                    {
                        lastLoadCaseList = new List<string>(loadCaseComboName);
                        Utilities.SapModel.Results.Setup.DeselectAllCasesAndCombosForOutput();
                        for (int j = 0; j < loadCaseComboName.Count<string>(); j++)
                        {
                            Utilities.SapModel.Results.Setup.SetCaseSelectedForOutput(loadCaseComboName[j], true);
                            Utilities.SapModel.Results.Setup.SetComboSelectedForOutput(loadCaseComboName[j], true);
                        }
                    }

                    // Name and itemType go through the same unchecked cast. The results arrive as
                    // P, V2, V3, T, M2 and M3 rather than F1 to M3, although the layout before
                    // them mirrors FrameJointForces.
                    value = Utilities.SapModel.Results.LinkForce(name, (eItemTypeElm)itemType, ref numberResults, ref obj, ref elm,
                        ref pointElm, ref loadCase, ref stepType, ref stepNum, ref p, ref v2, ref v3, ref t, ref m2, ref m3);
                    Utilities.CheckRet(value);

                    // Forces use the Force factor and the three moments use the Moment factor, as
                    // in the pier and spandrel modes.
                    Utilities.ConvertFromDefaultUnits(ref p, Utilities.Unit.Force);
                    Utilities.ConvertFromDefaultUnits(ref v2, Utilities.Unit.Force);
                    Utilities.ConvertFromDefaultUnits(ref v3, Utilities.Unit.Force);
                    Utilities.ConvertFromDefaultUnits(ref t, Utilities.Unit.Moment);
                    Utilities.ConvertFromDefaultUnits(ref m2, Utilities.Unit.Moment);
                    Utilities.ConvertFromDefaultUnits(ref m3, Utilities.Unit.Moment);

                    // Indices follow the LinkForces registration, with PointElm at 4 and P through
                    // M3 at 8 to 13.
                    DA.SetData(0, value);
                    DA.SetData(1, numberResults);
                    DA.SetDataList(2, obj.ToList());
                    DA.SetDataList(3, elm.ToList());
                    DA.SetDataList(4, pointElm.ToList());
                    DA.SetDataList(5, loadCase.ToList());
                    DA.SetDataList(6, stepType.ToList());
                    DA.SetDataList(7, stepNum.ToList());
                    DA.SetDataList(8, p.ToList());
                    DA.SetDataList(9, v2.ToList());
                    DA.SetDataList(10, v3.ToList());
                    DA.SetDataList(11, t.ToList());
                    DA.SetDataList(12, m2.ToList());
                    DA.SetDataList(13, m3.ToList());
                    break;
            }
            // Reached only after a branch completes or no case matches. Any non-zero value means
            // the selection has already been handled in this solution.
            i++;
        }

        public override Guid ComponentGuid
        {
            // Identifies the component in saved definitions. Changing it would stop existing files
            // from finding this component.
            get { return new Guid("83017528-FFE0-4971-A5c3-159B34211cce"); }
        }

        protected override Bitmap Icon
        {
            get
            {
                // The getter reads the bitmap from the project resources each time Icon is
                // requested, and applies MakeTransparent before returning it.
                var icon = Resources.DisplayFramePierSpandrelLinkForces;
                icon.MakeTransparent();
                return icon;
            }
        }

        /// <summary>
        /// Members take the default values 0 to 4 in declaration order. GetMode and SetMode persist
        /// those integers, and GetEnumValues lists menu items in the same order, so new members
        /// belong at the end.
        /// </summary>
        public enum Mode
        {
            FrameForces,
            FrameJointForces,
            PierForces,
            SpandrelForces,
            LinkForces
        }

        // Static parameter definitions
        internal static IGH_Param RunParam()
        {
            // Each factory returns a new instance, which UpdateParameters relies on because
            // Params.Clear discards the old ones. A persistent false value keeps SolveInstance
            // returning early until the user sets Run to true.
            Param_Boolean param = new Param_Boolean();
            param.Name = "Run?";
            param.NickName = "R?";
            param.Description = "Run?";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;


            param.SetPersistentData(false);
            return param;
        }

        internal static IGH_Param NameParam()
        {
            // Optional, so the component still solves without it, and SolveInstance then passes a
            // null name.
            Param_String param = new Param_String();
            param.Name = "Name";
            param.NickName = "N";
            param.Description = "The name of an existing object or group depending on the value of the ItemType item.";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            return param;
        }

        /// <summary>
        /// These integer values are cast to eItemTypeElm in SolveInstance, and 0 (ObjectElm) is the
        /// persistent default.
        /// </summary>
        internal static IGH_Param ItemTypeParam()
        {
            Param_Integer param = new Param_Integer();
            param.Name = "ItemType";
            param.NickName = "IT";
            param.Description = ("This is one of the following items in the eItemTypeElm enumeration. If this item is ObjectElm, " +
                "the result request is for the elements corresponding to the object specified by the Name item. If this item is " +
                "Element, the result request is for the element specified by the Name item. If this item is GroupElm, the result " +
                "request is for all elements directly or indirectly specified in the group specified by the Name item. If this item is " +
                "SelectionElm, the result request is for all elements directly or indirectly selected and the Name item is ignored.");
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            // The named values let the input offer the four choices with their numbers, which
            // match the integer SolveInstance casts.
            param.AddNamedValue("ObjectElm, 0", 0);
            param.AddNamedValue("Element, 1", 1);
            param.AddNamedValue("GroupElm, 2", 2);
            param.AddNamedValue("SelectionElm, 3", 3);

            param.SetPersistentData(0);
            return param;
        }

        internal static IGH_Param RetParam()
        {
            // Receives the raw return code of whichever results call ran.
            Param_Integer param = new Param_Integer();
            param.Name = "Ret";
            param.NickName = "R";
            param.Description = "Ret";
            param.Access = GH_ParamAccess.item;
            return param;
        }

        internal static IGH_Param NumberResultsParam()
        {
            // Receives the result count reported by the results call, alongside the lists it
            // describes.
            Param_Integer param = new Param_Integer();
            param.Name = "NumberResults";
            param.NickName = "NR";
            param.Description = "NumberResults";
            param.Access = GH_ParamAccess.item;
            return param;
        }

        internal static IGH_Param ObjParam()
        {
            // Registered by FrameForces, FrameJointForces and LinkForces, always at output index
            // 2. List access, since the results call writes one entry per result.
            Param_String param = new Param_String();
            param.Name = "Obj";
            param.NickName = "O";
            param.Description = "This is a list that includes the line object name associated with each result, if any.";
            param.Access = GH_ParamAccess.list;
            return param;
        }

        internal static IGH_Param ObjStaParam()
        {
            // Registered only by FrameForces, at output index 3. Values are converted with the
            // AbsoluteDistance factor before output.
            Param_Number param = new Param_Number();
            param.Name = "ObjSta";
            param.NickName = "OS";
            param.Description = "This is a list that includes the distance measured from the I-end of the line object to the " +
                "result location.";
            param.Access = GH_ParamAccess.list;
            return param;
        }

        internal static IGH_Param ElmParam()
        {
            // Registered by FrameForces at index 4, and by FrameJointForces and LinkForces at
            // index 3.
            Param_String param = new Param_String();
            param.Name = "Elm";
            param.NickName = "E";
            param.Description = "This is a list that includes the line element name associated with each result.";
            param.Access = GH_ParamAccess.list;
            return param;
        }

        internal static IGH_Param ElmStaParam()
        {
            // Registered only by FrameForces, at output index 5, and converted like ObjSta.
            Param_Number param = new Param_Number();
            param.Name = "ElmSta";
            param.NickName = "ES";
            param.Description = "This is a list that includes the distance measured from the I-end " +
                "of the line element to the result location.";
            param.Access = GH_ParamAccess.list;
            return param;
        }

        internal static IGH_Param LoadCaseParam()
        {
            // Registered in all five modes at different indices: 6 for FrameForces, 5 for the
            // joint and link modes, and 4 for pier and spandrel.
            Param_String param = new Param_String();
            param.Name = "LoadCase";
            param.NickName = "LC";
            param.Description = "This is a list that includes the name of the analysis case or load combination associated with " +
                "each result.";
            param.Access = GH_ParamAccess.list;
            return param;
        }

        internal static IGH_Param StepTypeParam()
        {
            // Text list passed through from the API without conversion. Only the frame, joint and
            // link modes register it.
            Param_String param = new Param_String();
            param.Name = "StepType";
            param.NickName = "ST";
            param.Description = "This is a list that includes the step type, if any, for each result.";
            param.Access = GH_ParamAccess.list;
            return param;
        }

        internal static IGH_Param StepNumParam()
        {
            // Holds numbers, but no mode converts them.
            Param_Number param = new Param_Number();
            param.Name = "StepNum";
            param.NickName = "SN";
            param.Description = "This is a list that includes the step number, if any, for each result.";
            param.Access = GH_ParamAccess.list;
            return param;
        }

        internal static IGH_Param PParam()
        {
            // Used by every mode except FrameJointForces, and converted with the Force factor
            // before output.
            Param_Number param = new Param_Number();
            param.Name = "P";
            param.NickName = "P";
            param.Description = "This is a list of the axial force for each result. [F].";
            param.Access = GH_ParamAccess.list;
            return param;
        }

        internal static IGH_Param V2Param()
        {
            // Converted with the Force factor. Absent only in FrameJointForces.
            Param_Number param = new Param_Number();
            param.Name = "V2";
            param.NickName = "V2";
            param.Description = "This is a list of the shear force in the local 2 direction for each result. [F].";
            param.Access = GH_ParamAccess.list;
            return param;
        }

        internal static IGH_Param V3Param()
        {
            // Converted with the Force factor. Absent only in FrameJointForces.
            Param_Number param = new Param_Number();
            param.Name = "V3";
            param.NickName = "V3";
            param.Description = "This is a list of the shear force in the local 3 direction for each result. [F].";
            param.Access = GH_ParamAccess.list;
            return param;
        }

        internal static IGH_Param TParam()
        {
            // Converted with the Moment factor. Absent only in FrameJointForces, where M1 takes
            // its place.
            Param_Number param = new Param_Number();
            param.Name = "T";
            param.NickName = "T";
            param.Description = "This is a list of the torsion for each result. [FL].";
            param.Access = GH_ParamAccess.list;
            return param;
        }

        internal static IGH_Param M2Param()
        {
            // Used by all five modes and converted with the Moment factor.
            Param_Number param = new Param_Number();
            param.Name = "M2";
            param.NickName = "M2";
            param.Description = "This is a list of the moment about the local 2-axis for each result. [FL].";
            param.Access = GH_ParamAccess.list;
            return param;
        }

        internal static IGH_Param M3Param()
        {
            // Used by all five modes, always as the last output, and converted with the Moment
            // factor.
            Param_Number param = new Param_Number();
            param.Name = "M3";
            param.NickName = "M3";
            param.Description = "This is a list of the moment about the local 3-axis for each result. [FL].";
            param.Access = GH_ParamAccess.list;
            return param;
        }

        internal static IGH_Param PointElmParam()
        {
            // Registered by FrameJointForces and LinkForces, both at output index 4.
            Param_String param = new Param_String();
            param.Name = "PointElm";
            param.NickName = "PE";
            param.Description = "This is a list that includes the point element name associated with each result.";
            param.Access = GH_ParamAccess.list;
            return param;
        }

        internal static IGH_Param F1Param()
        {
            // F1, F2, F3 and M1 are registered only by FrameJointForces, at indices 8 to 11. The
            // forces use the Force factor.
            Param_Number param = new Param_Number();
            param.Name = "F1";
            param.NickName = "F1";
            param.Description = "This is a list that includes the joint force component in the point element local 1-axis" +
                " direction [F].";
            param.Access = GH_ParamAccess.list;
            return param;
        }

        internal static IGH_Param F2Param()
        {
            Param_Number param = new Param_Number();
            param.Name = "F2";
            param.NickName = "F2";
            param.Description = "This is a list that includes the joint force component in the point element local 2-axis" +
                " direction [F].";
            param.Access = GH_ParamAccess.list;
            return param;
        }

        internal static IGH_Param F3Param()
        {
            Param_Number param = new Param_Number();
            param.Name = "F3";
            param.NickName = "F3";
            param.Description = "This is a list that includes the joint force component in the point element local 3-axis" +
                " direction [F].";
            param.Access = GH_ParamAccess.list;
            return param;
        }

        /// <summary>
        /// Converted with the Moment factor, like M2 and M3 in the same mode.
        /// </summary>
        internal static IGH_Param M1Param()
        {
            Param_Number param = new Param_Number();
            param.Name = "M1";
            param.NickName = "M1";
            param.Description = "This is a list that includes the joint moment component about the point" +
                " element local 1-axis. [FL].";
            param.Access = GH_ParamAccess.list;
            return param;
        }

        internal static IGH_Param StoryNameParam()
        {
            // Registered by the pier and spandrel modes at output index 2.
            Param_String param = new Param_String();
            param.Name = "StoryName";
            param.NickName = "SN";
            param.Description = "The story name of the object.";
            param.Access = GH_ParamAccess.list;
            return param;
        }

        internal static IGH_Param PierNameParam()
        {
            // Registered only by PierForces, at output index 3.
            Param_String param = new Param_String();
            param.Name = "PierName";
            param.NickName = "PN";
            param.Description = "The name of the pier object.";
            param.Access = GH_ParamAccess.list;
            return param;
        }

        internal static IGH_Param LocationParam()
        {
            // Registered by the pier and spandrel modes at output index 5. Text, so it passes
            // through unconverted.
            Param_String param = new Param_String();
            param.Name = "Location";
            param.NickName = "L";
            param.Description = "The location on the pier, either 'Top or 'Bottom', or spandrel, either 'Left' or 'Right', " +
                "of the result being reported.";
            param.Access = GH_ParamAccess.list;
            return param;
        }

        internal static IGH_Param SpandrelNameParam()
        {
            // Registered only by SpandrelForces, at output index 3.
            Param_String param = new Param_String();
            param.Name = "SpandrelName";
            param.NickName = "SN";
            param.Description = "The name of the spandrel object.";
            param.Access = GH_ParamAccess.list;
            return param;
        }

        /// <summary>
        /// One list feeds both case and combo selection. It is sent on the first iteration of each
        /// solution and again where a later iteration's list differs.
        /// </summary>
        internal static IGH_Param LoadCaseComboNameParam()
        {
            // Read at input 3 in the frame, joint and link modes, and at input 1 in the pier and
            // spandrel modes. It is not marked optional.
            Param_String param = new Param_String();
            param.Name = "LoadCaseComboName";
            param.NickName = "LCCN";
            param.Description = "Sets a load case or combo selected for output flag.";
            param.Access = GH_ParamAccess.list;
            return param;
        }
    }
}
