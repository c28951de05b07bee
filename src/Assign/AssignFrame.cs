/*
 * Writes one kind of frame-object assignment into an attached CSi model. The kind is chosen by a
 * mode kept in the component's value table under the key "Mode". UpdateParameters rebuilds the
 * input list for that mode. SolveInstance then reads those inputs by the same fixed indices,
 * converts values that carry units, and makes one SapModel.FrameObj call, or, in the auto-mesh
 * mode, stages and applies a database-table edit. The context menu and file reading both rebuild
 * the inputs before anything reads them, and a solve that reaches its model call puts the integer
 * return code on the single Ret output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;

using Rhino.Geometry;
using Rhino.DocObjects.Tables;

using CSiAPIv1;
using GH_IO.Serialization;

namespace Kudu.Assign
{
    /// <summary>
    /// Input positions are shared between two places. Every layout puts Run at 0 and Name at 1, and
    /// SolveInstance reads each later input by the index UpdateParameters gave it. Adding, removing
    /// or moving an input in one of them needs the matching change in the other, or values will be
    /// read from the wrong input.
    /// </summary>
    public class AssignFrame : GH_Component, IGH_VariableParameterComponent
    {
        /// <summary>
        /// The base constructor receives the display name, nickname and description, then the
        /// category "Kudu" and the subcategory "+Assign" under which the component appears. The
        /// unit-system name is requested once for each component that is constructed.
        /// </summary>
        public AssignFrame()
          : base("Assign Frame*", "AssgnFrm*", "CSiAPIv1.SapModel.FrameObj.", "Kudu", "+Assign")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }

        protected override System.Drawing.Bitmap Icon { 
            get {
                // The bitmap comes from the embedded resources each time Icon is read, and its
                // default transparent colour is made transparent before it is returned.
                Bitmap b = Properties.Resources.AssignFrame;
                b.MakeTransparent();
                return b;
            }
        }

        public override Guid ComponentGuid
        {
            // This fixed GUID is how saved definitions find this component type. Changing it would
            // stop existing files from matching this class.
            get { return new Guid("81bc7578-5ba2-4442-acae-8fbd960953a4"); }
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // The manager argument is not touched. Inputs and outputs are both built by
            // UpdateParameters from the stored mode, which is SectionProperty on a new component.
            Mode mode = this.GetMode();
            this.UpdateParameters(mode);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // This repeats the rebuild that RegisterInputParams already made. UpdateParameters
            // clears every parameter first, so the second call leaves the same layout as the first
            // one, not a doubled list.
            Mode mode = this.GetMode();
            this.UpdateParameters(mode);

        }

        #region helper methods to create parameters
        /// <summary>
        /// Clears every input and output, then registers the fixed input list for the given mode,
        /// with Run first and one integer Ret output. Each case pairs with a case in SolveInstance,
        /// whose DA indices must match the positions given here. Clear sits inside each case, so a
        /// Mode value without a case would leave the old parameters in place.
        /// </summary>
        private void UpdateParameters(Mode mode)
        {
            switch (mode)
            {
                // In section mode, ItemType sits at 3, ahead of the two optional numbers at 4 and
                // 5. SolveInstance reads them in that same order.
                case Mode.SectionProperty:
                    base.Params.Clear();
                    this.Params.RegisterInputParam(RunParam(), 0);
                    this.Params.RegisterInputParam(NameParam(), 1);
                    this.Params.RegisterInputParam(PropNameParam(), 2);
                    this.Params.RegisterInputParam(ItemTypeParam(), 3);
                    this.Params.RegisterInputParam(SVarRelStartLocParam(), 4);
                    this.Params.RegisterInputParam(SVarTotalLengthParam(), 5);
                    this.Params.RegisterOutputParam(RetParam());
                    break;
                // In modifier mode, Value at 2 is a list input whose default holds eight ones, and
                // ItemType follows at 3.
                case Mode.PropertyModifier:
                    base.Params.Clear();
                    this.Params.RegisterInputParam(RunParam(), 0);
                    this.Params.RegisterInputParam(NameParam(), 1);
                    this.Params.RegisterInputParam(ValueParam(), 2);
                    this.Params.RegisterInputParam(ItemTypeParam(), 3);
                    this.Params.RegisterOutputParam(RetParam());
                    break;
                // In release mode there are two boolean lists and two number lists, each
                // defaulting to six entries, and ItemType comes last at 6.
                case Mode.ReleasesPartialFixity:
                    base.Params.Clear();
                    this.Params.RegisterInputParam(RunParam(), 0);
                    this.Params.RegisterInputParam(NameParam(), 1);
                    this.Params.RegisterInputParam(IIParam(), 2);
                    this.Params.RegisterInputParam(JJParam(), 3);
                    this.Params.RegisterInputParam(StartValueParam(), 4);
                    this.Params.RegisterInputParam(EndValueParam(), 5);
                    this.Params.RegisterInputParam(ItemTypeParam(), 6);
                    this.Params.RegisterOutputParam(RetParam());
                    break;
                // In end-offset mode, AutoOffset at 2 decides whether the three inputs after it
                // are needed at all.
                case Mode.EndLengthOffsets:
                    base.Params.Clear();
                    this.Params.RegisterInputParam(RunParam(), 0);
                    this.Params.RegisterInputParam(NameParam(), 1);
                    this.Params.RegisterInputParam(AutoOffsetParam(), 2);
                    this.Params.RegisterInputParam(Length1Param(), 3);
                    this.Params.RegisterInputParam(Length2Param(), 4);
                    this.Params.RegisterInputParam(RZParam(), 5);
                    this.Params.RegisterInputParam(ItemTypeParam(), 6);
                    this.Params.RegisterOutputParam(RetParam());
                    break;
                // Insertion mode and auto-mesh mode share the longest layout, with nine inputs.
                // Here ItemType is last at 8, after the coordinate system name.
                case Mode.InsertionPoint:
                    base.Params.Clear();
                    this.Params.RegisterInputParam(RunParam(), 0);
                    this.Params.RegisterInputParam(NameParam(), 1);
                    this.Params.RegisterInputParam(CardinalPointParam(), 2);
                    this.Params.RegisterInputParam(Mirror2Param(), 3);
                    this.Params.RegisterInputParam(StiffTransformParam(), 4);
                    this.Params.RegisterInputParam(Offset1Param(), 5);
                    this.Params.RegisterInputParam(Offset2Param(), 6);
                    this.Params.RegisterInputParam(CSysParam(), 7);
                    this.Params.RegisterInputParam(ItemTypeParam(), 8);
                    this.Params.RegisterOutputParam(RetParam());
                    break;
                case Mode.LocalAxes:
                    base.Params.Clear();
                    this.Params.RegisterInputParam(RunParam(), 0);
                    this.Params.RegisterInputParam(NameParam(), 1);
                    this.Params.RegisterInputParam(AngParam(), 2);
                    this.Params.RegisterInputParam(ItemTypeParam(), 3);
                    this.Params.RegisterOutputParam(RetParam());
                    break;
                // In output-station mode, both MaxSegSize and MinSections are registered,
                // whichever MyType is chosen.
                case Mode.OutputStations:
                    base.Params.Clear();
                    this.Params.RegisterInputParam(RunParam(), 0);
                    this.Params.RegisterInputParam(NameParam(), 1);
                    this.Params.RegisterInputParam(MyTypeParam(), 2);
                    this.Params.RegisterInputParam(MaxSegSizeParam(), 3);
                    this.Params.RegisterInputParam(MinSectionsParam(), 4);
                    this.Params.RegisterInputParam(NoOutputAndDesignAtElementEndsParam(), 5);
                    this.Params.RegisterInputParam(NoOutputAndDesignAtPointLoadsParam(), 6);
                    this.Params.RegisterInputParam(ItemTypeParam(), 7);
                    this.Params.RegisterOutputParam(RetParam());
                    break;
                // In tension/compression mode, each limit value is paired with its own Exists flag
                // just before it.
                case Mode.TensionCompressionLimits:
                    base.Params.Clear();
                    this.Params.RegisterInputParam(RunParam(), 0);
                    this.Params.RegisterInputParam(NameParam(), 1);
                    this.Params.RegisterInputParam(LimitCompressionExistsParam(), 2);
                    this.Params.RegisterInputParam(LimitCompressionParam(), 3);
                    this.Params.RegisterInputParam(LimitTensionExistsParam(), 4);
                    this.Params.RegisterInputParam(LimitTensionParam(), 5);
                    this.Params.RegisterInputParam(ItemTypeParam(), 6);
                    this.Params.RegisterOutputParam(RetParam());
                    break;
                case Mode.LineSprings:
                    base.Params.Clear();
                    this.Params.RegisterInputParam(RunParam(), 0);
                    this.Params.RegisterInputParam(NameParam(), 1);
                    this.Params.RegisterInputParam(SpringPropParam(), 2);
                    this.Params.RegisterInputParam(ItemTypeParam(), 3);
                    this.Params.RegisterOutputParam(RetParam());
                    break;
                // Additional-mass mode places the optional Replace flag between the mass and
                // ItemType.
                case Mode.AdditionalMass:
                    base.Params.Clear();
                    this.Params.RegisterInputParam(RunParam(), 0);
                    this.Params.RegisterInputParam(NameParam(), 1);
                    this.Params.RegisterInputParam(MassOverLParam(), 2);
                    this.Params.RegisterInputParam(ReplaceParam(), 3);
                    this.Params.RegisterInputParam(ItemTypeParam(), 4);
                    this.Params.RegisterOutputParam(RetParam());
                    break;
                case Mode.PierLabel:
                    base.Params.Clear();
                    this.Params.RegisterInputParam(RunParam(), 0);
                    this.Params.RegisterInputParam(NameParam(), 1);
                    this.Params.RegisterInputParam(PierNameParam(), 2);
                    this.Params.RegisterInputParam(ItemTypeParam(), 3);
                    this.Params.RegisterOutputParam(RetParam());
                    break;
                case Mode.SpandrelLabel:
                    base.Params.Clear();
                    this.Params.RegisterInputParam(RunParam(), 0);
                    this.Params.RegisterInputParam(NameParam(), 1);
                    this.Params.RegisterInputParam(SpandrelNameParam(), 2);
                    this.Params.RegisterInputParam(ItemTypeParam(), 3);
                    this.Params.RegisterOutputParam(RetParam());
                    break;
                // Auto-mesh mode has no ItemType input. SolveInstance writes this mode as a
                // database-table row keyed by the frame name, so input 8 is SegmentLength instead.
                case Mode.FrameAutoMeshOptions:
                    base.Params.Clear();
                    this.Params.RegisterInputParam(RunParam(), 0);
                    this.Params.RegisterInputParam(NameParam(), 1);
                    this.Params.RegisterInputParam(AutoMeshParam(), 2);
                    this.Params.RegisterInputParam(AtIntermediateJointsParam(), 3);
                    this.Params.RegisterInputParam(AtIntersectionsParam(), 4);
                    this.Params.RegisterInputParam(MinNumberParam(), 5);
                    this.Params.RegisterInputParam(NumberSegmentsParam(), 6);
                    this.Params.RegisterInputParam(MaxLengthParam(), 7);
                    this.Params.RegisterInputParam(SegmentLengthParam(), 8);
                    this.Params.RegisterOutputParam(RetParam());
                    break;
                // In splice mode, Height at 3 matters only when SpliceOption is 3.
                case Mode.ColumnSpliceOverwrite:
                    base.Params.Clear();
                    this.Params.RegisterInputParam(RunParam(), 0);
                    this.Params.RegisterInputParam(NameParam(), 1);
                    this.Params.RegisterInputParam(SpliceOptionParam(), 2);
                    this.Params.RegisterInputParam(HeightParam(), 3);
                    this.Params.RegisterInputParam(ItemTypeParam(), 4);
                    this.Params.RegisterOutputParam(RetParam());
                    break;
                // The material name comes in through the same PropNameParam factory that the
                // section mode uses.
                case Mode.MaterialOverwrite:
                    base.Params.Clear();
                    this.Params.RegisterInputParam(RunParam(), 0);
                    this.Params.RegisterInputParam(NameParam(), 1);
                    this.Params.RegisterInputParam(PropNameParam(), 2);
                    this.Params.RegisterInputParam(ItemTypeParam(), 3);
                    this.Params.RegisterOutputParam(RetParam());
                    break;

            }
            // Tells Grasshopper the parameter list has changed, so the canvas redraws the
            // component with its new inputs and outputs.
            this.Params.OnParametersChanged();
        }
        #endregion

        #region from interface IGH_VariableParameterComponent

        /// <summary>
        /// Returning false on both sides stops the user from adding or removing inputs from the
        /// canvas. The layout changes only through the mode menu or when a file is read.
        /// </summary>
        public bool CanInsertParameter(GH_ParameterSide side, int index) { return false; }
        public bool CanRemoveParameter(GH_ParameterSide side, int index) { return false; }
        /// <summary>
        /// Returns null because insertion is never allowed, so no parameter is created this way.
        /// </summary>
        public IGH_Param CreateParameter(GH_ParameterSide side, int index) { return null; }

        /// <summary>
        /// Builds the layout for the stored mode before the saved parameters are read onto it.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            // The fallback passed is SectionProperty's integer, the same default GetMode uses. The
            // stored integer is cast straight back to Mode.
            UpdateParameters((Mode)Utilities.StoredMode(reader, (int)Mode.SectionProperty));
            return base.Read(reader);
        }
        public bool DestroyParameter(GH_ParameterSide side, int index){ return true; }
        /// <summary>
        /// Nothing needs updating after a change, because each layout is built whole by
        /// UpdateParameters.
        /// </summary>
        public void VariableParameterMaintenance() { }

        #endregion

        #region UI methods
        /// <summary>
        /// Adds one menu item per Mode value, in enum order, and checks the item for the current
        /// mode. Each item's Tag holds the Mode itself, and Menu_ChangeMode reads it back from
        /// there.
        /// </summary>
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            Mode mode = this.GetMode();
            var EnumModes = Utilities.GetEnumValues<AssignFrame.Mode>();
            foreach (var item in EnumModes)
            {
                ToolStripMenuItem menuItem = Menu_AppendItem(menu, GetModeName(item), Menu_ChangeMode, enabled: true, @checked: (mode == item));
                // A mode with no description gets an empty tooltip instead of null.
                menuItem.ToolTipText = GetModeDescription(item) ?? "";
                menuItem.Tag = item;
            }
        }

        /// <summary>
        /// A click on the mode already in use returns at once, so no undo record is made and
        /// nothing is solved again.
        /// </summary>
        private void Menu_ChangeMode(object sender, EventArgs e)
        {
            var oldMode = this.GetMode();
            var newMode = (Mode)((ToolStripMenuItem)sender).Tag;
            if (oldMode == newMode)
            {
                return;
            }
            // The undo record is taken before the rebuild, so undoing brings back the previous
            // parameters together with the previous mode value.
            RecordUndoEvent("Change mode");
            // The inputs are rebuilt before the mode is stored. Storing the value can lead to
            // ValuesChanged, which clears messages on Params.Input, and by that point those are
            // already the new inputs.
            this.UpdateParameters(newMode);
            this.SetMode(newMode);
            // Passing true asks for a new solution straight away, so the new layout solves without
            // waiting for another change.
            this.ExpireSolution(true);
        }

        /// <summary>
        /// The mode is held as an int under "Mode". A component with no stored value reads as
        /// SectionProperty, the first enum member.
        /// </summary>
        private Mode GetMode()
        {
            return (Mode)base.GetValue("Mode", (int)Mode.SectionProperty);
        }

        /// <summary>
        /// Maps each mode to the text shown on menu items and as the component's message. A value
        /// outside the enum gives null.
        /// </summary>
        private static string GetModeName(Mode mode)
        {
            switch (mode)
            {
                case Mode.SectionProperty: return "Section Property";
                case Mode.PropertyModifier: return "Property Modifiers";
                case Mode.ReleasesPartialFixity: return "Releases Partial Fixity";
                case Mode.EndLengthOffsets: return "End Length Offsets";
                case Mode.InsertionPoint: return "Insertion Point";
                case Mode.LocalAxes: return "Local Axes";
                case Mode.OutputStations: return "Output Stations";
                case Mode.TensionCompressionLimits: return "Tension Compression Limits";
                case Mode.LineSprings: return "Line Springs";
                case Mode.AdditionalMass: return "Additional Mass";
                case Mode.PierLabel: return "Pier Label";
                case Mode.SpandrelLabel: return "Spandrel Label";
                case Mode.FrameAutoMeshOptions: return "Frame Auto Mesh Options";
                case Mode.ColumnSpliceOverwrite: return "Column Splice Overwrite";
                case Mode.MaterialOverwrite: return "Material Overwrite";
                default: return null;
            }
        }
        
        /// <summary>
        /// This text is used only for the menu tooltips. A null result becomes an empty string at
        /// the caller.
        /// </summary>
        private static string GetModeDescription(Mode mode)
        {
            switch (mode)
            {
                case Mode.SectionProperty: return "CSiAPIv1.SapModel.FrameObj.SetSection(). Assigns a frame section property to a frame object.";
                case Mode.PropertyModifier: return "CSiAPIv1.SapModel.FrameObj.SetModifiers(). Sets the frame modifier assignment for frame objects. The default value for all modifiers is one.";
                case Mode.ReleasesPartialFixity: return "CSiAPIv1.SapModel.FrameObj.SetReleases(). Makes end release and partial fixity assignments to frame objects. Partial fixity assignments are made to degrees of freedom that have been released only. Some release assignments would cause instability in the model. An error is returned if this type of assignment is made. Unstable release assignments include the following: U1 released at both ends U2 released at both ends U3 released at both ends R1 released at both ends R2 released at both ends and U3 at either end R3 released at both ends and U2 at either end";
                case Mode.EndLengthOffsets: return "CSiAPIv1.SapModel.FrameObj.SetInsertionPoint(). Assigns frame object end offsets along the 1-axis of the object."; 
                case Mode.InsertionPoint: return "CSiAPIv1.SapModel.FrameObj.SetInsertionPoint(). Assigns frame object insertion point data. The assignments include the cardinal point and end joint offsets.";
                case Mode.LocalAxes: return "CSiAPIv1.SapModel.FrameObj.SetLocalAxes(). Assigns a local axis angle to frame objects.";
                case Mode.OutputStations: return "CSiAPIv1.SapModel.FrameObj.SetOutputStations(). Assigns frame object output station data.";
                case Mode.TensionCompressionLimits: return "CSiAPIv1.SapModel.FrameObj.SetTCLimits(). Makes tension/compression force limit assignments to frame objects.";
                case Mode.LineSprings: return "CSiAPIv1.SapModel.FrameObj.SetSpringAssignments(). Assigns an existing named line spring property to frame objects.";
                case Mode.AdditionalMass: return "CSiAPIv1.SapModel.FrameObj.SetMass()";
                case Mode.PierLabel: return "CSiAPIv1.SapModel.FrameObj.SetPier(). Sets the pier label assignment of one or more frame objects.";
                case Mode.SpandrelLabel: return "CSiAPIv1.SapModel.FrameObj.SetSpandrel(). Sets the Spandrel label assignment of one or more frame objects.";
                case Mode.FrameAutoMeshOptions: return "CSiAPIv1.SapModel.DatabaseTables.SetTableForEditingArray(). Assign Frame Auto Mesh Options";
                case Mode.ColumnSpliceOverwrite: return "CSiAPIv1.SapModel.FrameObj.SetColumnSpliceOverwrite(). Sets the frame object column splice overwrite assignment.";
                case Mode.MaterialOverwrite: return "CSiAPIv1.SapModel.FrameObj.SetMaterialOverwrite()";
                default: return null;
            }
        }

        /// <summary>
        /// Storing the mode as an int means the numeric order of Mode members is what persists.
        /// Renumbering the enum would change which mode existing files open in.
        /// </summary>
        private void SetMode(Mode mode)
        {
            base.SetValue("Mode", (int)mode);
        }

        /// <summary>
        /// Runs when stored values change. It puts the current mode's display name under the
        /// component, then clears runtime messages on the component and on each current input, so
        /// warnings left by an earlier mode do not linger.
        /// </summary>
        protected override void ValuesChanged()
        {
            base.Message = AssignFrame.GetModeName(GetMode());
            this.ClearRuntimeMessages();
            foreach (IGH_Param item in Params.Input)
            {
                item.ClearRuntimeMessages();
            }
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Before any instance solves, this component is registered as the active one and the unit
        /// conversion factors are set, ready for the ConvertToDefaultUnits calls in SolveInstance.
        /// A false result from SetConversionFactors returns at once, and nothing else follows in
        /// this method.
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();

            Utilities.SetGH_ActiveObject(this);

            if (!Utilities.SetConversionFactors())
                return;
        }

        /// <summary>
        /// Makes one model call for the current mode. It stops silently, leaving Ret without data,
        /// when Run is empty or false, when no model is attached, or when an input read with a
        /// check is empty. Inputs read without a check keep their starting value when empty.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            //https://wiki.csiamerica.com/display/kb/Get+%26+set+objects%27+mesh+option
            bool run = false;
            if (!DA.GetData(0, ref run)) return;
            if (!run) return;
            if (!Utilities.IsAttached()) return;

            // ret starts at 0. Every mode below overwrites it with the code from its last API
            // call.
            int ret = 0;
            string name = null;
            // itype is read as an integer and cast to eItemType at each call. The ItemType input
            // offers 0, 1 and 2 as named choices and defaults to 0.
            int itype = 0;

            Mode mode = GetMode();
            switch (mode)
            {
                case Mode.SectionProperty:
                    {
                        string PropName = null;
                        double SVarRelStartLoc = 0.0;
                        double SVarTotalLength = 0.0;

                        // Name is read without a check, so an empty input passes null to
                        // SetSection. Per the ItemType description, the name is ignored for
                        // SelectedObjects.
                        DA.GetData(1, ref name);
                        if (!DA.GetData(2, ref PropName)) return;
                        DA.GetData(3, ref itype);
                        // Both numbers have a persistent default of zero, so these two checks fail
                        // only when the inputs are wired to empty data. The numbers reach
                        // SetSection without unit conversion.
                        if (!DA.GetData(4, ref SVarRelStartLoc)) return;
                        if (!DA.GetData(5, ref SVarTotalLength)) return;

                        ret = Utilities.SapModel.FrameObj.SetSection(name, PropName, (eItemType)itype, SVarRelStartLoc, SVarTotalLength);
                    }
                    break;
                case Mode.PropertyModifier:
                    {
                        List<double> valueList = new List<double>();

                        DA.GetData(1, ref name);
                        // The list defaults to eight ones from the input's persistent data. It is
                        // passed as it arrives, with no length check.
                        if (!DA.GetDataList(2, valueList)) return;
                        DA.GetData(3, ref itype);

                        // The array is built from the list exactly as received and passed by ref
                        // to SetModifiers. The modifiers are unitless, so nothing is converted.
                        double[] value = valueList.ToArray();

                        ret = Utilities.SapModel.FrameObj.SetModifiers(name, ref value, (eItemType)itype);
                    }
                    break;
                case Mode.ReleasesPartialFixity:
                    {
                        // The four release inputs are read without checks. Their defaults give six
                        // false flags and six zero springs at each end.
                        List<bool> iiReleasesList = new List<bool>();
                        List<bool> jjReleasesList = new List<bool>();
                        List<double> startValueList = new List<double>();
                        List<double> endValueList = new List<double>();

                        DA.GetData(1, ref name);
                        DA.GetDataList(2, iiReleasesList);
                        DA.GetDataList(3, jjReleasesList);
                        DA.GetDataList(4, startValueList);
                        DA.GetDataList(5, endValueList);
                        DA.GetData(6, ref itype);

                        // The release flags pass through as given. The spring values are copied
                        // out, converted and written into fresh six-slot arrays.
                        bool[] iiReleases = iiReleasesList.ToArray();
                        bool[] jjReleases = jjReleasesList.ToArray();
                        double[] startValue = new double[6];
                        double[] endValue = new double[6];

                        // Entries 0 to 2 are translational springs and 3 to 5 are rotational, so
                        // the two groups convert with different unit kinds. Any entry after index
                        // 5 is not read.
                        double u1Start = startValueList[0];
                        double u2Start = startValueList[1];
                        double u3Start = startValueList[2];
                        double r1Start = startValueList[3];
                        double r2Start = startValueList[4];
                        double r3Start = startValueList[5];

                        // Translational entries convert as TranslationalStiffness and rotational
                        // ones as RotationalStiffness, matching the [F/L] and [FL/rad] tags in the
                        // input descriptions.
                        Utilities.ConvertToDefaultUnits(ref u1Start, Utilities.Unit.TranslationalStiffness);
                        Utilities.ConvertToDefaultUnits(ref u2Start, Utilities.Unit.TranslationalStiffness);
                        Utilities.ConvertToDefaultUnits(ref u3Start, Utilities.Unit.TranslationalStiffness);
                        Utilities.ConvertToDefaultUnits(ref r1Start, Utilities.Unit.RotationalStiffness);
                        Utilities.ConvertToDefaultUnits(ref r2Start, Utilities.Unit.RotationalStiffness);
                        Utilities.ConvertToDefaultUnits(ref r3Start, Utilities.Unit.RotationalStiffness);

                        startValue[0] = u1Start;
                        startValue[1] = u2Start;
                        startValue[2] = u3Start;
                        startValue[3] = r1Start;
                        startValue[4] = r2Start;
                        startValue[5] = r3Start;

                        // The end springs use the same index order and the same conversions as the
                        // start springs.
                        double u1End = endValueList[0];
                        double u2End = endValueList[1];
                        double u3End = endValueList[2];
                        double r1End = endValueList[3];
                        double r2End = endValueList[4];
                        double r3End = endValueList[5];

                        Utilities.ConvertToDefaultUnits(ref u1End, Utilities.Unit.TranslationalStiffness);
                        Utilities.ConvertToDefaultUnits(ref u2End, Utilities.Unit.TranslationalStiffness);
                        Utilities.ConvertToDefaultUnits(ref u3End, Utilities.Unit.TranslationalStiffness);
                        Utilities.ConvertToDefaultUnits(ref r1End, Utilities.Unit.RotationalStiffness);
                        Utilities.ConvertToDefaultUnits(ref r2End, Utilities.Unit.RotationalStiffness);
                        Utilities.ConvertToDefaultUnits(ref r3End, Utilities.Unit.RotationalStiffness);

                        endValue[0] = u1End;
                        endValue[1] = u2End;
                        endValue[2] = u3End;
                        endValue[3] = r1End;
                        endValue[4] = r2End;
                        endValue[5] = r3End;

                        // All four arrays go by ref, in the order I-end flags, J-end flags, start
                        // springs, end springs.
                        ret = Utilities.SapModel.FrameObj.SetReleases(name, ref iiReleases, ref jjReleases, ref startValue, ref endValue, (eItemType)itype);
                    }
                    break;
                case Mode.EndLengthOffsets:
                    {
                        bool AutoOffset = false;
                        double Length1 = 0.0;
                        double Length2 = 0.0;
                        double RZ = 0.0;

                        DA.GetData(1, ref name);
                        // AutoOffset must be present, but its persistent default of true already
                        // satisfies that.
                        if (!DA.GetData(2, ref AutoOffset)) return;
                        // With AutoOffset the lengths and RZ are ignored, so they may stay unset.
                        if (!DA.GetData(3, ref Length1) && !AutoOffset) return;
                        if (!DA.GetData(4, ref Length2) && !AutoOffset) return;
                        if (!DA.GetData(5, ref RZ) && !AutoOffset) return;
                        DA.GetData(6, ref itype);

                        // Both offset lengths convert as lengths. RZ is a unitless factor.
                        Utilities.ConvertToDefaultUnits(ref Length1, Utilities.Unit.Length);
                        Utilities.ConvertToDefaultUnits(ref Length2, Utilities.Unit.Length);

                        ret = Utilities.SapModel.FrameObj.SetEndLengthOffset(name, AutoOffset, Length1, Length2, RZ, (eItemType)itype);
                    }
                    break;
                case Mode.InsertionPoint:
                    {
                        int CardinalPoint = 0;
                        bool Mirror2 = false;
                        bool StiffTransform = false;
                        List<double> Offset1List = new List<double>();
                        List<double> Offset2List = new List<double>();
                        string CSys = null;


                        DA.GetData(1, ref name);
                        // CardinalPoint, Mirror2 and StiffTransform default to 10, false and
                        // false, so their checks fail only on empty wired data.
                        if (!DA.GetData(2, ref CardinalPoint)) return;
                        if (!DA.GetData(3, ref Mirror2)) return;
                        if (!DA.GetData(4, ref StiffTransform)) return;
                        // Each offset list defaults to three zeros. Both lists are converted in
                        // place as lengths before they become arrays.
                        if (!DA.GetDataList(5, Offset1List)) return;
                        if (!DA.GetDataList(6, Offset2List)) return;
                        // CSys is read without a check. Its default is "Global", and an input with
                        // no data leaves it null.
                        DA.GetData(7, ref CSys);
                        DA.GetData(8, ref itype);

                        Utilities.ConvertToDefaultUnits(ref Offset1List, Utilities.Unit.Length);
                        Utilities.ConvertToDefaultUnits(ref Offset2List, Utilities.Unit.Length);

                        double[] Offset1 = Offset1List.ToArray();
                        double[] Offset2 = Offset2List.ToArray();
                        
                        ret = Utilities.SapModel.FrameObj.SetInsertionPoint(name, CardinalPoint, Mirror2, StiffTransform, ref Offset1, ref Offset2, CSys, (eItemType)itype);
                    }
                    break;
                case Mode.LocalAxes:
                    {
                        double Ang = 0.0;

                        DA.GetData(1, ref name);
                        if (!DA.GetData(2, ref Ang)) return;
                        DA.GetData(3, ref itype);

                        // The angle goes through the angle conversion before SetLocalAxes. The
                        // input description gives the angle in degrees.
                        Utilities.ConvertToDefaultUnits(ref Ang, Utilities.Unit.Angles);

                        ret = Utilities.SapModel.FrameObj.SetLocalAxes(name, Ang, (eItemType)itype);
                    }
                    break;
                case Mode.OutputStations:
                    {

                        int MyType = 0;
                        double MaxSegSize = 0.0;
                        int MinSections = 0;
                        bool NoOutputAndDesignAtElementEnds = false;
                        bool NoOutputAndDesignAtPointLoads = false;

                        DA.GetData(1, ref name);
                        // All five values must arrive or solving stops. This includes whichever of
                        // MaxSegSize and MinSections the chosen MyType does not use, and neither
                        // of those two has a default.
                        if (!DA.GetData(2, ref MyType)) return;
                        if (!DA.GetData(3, ref MaxSegSize)) return;
                        if (!DA.GetData(4, ref MinSections)) return;
                        if (!DA.GetData(5, ref NoOutputAndDesignAtElementEnds)) return;
                        if (!DA.GetData(6, ref NoOutputAndDesignAtPointLoads)) return;
                        DA.GetData(7, ref itype);
                        // MaxSegSize converts as a length. MinSections is a count and passes
                        // unchanged.
                        Utilities.ConvertToDefaultUnits(ref MaxSegSize, Utilities.Unit.Length);

                        ret = Utilities.SapModel.FrameObj.SetOutputStations(name, MyType, MaxSegSize, MinSections, NoOutputAndDesignAtElementEnds, NoOutputAndDesignAtPointLoads, (eItemType)itype);
                    }
                    break;
                case Mode.TensionCompressionLimits:
                    {
                        bool LimitCompressionExists = false;
                        double LimitCompression = 0.0;
                        bool LimitTensionExists = false;
                        double LimitTension = 0.0;

                        DA.GetData(1, ref name);
                        // The flags default to false and the limits to 0, so a component left at
                        // its defaults flags no limit on either side.
                        if (!DA.GetData(2, ref LimitCompressionExists)) return;
                        if (!DA.GetData(3, ref LimitCompression)) return;
                        if (!DA.GetData(4, ref LimitTensionExists)) return;
                        if (!DA.GetData(5, ref LimitTension)) return;
                        DA.GetData(6, ref itype);

                        // Both limits convert as forces, whether or not the matching Exists flag
                        // is on.
                        Utilities.ConvertToDefaultUnits(ref LimitCompression, Utilities.Unit.Force);
                        Utilities.ConvertToDefaultUnits(ref LimitTension, Utilities.Unit.Force);

                        ret = Utilities.SapModel.FrameObj.SetTCLimits(name, LimitCompressionExists, LimitCompression, LimitTensionExists, LimitTension, (eItemType)itype);
                    }
                    break;
                case Mode.LineSprings:
                    {
                        string SpringProp = null;

                        DA.GetData(1, ref name);
                        // SpringProp has no default, so a property name must be wired or typed in
                        // before any call is made.
                        if (!DA.GetData(2, ref SpringProp)) return;
                        DA.GetData(3, ref itype);

                        ret = Utilities.SapModel.FrameObj.SetSpringAssignment(name, SpringProp, (eItemType)itype);
                    }
                    break;
                case Mode.AdditionalMass:
                    {
                        double MassOverL = 0.0;
                        bool Replace = false;

                        DA.GetData(1, ref name);
                        // MassOverL has no default and must be supplied. Replace defaults to true
                        // and is read without a check.
                        if (!DA.GetData(2, ref MassOverL)) return;
                        DA.GetData(3, ref Replace);
                        DA.GetData(4, ref itype);

                        // The mass converts as mass per length before SetMass.
                        Utilities.ConvertToDefaultUnits(ref MassOverL, Utilities.Unit.Mass_Length);

                        ret = Utilities.SapModel.FrameObj.SetMass(name, MassOverL, Replace, (eItemType)itype);
                    }
                    break;
                case Mode.PierLabel:
                    {
                        string PierName = null;

                        DA.GetData(1, ref name);
                        // The pier name has no default. Per its description, the text 'None'
                        // unsets an existing assignment.
                        if (!DA.GetData(2, ref PierName)) return;
                        DA.GetData(3, ref itype);

                        ret = Utilities.SapModel.FrameObj.SetPier(name, PierName, (eItemType)itype);
                    }
                    break;
                case Mode.SpandrelLabel:
                    {
                        string SpandrelName = null;

                        DA.GetData(1, ref name);
                        // The spandrel name has no default, and 'None' unsets an existing
                        // assignment, as for piers.
                        if (!DA.GetData(2, ref SpandrelName)) return;
                        DA.GetData(3, ref itype);

                        ret = Utilities.SapModel.FrameObj.SetSpandrel(name, SpandrelName, (eItemType)itype);
                    }
                    break;
                case Mode.FrameAutoMeshOptions:
                    {
                        // This mode writes one row into the auto-mesh database table instead of
                        // calling a FrameObj setter, and it reads no ItemType.
                        bool AutoMesh = false;
                        bool AtIntermediateJoints = false;
                        bool AtIntersections = false;
                        bool MinNumber = false;
                        int NumberSegments = 0;
                        bool MaxLength = false;
                        double SegmentLength = 0.0;

                        // Name is required here because it fills the UniqueName field that
                        // identifies the row in the table.
                        if (!DA.GetData(1, ref name)) return;
                        if (!DA.GetData(2, ref AutoMesh)) return;
                        // The remaining inputs are read without checks. With nothing wired, the
                        // four flags default to true, while NumberSegments and SegmentLength stay
                        // 0.
                        DA.GetData(3, ref AtIntermediateJoints);
                        DA.GetData(4, ref AtIntersections);
                        DA.GetData(5, ref MinNumber);
                        DA.GetData(6, ref NumberSegments);
                        DA.GetData(7, ref MaxLength);
                        DA.GetData(8, ref SegmentLength);

                        // Each boolean becomes the text "Yes" or "No" for its table field.
                        string autoMesh = null;
                        if (AutoMesh) { autoMesh = "Yes"; }
                        else { autoMesh = "No"; }
                    
                        string atIntermediateJoints = null;
                        if (AtIntermediateJoints) { atIntermediateJoints = "Yes"; }
                        else { atIntermediateJoints = "No"; }

                        string atIntersections = null;
                        if (AtIntersections) { atIntersections = "Yes"; }
                        else { atIntersections = "No"; }

                        string minNumber = null;
                        if (MinNumber) { minNumber = "Yes"; }
                        else { minNumber = "No"; }

                        string maxLength = null;
                        if (MaxLength) { maxLength = "Yes"; }
                        else { maxLength = "No"; }

                        int numRec = 0;
                        // The table key and field keys are fixed strings that must match the
                        // model's table. The field key order sets the column order of every row
                        // written.
                        string tableKey = "Frame Assignments - Frame Auto Mesh Options";
                        string[] fieldKeyList = new string[] { "UniqueName", "Auto Mesh", "At Intermediate Joints", "At Intersections", "Min Number?", "Number Segments", "MaxLength?", "Segment Length ft" };
                        // numFields is the width of one record. It is set to 8 on every branch
                        // below and is also the step size of the row search further down.
                        int numFields = 0;
                        List<string> tableData = new List<string>();

                        // With auto meshing off, only the name and "No" are written and the other
                        // six fields are null, whatever the other inputs hold.
                        if (autoMesh == "No")
                        {
                            numFields = 8;
                            List<string> list = new List<string>() { name, autoMesh, null, null, null, null, null, null };
                            tableData.AddRange(list);
                        }
                        else
                        {
                            // NumberSegments is written only when MinNumber is on, and
                            // SegmentLength only when MaxLength is on; otherwise that field is left
                            // null. For example, MinNumber true and MaxLength false gives name, Yes,
                            // the two joint flags, Yes, the segment count, No and a null length.
                            if (MinNumber && MaxLength)
                            {
                                // With both options on, every field is filled, and the count and
                                // length are written as their ToString text.
                                numFields = 8;
                                List<string> list = new List<string>() { name, autoMesh, atIntermediateJoints, atIntersections, minNumber, NumberSegments.ToString(), maxLength, SegmentLength.ToString() };
                                tableData.AddRange(list);
                            }
                            else if (!MinNumber && !MaxLength)
                            {
                                // With both options off, the count and length fields are null,
                                // while the two flags still read "No".
                                numFields = 8;
                                List<string> list = new List<string>() { name, autoMesh, atIntermediateJoints, atIntersections, minNumber, null, maxLength, null };
                                tableData.AddRange(list);
                            }
                            else if (MinNumber && !MaxLength)
                            {
                                numFields = 8;
                                List<string> list = new List<string>() { name, autoMesh, atIntermediateJoints, atIntersections, minNumber, NumberSegments.ToString(), maxLength, null };
                                tableData.AddRange(list);
                            }
                            else if (!MinNumber && MaxLength)
                            {
                                // With only MaxLength on, the segment count is null and the length
                                // is written.
                                numFields = 8;
                                List<string> list = new List<string>() { name, autoMesh, atIntermediateJoints, atIntersections, minNumber, null, maxLength, SegmentLength.ToString() };
                                tableData.AddRange(list);
                            }
                        }

                        // An applied table replaces the whole table, so the rows it holds are read
                        // first: this frame's row replaces its old one, or is appended.
                        string[] fieldsKeysIncluded = new string[0];
                        int numberRecords = 0;
                        string[] currentTableData = new string[0];
                        // numRec comes back holding the table's version and is then handed to
                        // SetTableForEditingArray. currentTableData comes back as one flat string
                        // array, eight fields per record.
                        Utilities.SapModel.DatabaseTables.GetTableForEditingArray(tableKey, null, ref numRec, ref fieldsKeysIncluded, ref numberRecords, ref currentTableData);
                        List<string> rows = currentTableData.ToList();
                        int at = 0;
                        while (at < rows.Count && rows[at] != name) at += numFields;
                        if (at < rows.Count) rows.RemoveRange(at, numFields);
                        rows.InsertRange(at, tableData);

                        // strTableData.Length / numFields in the call below gives the record
                        // count; for example, 24 strings give 3 records.
                        string[] strTableData = rows.ToArray();

                        // numRec holds the table's version. The call only stages the edit; nothing
                        // reaches the model until the tables are applied.
                        ret = Utilities.SapModel.DatabaseTables.SetTableForEditingArray(tableKey, ref numRec, ref fieldKeyList, strTableData.Length / numFields, ref strTableData);

                        // fillImportLog false asks for no import log. The four message counters
                        // come back by ref.
                        bool fillImportLog = false;
                        int numFatalErrors = 0;
                        int numErrorMsgs = 0;
                        int numWarnMsgs = 0;
                        int numInfoMsgs = 0;
                        string importLog = null;

                        // ret now holds the apply call's code, so Ret reports whether the edited
                        // tables were applied, not the result of staging them.
                        ret = Utilities.SapModel.DatabaseTables.ApplyEditedTables(fillImportLog, ref numFatalErrors, ref numErrorMsgs, ref numWarnMsgs, ref numInfoMsgs, ref importLog);
                    }
                    break;
                case Mode.ColumnSpliceOverwrite:
                    {
                        int SpliceOption = 0;
                        double Height = 0.0;

                        DA.GetData(1, ref name);
                        // SpliceOption defaults to 1, so this check passes unless the input is
                        // wired to empty data.
                        if (!DA.GetData(2, ref SpliceOption)) return;
                        // Height is used by SpliceOption 3 alone.
                        if (!DA.GetData(3, ref Height) && SpliceOption == 3) return;
                        DA.GetData(4, ref itype);
                        // Height converts as a length even when the option ignores it. An unset
                        // Height stays 0.0 and converts to 0.0.
                        Utilities.ConvertToDefaultUnits(ref Height, Utilities.Unit.Length);

                        ret = Utilities.SapModel.FrameObj.SetColumnSpliceOverwrite(name, SpliceOption, Height, (eItemType)itype);
                    }
                    break;
                case Mode.MaterialOverwrite:
                    {
                        string PropName = null;

                        DA.GetData(1, ref name);
                        if (!DA.GetData(2, ref PropName)) return;
                        DA.GetData(3, ref itype);

                        // The material name goes to SetMaterialOverwrite as given, with nothing
                        // converted.
                        ret = Utilities.SapModel.FrameObj.SetMaterialOverwrite(name, PropName, (eItemType)itype);
                    }
                    break;
            }
            
            // Ret is set before CheckRet looks at the code, so the output carries the code even
            // when the check fails.
            DA.SetData(0, ret);
            if (!Utilities.CheckRet(ret)) return;
        }
        
        /// <summary>
        /// Only forwards to the base class; nothing is cleaned up after solving.
        /// </summary>
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
        }
        #endregion

        #region METHODS: create parameters
        /// <summary>
        /// Run defaults to false, so a newly placed component makes no model call until the input
        /// is set to true.
        /// </summary>
        internal static IGH_Param RunParam()
        {
            Param_Boolean param = new Param_Boolean();
            param.Name = "Run?";
            param.NickName = "R?";
            param.Description = "Run?";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.SetPersistentData(false);
            return param;
        }

        /// <summary>
        /// The Name is optional at the parameter level, as SelectedObjects ignores it. Only Auto
        /// Mesh still stops when it has no value.
        /// </summary>
        internal static IGH_Param NameParam()
        {
            Param_String param = new Param_String();
            param.Name = "Name";
            param.NickName = "N";
            param.Description = "The name of an existing frame object or group depending on the value of the ItemType item.";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            return param;
        }

        /// <summary>
        /// Required text input with no default. Its description allows None as a value.
        /// </summary>
        internal static IGH_Param PropNameParam()
        {
            Param_String param = new Param_String();
            param.Name = "PropName";
            param.NickName = "PN";
            param.Description = "This is None or the name of a frame section property to be assigned to the specified frame object(s).";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }

        /// <summary>
        /// Optional, with a default of 0. The three named values appear as choices on the input,
        /// and the chosen integer is cast to eItemType in SolveInstance.
        /// </summary>
        internal static IGH_Param ItemTypeParam()
        {
            Param_Integer param = new Param_Integer();
            param.Name = "ItemType";
            param.NickName = "IT";
            param.Description = "This is one of the following items in the eItemType enumeration. If this item is Objects, the assignment is made to the frame object specified by the Name item. If this item is Group, the assignment is made to all frame objects in the group specified by the Name item. If this item is SelectedObjects, the assignment is made to all selected frame objects and the Name item is ignored.";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            param.AddNamedValue("Object, 0", 0);
            param.AddNamedValue("Group, 1", 1);
            param.AddNamedValue("SelectedObjects, 2", 2);
            param.SetPersistentData(0);
            return param;
        }

        /// <summary>
        /// Optional number with a default of 0, passed to SetSection without conversion.
        /// </summary>
        internal static IGH_Param SVarRelStartLocParam()
        {
            Param_Number param = new Param_Number();
            param.Name = "SVarRelStartLoc";
            param.NickName = "SVRSL";
            param.Description = "SVarRelStartLoc";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            param.SetPersistentData(0);
            return param;
        }

        /// <summary>
        /// Optional number with a default of 0, passed to SetSection without conversion, like
        /// SVarRelStartLoc.
        /// </summary>
        internal static IGH_Param SVarTotalLengthParam()
        {
            Param_Number param = new Param_Number();
            param.Name = "SVarTotalLength";
            param.NickName = "SVTL";
            param.Description = "SVarTotalLength";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            param.SetPersistentData(0);
            return param;
        }

        /// <summary>
        /// Defaults to eight ones, leaving every property unmodified, with one slot per modifier
        /// in the order given in the description.
        /// </summary>
        internal static IGH_Param ValueParam()
        {
            Param_Number param = new Param_Number();
            param.Name = "Value";
            param.NickName = "V";
            param.Description = "This is a list of eight unitless modifiers. Value(0) = Cross sectional area modifier, Value(1) = Shear area in local 2 direction modifier, Value(2) = Shear area in local 3 direction modifier. Value(3) = Torsional constant modifier, Value(4) = Moment of inertia about local 2 axis modifier, Value(5) = Moment of inertia about local 3 axis modifier, Value(6) = Mass modifier, Value(7) = Weight modifier.";
            param.Access = GH_ParamAccess.list;
            param.Optional = true;
            param.SetPersistentData(new double[] { 1, 1, 1, 1, 1, 1, 1, 1 });
            return param;
        }

        /// <summary>
        /// new bool[6] gives six false flags, so by default no degree of freedom is released at the
        /// I-end.
        /// </summary>
        internal static IGH_Param IIParam()
        {
            Param_Boolean param = new Param_Boolean();
            param.Name = "II";
            param.NickName = "II";
            param.Description = "This is a list of six booleans indicating the I-End releases for the frame object. ii(0) = U1 release; ii(1) = U2 release; ii(2) = U3 release; ii(3) = R1 release; ii(4) = R2 release; ii(5) = R3 release.";
            param.Access = GH_ParamAccess.list;
            param.Optional = true;
            param.SetPersistentData(new bool[6]);
            return param;
        }

        /// <summary>
        /// Defaults to six false flags, so the J-end is unreleased unless values are supplied.
        /// </summary>
        internal static IGH_Param JJParam()
        {
            Param_Boolean param = new Param_Boolean();
            param.Name = "JJ";
            param.NickName = "JJ";
            param.Description = "This is a list of six booleans indicating the J-End releases for the frame object. jj(0) = U1 release; jj(1) = U2 release; jj(2) = U3 release; jj(3) = R1 release; jj(4) = R2 release; jj(5) = R3 release.";
            param.Access = GH_ParamAccess.list;
            param.Optional = true;
            param.SetPersistentData(new bool[6]);
            return param;
        }

        /// <summary>
        /// Defaults to six zeros. SolveInstance reads exactly indices 0 to 5 and converts the first
        /// three and the last three with different unit kinds.
        /// </summary>
        internal static IGH_Param StartValueParam()
        {
            Param_Number param = new Param_Number();
            param.Name = "StartValue";
            param.NickName = "SV";
            param.Description = "This is a list of six values indicating the I-End partial fixity springs for the frame object. StartValue(0) = U1 partial fixity [F/L]; StartValue(1) = U2 partial fixity [F/L]; StartValue(2) = U3 partial fixity [F/L]; StartValue(3) = R1 partial fixity [FL/rad]; StartValue(4) = R2 partial fixity [FL/rad]; StartValue(5) = R3 partial fixity [FL/rad].";
            param.Access = GH_ParamAccess.list;
            param.Optional = true;
            param.SetPersistentData(new double[6]);
            return param;
        }

        /// <summary>
        /// Defaults to six zeros and is converted index by index in the same way as StartValue.
        /// </summary>
        internal static IGH_Param EndValueParam()
        {
            Param_Number param = new Param_Number();
            param.Name = "EndValue";
            param.NickName = "EV";
            param.Description = "This is a list of six values indicating the J-End partial fixity springs for the frame object. StartValue(0) = U1 partial fixity [F/L]; StartValue(1) = U2 partial fixity [F/L]; StartValue(2) = U3 partial fixity [F/L]; StartValue(3) = R1 partial fixity [FL/rad]; StartValue(4) = R2 partial fixity [FL/rad]; StartValue(5) = R3 partial fixity [FL/rad].";
            param.Access = GH_ParamAccess.list;
            param.Optional = true;
            param.SetPersistentData(new double[6]);
            return param;
        }

        /// <summary>
        /// Required, but its default of true satisfies that and lets Length1, Length2 and RZ stay
        /// empty.
        /// </summary>
        internal static IGH_Param AutoOffsetParam()
        {
            Param_Boolean param = new Param_Boolean();
            param.Name = "AutoOffset";
            param.NickName = "AO";
            param.Description = "If this item is True, the end length offsets are automatically determined by the program from object connectivity, and the Length1, Length2 and RZ items are ignored.";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.SetPersistentData(true);
            return param;
        }

        /// <summary>
        /// No default. It must be supplied when AutoOffset is false, or solving stops, and it
        /// converts as a length.
        /// </summary>
        internal static IGH_Param Length1Param()
        {
            Param_Number param = new Param_Number();
            param.Name = "Length1";
            param.NickName = "L1";
            param.Description = "The offset length along the 1-axis of the frame object at the I-End of the frame object. [L]";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            return param;
        }

        /// <summary>
        /// No default, like Length1. It is needed only when AutoOffset is false and converts as a
        /// length.
        /// </summary>
        internal static IGH_Param Length2Param()
        {
            Param_Number param = new Param_Number();
            param.Name = "Length2";
            param.NickName = "L2";
            param.Description = "The offset length along the 1-axis of the frame object at the J-End of the frame object. [L]";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            return param;
        }

        /// <summary>
        /// Unitless factor passed straight through. It is needed only when AutoOffset is false.
        /// </summary>
        internal static IGH_Param RZParam()
        {
            Param_Number param = new Param_Number();
            param.Name = "RZ";
            param.NickName = "RZ";
            param.Description = "The rigid zone factor. This is the fraction of the end offset length assumed to be rigid for bending and shear deformations.";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            return param;
        }

        /// <summary>
        /// The default of 10 picks Centroid among the eleven named values. The integer goes to
        /// SetInsertionPoint as chosen.
        /// </summary>
        internal static IGH_Param CardinalPointParam()
        {
            Param_Integer param = new Param_Integer();
            param.Name = "CardinalPoint";
            param.NickName = "CP";
            param.Description = "This is a numeric value from 1 to 11 that specifies the cardinal point for the frame object. The cardinal point specifies the relative position of the frame section on the line representing the frame object.";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.AddNamedValue("Bottom Left, 1", 1);
            param.AddNamedValue("Bottom Center, 2", 2);
            param.AddNamedValue("Bottom Right, 3", 3);
            param.AddNamedValue("Middle Left, 4", 4);
            param.AddNamedValue("Middle Center, 5", 5);
            param.AddNamedValue("Middle Right, 6", 6);
            param.AddNamedValue("Top Left, 7", 7);
            param.AddNamedValue("Top Center, 8", 8);
            param.AddNamedValue("Top Right, 9", 9);
            param.AddNamedValue("Centroid, 10", 10);
            param.AddNamedValue("Shear Center, 11", 11);
            param.SetPersistentData(10);
            return param;
        }

        /// <summary>
        /// Required, with a default of false that satisfies it.
        /// </summary>
        internal static IGH_Param Mirror2Param()
        {
            Param_Boolean param = new Param_Boolean();
            param.Name = "Mirror2";
            param.NickName = "M2";
            param.Description = "If this item is True, the frame object section is assumed to be mirrored (flipped) about its local 2-axis.";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.SetPersistentData(false);
            return param;
        }

        internal static IGH_Param StiffTransformParam()
        {
            Param_Boolean param = new Param_Boolean();
            param.Name = "StiffTransform";
            param.NickName = "ST";
            param.Description = "If this item is True, the frame object stiffness is transformed for cardinal point and joint offsets from the frame section centroid.";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.SetPersistentData(false);
            return param;
        }

        /// <summary>
        /// Defaults to three zeros, and each entry converts as a length before SetInsertionPoint.
        /// </summary>
        internal static IGH_Param Offset1Param()
        {
            Param_Number param = new Param_Number();
            param.Name = "Offset1";
            param.NickName = "O1";
            param.Description = "This is a list of three joint offset distances, in the coordinate directions specified by CSys, at the I-End of the frame object. [L]. Offset1(0) = Offset in the 1 - axis or X - axis direction; Offset1(1) = Offset in the 2 - axis or Y - axis direction; Offset1(2) = Offset in the 3 - axis or Z - axis direction.";
            param.Access = GH_ParamAccess.list;
            param.Optional = false;
            param.SetPersistentData(new double[3]);
            return param;
        }

        /// <summary>
        /// Same shape as Offset1, three zeros by default, converted as lengths, but applied at the
        /// J-end.
        /// </summary>
        internal static IGH_Param Offset2Param()
        {
            Param_Number param = new Param_Number();
            param.Name = "Offset2";
            param.NickName = "O2";
            param.Description = "This is a list of three joint offset distances, in the coordinate directions specified by CSys, at the J-End of the frame object. [L]. Offset1(0) = Offset in the 1 - axis or X - axis direction; Offset1(1) = Offset in the 2 - axis or Y - axis direction; Offset1(2) = Offset in the 3 - axis or Z - axis direction.";
            param.Access = GH_ParamAccess.list;
            param.Optional = false;
            param.SetPersistentData(new double[3]);
            return param;
        }

        /// <summary>
        /// Optional, with a default of "Global", and passed to SetInsertionPoint without change.
        /// </summary>
        internal static IGH_Param CSysParam()
        {
            Param_String param = new Param_String();
            param.Name = "CSys";
            param.NickName = "CS";
            param.Description = "The name of the coordinate system for the considered frame load. This is Local or the name of a defined coordinate system.";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            param.SetPersistentData("Global");
            return param;
        }

        /// <summary>
        /// Defaults to 0 and converts through the angle unit in SolveInstance.
        /// </summary>
        internal static IGH_Param AngParam()
        {
            Param_Number param = new Param_Number();
            param.Name = "Ang";
            param.NickName = "A";
            param.Description = "This is the angle that the local 2 and 3 axes are rotated about the positive local 1 axis, from the default orientation. The rotation for a positive angle appears counter clockwise when the local + 1 axis is pointing toward you. [deg]";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.SetPersistentData(0);
            return param;
        }

        /// <summary>
        /// Offers 1 or 2 through named values and defaults to 1. The choice goes straight to
        /// SetOutputStations.
        /// </summary>
        internal static IGH_Param MyTypeParam()
        {
            Param_Integer param = new Param_Integer();
            param.Name = "MyType";
            param.NickName = "MT";
            param.Description = "This is 1 or 2, indicating how the output stations are specified. 1. Maximum segment size, that is, maximum station spacing; 2. Minimum number of stations.";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.AddNamedValue("Maximum segment size, 1", 1);
            param.AddNamedValue("Minimum number of stations, 2", 2);
            param.SetPersistentData(1);
            return param;
        }

        /// <summary>
        /// No default, so it must be supplied even when MyType is 2, or solving stops.
        /// </summary>
        internal static IGH_Param MaxSegSizeParam()
        {
            Param_Number param = new Param_Number();
            param.Name = "MaxSegSize";
            param.NickName = "MSS";
            param.Description = "The maximum segment size, that is, the maximum station spacing. This item applies only when Type = 1. [L]";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }

        /// <summary>
        /// No default, so it must be supplied even when MyType is 1, or solving stops.
        /// </summary>
        internal static IGH_Param MinSectionsParam()
        {
            Param_Integer param = new Param_Integer();
            param.Name = "MinSections";
            param.NickName = "MS";
            param.Description = "The minimum number of stations. This item applies only when Type = 2.";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }

        /// <summary>
        /// Required, with a default of false that satisfies it. The value passes to
        /// SetOutputStations unchanged.
        /// </summary>
        internal static IGH_Param NoOutputAndDesignAtElementEndsParam()
        {
            Param_Boolean param = new Param_Boolean();
            param.Name = "NoOutputAndDesignAtElementEnds";
            param.NickName = "NOADAEE";
            param.Description = "If this item is True, no additional output stations are added at the ends of line elements when the frame object is internally meshed. In ETABS, this item will always be False.";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.SetPersistentData(false);
            return param;
        }

        internal static IGH_Param NoOutputAndDesignAtPointLoadsParam()
        {
            Param_Boolean param = new Param_Boolean();
            param.Name = "NoOutputAndDesignAtPointLoads";
            param.NickName = "NOADAPL";
            param.Description = "If this item is True, no additional output stations are added at point load locations. In ETABS, this item will always be False.";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.SetPersistentData(false);
            return param;
        }

        /// <summary>
        /// Defaults to false. It tells SetTCLimits whether the compression limit that follows
        /// applies.
        /// </summary>
        internal static IGH_Param LimitCompressionExistsParam()
        {
            Param_Boolean param = new Param_Boolean();
            param.Name = "LimitCompressionExists";
            param.NickName = "LCE";
            param.Description = "This item is True if a compression force limit exists for the frame object.";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.SetPersistentData(false);
            return param;
        }

        /// <summary>
        /// Defaults to 0 and is converted as a force before SetTCLimits.
        /// </summary>
        internal static IGH_Param LimitCompressionParam()
        {
            Param_Number param = new Param_Number();
            param.Name = "LimitCompression";
            param.NickName = "LC";
            param.Description = "The compression force limit for the frame object. [F]";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.SetPersistentData(0);
            return param;
        }

        /// <summary>
        /// Defaults to false and plays the same role for the tension limit.
        /// </summary>
        internal static IGH_Param LimitTensionExistsParam()
        {
            Param_Boolean param = new Param_Boolean();
            param.Name = "LimitTensionExists";
            param.NickName = "LTE";
            param.Description = "This item is True if a tension force limit exists for the frame object.";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.SetPersistentData(false);
            return param;
        }

        /// <summary>
        /// Defaults to 0 and is converted as a force, like the compression limit.
        /// </summary>
        internal static IGH_Param LimitTensionParam()
        {
            Param_Number param = new Param_Number();
            param.Name = "LimitTension";
            param.NickName = "LT";
            param.Description = "The tension force limit for the frame object. [F]";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.SetPersistentData(0);
            return param;
        }

        internal static IGH_Param SpringPropParam()
        {
            Param_String param = new Param_String();
            param.Name = "SpringProp";
            param.NickName = "SP";
            param.Description = "The name of an existing line spring property.";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }

        /// <summary>
        /// Required, with no default, and converted as mass per length.
        /// </summary>
        internal static IGH_Param MassOverLParam()
        {
            Param_Number param = new Param_Number();
            param.Name = "MassOverL";
            param.NickName = "MOL";
            param.Description = "Mass Over length.";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }

        /// <summary>
        /// Optional, with a default of true. SolveInstance reads it without a check.
        /// </summary>
        internal static IGH_Param ReplaceParam()
        {
            Param_Boolean param = new Param_Boolean();
            param.Name = "Replace";
            param.NickName = "R";
            param.Description = "If this item is True, all previous, if any, assigned to the specified frame object(s) are deleted before making the new assignment.";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            param.SetPersistentData(true);
            return param;
        }

        internal static IGH_Param PierNameParam()
        {
            Param_String param = new Param_String();
            param.Name = "PierName";
            param.NickName = "PN";
            param.Description = "The name of the pier assignment, or 'None', to unset any assignment.";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }

        internal static IGH_Param SpandrelNameParam()
        {
            Param_String param = new Param_String();
            param.Name = "SpandrelName";
            param.NickName = "SN";
            param.Description = "The name of the Spandrel assignment, or 'None', to unset any assignment.";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }

        /// <summary>
        /// Required, with a default of true. When it is false, SolveInstance writes a row holding
        /// only the name and "No".
        /// </summary>
        internal static IGH_Param AutoMeshParam()
        {
            Param_Boolean param = new Param_Boolean();
            param.Name = "AutoMesh";
            param.NickName = "AM";
            param.Description = "AutoMesh";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.SetPersistentData(true);
            return param;
        }

        /// <summary>
        /// Defaults to true. It is written as a Yes or No field only when AutoMesh is true.
        /// </summary>
        internal static IGH_Param AtIntermediateJointsParam()
        {
            Param_Boolean param = new Param_Boolean();
            param.Name = "AtIntermediateJoints";
            param.NickName = "AIJ";
            param.Description = "Not required if AutoMesh = false.";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            param.SetPersistentData(true);
            return param;
        }

        /// <summary>
        /// Defaults to true and, like AtIntermediateJoints, is written only when AutoMesh is true.
        /// </summary>
        internal static IGH_Param AtIntersectionsParam()
        {
            Param_Boolean param = new Param_Boolean();
            param.Name = "AtIntersections";
            param.NickName = "AI";
            param.Description = "Not required if AutoMesh = false.";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            param.SetPersistentData(true);
            return param;
        }

        /// <summary>
        /// Defaults to true. When it is true with AutoMesh on, NumberSegments is written into its
        /// field.
        /// </summary>
        internal static IGH_Param MinNumberParam()
        {
            Param_Boolean param = new Param_Boolean();
            param.Name = "MinNumber";
            param.NickName = "MN";
            param.Description = "Not required if AutoMesh = false.";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            param.SetPersistentData(true);
            return param;
        }

        /// <summary>
        /// No default. An unset count stays 0 in SolveInstance and is written as "0" when MinNumber
        /// is true.
        /// </summary>
        internal static IGH_Param NumberSegmentsParam()
        {
            Param_Integer param = new Param_Integer();
            param.Name = "NumberSegments";
            param.NickName = "NS";
            param.Description = "Not required if MinNumber = false.";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            return param;
        }

        /// <summary>
        /// Defaults to true. It decides whether SegmentLength is written into the table row.
        /// </summary>
        internal static IGH_Param MaxLengthParam()
        {
            Param_Boolean param = new Param_Boolean();
            param.Name = "MaxLength";
            param.NickName = "ML";
            param.Description = "Not required if AutoMesh = false.";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            param.SetPersistentData(true);
            return param;
        }

        /// <summary>
        /// No default. When MaxLength is true it is written as its ToString text, with no unit
        /// conversion.
        /// </summary>
        internal static IGH_Param SegmentLengthParam()
        {
            Param_Number param = new Param_Number();
            param.Name = "SegmentLength";
            param.NickName = "SL";
            param.Description = "Not required if MaxLength = false.";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            return param;
        }

        /// <summary>
        /// Defaults to 1 among three named values. Option 3 is the only one for which a missing
        /// Height stops the solve.
        /// </summary>
        internal static IGH_Param SpliceOptionParam()
        {
            Param_Integer param = new Param_Integer();
            param.Name = "SpliceOption";
            param.NickName = "SO";
            param.Description = "This is a numeric value from 1 to 3 that specifies the option used for defining the splice overwrite.";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            param.AddNamedValue("From story data (default), 1", 1);
            param.AddNamedValue("No splice, 2", 2);
            param.AddNamedValue("Splice at height above story at bottom of the column object, 3", 3);
            param.SetPersistentData(1);
            return param;
        }

        /// <summary>
        /// Optional. When it is left empty, 0.0 is passed, converted as a length.
        /// </summary>
        internal static IGH_Param HeightParam()
        {
            Param_Number param = new Param_Number();
            param.Name = "Height";
            param.NickName = "H";
            param.Description = "If the SpliceOption = 3, this specifies the height of the splice above the story at the bottom of the column object.";
            param.Access = GH_ParamAccess.item;
            param.Optional = true;
            return param;
        }

        /// <summary>
        /// The one output of every layout. It receives the integer return code from the last API
        /// call made in SolveInstance.
        /// </summary>
        internal static IGH_Param RetParam()
        {
            Param_Integer param = new Param_Integer();
            param.Name = "Ret";
            param.NickName = "R";
            param.Description = "Ret"; 
            param.Access = GH_ParamAccess.item;
            return param;
        }
        #endregion

        #region CLASSES & STRUCTS
        /// <summary>
        /// Members are stored as integers under "Mode" and in saved files, so their order fixes
        /// which mode a stored number means; 0 is SectionProperty, the default. GetModeName,
        /// GetModeDescription, UpdateParameters and SolveInstance each switch over these members
        /// and need a case for any member that is added.
        /// </summary>
        public enum Mode
        {
            SectionProperty,
            PropertyModifier,
            ReleasesPartialFixity,
            EndLengthOffsets,
            InsertionPoint,
            LocalAxes,
            OutputStations,
            TensionCompressionLimits,
            LineSprings,
            AdditionalMass,
            PierLabel,
            SpandrelLabel,
            FrameAutoMeshOptions,
            ColumnSpliceOverwrite,
            MaterialOverwrite,
        }
        #endregion
    }
}
