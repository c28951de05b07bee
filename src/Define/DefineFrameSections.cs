/*
 * Writes one frame section property, or one set of rebar data, into the model reached through
 * Utilities.SapModel, using the CSi API setters on PropFrame. An integer stored under "Mode"
 * selects one of twelve kinds. The right-click menu changes that value, and UpdateParameters then
 * rebuilds the whole input and output list for the chosen kind. SolveInstance reads inputs by
 * fixed positions, and those positions must match the order in which UpdateParameters registered
 * them. It then calls the matching setter and writes the integer return code to the single output.
 * A Run toggle and the Utilities attachment check stand in front of every setter call. The shared
 * Utilities state (active object, conversion factors, SapModel) links this component to the rest
 * of the plugin.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CSiAPIv1;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Kudu;
using Kudu.Properties;
using System.Runtime.InteropServices;
using Grasshopper;
using Grasshopper.Kernel.Parameters;
using System.Windows.Forms;
using GH_IO.Serialization;

namespace Kudu.Define
{
    /// <summary>
    /// .NET object for GHA Define Frame Sections component
    /// </summary>
    public class DefineFrameSections : GH_Component, IGH_VariableParameterComponent
    {
        #region Component properties
        /// <summary>
        /// Passes the display name, nickname, description, tab and panel to Grasshopper. The base
        /// constructor goes on to call the registration hooks, which rebuild parameters for the
        /// stored mode. A brand-new component has no stored value yet, so it starts with the mode 0
        /// layout, Rectangular.
        /// </summary>
        public DefineFrameSections()
          : base("Define Frame Sections*", "DfnFrmSctns*",
              "CSiAPIv1.SapModel.PropFrame. Initializes a frame section property.",
              "Kudu", "%Define")
        {
            // The unit-system name returned here is not kept. The call is made once per component
            // instance, at creation.
            Utilities.GetRhinoDocUnitSystemName();
        }
        //Object for component GUID
        public override Guid ComponentGuid => new Guid("07907bd4-0714-4ec0-ba95-5a9a55e89097");
        /// <summary>
        /// Fetches the icon bitmap from the project resources on every get and applies transparency
        /// before handing it to Grasshopper.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                System.Drawing.Bitmap icon = Properties.Resources.DrawBeamColumnBraceObjects;
                // MakeTransparent with no argument clears the bitmap's default transparent colour,
                // so the icon background does not draw as a solid block.
                icon.MakeTransparent();
                return icon;
            }
        }
        //Exposure property to show component in SAP2000 library
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        #endregion

        #region Modes and Menu Items
        /// <summary>
        /// SetMode stores these members as plain integers, Rectangular 0 through RebarDataBeam 11,
        /// and GetMode and Read cast them back. Inserting or reordering members therefore changes
        /// which mode a saved document reopens in. Declaration order is also the order of the
        /// right-click menu.
        /// </summary>
        public enum Mode
        {
            Rectangular,
            Circular,
            Tee,
            IWideFlange,
            Channel,
            BoxTube,
            Pipe,
            Nonprismatic,
            /// <summary>
            /// Builds a list of existing section names for automatic selection rather than defining
            /// geometry, so its layout has no material, dimensions or colour.
            /// </summary>
            AutoselectList,
            General,
            /// <summary>
            /// The two rebar modes attach reinforcement data to a named section. Their layouts
            /// carry no colour, notes or GUID inputs.
            /// </summary>
            RebarDataColumn,
            RebarDataBeam
        }
        /// <summary>
        /// GetValue returns the integer saved under "Mode", or the supplied 0 when nothing is
        /// stored. The cast does no range check: a stored 3 gives IWideFlange, while a number
        /// outside 0 to 11 gives a Mode that matches no switch case anywhere in the class.
        /// </summary>
        private Mode GetMode()
        {
            return (Mode)GetValue("Mode", 0);
        }
        /// <summary>
        /// Enum.GetValues lists members sorted by their underlying values. Mode uses default
        /// sequential numbering, so this is declaration order, which fixes the menu order. A type
        /// argument that is not an enum makes GetValues throw ArgumentException.
        /// </summary>
        public static IEnumerable<T> GetEnumValues<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }
        /// <summary>
        /// Supplies the text of each menu entry and the Message caption under the component. A
        /// value outside the twelve members falls through every case and returns null.
        /// </summary>
        private static string GetModeName(Mode mode)
        {
            switch (mode)
            {
                case Mode.Rectangular:
                    return "Rectangular";
                case Mode.Circular:
                    return "Circular";
                case Mode.Tee:
                    return "Tee";
                case Mode.IWideFlange:
                    return "I Wide Flange";
                case Mode.Channel:
                    return "Channel";
                case Mode.BoxTube:
                    return "Box Tube";
                case Mode.Pipe:
                    return "Pipe";
                case Mode.Nonprismatic:
                    return "Nonprismatic";
                case Mode.AutoselectList:
                    return "Autoselect List";
                case Mode.General:
                    return "General";
                case Mode.RebarDataColumn:
                    return "Rebar Data Column";
                case Mode.RebarDataBeam:
                    return "Rebar Data Beam";
            }
            return null;
        }
        /// <summary>
        /// Supplies the tooltip for each mode menu entry. As with GetModeName, an undefined value
        /// returns null, and the menu code replaces that with an empty string.
        /// </summary>
        private static string GetModeDescription(Mode mode)
        {
            switch (mode)
            {
                case Mode.Rectangular:
                    return "CSiAPIv1.SapModel.PropFrame.SetRectangle(). Initializes a solid rectangular frame " +
                          "section property. If this function is called for an existing frame section " +
                          "property, all items for the section are reset to their default value.";

                case Mode.Circular:
                    return "CSiAPIv1.SapModel.PropFrame.SetCircle(). Initializes a solid circular frame section" +
                           " property. If this function is called for an existing frame section property, all " +
                           "items for the section are reset to their default value.";

                case Mode.Tee:
                    return "CSiAPIv1.SapModel.PropFrame.SetConcreteTee().";

                case Mode.IWideFlange:
                    return "CSiAPIv1.SapModel.PropFrame.SetISection().";

                case Mode.Channel:
                    return "CSiAPIv1.SapModel.PropFrame.SetChannel().";

                case Mode.BoxTube:
                    return "CSiAPIv1.SapModel.PropFrame.SetTube().";

                case Mode.Pipe:
                    return "CSiAPIv1.SapModel.PropFrame.SetPipe().";

                case Mode.Nonprismatic:
                    return "CSiAPIv1.SapModel.PropFrame.SetNonPrismatic().";

                case Mode.AutoselectList:
                    return "CSiAPIv1.SapModel.PropFrame.SetAutoSelectSteel().";

                case Mode.General:
                    return "CSiAPIv1.SapModel.PropFrame.SetGeneral().";

                case Mode.RebarDataColumn:
                    return "CSiAPIv1.SapModel.PropFrame.SetRebarColumn(). Assigns column rebar data to frame sections.";

                case Mode.RebarDataBeam:
                    return "CSiAPIv1.SapModel.PropFrame.SetRebarBeam(). Assigns beam rebar data to frame sections.";
            }
            return null;
        }

        /// <summary>
        /// Adds one checkable entry per Mode to the component's context menu and ticks the entry
        /// that matches the stored mode. All entries share Menu_changeMode as their click handler.
        /// </summary>
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            // The stored mode is read once before the loop, so every entry is compared against the
            // same value.
            Mode currentMode = GetMode();
            foreach (Mode mode in GetEnumValues<Mode>())
            {
                // The arguments after the handler are enabled = true and checked = whether this
                // entry is the current mode.
                ToolStripMenuItem item = Menu_AppendItem(menu, GetModeName(mode), Menu_changeMode, true, currentMode == mode);
                // The null-coalescing fallback keeps the tooltip a string even for a mode with no
                // description.
                item.ToolTipText = GetModeDescription(mode) ?? "";
                // The Mode value itself rides on Tag, so the shared handler can tell which entry
                // was clicked without parsing its text.
                item.Tag = mode;
            }
        }

        /// <summary>
        /// Stores the mode as an int in the component's value table. Storing a value is the route
        /// by which Grasshopper calls ValuesChanged, which relabels the component.
        /// </summary>
        private void SetMode(Mode mode)
        {
            SetValue("Mode", (int)mode);
        }
        /// <summary>
        /// Runs after a stored value changes and sets the caption to the new mode's label. For
        /// example, switching to IWideFlange shows "I Wide Flange" under the component.
        /// </summary>
        protected override void ValuesChanged()
        {
            Message = GetModeName(GetMode());

            // Messages from the last solve describe the old layout, so they are cleared on the
            // component and on every current input before the new mode solves.
            ClearRuntimeMessages();
            foreach (IGH_Param param in Params.Input)
                param.ClearRuntimeMessages();
        }
        /// <summary>
        /// Click handler for every mode entry; the new mode comes from the clicked item's Tag.
        /// </summary>
        private void Menu_changeMode(object sender, EventArgs e)
        {
            Mode oldMode = GetMode();
            Mode newMode = (Mode)((ToolStripMenuItem)sender).Tag;
            // Clicking the already-ticked mode returns here, so existing wires are kept and no
            // undo record or recompute happens.
            if (oldMode == newMode) return;

            // The undo record is taken before anything changes, so undo can bring back the
            // previous parameters together with the previous mode.
            RecordUndoEvent("Change mode");
            // The layout is rebuilt before the mode is stored. UpdateParameters clears every
            // existing parameter, so wires on the old inputs are dropped even when an input of the
            // same name reappears in the new layout.
            UpdateParameters(newMode);
            // Storing the mode after the rebuild triggers ValuesChanged, which updates the caption
            // and clears messages on the freshly registered inputs.
            SetMode(newMode);
            // Passing true asks Grasshopper to recompute at once, so SolveInstance runs against
            // the new inputs. Nothing is sent to the model until Run receives true.
            ExpireSolution(true);
        }
        #endregion

        #region IGH_VariableParameterComponent implementation

        /// <summary>
        /// Returning false stops users from adding inputs or outputs through the zoomable
        /// interface, so the layout comes from UpdateParameters alone.
        /// </summary>
        public bool CanInsertParameter(GH_ParameterSide side, int index)
        {
            return false;
        }
        /// <summary>
        /// Removal is refused in the same way, so a mode's layout cannot be trimmed by hand.
        /// </summary>
        public bool CanRemoveParameter(GH_ParameterSide side, int index)
        {
            return false;
        }
        /// <summary>
        /// No parameter is built here. Because insertion is refused, parameters come from the
        /// static factory methods further down instead.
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
            // The mode is taken from the archive through Utilities.StoredMode, with 0 passed in,
            // because the component's own value table is refilled only by base.Read on the next
            // line. GetMode would still report the fresh instance's value at this point.
            UpdateParameters((Mode)Utilities.StoredMode(reader, 0));
            // base.Read's result is returned unchanged, so any failure to load the saved component
            // data is reported to Grasshopper as usual.
            return base.Read(reader);
        }
        /// <summary>
        /// Accepts any removal Grasshopper itself requests; the user-facing route is already closed
        /// by CanRemoveParameter.
        /// </summary>
        public bool DestroyParameter(GH_ParameterSide side, int index)
        {
            return true;
        }
        /// <summary>
        /// Left empty because each factory method sets Name, NickName, Description and Access
        /// itself, so nothing needs syncing after a layout change.
        /// </summary>
        public void VariableParameterMaintenance()
        {

        }

        #endregion

        #region Parameter Infrastructure

        /// <summary>
        /// Both registration hooks ignore their manager and call UpdateParameters, which clears and
        /// registers inputs and outputs together. Whichever hook runs last leaves one full copy of
        /// the current mode's layout.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            UpdateParameters(GetMode());
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // Repeats the same rebuild as the input hook. The Clear at the top of every case means
            // running it twice still ends with exactly one set of parameters.
            UpdateParameters(GetMode());
        }

        /// <summary>
        /// Every factory call builds a new parameter object, so a layout rebuilt after Params.Clear
        /// never reuses instances that were removed.
        /// </summary>
        internal static IGH_Param ParamRun()
        {
            Grasshopper.Kernel.Parameters.Param_Boolean param = new Grasshopper.Kernel.Parameters.Param_Boolean();
            param.Name = "Run?";
            param.NickName = "R?";
            param.Description = "Run?";
            param.Access = GH_ParamAccess.item;
            // Persistent data of false means an unwired Run input reads as false. SolveInstance
            // then returns before touching the model until a true value arrives.
            param.SetPersistentData(false);
            return param;
        }

        internal static IGH_Param ParamName()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "Name";
            param.NickName = "N";
            param.Description = "The name of an existing or new frame section property. If this is an existing property, " +
                                "that property is modified; otherwise, a new property is added.";
            param.Access = GH_ParamAccess.item;
            // A required input: when it has no data, Grasshopper flags it and GetData returns
            // false, and SolveInstance stops that iteration.
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamMatProp()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "MatProp";
            param.NickName = "MP";
            param.Description = "The name of the material property for the section.";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        /// <summary>
        /// T3 is registered by eight modes: Rectangular, Circular, Tee, IWideFlange, Channel,
        /// BoxTube, Pipe and General. It always sits at index 3 after Run, Name and MatProp.
        /// </summary>
        internal static IGH_Param ParamT3()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "T3";
            param.NickName = "T3";
            param.Description = string.Empty;
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        /// <summary>
        /// T2 appears in six layouts; Circular and Pipe leave it out, which shifts their later
        /// inputs down by one.
        /// </summary>
        internal static IGH_Param ParamT2()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "T2";
            param.NickName = "T2";
            param.Description = string.Empty;
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        /// <summary>
        /// Tf and Tw, the next two factories, are shared by Tee, IWideFlange, Channel and BoxTube
        /// at indices 5 and 6.
        /// </summary>
        internal static IGH_Param ParamTf()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "Tf";
            param.NickName = "Tf";
            param.Description = string.Empty;
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamTw()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "Tw";
            param.NickName = "Tw";
            param.Description = string.Empty;
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        /// <summary>
        /// T2b and Tfb appear only in the IWideFlange layout, at indices 7 and 8, right after Tw.
        /// </summary>
        internal static IGH_Param ParamT2b()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "T2b";
            param.NickName = "T2b";
            param.Description = string.Empty;
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamTfb()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "Tfb";
            param.NickName = "Tfb";
            param.Description = string.Empty;
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        /// <summary>
        /// TW differs from Tw only by case. It is the Pipe layout's second dimension and is read
        /// into its own variable, TW, at index 4.
        /// </summary>
        internal static IGH_Param ParamTW()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "TW";
            param.NickName = "TW";
            param.Description = "The wall thickness. [L]";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamColor()
        {
            Grasshopper.Kernel.Parameters.Param_Colour param = new Grasshopper.Kernel.Parameters.Param_Colour();
            param.Name = "Color";
            param.NickName = "C";
            param.Description = "The display color assigned to the property.";
            param.Access = GH_ParamAccess.item;
            // Optional input: SolveInstance ignores whether Color was read, so an unwired Color
            // leaves the declared default Color value to go to ConvertColorToInt.
            param.Optional = true;
            return param;
        }
        internal static IGH_Param ParamNotes()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "Notes";
            param.NickName = "N";
            param.Description = string.Empty;
            param.Access = GH_ParamAccess.item;
            // Optional input. An unwired Notes stays null, and null is passed as the notes
            // argument of the setter.
            param.Optional = true;
            return param;
        }
        internal static IGH_Param ParamGUID()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "GUID";
            param.NickName = "G";
            param.Description = "The GUID (global unique identifier), if any, assigned to the section. If this " +
                                "item is input as Default, the program assigns a GUID to the section.";
            param.Access = GH_ParamAccess.item;
            // Optional input. An unwired GUID stays null and is passed through to the setter as
            // null.
            param.Optional = true;
            return param;
        }
        internal static IGH_Param ParamNumberItems()
        {
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            // Only the Nonprismatic layout registers this input. AutoselectList computes its count
            // from the SectName list instead.
            param.Name = "NumberItems";
            param.NickName = "NI";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamStartSec()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "StartSec";
            param.NickName = "SS";
            param.Description = "This is a list of the names of the frame section properties at the start of each segment. Auto select " +
                                "lists and nonprismatic sections are not allowed in this list.";
            // List access makes Grasshopper hand over the whole branch as one list per solve
            // instead of iterating item by item.
            param.Access = GH_ParamAccess.list;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamEndSec()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "EndSec";
            param.NickName = "ES";
            param.Description = "This is a list of the names of the frame section properties at the end of each segment. Auto select" +
                                " lists and nonprismatic sections are not allowed in this list.";
            param.Access = GH_ParamAccess.list;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamLength()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "MyLength";
            param.NickName = "ML";
            param.Description = "This is a list that includes the length of each segment. The length may be variable or absolute as " +
                                "indicated by the MyType item. [L] when length is absolute.";
            param.Access = GH_ParamAccess.list;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamMyType()
        {
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            param.Name = "MyType";
            param.NickName = "MT";
            param.Description = "This is a list of either 1 or 2, indicating the length type for each segment.";
            param.Access = GH_ParamAccess.list;
            param.Optional = false;
            // The named values add right-click choices for 1 and 2.
            param.AddNamedValue("Variable(relative length), 1", 1);
            param.AddNamedValue("Absolute, 2", 2);
            // Persistent data of 1 makes an unwired MyType arrive as a one-element list containing
            // 1.
            param.SetPersistentData(1);
            return param;
        }
        internal static IGH_Param ParamEI33()
        {
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            param.Name = "EI33";
            param.NickName = "EI33";
            param.Description = "This is a list of 1, 2 or 3, indicating the variation type for EI33 in each segment: 1 = Linear, " +
                                "2 = Parabolic, 3 = Cubic.";
            // List input paired segment by segment with StartSec, EndSec, MyLength and MyType in
            // the Nonprismatic layout.
            param.Access = GH_ParamAccess.list;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamEI22()
        {
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            param.Name = "EI22";
            param.NickName = "EI22";
            param.Description = "This is a list of 1, 2 or 3, indicating the variation type for EI22 in each segment: 1 = Linear, " +
                                "2 = Parabolic, 3 = Cubic.";
            param.Access = GH_ParamAccess.list;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamSectName()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "SectName";
            param.NickName = "SN";
            param.Description = "This is a list of the names of the frame section properties included in the auto select list. Auto select " +
                                "lists and nonprismatic(variable) sections are not allowed in this list.";
            // List access: the whole list becomes the section array passed to SetAutoSelectSteel.
            param.Access = GH_ParamAccess.list;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamAutoStartSection()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "AutoStartSection";
            param.NickName = "ASS";
            param.Description = "This is either Median or the name of a frame section property in the SectName list. It is the starting " +
                                "section for the auto select list.";
            // Item access, so a list of start sections on this input makes Grasshopper run
            // SolveInstance once per item.
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamArea()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "Area";
            param.NickName = "A";
            param.Description = "The cross-sectional area. [L2]";
            param.Access = GH_ParamAccess.item;
            // Area and the eleven property factories after it (As2 through R33) are used only by
            // the General layout, at indices 5 to 16.
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamAS2()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "As2";
            param.NickName = "As2";
            param.Description = "The shear area for forces in the section local 2-axis direction. [L2]";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamAS3()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "As3";
            param.NickName = "As3";
            param.Description = "The shear area for forces in the section local 3-axis direction. [L2]";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamTorsion()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "Torsion";
            param.NickName = "T";
            param.Description = "The torsional constant. [L4]";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamI22()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "I22";
            param.NickName = "I22";
            param.Description = "The moment of inertia for bending about the local 2 axis. [L4]";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamI33()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "I33";
            param.NickName = "I33";
            param.Description = "The moment of inertia for bending about the local 3 axis. [L4]";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamS22()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "S22";
            param.NickName = "S22";
            param.Description = "The section modulus for bending about the local 2 axis. [L3]";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamS33()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "S33";
            param.NickName = "S33";
            param.Description = "The section modulus for bending about the local 3 axis. [L3]";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamZ22()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "Z22";
            param.NickName = "Z22";
            param.Description = "The plastic modulus for bending about the local 2 axis. [L3]";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamZ33()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "Z33";
            param.NickName = "Z33";
            param.Description = "The plastic modulus for bending about the local 3 axis. [L3]";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamR22()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "R22";
            param.NickName = "R22";
            param.Description = "The radius of gyration about the local 2 axis. [L]";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamR33()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "R33";
            param.NickName = "R33";
            param.Description = "The radius of gyration about the local 3 axis. [L]";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamMatPropLong()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "MatPropLong";
            param.NickName = "MPL";
            param.Description = "The name of the rebar material property for the longitudinal rebar.";
            param.Access = GH_ParamAccess.item;
            // MatPropLong and MatPropConfine occupy indices 2 and 3 in both rebar layouts, where
            // MatProp would sit in the shape layouts.
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamMatPropConfine()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "MatPropConfine";
            param.NickName = "MPC";
            param.Description = "The name of the rebar material property for the confinement rebar.";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamPattern()
        {
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            param.Name = "Pattern";
            param.NickName = "P";
            param.Description = "This is either 1 or 2, indicating the rebar configuration. 1. Rectangular; 2. Circular. For circular frame " +
                                "section properties this item must be 2; otherwise an error is returned.";
            param.Access = GH_ParamAccess.item;
            param.AddNamedValue("Rectangular, 1", 1);
            param.AddNamedValue("Circular, 2", 2);
            // Persistent data of 1 means an unwired Pattern still reads successfully, as 1, so its
            // required check in SolveInstance passes.
            param.SetPersistentData(1);
            return param;
        }
        internal static IGH_Param ParamConfineType()
        {
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            param.Name = "ConfineType";
            param.NickName = "CT";
            param.Description = "This is either 1 or 2, indicating the confinement bar type. 1. Ties; 2. Spiral. This item applies only when " +
                                "Pattern = 2. If Pattern = 1, the confinement bar type is assumed to be ties.";
            param.Access = GH_ParamAccess.item;
            param.AddNamedValue("Ties, 1", 1);
            param.AddNamedValue("Spiral, 2", 2);
            // Likewise defaults to 1, so an unwired ConfineType passes its required read with the
            // value 1.
            param.SetPersistentData(1);
            return param;
        }
        internal static IGH_Param ParamCover()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "Cover";
            param.NickName = "C";
            param.Description = "The clear cover for the confinement steel (ties). In the special case of circular " +
                                "reinforcement in a rectangular column, this is the minimum clear cover. [L]";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamNumberCBars()
        {
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            param.Name = "NumberCBars";
            param.NickName = "NCB";
            param.Description = "This item applies to a circular rebar configuration, Pattern = 2. It is the total number of longitudinal " +
                                "reinforcing bars in the column.";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamNumberR3Bars()
        {
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            param.Name = "NumberR3Bars";
            param.NickName = "NR3B";
            param.Description = "This item applies to a rectangular rebar configuration, Pattern = 1. It is the number of longitudinal " +
                                "bars (including the corner bar) on each face of the column that is parallel to the local 3-axis of the " +
                                "column.";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamNumberR2Bars()
        {
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            param.Name = "NumberR2Bars";
            param.NickName = "NR2B";
            param.Description = "This item applies to a rectangular rebar configuration, Pattern = 1. It is the number of longitudinal " +
                                "bars (including the corner bar) on each face of the column that is parallel to the local 2-axis of the " +
                                "column.";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamRebarSize()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "RebarSize";
            param.NickName = "RS";
            param.Description = "The rebar name for the longitudinal rebar in the column.";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamTieSize()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "TieSize";
            param.NickName = "TS";
            param.Description = "The rebar name for the confinement rebar in the column.";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamTieSpacingLongit()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "TieSpacingLongit";
            param.NickName = "TSL";
            param.Description = "The longitudinal spacing of the confinement bars (ties). [L]";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamNumber2DirTieBars()
        {
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            param.Name = "Number2DirTieBars";
            param.NickName = "N2DTB";
            param.Description = "This item applies to a rectangular reinforcing configuration, Pattern = 1. It is the number of confinement " +
                                "bars (tie legs) running in the local 2-axis direction of the column.";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamNumber3DirTieBars()
        {
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            param.Name = "Number3DirTieBars";
            param.NickName = "N3DTB";
            param.Description = "This item applies to a rectangular reinforcing configuration, Pattern = 1. It is the number of confinement " +
                                "bars (tie legs) running in the local 3-axis direction of the column.";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamToBeDesigned()
        {
            Grasshopper.Kernel.Parameters.Param_Boolean param = new Grasshopper.Kernel.Parameters.Param_Boolean();
            param.Name = "ToBeDesigned";
            param.NickName = "TBD";
            param.Description = "If this item is True, the column longitudinal rebar is to be designed; otherwise it is to be checked.";
            param.Access = GH_ParamAccess.item;
            // Required boolean with no persistent default, so it must be wired for the column
            // rebar call to run.
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamCoverTop()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "CoverTop";
            param.NickName = "CT";
            param.Description = "The distance from the top of the beam to the centroid of the top longitudinal reinforcement. [L]";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamCoverBot()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "CoverBot";
            param.NickName = "CB";
            param.Description = "The distance from the bottom of the beam to the centroid of the bottom longitudinal reinforcement. [L]";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamTopLeftArea()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "TopLeftArea";
            param.NickName = "TLA";
            param.Description = "The total area of longitudinal reinforcement at the top left end of the beam. [L2]";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamTopRightArea()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "TopRightArea";
            param.NickName = "TRA";
            param.Description = "The total area of longitudinal reinforcement at the top right end of the beam. [L2]";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamBotLeftArea()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "BotLeftArea";
            param.NickName = "BLA";
            param.Description = "The total area of longitudinal reinforcement at the bottom left end of the beam. [L2]";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamBotRightArea()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "BotRightArea";
            param.NickName = "BRA";
            param.Description = "The total area of longitudinal reinforcement at the bottom right end of the beam. [L2]";
            param.Access = GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }
        internal static IGH_Param ParamRet()
        {
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            param.Name = "Ret";
            param.NickName = "R";
            // The only output in every layout; SolveInstance writes the setter's return code to it
            // at index 0.
            param.Description = "Returns zero if the section property is successfully initialized; otherwise it returns a nonzero value.";
            param.Access = GH_ParamAccess.item;
            return param;
        }

        /// <summary>
        /// Every case clears all parameters, registers Run as input 0 and Ret as the single output.
        /// The order of the calls in between is the index contract that SolveInstance reads by. For
        /// example, Rectangular gives Name 1, MatProp 2, T3 3, T2 4, Color 5, Notes 6, GUID 7.
        /// </summary>
        private void UpdateParameters(Mode mode)
        {
            switch (mode)
            {
                case Mode.Rectangular:
                    Params.Clear();
                    Params.RegisterInputParam(ParamRun());
                    Params.RegisterInputParam(ParamName());
                    Params.RegisterInputParam(ParamMatProp());
                    Params.RegisterInputParam(ParamT3());
                    Params.RegisterInputParam(ParamT2());
                    Params.RegisterInputParam(ParamColor());
                    Params.RegisterInputParam(ParamNotes());
                    Params.RegisterInputParam(ParamGUID());
                    Params.RegisterOutputParam(ParamRet());
                    break;
                // Circular has no T2, so Color moves to index 4, Notes to 5 and GUID to 6,
                // matching the Circular branch of SolveInstance.
                case Mode.Circular:
                    Params.Clear();
                    Params.RegisterInputParam(ParamRun());
                    Params.RegisterInputParam(ParamName());
                    Params.RegisterInputParam(ParamMatProp());
                    Params.RegisterInputParam(ParamT3());
                    Params.RegisterInputParam(ParamColor());
                    Params.RegisterInputParam(ParamNotes());
                    Params.RegisterInputParam(ParamGUID());
                    Params.RegisterOutputParam(ParamRet());
                    break;
                case Mode.Tee:
                    Params.Clear();
                    Params.RegisterInputParam(ParamRun());
                    Params.RegisterInputParam(ParamName());
                    Params.RegisterInputParam(ParamMatProp());
                    Params.RegisterInputParam(ParamT3());
                    Params.RegisterInputParam(ParamT2());
                    Params.RegisterInputParam(ParamTf());
                    Params.RegisterInputParam(ParamTw());
                    Params.RegisterInputParam(ParamColor());
                    Params.RegisterInputParam(ParamNotes());
                    Params.RegisterInputParam(ParamGUID());
                    Params.RegisterOutputParam(ParamRet());
                    break;
                // IWideFlange adds T2b at 7 and Tfb at 8, pushing Color, Notes and GUID to 9, 10
                // and 11.
                case Mode.IWideFlange:
                    Params.Clear();
                    Params.RegisterInputParam(ParamRun());
                    Params.RegisterInputParam(ParamName());
                    Params.RegisterInputParam(ParamMatProp());
                    Params.RegisterInputParam(ParamT3());
                    Params.RegisterInputParam(ParamT2());
                    Params.RegisterInputParam(ParamTf());
                    Params.RegisterInputParam(ParamTw());
                    Params.RegisterInputParam(ParamT2b());
                    Params.RegisterInputParam(ParamTfb());
                    Params.RegisterInputParam(ParamColor());
                    Params.RegisterInputParam(ParamNotes());
                    Params.RegisterInputParam(ParamGUID());
                    Params.RegisterOutputParam(ParamRet());
                    break;
                case Mode.Channel:
                    Params.Clear();
                    Params.RegisterInputParam(ParamRun());
                    Params.RegisterInputParam(ParamName());
                    Params.RegisterInputParam(ParamMatProp());
                    Params.RegisterInputParam(ParamT3());
                    Params.RegisterInputParam(ParamT2());
                    Params.RegisterInputParam(ParamTf());
                    Params.RegisterInputParam(ParamTw());
                    Params.RegisterInputParam(ParamColor());
                    Params.RegisterInputParam(ParamNotes());
                    Params.RegisterInputParam(ParamGUID());
                    Params.RegisterOutputParam(ParamRet());
                    break;
                case Mode.BoxTube:
                    Params.Clear();
                    Params.RegisterInputParam(ParamRun());
                    Params.RegisterInputParam(ParamName());
                    Params.RegisterInputParam(ParamMatProp());
                    Params.RegisterInputParam(ParamT3());
                    Params.RegisterInputParam(ParamT2());
                    Params.RegisterInputParam(ParamTf());
                    Params.RegisterInputParam(ParamTw());
                    Params.RegisterInputParam(ParamColor());
                    Params.RegisterInputParam(ParamNotes());
                    Params.RegisterInputParam(ParamGUID());
                    Params.RegisterOutputParam(ParamRet());
                    break;
                // Pipe uses TW at index 4 in place of T2, leaving Color, Notes and GUID at 5, 6
                // and 7.
                case Mode.Pipe:
                    Params.Clear();
                    Params.RegisterInputParam(ParamRun());
                    Params.RegisterInputParam(ParamName());
                    Params.RegisterInputParam(ParamMatProp());
                    Params.RegisterInputParam(ParamT3());
                    Params.RegisterInputParam(ParamTW());
                    Params.RegisterInputParam(ParamColor());
                    Params.RegisterInputParam(ParamNotes());
                    Params.RegisterInputParam(ParamGUID());
                    Params.RegisterOutputParam(ParamRet());
                    break;
                // Nonprismatic has no material input. NumberItems takes index 2, the six list
                // inputs fill 3 to 8, and Color, Notes and GUID take 9 to 11.
                case Mode.Nonprismatic:
                    Params.Clear();
                    Params.RegisterInputParam(ParamRun());
                    Params.RegisterInputParam(ParamName());
                    Params.RegisterInputParam(ParamNumberItems());
                    Params.RegisterInputParam(ParamStartSec());
                    Params.RegisterInputParam(ParamEndSec());
                    Params.RegisterInputParam(ParamLength());
                    Params.RegisterInputParam(ParamMyType());
                    Params.RegisterInputParam(ParamEI33());
                    Params.RegisterInputParam(ParamEI22());
                    Params.RegisterInputParam(ParamColor());
                    Params.RegisterInputParam(ParamNotes());
                    Params.RegisterInputParam(ParamGUID());
                    Params.RegisterOutputParam(ParamRet());
                    break;
                // AutoselectList registers no material, dimensions or colour. SectName is 2,
                // AutoStartSection 3, Notes 4 and GUID 5.
                case Mode.AutoselectList:
                    Params.Clear();
                    Params.RegisterInputParam(ParamRun());
                    Params.RegisterInputParam(ParamName());
                    Params.RegisterInputParam(ParamSectName());
                    Params.RegisterInputParam(ParamAutoStartSection());
                    Params.RegisterInputParam(ParamNotes());
                    Params.RegisterInputParam(ParamGUID());
                    Params.RegisterOutputParam(ParamRet());
                    break;
                // General needs sixteen required values at indices 1 to 16 (name, material, two
                // depths and twelve section properties), so Color lands at 17.
                case Mode.General:
                    Params.Clear();
                    Params.RegisterInputParam(ParamRun());
                    Params.RegisterInputParam(ParamName());
                    Params.RegisterInputParam(ParamMatProp());
                    Params.RegisterInputParam(ParamT3());
                    Params.RegisterInputParam(ParamT2());
                    Params.RegisterInputParam(ParamArea());
                    Params.RegisterInputParam(ParamAS2());
                    Params.RegisterInputParam(ParamAS3());
                    Params.RegisterInputParam(ParamTorsion());
                    Params.RegisterInputParam(ParamI22());
                    Params.RegisterInputParam(ParamI33());
                    Params.RegisterInputParam(ParamS22());
                    Params.RegisterInputParam(ParamS33());
                    Params.RegisterInputParam(ParamZ22());
                    Params.RegisterInputParam(ParamZ33());
                    Params.RegisterInputParam(ParamR22());
                    Params.RegisterInputParam(ParamR33());
                    Params.RegisterInputParam(ParamColor());
                    Params.RegisterInputParam(ParamNotes());
                    Params.RegisterInputParam(ParamGUID());
                    Params.RegisterOutputParam(ParamRet());
                    break;
                // The column rebar layout has fifteen inputs after Run, all read as required, with
                // no colour, notes or GUID.
                case Mode.RebarDataColumn:
                    Params.Clear();
                    Params.RegisterInputParam(ParamRun());
                    Params.RegisterInputParam(ParamName());
                    Params.RegisterInputParam(ParamMatPropLong());
                    Params.RegisterInputParam(ParamMatPropConfine());
                    Params.RegisterInputParam(ParamPattern());
                    Params.RegisterInputParam(ParamConfineType());
                    Params.RegisterInputParam(ParamCover());
                    Params.RegisterInputParam(ParamNumberCBars());
                    Params.RegisterInputParam(ParamNumberR3Bars());
                    Params.RegisterInputParam(ParamNumberR2Bars());
                    Params.RegisterInputParam(ParamRebarSize());
                    Params.RegisterInputParam(ParamTieSize());
                    Params.RegisterInputParam(ParamTieSpacingLongit());
                    Params.RegisterInputParam(ParamNumber2DirTieBars());
                    Params.RegisterInputParam(ParamNumber3DirTieBars());
                    Params.RegisterInputParam(ParamToBeDesigned());
                    Params.RegisterOutputParam(ParamRet());
                    break;
                // The beam rebar layout has nine inputs after Run, all required.
                case Mode.RebarDataBeam:
                    Params.Clear();
                    Params.RegisterInputParam(ParamRun());
                    Params.RegisterInputParam(ParamName());
                    Params.RegisterInputParam(ParamMatPropLong());
                    Params.RegisterInputParam(ParamMatPropConfine());
                    Params.RegisterInputParam(ParamCoverTop());
                    Params.RegisterInputParam(ParamCoverBot());
                    Params.RegisterInputParam(ParamTopLeftArea());
                    Params.RegisterInputParam(ParamTopRightArea());
                    Params.RegisterInputParam(ParamBotLeftArea());
                    Params.RegisterInputParam(ParamBotRightArea());
                    Params.RegisterOutputParam(ParamRet());
                    break;
            }
            // Tells Grasshopper the parameter list changed so it redraws the component around the
            // new inputs. It also runs when no case matched, in which case the earlier parameters
            // are still in place.
            Params.OnParametersChanged();
        }

        #endregion

        #region Initial Processing

        /// <summary>
        /// Runs once per solution before the SolveInstance iterations, so the setup here is shared
        /// by every iteration.
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();

            // Records this component as the active object in Utilities before any helper is used
            // during the solve.
            Utilities.SetGH_ActiveObject(this);

            // Conversion factors are set once per solution rather than per iteration; a false
            // result ends this method at this point.
            if (!Utilities.SetConversionFactors())
            {
                return;
            }
        }
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
        }
        #endregion

        #region Solution Processing

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Run is input 0 in every layout, so this gate works the same in all modes.
            // Grasshopper calls SolveInstance once per data iteration, so several Names on an item
            // input produce one setter call each.
            bool Run = false;
            if (!DA.GetData(0, ref Run)) return;
            // With no Run data, or Run false, the method returns before writing Ret, and the
            // output stays empty for that iteration.
            if (!Run) return;

            // No setter on Utilities.SapModel is reached unless IsAttached reports true.
            if (!Utilities.IsAttached())
                return;

            // Starts at 0, and 0 is what reaches the output when no mode branch matches.
            int ret = 0;

            #region Input.Variables

            //Primary variables
            string Name = null;
            // The variables for every mode are declared up front with neutral defaults. Each
            // branch fills only its own, and optional inputs left unread keep these values.
            string MatProp = null;
            double T3 = 0.0;
            double T2 = 0.0;
            double Tf = 0.0;
            double Tw = 0.0;
            double T2b = 0.0;
            double Tfb = 0.0;
            double TW = 0.0;
            // new Color() equals Color.Empty; it is the value converted when the optional Color
            // input has no data.
            Color color = new Color();

            //Other stuff
            string Notes = null;
            string GUID = null;
            int NumberItems = 0;
            // The lists start empty and are filled by GetDataList, which returns false when its
            // input has no data.
            List<string> StartSec = new List<string>();
            List<string> EndSec = new List<string>();
            List<double> MyLength = new List<double>();
            List<int> MyType = new List<int>();
            List<int> EI33 = new List<int>();
            List<int> EI22 = new List<int>();
            List<string> SectName = new List<string>();
            string AutoStartSection = null;
            double Area = 0.0;
            double AS2 = 0.0;
            double AS3 = 0.0;
            double Torsion = 0.0;
            double I22 = 0.0;
            double I33 = 0.0;
            double S22 = 0.0;
            double S33 = 0.0;
            double Z22 = 0.0;
            double Z33 = 0.0;
            double R22 = 0.0;
            double R33 = 0.0;
            string MatPropLong = null;
            string MatPropConfine = null;
            int Pattern = 0;
            int ConfineType = 0;
            double Cover = 0.0;
            int NumberCBars = 0;
            int NumberR3Bars = 0;
            int NumberR2Bars = 0;
            string RebarSize = null;
            string TieSize = null;
            double TieSpacingLongit = 0.0;
            int Number2DirTieBars = 0;
            int Number3DirTieBars = 0;
            bool ToBeDesigned = false;
            double CoverTop = 0.0;
            double CoverBot = 0.0;
            double TopLeftArea = 0.0;
            double TopRightArea = 0.0;
            double BotLeftArea = 0.0;
            double BotRightArea = 0.0;

            #endregion

            // The mode is read fresh on every iteration, and the indices in each branch mirror the
            // registration order UpdateParameters used for that mode.
            switch (GetMode())
            {
                case Mode.Rectangular:
                    // Required reads use the pattern if (!GetData) return: missing data ends the
                    // iteration before any setter call and leaves Ret unwritten.
                    if (!DA.GetData(1, ref Name)) return;
                    if (!DA.GetData(2, ref MatProp)) return;
                    if (!DA.GetData(3, ref T3)) return;
                    if (!DA.GetData(4, ref T2)) return;
                    // Optional reads ignore the return value, so missing Color, Notes or GUID fall
                    // back to the defaults declared above.
                    DA.GetData(5, ref color);
                    DA.GetData(6, ref Notes);
                    DA.GetData(7, ref GUID);
                    // The colour is turned into the int form the setter's colour argument takes.
                    int color1 = Utilities.ConvertColorToInt(color);
                    // SetRectangle receives T3 before T2, the same order as inputs 3 and 4.
                    ret = Utilities.SapModel.PropFrame.SetRectangle(Name, MatProp, T3, T2, color1, Notes, GUID);
                    // The return code goes to CheckRet before being written to the Ret output
                    // after the switch.
                    Utilities.CheckRet(ret);
                    break;
                case Mode.Circular:
                    if (!DA.GetData(1, ref Name)) return;
                    if (!DA.GetData(2, ref MatProp)) return;
                    if (!DA.GetData(3, ref T3)) return;
                    DA.GetData(4, ref color);
                    DA.GetData(5, ref Notes);
                    DA.GetData(6, ref GUID);
                    int color2 = Utilities.ConvertColorToInt(color);
                    // SetCircle takes T3 as its single dimension, which is why the Circular layout
                    // omits T2.
                    ret = Utilities.SapModel.PropFrame.SetCircle(Name, MatProp, T3, color2, Notes, GUID);
                    Utilities.CheckRet(ret);
                    break;
                case Mode.Tee:
                    if (!DA.GetData(1, ref Name)) return;
                    if (!DA.GetData(2, ref MatProp)) return;
                    if (!DA.GetData(3, ref T3)) return;
                    if (!DA.GetData(4, ref T2)) return;
                    if (!DA.GetData(5, ref Tf)) return;
                    if (!DA.GetData(6, ref Tw)) return;
                    DA.GetData(7, ref color);
                    DA.GetData(8, ref Notes);
                    DA.GetData(9, ref GUID);
                    int color3 = Utilities.ConvertColorToInt(color);
                    // SetTee takes T3, T2, Tf and Tw in the order of inputs 3 to 6.
                    ret = Utilities.SapModel.PropFrame.SetTee(Name, MatProp, T3, T2, Tf, Tw, color3, Notes, GUID);
                    Utilities.CheckRet(ret);
                    break;
                case Mode.IWideFlange:
                    if (!DA.GetData(1, ref Name)) return;
                    if (!DA.GetData(2, ref MatProp)) return;
                    if (!DA.GetData(3, ref T3)) return;
                    if (!DA.GetData(4, ref T2)) return;
                    if (!DA.GetData(5, ref Tf)) return;
                    if (!DA.GetData(6, ref Tw)) return;
                    if (!DA.GetData(7, ref T2b)) return;
                    if (!DA.GetData(8, ref Tfb)) return;
                    DA.GetData(9, ref color);
                    DA.GetData(10, ref Notes);
                    DA.GetData(11, ref GUID);
                    int color4 = Utilities.ConvertColorToInt(color);
                    // SetISection takes T3, T2, Tf, Tw, T2b and Tfb, the same order as inputs 3 to
                    // 8, then colour, notes and GUID.
                    ret = Utilities.SapModel.PropFrame.SetISection(Name, MatProp, T3, T2, Tf, Tw, T2b, Tfb, color4, Notes, GUID);
                    Utilities.CheckRet(ret);
                    break;
                case Mode.Channel:
                    if (!DA.GetData(1, ref Name)) return;
                    if (!DA.GetData(2, ref MatProp)) return;
                    if (!DA.GetData(3, ref T3)) return;
                    if (!DA.GetData(4, ref T2)) return;
                    if (!DA.GetData(5, ref Tf)) return;
                    if (!DA.GetData(6, ref Tw)) return;
                    DA.GetData(7, ref color);
                    DA.GetData(8, ref Notes);
                    DA.GetData(9, ref GUID);
                    int color5 = Utilities.ConvertColorToInt(color);
                    // Channel reads the same six leading inputs as Tee and BoxTube; only the
                    // setter differs.
                    ret = Utilities.SapModel.PropFrame.SetChannel(Name, MatProp, T3, T2, Tf, Tw, color5, Notes, GUID);
                    Utilities.CheckRet(ret);
                    break;
                case Mode.BoxTube:
                    if (!DA.GetData(1, ref Name)) return;
                    if (!DA.GetData(2, ref MatProp)) return;
                    if (!DA.GetData(3, ref T3)) return;
                    if (!DA.GetData(4, ref T2)) return;
                    if (!DA.GetData(5, ref Tf)) return;
                    if (!DA.GetData(6, ref Tw)) return;
                    DA.GetData(7, ref color);
                    DA.GetData(8, ref Notes);
                    DA.GetData(9, ref GUID);
                    int color6 = Utilities.ConvertColorToInt(color);
                    ret = Utilities.SapModel.PropFrame.SetTube(Name, MatProp, T3, T2, Tf, Tw, color6, Notes, GUID);
                    Utilities.CheckRet(ret);
                    break;
                case Mode.Pipe:
                    if (!DA.GetData(1, ref Name)) return;
                    if (!DA.GetData(2, ref MatProp)) return;
                    if (!DA.GetData(3, ref T3)) return;
                    // Pipe reads its second dimension into TW, the case-distinct variable, from
                    // index 4.
                    if (!DA.GetData(4, ref TW)) return;
                    DA.GetData(5, ref color);
                    DA.GetData(6, ref Notes);
                    DA.GetData(7, ref GUID);
                    int color7 = Utilities.ConvertColorToInt(color);
                    ret = Utilities.SapModel.PropFrame.SetPipe(Name, MatProp, T3, TW, color7, Notes, GUID);
                    Utilities.CheckRet(ret);
                    break;
                case Mode.Nonprismatic:
                    if (!DA.GetData(1, ref Name)) return;
                    // NumberItems is taken as the user supplies it. For example, a two-segment
                    // section would be wired as NumberItems 2 with two entries in each of the six
                    // lists, and the code passes both as given without comparing them.
                    if (!DA.GetData(2, ref NumberItems)) return;
                    if (!DA.GetDataList(3, StartSec)) return;
                    if (!DA.GetDataList(4, EndSec)) return;
                    if (!DA.GetDataList(5, MyLength)) return;
                    if (!DA.GetDataList(6, MyType)) return;
                    if (!DA.GetDataList(7, EI33)) return;
                    if (!DA.GetDataList(8, EI22)) return;
                    DA.GetData(9, ref color);
                    DA.GetData(10, ref Notes);
                    DA.GetData(11, ref GUID);
                    // The setter takes ref arrays, so each list is copied to an array. Anything
                    // the setter writes back lands in these local arrays and is not read
                    // afterwards.
                    string[] StartSecArray = StartSec.ToArray();
                    string[] EndSecArray = EndSec.ToArray();
                    double[] MyLengthArray = MyLength.ToArray();
                    int[] MyTypeArray = MyType.ToArray();
                    int[] EI33Array = EI33.ToArray();
                    int[] EI22Array = EI22.ToArray();
                    int color9 = Utilities.ConvertColorToInt(color);
                    // Colour, notes and GUID follow the six arrays in the call.
                    ret = Utilities.SapModel.PropFrame.SetNonPrismatic(Name, NumberItems, ref StartSecArray, ref EndSecArray, ref MyLengthArray, ref MyTypeArray, ref EI33Array, ref EI22Array, color9, Notes, GUID);
                    Utilities.CheckRet(ret);
                    break;
                case Mode.AutoselectList:
                    if (!DA.GetData(1, ref Name)) return;
                    // The whole SectName list is read at once, and an empty or unwired list ends
                    // the iteration here.
                    if (!DA.GetDataList(2, SectName)) return;
                    if (!DA.GetData(3, ref AutoStartSection)) return;
                    DA.GetData(4, ref Notes);
                    DA.GetData(5, ref GUID);
                    string[] SectNameArray = SectName.ToArray();
                    // The count comes from the list itself; for example, names S1, S2 and S3 give
                    // NumberItems 3, so the count and the array agree by construction.
                    NumberItems = SectName.Count();
                    // This setter takes no colour argument, matching the AutoselectList layout,
                    // which has no Color input.
                    ret = Utilities.SapModel.PropFrame.SetAutoSelectSteel(Name, NumberItems, ref SectNameArray, AutoStartSection, Notes, GUID);
                    Utilities.CheckRet(ret);
                    break;
                case Mode.General:
                    if (!DA.GetData(1, ref Name)) return;
                    if (!DA.GetData(2, ref MatProp)) return;
                    if (!DA.GetData(3, ref T3)) return;
                    if (!DA.GetData(4, ref T2)) return;
                    // The twelve section properties from Area through R33 are all required, so any
                    // single unwired one stops the iteration.
                    if (!DA.GetData(5, ref Area)) return;
                    if (!DA.GetData(6, ref AS2)) return;
                    if (!DA.GetData(7, ref AS3)) return;
                    if (!DA.GetData(8, ref Torsion)) return;
                    if (!DA.GetData(9, ref I22)) return;
                    if (!DA.GetData(10, ref I33)) return;
                    if (!DA.GetData(11, ref S22)) return;
                    if (!DA.GetData(12, ref S33)) return;
                    if (!DA.GetData(13, ref Z22)) return;
                    if (!DA.GetData(14, ref Z33)) return;
                    if (!DA.GetData(15, ref R22)) return;
                    if (!DA.GetData(16, ref R33)) return;
                    DA.GetData(17, ref color);
                    DA.GetData(18, ref Notes);
                    DA.GetData(19, ref GUID);
                    int color10 = Utilities.ConvertColorToInt(color);
                    // The arguments follow the input order: name, material, T3, T2, then the
                    // twelve properties, colour, notes and GUID.
                    ret = Utilities.SapModel.PropFrame.SetGeneral(Name, MatProp, T3, T2, Area, AS2, AS3, Torsion, I22, I33, S22, S33, Z22, Z33, R22, R33, color10, Notes, GUID);
                    Utilities.CheckRet(ret);
                    break;
                case Mode.RebarDataColumn:
                    if (!DA.GetData(1, ref Name)) return;
                    if (!DA.GetData(2, ref MatPropLong)) return;
                    if (!DA.GetData(3, ref MatPropConfine)) return;
                    // Pattern and ConfineType carry persistent defaults of 1, so these two reads
                    // succeed unwired, unlike the other required column inputs.
                    if (!DA.GetData(4, ref Pattern)) return;
                    if (!DA.GetData(5, ref ConfineType)) return;
                    if (!DA.GetData(6, ref Cover)) return;
                    // All three bar counts are read as required whatever the Pattern value, so
                    // each needs data even when the chosen configuration does not use it.
                    if (!DA.GetData(7, ref NumberCBars)) return;
                    if (!DA.GetData(8, ref NumberR3Bars)) return;
                    if (!DA.GetData(9, ref NumberR2Bars)) return;
                    if (!DA.GetData(10, ref RebarSize)) return;
                    if (!DA.GetData(11, ref TieSize)) return;
                    if (!DA.GetData(12, ref TieSpacingLongit)) return;
                    if (!DA.GetData(13, ref Number2DirTieBars)) return;
                    if (!DA.GetData(14, ref Number3DirTieBars)) return;
                    if (!DA.GetData(15, ref ToBeDesigned)) return;
                    // All fifteen values go to SetRebarColumn in input order.
                    ret = Utilities.SapModel.PropFrame.SetRebarColumn(Name, MatPropLong, MatPropConfine, Pattern, ConfineType, Cover, NumberCBars, NumberR3Bars, NumberR2Bars, RebarSize, TieSize, TieSpacingLongit, Number2DirTieBars, Number3DirTieBars, ToBeDesigned);
                    Utilities.CheckRet(ret);
                    break;
                case Mode.RebarDataBeam:
                    if (!DA.GetData(1, ref Name)) return;
                    if (!DA.GetData(2, ref MatPropLong)) return;
                    if (!DA.GetData(3, ref MatPropConfine)) return;
                    // Both covers and the four end areas are required; any missing one ends the
                    // iteration before SetRebarBeam.
                    if (!DA.GetData(4, ref CoverTop)) return;
                    if (!DA.GetData(5, ref CoverBot)) return;
                    if (!DA.GetData(6, ref TopLeftArea)) return;
                    if (!DA.GetData(7, ref TopRightArea)) return;
                    if (!DA.GetData(8, ref BotLeftArea)) return;
                    if (!DA.GetData(9, ref BotRightArea)) return;
                    ret = Utilities.SapModel.PropFrame.SetRebarBeam(Name,MatPropLong, MatPropConfine, CoverTop, CoverBot, TopLeftArea, TopRightArea, BotLeftArea, BotRightArea);
                    Utilities.CheckRet(ret);
                    break;
                // An undefined mode integer skips every read and setter, so Ret receives the
                // initial 0.
                default:
                    break;

            }
            // Reached only after a branch finishes without an early return. Ret is output 0 in
            // every layout, so the same index serves all modes.
            DA.SetData(0, ret);
        }
        #endregion
    }
}
