/*
 * Provides one Grasshopper component that reads one kind of assignment for a named frame object
 * from the model held by Utilities.SapModel. The kind of assignment is a Mode value, chosen from
 * the component's context menu and stored as an integer under the key "Mode". UpdateParameters
 * builds both parameter sides for the current mode, and SolveInstance switches on the same value,
 * so the output indices it writes must follow the registration order in UpdateParameters. Changing
 * the mode records an undo step, rebuilds the layout, stores the new value and recomputes. Length,
 * force, angle, stiffness and mass results are unit-converted before output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using GH_IO.Serialization;

namespace Kudu.Get
{
    /// <summary>
    /// Implements IGH_VariableParameterComponent so the parameter set can be swapped after
    /// construction. Its insert and remove checks always return false, so the user can't add or
    /// remove parameters on the canvas and only a mode change alters the layout.
    /// </summary>
    public class GetFrameAssigns : GH_Component, IGH_VariableParameterComponent
    {
        /// <summary>
        /// The base constructor takes the display name, nickname, description, category and
        /// subcategory. It also runs RegisterInputParams and RegisterOutputParams, which find no
        /// stored mode at that point and so build the mode-0 layout, SectionProperty.
        /// </summary>
        public GetFrameAssigns() : base("Get Frame Assigns*", "GtFrmAssgns*", "CSiAPIv1.SapModel.FrameObj.", "Kudu", "?Get")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }

        /// <summary>
        /// Places the component in the fifth group of its toolbar panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.quinary;

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // The bitmap is fetched from the project resources each time the icon is read, and
                // its background colour is made transparent before it is handed to Grasshopper.
                var img = Properties.Resources.AssignFrame;
                img.MakeTransparent();
                return img;
            }
        }

        /// <summary>
        /// Grasshopper identifies this component in saved definitions by this fixed GUID. Changing
        /// it would stop existing files from matching their saved instances to this class.
        /// </summary>
        public override Guid ComponentGuid => new Guid("377e4bcd-bed9-446e-9deb-351d3f8e456e");

        /// <summary>
        /// Both register callbacks ignore the manager they receive and build the layout through
        /// Params. UpdateParameters clears and registers inputs and outputs together, so the second
        /// callback repeats the first and leaves the same layout.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            UpdateParameters(GetMode());
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            UpdateParameters(GetMode());
        }

        /// <summary>
        /// Replaces every input and output with the set for the given mode. Every mode has Run at
        /// input 0 and Name at input 1, and Ret at output 0 and Name at output 1. The mode-specific
        /// outputs start at index 2. SolveInstance writes outputs by index, so adding, removing or
        /// reordering a registration here needs the matching DA.SetData index changed there too. A
        /// Mode value with no case leaves the current parameters in place.
        /// </summary>
        private void UpdateParameters(Mode mode)
        {
            switch (mode)
            {
                #region FrameObj Get Section Property | SP | GetSection
                case Mode.SectionProperty:
                    // Clear removes the parameters on both sides. Each case must therefore
                    // register everything it needs, including the shared Run and Name parameters.
                    Params.Clear();

                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(NameParam());
                    Params.RegisterOutputParam(RetParam());
                    // Output 1 echoes the queried name, so each result can be matched downstream
                    // with the object it came from.
                    Params.RegisterOutputParam(NameParam());
                    Params.RegisterOutputParam(PropNameParam());
                    // SAuto receives whatever GetSection returns in its AutoSelect argument, and
                    // PropName receives the section name, as outputs 3 and 2.
                    Params.RegisterOutputParam(SAutoParam());
                    break;
                #endregion

                #region FrameObj Get Property Modifiers | PM | GetModifiers
                case Mode.PropertyModifier:
                    Params.Clear();

                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(NameParam());
                    Params.RegisterOutputParam(RetParam());
                    Params.RegisterOutputParam(NameParam());
                    // Value uses list access because GetModifiers fills an array. SolveInstance
                    // passes all of it through as output 2, in the order the API returns.
                    Params.RegisterOutputParam(ValueParam());
                    break;
                #endregion

                #region FrameObj Get Releases | R | GetReleases
                case Mode.ReleasesPartialFixity:
                    Params.Clear();

                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(NameParam());
                    Params.RegisterOutputParam(RetParam());
                    Params.RegisterOutputParam(NameParam());

                    Params.RegisterOutputParam(IIParam());
                    // RegisterOutputParam with an index inserts at that position. After Ret, Name
                    // and II there are three outputs, so index 3 puts JJ where a plain append
                    // would put it.
                    Params.RegisterOutputParam(JJParam(), 3);
                    // StartValue and EndValue become outputs 4 and 5. They receive the stiffness
                    // arrays after SolveInstance has converted them.
                    Params.RegisterOutputParam(StartValueParam());
                    Params.RegisterOutputParam(EndValueParam());
                    break;
                #endregion

                #region FrameObj Get End Length Offset | ELO | GetEndLengthOffset
                case Mode.EndLengthOffsets:
                    Params.Clear();

                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(NameParam());
                    Params.RegisterOutputParam(RetParam());
                    Params.RegisterOutputParam(NameParam());
                    // AutoOffset, Length1, Length2 and RZ are outputs 2 to 5. SolveInstance
                    // converts only the two lengths, because RZ is a fraction.
                    Params.RegisterOutputParam(AutoOffsetParam());
                    Params.RegisterOutputParam(Length1Param());
                    Params.RegisterOutputParam(Length2Param());
                    Params.RegisterOutputParam(RZParam());
                    break;
                #endregion

                #region FrameObj Get Insertion Point | IP | GetInsertionPoint
                case Mode.InsertionPoint:
                    Params.Clear();

                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(NameParam());
                    Params.RegisterOutputParam(RetParam());
                    Params.RegisterOutputParam(NameParam());
                    // This mode has the widest layout, with eight outputs. The two offsets are
                    // list outputs of three distances each, and CSys names the system they are
                    // measured in.
                    Params.RegisterOutputParam(CardinalPointParam());
                    Params.RegisterOutputParam(Mirror2Param());
                    Params.RegisterOutputParam(StiffTransformParam());
                    Params.RegisterOutputParam(Offset1Param());
                    Params.RegisterOutputParam(Offset2Param());
                    Params.RegisterOutputParam(CSysParam());
                    break;
                #endregion

                #region FrameObj Get Local Axes | LA | GetLocalAxes
                case Mode.LocalAxes:
                    Params.Clear();

                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(NameParam());
                    Params.RegisterOutputParam(RetParam());
                    Params.RegisterOutputParam(NameParam());
                    // Ang goes out after angle conversion. Advanced reports the flag that
                    // GetLocalAxes fills.
                    Params.RegisterOutputParam(AngParam());
                    Params.RegisterOutputParam(AdvancedParam());
                    break;
                #endregion

                #region FrameObj Get Output Stations | OS | GetOutputStations
                case Mode.OutputStations:
                    Params.Clear();

                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(NameParam());
                    Params.RegisterOutputParam(RetParam());
                    Params.RegisterOutputParam(NameParam());
                    // MyType says which of the next two outputs the model uses, MaxSegSize for 1
                    // and MinSections for 2. SolveInstance still writes both.
                    Params.RegisterOutputParam(MyTypeParam());
                    Params.RegisterOutputParam(MaxSegSizeParam());
                    Params.RegisterOutputParam(MinSectionsParam());
                    Params.RegisterOutputParam(NoOutputAndDesignAtElementEndsParam());
                    Params.RegisterOutputParam(NoOutputAndDesignAtPointLoadsParam());
                    break;
                #endregion

                #region FrameObj Get TCLimits | T C L | GetTCLimits
                case Mode.TensionCompressionLimits:
                    Params.Clear();

                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(NameParam());
                    Params.RegisterOutputParam(RetParam());
                    Params.RegisterOutputParam(NameParam());
                    // Each limit follows its exists flag, giving outputs 2 to 5 in the order
                    // SolveInstance writes them.
                    Params.RegisterOutputParam(LimitCompressionExistsParam());
                    Params.RegisterOutputParam(LimitCompressionParam());
                    Params.RegisterOutputParam(LimitTensionExistsParam());
                    Params.RegisterOutputParam(LimitTensionParam());
                    break;
                #endregion

                #region FrameObj Get Line Springs | SA | GetSpringAssignment
                case Mode.LineSprings:
                    Params.Clear();

                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(NameParam());
                    Params.RegisterOutputParam(RetParam());
                    Params.RegisterOutputParam(NameParam());
                    // This mode returns only the spring property name, as output 2.
                    Params.RegisterOutputParam(SpringPropParam());
                    break;
                #endregion

                #region FrameObj Get Additional Mass | M | GetMass
                case Mode.AdditionalMass:
                    Params.Clear();

                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(NameParam());
                    Params.RegisterOutputParam(RetParam());
                    Params.RegisterOutputParam(NameParam());
                    // MassOverL is output 2, after conversion with the Mass_Length unit.
                    Params.RegisterOutputParam(MassOverLParam());
                    break;
                #endregion

                #region FrameObj Get Pier Label | Pier | GetPier
                case Mode.PierLabel:
                    Params.Clear();

                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(NameParam());
                    Params.RegisterOutputParam(RetParam());
                    // The explicit indices 1 and 2 equal the positions a plain append would give
                    // after Ret, so the order matches the other modes.
                    Params.RegisterOutputParam(NameParam(), 1);
                    Params.RegisterOutputParam(PierNameParam(), 2);
                    break;
                #endregion

                #region FrameObj Get Spandrel Label | Spandrel | GetSpandrel
                case Mode.SpandrelLabel:
                    Params.Clear();

                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(NameParam());
                    Params.RegisterOutputParam(RetParam());
                    Params.RegisterOutputParam(NameParam());
                    // SpandrelName takes output 2, mirroring the pier mode's layout.
                    Params.RegisterOutputParam(SpandrelNameParam());
                    break;
                #endregion

                #region FrameObj Get Column Splice Overwrite | CSO | GetColumnSpliceOverwrite
                case Mode.ColumnSpliceOverwrite:
                    Params.Clear();

                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(NameParam());
                    Params.RegisterOutputParam(RetParam());
                    Params.RegisterOutputParam(NameParam());
                    // SpliceOption is an integer code and Height a length. SolveInstance converts
                    // only Height.
                    Params.RegisterOutputParam(SpliceOptionParam());
                    Params.RegisterOutputParam(HeightParam());
                    break;
                #endregion

                #region FrameObj Get Material Overwrite | MO | GetMaterialOverwrite
                case Mode.MaterialOverwrite:
                    Params.Clear();

                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(NameParam());
                    Params.RegisterOutputParam(RetParam());
                    Params.RegisterOutputParam(NameParam());
                    // This mode reuses PropNameParam for its output, so the material name appears
                    // under the PropName label.
                    Params.RegisterOutputParam(PropNameParam());
                    break;
                #endregion
            }
            // OnParametersChanged tells Grasshopper that the parameter lists were replaced, so it
            // redoes the component's layout. It runs even when the mode matched no case above.
            Params.OnParametersChanged();
        }

        #region Input parameters
        /// <summary>
        /// Input 0 in every mode. Its persistent data defaults to false, so a newly placed
        /// component produces no output until Run is set true, because SolveInstance returns early
        /// on false.
        /// </summary>
        internal static IGH_Param RunParam()
        {
            var param = new Param_Boolean();
            param.Name = "Run?";
            param.NickName = "R?";
            param.Description = "Run?";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;

            param.SetPersistentData(false);

            return param;
        }
        /// <summary>
        /// Used on both sides: input 1 carries the object name to query, and output 1 echoes it
        /// back. When the input has no data, DA.GetData(1, ...) returns false and every mode
        /// returns before calling the model.
        /// </summary>
        internal static IGH_Param NameParam()
        {
            var param = new Param_String();
            param.Name = "Name";
            param.NickName = "N";
            param.Description = "The name of an existing frame object or group depending on the value of the ItemType item.";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;

            return param;
        }
        /// <summary>
        /// An item output that carries a frame section name in SectionProperty mode and a material
        /// name in MaterialOverwrite mode.
        /// </summary>
        internal static IGH_Param PropNameParam()
        {
            var param = new Param_String();
            param.Name = "PropName";
            param.NickName = "PN";
            param.Description = "This is None or the name of a frame section property to be assigned to the specified frame object(s).";
            param.Access = GH_ParamAccess.item;

            return param;
        }

        /// <summary>
        /// A number-list output with no unit attached. The eight entries are ratios, which
        /// SolveInstance passes on unconverted.
        /// </summary>
        internal static IGH_Param ValueParam()
        {
            var param = new Param_Number();
            param.Name = "Value";
            param.NickName = "V";
            param.Description = "This is a list of eight unitless modifiers. Value(0) = Cross sectional area modifier, Value(1) = Shear area in local 2 direction modifier, Value(2) = Shear area in local 3 direction modifier. Value(3) = Torsional constant modifier, Value(4) = Moment of inertia about local 2 axis modifier, Value(5) = Moment of inertia about local 3 axis modifier, Value(6) = Mass modifier, Value(7) = Weight modifier.";
            param.Access = GH_ParamAccess.list;

            return param;
        }

        /// <summary>
        /// List outputs of six flags, one list per end. Indices 0 to 2 are translations and 3 to 5
        /// are rotations, the same split SolveInstance uses when converting the spring values.
        /// </summary>
        internal static IGH_Param IIParam()
        {
            var param = new Param_Boolean();
            param.Name = "II";
            param.NickName = "II";
            param.Description = "This is a list of six booleans indicating the I-End releases for the frame object. ii(0) = U1 release; ii(1) = U2 release; ii(2) = U3 release; ii(3) = R1 release; ii(4) = R2 release; ii(5) = R3 release.";
            param.Access = GH_ParamAccess.list;

            return param;
        }
        internal static IGH_Param JJParam()
        {
            var param = new Param_Boolean();
            param.Name = "JJ";
            param.NickName = "JJ";
            param.Description = "This is a list of six booleans indicating the J-End releases for the frame object. jj(0) = U1 release; jj(1) = U2 release; jj(2) = U3 release; jj(3) = R1 release; jj(4) = R2 release; jj(5) = R3 release.";
            param.Access = GH_ParamAccess.list;

            return param;
        }
        /// <summary>
        /// Indices 0 to 2 hold translational stiffness [F/L] and 3 to 5 hold rotational stiffness
        /// [FL/rad]. SolveInstance converts each group with its own unit before output.
        /// </summary>
        internal static IGH_Param StartValueParam()
        {
            var param = new Param_Number();
            param.Name = "StartValue";
            param.NickName = "SV";
            param.Description = "This is a list of six values indicating the I-End partial fixity springs for the frame object. StartValue(0) = U1 partial fixity [F/L]; StartValue(1) = U2 partial fixity [F/L]; StartValue(2) = U3 partial fixity [F/L]; StartValue(3) = R1 partial fixity [FL/rad]; StartValue(4) = R2 partial fixity [FL/rad]; StartValue(5) = R3 partial fixity [FL/rad].";
            param.Access = GH_ParamAccess.list;

            return param;
        }
        /// <summary>
        /// The J-end counterpart of StartValue, converted the same way index by index.
        /// </summary>
        internal static IGH_Param EndValueParam()
        {
            var param = new Param_Number();
            param.Name = "EndValue";
            param.NickName = "EV";
            param.Description = "This is a list of six values indicating the J-End partial fixity springs for the frame object. StartValue(0) = U1 partial fixity [F/L]; StartValue(1) = U2 partial fixity [F/L]; StartValue(2) = U3 partial fixity [F/L]; StartValue(3) = R1 partial fixity [FL/rad]; StartValue(4) = R2 partial fixity [FL/rad]; StartValue(5) = R3 partial fixity [FL/rad].";
            param.Access = GH_ParamAccess.list;

            return param;
        }

        /// <summary>
        /// When this is true the lengths and factor beside it are ones the model ignores, yet
        /// SolveInstance still outputs them.
        /// </summary>
        internal static IGH_Param AutoOffsetParam()
        {
            var param = new Param_Boolean();
            param.Name = "AutoOffset";
            param.NickName = "AO";
            param.Description = "If this item is True, the end length offsets are automatically determined by the program from object connectivity, and the Length1, Length2 and RZ items are ignored.";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        /// <summary>
        /// Length1 and Length2 both pass through length conversion before output.
        /// </summary>
        internal static IGH_Param Length1Param()
        {
            var param = new Param_Number();
            param.Name = "Length1";
            param.NickName = "L1";
            param.Description = "The offset length along the 1-axis of the frame object at the I-End of the frame object. [L]";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        internal static IGH_Param Length2Param()
        {
            var param = new Param_Number();
            param.Name = "Length2";
            param.NickName = "L2";
            param.Description = "The offset length along the 1-axis of the frame object at the J-End of the frame object. [L]";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        /// <summary>
        /// A fraction of the offset length, so it is output unconverted. By the description, 0
        /// means no rigid part and 1 means the whole offset is rigid.
        /// </summary>
        internal static IGH_Param RZParam()
        {
            var param = new Param_Number();
            param.Name = "RZ";
            param.NickName = "RZ";
            param.Description = "The rigid zone factor. This is the fraction of the end offset length assumed to be rigid for bending and shear deformations.";
            param.Access = GH_ParamAccess.item;

            return param;
        }

        /// <summary>
        /// An integer output passed through as returned. The description gives 1 to 11 as its
        /// range.
        /// </summary>
        internal static IGH_Param CardinalPointParam()
        {
            var param = new Param_Integer();
            param.Name = "CardinalPoint";
            param.NickName = "CP";
            param.Description = "This is a numeric value from 1 to 11 that specifies the cardinal point for the frame object. The cardinal point specifies the relative position of the frame section on the line representing the frame object.";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        internal static IGH_Param Mirror2Param()
        {
            var param = new Param_Boolean();
            param.Name = "Mirror2";
            param.NickName = "M2";
            param.Description = "If this item is True, the frame object section is assumed to be mirrored (flipped) about its local 2-axis.";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        internal static IGH_Param StiffTransformParam()
        {
            var param = new Param_Boolean();
            param.Name = "StiffTransform";
            param.NickName = "ST";
            param.Description = "If this item is True, the frame object stiffness is transformed for cardinal point and joint offsets from the frame section centroid.";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        /// <summary>
        /// A three-entry list in the CSys directions. SolveInstance converts the whole array as
        /// lengths in one call, and Offset2 is handled the same way.
        /// </summary>
        internal static IGH_Param Offset1Param()
        {
            var param = new Param_Number();
            param.Name = "Offset1";
            param.NickName = "O1";
            param.Description = "This is a list of three joint offset distances, in the coordinate directions specified by CSys, at the I-End of the frame object. [L]. Offset1(0) = Offset in the 1 - axis or X - axis direction; Offset1(1) = Offset in the 2 - axis or Y - axis direction; Offset1(2) = Offset in the 3 - axis or Z - axis direction.";
            param.Access = GH_ParamAccess.list;

            return param;
        }
        internal static IGH_Param Offset2Param()
        {
            var param = new Param_Number();
            param.Name = "Offset2";
            param.NickName = "O2";
            param.Description = "This is a list of three joint offset distances, in the coordinate directions specified by CSys, at the J-End of the frame object. [L]. Offset1(0) = Offset in the 1 - axis or X - axis direction; Offset1(1) = Offset in the 2 - axis or Y - axis direction; Offset1(2) = Offset in the 3 - axis or Z - axis direction.";
            param.Access = GH_ParamAccess.list;

            return param;
        }
        /// <summary>
        /// A string output holding the coordinate system name that GetInsertionPoint returns, used
        /// to read the two offset lists.
        /// </summary>
        internal static IGH_Param CSysParam()
        {
            var param = new Param_String();
            param.Name = "CSys";
            param.NickName = "CS";
            param.Description = "The name of the coordinate system for the considered frame load. This is Local or the name of a defined coordinate system.";
            param.Access = GH_ParamAccess.item;

            return param;
        }

        /// <summary>
        /// SolveInstance passes the angle through the Angles conversion before output.
        /// </summary>
        internal static IGH_Param AngParam()
        {
            var param = new Param_Number();
            param.Name = "Ang";
            param.NickName = "A";
            param.Description = "This is the angle that the local 2 and 3 axes are rotated about the positive local 1 axis, from the default orientation. The rotation for a positive angle appears counter clockwise when the local + 1 axis is pointing toward you. [deg]";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        internal static IGH_Param AdvancedParam()
        {
            var param = new Param_Number();
            param.Name = "Advanced";
            param.NickName = "A";
            param.Description = "This item is True if the frame object local axes orientation was obtained using advanced local axes parameters.";
            param.Access = GH_ParamAccess.item;

            return param;
        }

        /// <summary>
        /// An integer code, 1 or 2, that says which of MaxSegSize and MinSections the model uses.
        /// </summary>
        internal static IGH_Param MyTypeParam()
        {
            var param = new Param_Integer();
            param.Name = "MyType";
            param.NickName = "MT";
            param.Description = "This is 1 or 2, indicating how the output stations are specified. 1. Maximum segment size, that is, maximum station spacing; 2. Minimum number of stations.";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        /// <summary>
        /// Converted as a length. It is meaningful only when MyType is 1.
        /// </summary>
        internal static IGH_Param MaxSegSizeParam()
        {
            var param = new Param_Number();
            param.Name = "MaxSegSize";
            param.NickName = "MSS";
            param.Description = "The maximum segment size, that is, the maximum station spacing. This item applies only when Type = 1. [L]";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        /// <summary>
        /// A station count, an integer with no unit.
        /// </summary>
        internal static IGH_Param MinSectionsParam()
        {
            var param = new Param_Integer();
            param.Name = "MinSections";
            param.NickName = "MS";
            param.Description = "The minimum number of stations. This item applies only when Type = 2.";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        /// <summary>
        /// This flag and the point-load flag below it are passed straight through from
        /// GetOutputStations.
        /// </summary>
        internal static IGH_Param NoOutputAndDesignAtElementEndsParam()
        {
            var param = new Param_Boolean();
            param.Name = "NoOutputAndDesignAtElementEnds";
            param.NickName = "NOADAEE";
            param.Description = "If this item is True, no additional output stations are added at the ends of line elements when the frame object is internally meshed. In ETABS, this item will always be False.";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        internal static IGH_Param NoOutputAndDesignAtPointLoadsParam()
        {
            var param = new Param_Boolean();
            param.Name = "NoOutputAndDesignAtPointLoads";
            param.NickName = "NOADAPL";
            param.Description = "If this item is True, no additional output stations are added at point load locations. In ETABS, this item will always be False.";
            param.Access = GH_ParamAccess.item;

            return param;
        }

        /// <summary>
        /// Read LimitCompression only when this flag is true. The force value is converted and
        /// output either way.
        /// </summary>
        internal static IGH_Param LimitCompressionExistsParam()
        {
            var param = new Param_Boolean();
            param.Name = "LimitCompressionExists";
            param.NickName = "LCE";
            param.Description = "This item is True if a compression force limit exists for the frame object.";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        /// <summary>
        /// Converted with the Force factor in SolveInstance, as is LimitTension.
        /// </summary>
        internal static IGH_Param LimitCompressionParam()
        {
            var param = new Param_Number();
            param.Name = "LimitCompression";
            param.NickName = "LC";
            param.Description = "The compression force limit for the frame object. [F]";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        internal static IGH_Param LimitTensionExistsParam()
        {
            var param = new Param_Boolean();
            param.Name = "LimitTensionExists";
            param.NickName = "LTE";
            param.Description = "This item is True if a tension force limit exists for the frame object.";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        internal static IGH_Param LimitTensionParam()
        {
            var param = new Param_Number();
            param.Name = "LimitTension";
            param.NickName = "LT";
            param.Description = "The tension force limit for the frame object. [F]";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        /// <summary>
        /// A string output. The name goes out exactly as GetSpringAssignment returns it.
        /// </summary>
        internal static IGH_Param SpringPropParam()
        {
            var param = new Param_String();
            param.Name = "SpringProp";
            param.NickName = "SP";
            param.Description = "The name of an existing line spring property.";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        /// <summary>
        /// Mass per unit length, converted with the Mass_Length unit.
        /// </summary>
        internal static IGH_Param MassOverLParam()
        {
            var param = new Param_Number();
            param.Name = "MassOverL";
            param.NickName = "MOL";
            param.Description = "Mass Over length.";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        /// <summary>
        /// A string output. By the description, the text 'None' stands for no pier assignment.
        /// </summary>
        internal static IGH_Param PierNameParam()
        {
            var param = new Param_String();
            param.Name = "PierName";
            param.NickName = "PN";
            param.Description = "The name of the pier assignment, or 'None', to unset any assignment.";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        internal static IGH_Param SpandrelNameParam()
        {
            var param = new Param_String();
            param.Name = "SpandrelName";
            param.NickName = "SN";
            param.Description = "The name of the Spandrel assignment, or 'None', to unset any assignment.";
            param.Access = GH_ParamAccess.item;

            return param;
        }

        internal static IGH_Param AutoMeshParam()
        {
            var param = new Param_Boolean();
            param.Name = "AutoMesh";
            param.NickName = "AM";
            param.Description = "AutoMesh";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;

            return param;
        }
        internal static IGH_Param AtIntermediateJointsParam()
        {
            var param = new Param_Boolean();
            param.Name = "AtIntermediateJoints";
            param.NickName = "AIJ";
            param.Description = "Not required if AutoMesh = false.";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        internal static IGH_Param AtIntersectionsParam()
        {
            var param = new Param_Boolean();
            param.Name = "AtIntersections";
            param.NickName = "AI";
            param.Description = "Not required if AutoMesh = false.";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        internal static IGH_Param MinNumberParam()
        {
            var param = new Param_Boolean();
            param.Name = "MinNumber";
            param.NickName = "MN";
            param.Description = "Not required if AutoMesh = false.";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        internal static IGH_Param NumberSegmentsParam()
        {
            var param = new Param_Boolean();
            param.Name = "NumberSegments";
            param.NickName = "NS";
            param.Description = "Not required if AutoMesh = false.";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        internal static IGH_Param MaxLengthParam()
        {
            var param = new Param_Boolean();
            param.Name = "MaxLength";
            param.NickName = "ML";
            param.Description = "Not required if AutoMesh = false.";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        internal static IGH_Param SegmentLengthParam()
        {
            var param = new Param_Boolean();
            param.Name = "SegmentLength";
            param.NickName = "SL";
            param.Description = "Not required if AutoMesh = false.";
            param.Access = GH_ParamAccess.item;

            return param;
        }

        /// <summary>
        /// An integer code from 1 to 3. Height applies only for option 3.
        /// </summary>
        internal static IGH_Param SpliceOptionParam()
        {
            var param = new Param_Integer();
            param.Name = "SpliceOption";
            param.NickName = "SO";
            param.Description = "This is a numeric value from 1 to 3 that specifies the option used for defining the splice overwrite.";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        /// <summary>
        /// Converted as a length in SolveInstance.
        /// </summary>
        internal static IGH_Param HeightParam()
        {
            var param = new Param_Number();
            param.Name = "Height";
            param.NickName = "H";
            param.Description = "If the SpliceOption = 3, this specifies the height of the splice above the story at the bottom of the column object.";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        #endregion

        #region Output parameters
        /// <summary>
        /// A string output fed from GetSection's AutoSelect argument.
        /// </summary>
        internal static IGH_Param SAutoParam()
        {
            var param = new Param_String();
            param.Name = "SAuto";
            param.NickName = "SA";
            param.Description = "SAuto";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        /// <summary>
        /// Output 0 in every mode. SolveInstance writes the API return code here, so a nonzero
        /// value is visible even in the releases mode, where the other results are skipped.
        /// </summary>
        internal static IGH_Param RetParam()
        {
            var param = new Param_Integer();
            param.Name = "Ret";
            param.NickName = "R";
            param.Description = "Returns zero if the data is successfully retrieved, otherwise it returns a nonzero value.";
            param.Access = GH_ParamAccess.item;

            return param;
        }
        #endregion

        #region FrameObj Value List

        /// <summary>
        /// The mode is stored as each member's integer value, so the order here is part of the
        /// saved data: SectionProperty is 0 and MaterialOverwrite is 13. Inserting or reordering
        /// members would make saved components open in a different mode. Each member needs a case
        /// in UpdateParameters, GetModeName, GetModeDescription and SolveInstance.
        /// </summary>
        public enum Mode
        {
            SectionProperty,             //GetSection
            PropertyModifier,            //GetModifiers
            ReleasesPartialFixity,       //GetReleases
            EndLengthOffsets,            //GetEndLengthOffset
            InsertionPoint,              //GetInsertionPoint
            LocalAxes,                   //GetLocalAxes
            OutputStations,              //GetOutputStations
            TensionCompressionLimits,    //GetTCLimits
            LineSprings,                 // Line Spring Assign
            AdditionalMass,              // Additional Mass
            PierLabel,
            SpandrelLabel,
            ColumnSpliceOverwrite,
            MaterialOverwrite
        }
        #endregion



        /// <summary>
        /// Returning false on both sides keeps the canvas from offering to insert or remove
        /// parameters. CreateParameter is then not expected to be asked for one, and it returns
        /// null.
        /// </summary>
        public bool CanInsertParameter(GH_ParameterSide side, int index) => false;
        public bool CanRemoveParameter(GH_ParameterSide side, int index) => false;
        public IGH_Param CreateParameter(GH_ParameterSide side, int index) => null;

        /// <summary>
        /// Builds the layout for the stored mode before the saved parameters are read onto it.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            // At construction the layout is the mode-0 one. Without this call, the stored
            // parameters would be read onto that layout instead of the saved mode's layout.
            // StoredMode is given 0 as its second argument, the same default that GetMode uses.
            UpdateParameters((Mode)Utilities.StoredMode(reader, 0));
            return base.Read(reader);
        }
        public bool DestroyParameter(GH_ParameterSide side, int index) => true;
        /// <summary>
        /// No maintenance is needed, because UpdateParameters builds each layout in full.
        /// </summary>
        public void VariableParameterMaintenance() { }
        

        /// <summary>
        /// Adds one item per Mode value, with a check mark on the current mode. Each tooltip names
        /// the API call the mode wraps, and each item's Tag holds its Mode so that Menu_ChangeMode
        /// can read it back.
        /// </summary>
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            Mode mode = GetMode();
            foreach (Mode mode2 in Utilities.GetEnumValues<Mode>())
            {
                var item = Menu_AppendItem(menu, GetModeName(mode2), Menu_ChangeMode, true, mode == mode2);
                // The ?? turns a null description into an empty tooltip. GetModeDescription
                // returns null for values it has no case for.
                item.ToolTipText = GetModeDescription(mode2) ?? "";
                item.Tag = mode2;
            }
        }

        /// <summary>
        /// Picking the current mode again does nothing. Otherwise the undo record is taken first,
        /// so undo returns to the old layout and mode. The layout is rebuilt before SetMode, so
        /// ValuesChanged, which the value change triggers, clears messages on the new inputs.
        /// ExpireSolution(recompute: true) then solves again in the new mode.
        /// </summary>
        private void Menu_ChangeMode(object sender, EventArgs e)
        {
            Mode mode = GetMode();
            var selected = (Mode)((ToolStripMenuItem)sender).Tag;
            if (mode != selected)
            {
                RecordUndoEvent("Change mode");
                UpdateParameters(selected);
                SetMode(selected);
                ExpireSolution(recompute: true);
            }
        }
        /// <summary>
        /// Reads the integer under "Mode", or 0 when nothing is stored, and casts it. A stored 6
        /// gives OutputStations. The cast does no range check, so a value outside the enum yields a
        /// Mode that no switch here handles.
        /// </summary>
        private Mode GetMode() => (Mode)GetValue("Mode", 0);

        /// <summary>
        /// Display text for the menu items and for the component's Message. It is null for a value
        /// outside the enum.
        /// </summary>
        private static string GetModeName(Mode mode)
        {
            switch (mode)
            {
                case Mode.SectionProperty:
                    return "Section Property";
                case Mode.PropertyModifier:
                    return "Property Modifiers";
                case Mode.ReleasesPartialFixity:
                    return "Releases Partial Fixity";
                case Mode.EndLengthOffsets:
                    return "End Length Offsets";
                case Mode.InsertionPoint:
                    return "Insertion Point";
                case Mode.LocalAxes:
                    return "Local Axes";
                case Mode.OutputStations:
                    return "Output Stations";
                case Mode.TensionCompressionLimits:
                    return "Tension Compression Limits";
                case Mode.LineSprings:
                    return "Line Springs";
                case Mode.AdditionalMass:
                    return "Additional Mass";
                case Mode.PierLabel:
                    return "Pier Label";
                case Mode.SpandrelLabel:
                    return "Spandrel Label";
                case Mode.ColumnSpliceOverwrite:
                    return "Column Splice Overwrite";
                case Mode.MaterialOverwrite:
                    return "Material Overwrite";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Tooltip text naming the API method each mode wraps. It is only displayed; SolveInstance
        /// makes its own calls directly.
        /// </summary>
        private static string GetModeDescription(Mode mode)
        {
            switch (mode)
            {
                case Mode.SectionProperty:
                    return "CSiAPIv1.SapModel.FrameObj.GetSection()";
                case Mode.PropertyModifier:
                    return "CSiAPIv1.SapModel.FrameObj.GetModifiers()";
                case Mode.ReleasesPartialFixity:
                    return "CSiAPIv1.SapModel.FrameObj.GetReleases()";
                case Mode.EndLengthOffsets:
                    return "CSiAPIv1.SapModel.FrameObj.GetEndLengthOffset()";
                case Mode.InsertionPoint:
                    return "CSiAPIv1.SapModel.FrameObj.GetInsertionPoint()";
                case Mode.LocalAxes:
                    return "CSiAPIv1.SapModel.FrameObj.GetLocalAxes()";
                case Mode.OutputStations:
                    return "CSiAPIv1.SapModel.FrameObj.GetOutputStations()";
                case Mode.TensionCompressionLimits:
                    return "CSiAPIv1.SapModel.FrameObj.GetTCLimits()";
                case Mode.LineSprings:
                    return "CSiAPIv1.SapModel.FrameObj.GetSpringAssignments()";
                case Mode.AdditionalMass:
                    return "CSiAPIv1.SapModel.FrameObj.GetMass()";
                case Mode.PierLabel:
                    return "CSiAPIv1.SapModel.FrameObj.GetPier()";
                case Mode.SpandrelLabel:
                    return "CSiAPIv1.SapModel.FrameObj.GetSpandrel()";
                case Mode.ColumnSpliceOverwrite:
                    return "CSiAPIv1.SapModel.FrameObj.GetColumnSpliceOverwrite()";
                case Mode.MaterialOverwrite:
                    return "CSiAPIv1.SapModel.FrameObj.GetMaterialOverwrite()";
                default:
                    return null;
            }
        }
        /// <summary>
        /// Stores the mode as an int under the same key GetMode reads, in the component's value
        /// table, which is saved with the component.
        /// </summary>
        private void SetMode(Mode mode) => SetValue("Mode", (int)mode);

        /// <summary>
        /// Runs when a stored value changes. It shows the mode name below the component, then
        /// clears the warnings and errors on the component and on each input, since they came from
        /// the previous mode's run.
        /// </summary>
        protected override void ValuesChanged()
        {
            Message = GetModeName(GetMode());
            ClearRuntimeMessages();
            foreach (var param in Params.Input)
                param.ClearRuntimeMessages();
        }

        /// <summary>
        /// Before the solve iterations, the component is set as the active object and the
        /// conversion factors are set up. SolveInstance sets the factors again on each iteration
        /// and stops if that fails.
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
            if (!Utilities.SetConversionFactors()) return;
        }
        /// <summary>
        /// After all iterations, SetSapModelTempPresentUnits runs only when IsAttached reports
        /// true, so an unattached component skips it.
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
        /// Each mode reads the name from input 1 and calls one FrameObj getter on
        /// Utilities.SapModel, with ref arguments for the results. It passes ret to CheckRet and
        /// writes outputs in registration order. Name and MatProp are declared before the switch
        /// because all case sections share one scope. That shared scope is also why every case's
        /// locals have distinct names, and why MatProp serves both SectionProperty and
        /// MaterialOverwrite.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool run = false;
            // With no Run data, or with Run false, the method returns before touching the model,
            // and all outputs stay empty for this iteration.
            if (!DA.GetData(0, ref run)) return;
            if (!run) return;
            // If the unit factors can't be set, nothing is queried, so no value goes out
            // unconverted.
            if (!Utilities.SetConversionFactors()) return;

            int ret = 0;
            string Name = null;
            string MatProp = null;
            switch (GetMode())
            {
                case Mode.SectionProperty:
                    #region FrameObj Get Section Property | SP | GetSection
                    string AutoSelect = null;

                    // A missing name ends the iteration before the API call. The same guard opens
                    // every case below.
                    if (!DA.GetData(1, ref Name)) { return; }

                    // GetSection fills MatProp with the section name and fills AutoSelect through
                    // ref. Even after a nonzero ret the outputs are written, holding whatever the
                    // ref arguments contain at that point.
                    ret = Utilities.SapModel.FrameObj.GetSection(Name, ref MatProp, ref AutoSelect);
                    Utilities.CheckRet(ret);
                    
                    DA.SetData(0, ret);
                    DA.SetData(1, Name);
                    DA.SetData(2, MatProp);
                    DA.SetData(3, AutoSelect);
                    return;
                #endregion
                case Mode.PropertyModifier:
                    #region FrameObj Get Property Modifiers | FPM | GetModifiers
                    // Starts as an empty array, which GetModifiers replaces through the ref
                    // argument.
                    double[] Value = new double[0];

                    if (!DA.GetData(1, ref Name)) { return; }

                    ret = Utilities.SapModel.FrameObj.GetModifiers(Name, ref Value);
                    Utilities.CheckRet(ret);

                    DA.SetData(0, ret);
                    DA.SetData(1, Name);

                    // The list order matches the Value(0)…Value(7) layout given in ValueParam(). These
                    // values are unitless, so no conversion is done.
                    DA.SetDataList(2, Value.ToList());
                    return;
                #endregion
                case Mode.ReleasesPartialFixity:
                    #region FrameObj Get Releases and Partial Fixity | R | GetReleases
                    // These empty arrays are placeholders that GetReleases replaces through ref.
                    bool[] II = new bool[0];
                    bool[] JJ = new bool[0];
                    double[] StartValue = new double[0];
                    double[] EndValue = new double[0];

                    if (!DA.GetData(1, ref Name)) { return; }

                    ret = Utilities.SapModel.FrameObj.GetReleases(Name, ref II, ref JJ, ref StartValue, ref EndValue);
                    Utilities.CheckRet(ret);
                    // On failure only Ret and Name are written. The code below reads indices 0 to
                    // 5 of both value arrays, which would throw on the empty placeholders.
                    if (ret != 0) { DA.SetData(0, ret); DA.SetData(1, Name); return; }
                    
                    // Indices 0 to 2 are converted as translational stiffness and 3 to 5 as
                    // rotational stiffness. Each value is converted in a local and written back to
                    // its own slot, so the array keeps its six-entry layout.
                    double StartU1 = StartValue[0];
                    double StartU2 = StartValue[1];
                    double StartU3 = StartValue[2];
                    double StartR1 = StartValue[3];
                    double StartR2 = StartValue[4];
                    double StartR3 = StartValue[5];
                    Utilities.ConvertFromDefaultUnits(ref StartU1, Utilities.Unit.TranslationalStiffness);
                    Utilities.ConvertFromDefaultUnits(ref StartU2, Utilities.Unit.TranslationalStiffness);
                    Utilities.ConvertFromDefaultUnits(ref StartU3, Utilities.Unit.TranslationalStiffness);
                    Utilities.ConvertFromDefaultUnits(ref StartR1, Utilities.Unit.RotationalStiffness);
                    Utilities.ConvertFromDefaultUnits(ref StartR2, Utilities.Unit.RotationalStiffness);
                    Utilities.ConvertFromDefaultUnits(ref StartR3, Utilities.Unit.RotationalStiffness);
                    StartValue[0] = StartU1;
                    StartValue[1] = StartU2;
                    StartValue[2] = StartU3;
                    StartValue[3] = StartR1;
                    StartValue[4] = StartR2;
                    StartValue[5] = StartR3;

                    // The J-end array gets the same split: indices 0 to 2 translational, 3 to 5
                    // rotational.
                    double EndU1 = EndValue[0];
                    double EndU2 = EndValue[1];
                    double EndU3 = EndValue[2];
                    double EndR1 = EndValue[3];
                    double EndR2 = EndValue[4];
                    double EndR3 = EndValue[5];
                    Utilities.ConvertFromDefaultUnits(ref EndU1, Utilities.Unit.TranslationalStiffness);
                    Utilities.ConvertFromDefaultUnits(ref EndU2, Utilities.Unit.TranslationalStiffness);
                    Utilities.ConvertFromDefaultUnits(ref EndU3, Utilities.Unit.TranslationalStiffness);
                    Utilities.ConvertFromDefaultUnits(ref EndR1, Utilities.Unit.RotationalStiffness);
                    Utilities.ConvertFromDefaultUnits(ref EndR2, Utilities.Unit.RotationalStiffness);
                    Utilities.ConvertFromDefaultUnits(ref EndR3, Utilities.Unit.RotationalStiffness);
                    EndValue[0] = EndU1;
                    EndValue[1] = EndU2;
                    EndValue[2] = EndU3;
                    EndValue[3] = EndR1;
                    EndValue[4] = EndR2;
                    EndValue[5] = EndR3;

                    DA.SetData(0, ret);
                    DA.SetData(1, Name);

                    // The release flags need no conversion and go out as they came. The two
                    // stiffness arrays now hold converted values.
                    DA.SetDataList(2, II.ToList());
                    DA.SetDataList(3, JJ.ToList());
                    DA.SetDataList(4, StartValue.ToList());
                    DA.SetDataList(5, EndValue.ToList());
                    return;
                #endregion
                case Mode.EndLengthOffsets:
                    #region FrameObj Get End Length Offset | ELO | GetEndLengthOffset
                    bool AutoOffset = false;
                    double Length1 = 0;
                    double Length2 = 0;
                    double RZ = 0;

                    if (!DA.GetData(1, ref Name)) { return; }
                    
                    // AutoOffset and RZ come back unitless, so only the two lengths pass through
                    // length conversion below.
                    ret = Utilities.SapModel.FrameObj.GetEndLengthOffset(Name, ref AutoOffset, ref Length1, ref Length2, ref RZ);
                    Utilities.CheckRet(ret);

                    Utilities.ConvertFromDefaultUnits(ref Length1, Utilities.Unit.Length);
                    Utilities.ConvertFromDefaultUnits(ref Length2, Utilities.Unit.Length);

                    DA.SetData(0, ret);
                    DA.SetData(1, Name);
                    DA.SetData(2, AutoOffset);
                    DA.SetData(3, Length1);
                    DA.SetData(4, Length2);
                    DA.SetData(5, RZ);
                    return;
                #endregion
                case Mode.InsertionPoint:
                    #region FrameObj Get Insertion Point | IP | GetInsertionPoint
                    int CardinalPoint = 0;
                    bool Mirror2 = false;
                    bool StiffTransform = false;
                    double[] Offset1 = new double[0];
                    double[] Offset2 = new double[0];
                    string CSys = null;

                    if (!DA.GetData(1, ref Name)) { return; }

                    // Unlike the releases case, there is no early return on a nonzero ret. Both
                    // offset arrays are passed whole to the array form of ConvertFromDefaultUnits.
                    ret = Utilities.SapModel.FrameObj.GetInsertionPoint(Name, ref CardinalPoint, ref Mirror2, ref StiffTransform, ref Offset1, ref Offset2, ref CSys);
                    Utilities.CheckRet(ret);
                    Utilities.ConvertFromDefaultUnits(ref Offset1, Utilities.Unit.Length);
                    Utilities.ConvertFromDefaultUnits(ref Offset2, Utilities.Unit.Length);

                    DA.SetData(0, ret);
                    DA.SetData(1, Name);
                    DA.SetData(2, CardinalPoint);
                    DA.SetData(3, Mirror2);
                    DA.SetData(4, StiffTransform);
                    // The offset lists become outputs 5 and 6, and CSys follows as output 7.
                    DA.SetDataList(5, Offset1.ToList());
                    DA.SetDataList(6, Offset2.ToList());
                    DA.SetData(7, CSys);
                    return;
                #endregion
                case Mode.LocalAxes:
                    #region FrameObj Get Local Axes | A | GetLocalAxes
                    double Ang = 0;
                    bool Advanced = false;

                    if (!DA.GetData(1, ref Name)) { return; }

                    // Ang passes through the Angles conversion below. Advanced is a flag and goes
                    // out unchanged.
                    ret = Utilities.SapModel.FrameObj.GetLocalAxes(Name, ref Ang, ref Advanced);
                    Utilities.CheckRet(ret);
                    Utilities.ConvertFromDefaultUnits(ref Ang, Utilities.Unit.Angles);

                    DA.SetData(0, ret);
                    DA.SetData(1, Name);
                    DA.SetData(2, Ang);
                    DA.SetData(3, Advanced);
                    return;
                #endregion
                case Mode.OutputStations:
                    #region FrameObj Get Output Stations | OS | GetOutputStations
                    int MyType = 0;
                    double MaxSegSize = 0;
                    int MinSections = 0;
                    bool NoOutputAndDesignAtElementEnds = false;
                    bool NoOutputAndDesignAtPointLoads = false;

                    if (!DA.GetData(1, ref Name)) { return; }
                    
                    // MyType decides which of MaxSegSize and MinSections the model uses.
                    // MaxSegSize is converted whichever it is.
                    ret = Utilities.SapModel.FrameObj.GetOutputStations(Name, ref MyType, ref MaxSegSize, ref MinSections, ref NoOutputAndDesignAtElementEnds, ref NoOutputAndDesignAtPointLoads);
                    Utilities.CheckRet(ret);
                    Utilities.ConvertFromDefaultUnits(ref MaxSegSize, Utilities.Unit.Length);

                    DA.SetData(0, ret);
                    DA.SetData(1, Name);
                    DA.SetData(2, MyType);
                    DA.SetData(3, MaxSegSize);
                    DA.SetData(4, MinSections);
                    DA.SetData(5, NoOutputAndDesignAtElementEnds);
                    DA.SetData(6, NoOutputAndDesignAtPointLoads);
                    return;
                #endregion
                case Mode.TensionCompressionLimits:
                    #region FrameObj Get Tension-Compression Limits | T C L | GetTCLimits
                    bool LimitCompExist = false;
                    double LimitComp = 0;
                    bool LimitTensionExist = false;
                    double LimitTension = 0;

                    if (!DA.GetData(1, ref Name)) { return; }

                    // Both force limits are converted even when their exists flag is false.
                    ret = Utilities.SapModel.FrameObj.GetTCLimits(Name, ref LimitCompExist, ref LimitComp, ref LimitTensionExist, ref LimitTension);
                    Utilities.CheckRet(ret);
                    Utilities.ConvertFromDefaultUnits(ref LimitComp, Utilities.Unit.Force);
                    Utilities.ConvertFromDefaultUnits(ref LimitTension, Utilities.Unit.Force);

                    DA.SetData(0, ret);
                    DA.SetData(1, Name);
                    DA.SetData(2, LimitCompExist);
                    DA.SetData(3, LimitComp);
                    DA.SetData(4, LimitTensionExist);
                    DA.SetData(5, LimitTension);
                    return;
                #endregion
                case Mode.LineSprings:
                    #region FrameObj Get Line Springs | SAssign | GetSpringAssignment
                    string SpringProp = null;

                    if (!DA.GetData(1, ref Name)) { return; }

                    // Only a name comes back, so nothing needs conversion.
                    ret = Utilities.SapModel.FrameObj.GetSpringAssignment(Name, ref SpringProp);
                    Utilities.CheckRet(ret);

                    DA.SetData(0, ret);
                    DA.SetData(1, Name);
                    DA.SetData(2, SpringProp);
                    return;
                #endregion
                case Mode.AdditionalMass:
                    #region FrameObj Get Additional Mass
                    double MassOverL = 0;

                    if (!DA.GetData(1, ref Name)) { return; }

                    // MassOverL is converted with the Mass_Length factor before output.
                    ret = Utilities.SapModel.FrameObj.GetMass(Name, ref MassOverL);
                    Utilities.CheckRet(ret);
                    Utilities.ConvertFromDefaultUnits(ref MassOverL, Utilities.Unit.Mass_Length);

                    DA.SetData(0, ret);
                    DA.SetData(1, Name);
                    DA.SetData(2, MassOverL);
                    return;
                #endregion
                case Mode.PierLabel:
                    #region FrameObj Get Pier Label
                    string PierName = null;

                    if (!DA.GetData(1, ref Name)) { return; }

                    // GetPier returns the pier label through ref, and the string passes through
                    // untouched.
                    ret = Utilities.SapModel.FrameObj.GetPier(Name, ref PierName);
                    Utilities.CheckRet(ret);

                    DA.SetData(0, ret);
                    DA.SetData(1, Name);
                    DA.SetData(2, PierName);
                    return;
                #endregion
                case Mode.SpandrelLabel:
                    #region FrameObj Get Spandrel Label
                    string SpandrelName = null;

                    if (!DA.GetData(1, ref Name)) { return; }

                    // The spandrel label comes back through ref and goes out unconverted.
                    ret = Utilities.SapModel.FrameObj.GetSpandrel(Name, ref SpandrelName);
                    Utilities.CheckRet(ret);

                    DA.SetData(0, ret);
                    DA.SetData(1, Name);
                    DA.SetData(2, SpandrelName);
                    return;
                #endregion
                case Mode.ColumnSpliceOverwrite:
                    #region FrameObj Get Column Splice Overwrite
                    int SpliceOption = 0;
                    double Height = 0;

                    if (!DA.GetData(1, ref Name)) { return; }

                    // Height is converted as a length whatever SpliceOption is, even though only
                    // option 3 uses it.
                    ret = Utilities.SapModel.FrameObj.GetColumnSpliceOverwrite(Name, ref SpliceOption, ref Height);
                    Utilities.CheckRet(ret);
                    Utilities.ConvertFromDefaultUnits(ref Height, Utilities.Unit.Length);

                    DA.SetData(0, ret);
                    DA.SetData(1, Name);
                    DA.SetData(2, SpliceOption);
                    DA.SetData(3, Height);
                    return;
                #endregion
                case Mode.MaterialOverwrite:
                    #region FrameObj Get Material Overwrite | MO | GetMaterialOverwrite
                    if (!DA.GetData(1, ref Name)) { return; }

                    // Reuses the MatProp local declared before the switch. The result lands on
                    // output 2, which carries the PropName label in this mode.
                    ret = Utilities.SapModel.FrameObj.GetMaterialOverwrite(Name, ref MatProp);
                    Utilities.CheckRet(ret);

                    DA.SetData(0, ret);
                    DA.SetData(1, Name);
                    DA.SetData(2, MatProp);
                    return;
                    #endregion
            }
        }
    }
}
