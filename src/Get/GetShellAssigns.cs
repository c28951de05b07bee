/*
 * Reads one kind of shell (area object) assignment from the attached model through
 * Utilities.SapModel.AreaObj and sends the result to Grasshopper outputs. The user picks which
 * assignment to read from the context menu. The choice is stored as the "Mode" value, and
 * UpdateParameters rebuilds inputs and outputs to match it. Every layout has Run and Name inputs
 * and Ret and Name outputs, plus one or two outputs for that mode, and SolveInstance writes to
 * them by index. Each solution runs BeforeSolveInstance (active object, conversion factors), then
 * SolveInstance per iteration, then AfterSolveInstance (present units when attached).
 */
using Grasshopper.Kernel.Parameters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GH_IO.Serialization;

namespace Kudu.Get
{
    /// <summary>
    /// Implements IGH_VariableParameterComponent so the parameter lists can be swapped at runtime,
    /// yet refuses every user add or remove request; the mode menu is the only thing that changes
    /// the layout.
    /// </summary>
    public class GetShellAssigns : Grasshopper.Kernel.GH_Component, Grasshopper.Kernel.IGH_VariableParameterComponent
    { 
        // The type of GetShellAssigns function to run.
        public enum Mode
        {
            /// <summary>
            /// GetMode casts the stored integer straight to this enum, so each member's position is
            /// its saved value. Reordering or inserting members changes which mode an existing file
            /// opens in. SectionProperty, at 0, is the default.
            /// </summary>
            SectionProperty,
            Openings,
            StiffnessModifiers,
            Diaphragms,
            LocalAxes,
            AreaSprings,
            AdditionalMass,
            PierLabel,
            SpandrelLabel,
            AutoEdgeConstraint,
            /// <summary>
            /// Reuses the PropName output parameter built for SectionProperty, so the two modes
            /// share an output name.
            /// </summary>
            MaterialOverwrite
        }

        // The list of DataTable Appendix strings for tables the user can get.
        List<string> tableDataAppendix;

        // Current display mode.
        int mmode = 0;      // Section Property

        /// <summary>
        /// Initializes a new instance of the GetShellAssigns class.
        /// </summary>
        public GetShellAssigns()
          : base("Get Shell Assigns*", "GtShllAssgns*", "CSiAPIv1.SapModel.AreaObj.",
              "Kudu", "?Get")
        {
            // Get Rhino document system of units.
            Utilities.GetRhinoDocUnitSystemName();
        }

        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// You can add image files to your project resources and access them like this:
        ///  return Resources.Kudu24x24;
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            // Loads the resource bitmap and makes its default transparent color transparent on
            // every access, then returns it for the ribbon and canvas.
            get
            {
                System.Drawing.Bitmap bitmap = Properties.Resources.AssignShell;
                bitmap.MakeTransparent();
                return bitmap;
            }
        }

        /// <summary>
        /// Places the component in the fifth group of its ribbon tab.
        /// </summary>
        public override Grasshopper.Kernel.GH_Exposure Exposure => Grasshopper.Kernel.GH_Exposure.quinary;
        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Grasshopper matches saved components to their class by this Guid, so changing it
            // stops existing files from loading this component.
            get { return new Guid("154c487d-8b26-4110-9167-48cce36721a7"); }
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            // Ignores pManager and builds the whole layout, inputs and outputs, for the current
            // mode. On a fresh component no Mode value is stored, so GetMode returns
            // SectionProperty.
            UpdateParameters(GetMode());
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            // UpdateParameters clears and re-registers both sides, so this second call rebuilds
            // the same layout the input registration already produced.
            UpdateParameters(GetMode());
        }

        // Updates the parameters based on the mode.
        void UpdateParameters(Mode mode)
        {
            // Every case clears both sides first, then registers Run at input 0 and Name at input
            // 1. SolveInstance reads those indices and writes outputs 0 to 2, or 0 to 3 for
            // LocalAxes, so the registration order here must match. A Mode value outside the enum
            // matches no case and leaves the parameters untouched.
            switch(mode)
            {
                case Mode.SectionProperty:
                    // Clearing both sides means new parameter objects are created for every mode
                    // switch, so the new layout always starts at index 0 on each side.
                    Params.Clear();

                    Params.RegisterInputParam(Run(), 0);                                // All
                    Params.RegisterInputParam(UniqueName(), 1);                         // All

                    // Ret is output 0 in every mode and carries the integer returned by the model
                    // call.
                    Params.RegisterOutputParam(Return());                               // All
                    // The same factory that builds the Name input serves as output 1, which echoes
                    // the name that was queried.
                    Params.RegisterOutputParam(UniqueName());                           // All
                    // Output 2 receives the property name returned by GetProperty.
                    Params.RegisterOutputParam(PropName());                             // SectionProperty
                    break;

                case Mode.Openings:
                    Params.Clear();

                    Params.RegisterInputParam(Run(), 0);                                // All
                    Params.RegisterInputParam(UniqueName(), 1);                         // All

                    Params.RegisterOutputParam(Return());                               // All
                    Params.RegisterOutputParam(UniqueName());                           // All
                    // Output 2 receives the boolean returned by GetOpening.
                    Params.RegisterOutputParam(IsOpening());                            // Openings
                    break;

                case Mode.StiffnessModifiers:
                    Params.Clear();

                    Params.RegisterInputParam(Run(), 0);                                // All
                    Params.RegisterInputParam(UniqueName(), 1);                         // All

                    Params.RegisterOutputParam(Return());                               // All
                    Params.RegisterOutputParam(UniqueName());                           // All
                    // Value is list-access, so SolveInstance fills output 2 with the whole
                    // modifier array in one SetDataList call.
                    Params.RegisterOutputParam(Value());                                // StiffnessModifiers
                    break;

                case Mode.Diaphragms:
                    Params.Clear();

                    Params.RegisterInputParam(Run(), 0);                                // All
                    Params.RegisterInputParam(UniqueName(), 1);                         // All

                    Params.RegisterOutputParam(Return());                               // All
                    Params.RegisterOutputParam(UniqueName());                           // All
                    // Output 2 receives the diaphragm name returned by GetDiaphragm.
                    Params.RegisterOutputParam(DiaphragmName());                        // Diaphragms
                    break;

                case Mode.LocalAxes:
                    Params.Clear();

                    Params.RegisterInputParam(Run(), 0);                                // All
                    Params.RegisterInputParam(UniqueName(), 1);                         // All

                    Params.RegisterOutputParam(Return());                               // All
                    Params.RegisterOutputParam(UniqueName());                           // All
                    // LocalAxes is the only mode with two mode-specific outputs. SolveInstance
                    // writes the converted angle to 2 and the advanced flag to 3.
                    Params.RegisterOutputParam(Ang());                                  // LocalAxes
                    Params.RegisterOutputParam(Advanced());                             // LocalAxes
                    break;

                case Mode.AreaSprings:
                    Params.Clear();

                    Params.RegisterInputParam(Run(), 0);                                // All
                    Params.RegisterInputParam(UniqueName(), 1);                         // All

                    Params.RegisterOutputParam(Return());                               // All
                    Params.RegisterOutputParam(UniqueName());                           // All
                    // Output 2 receives the spring property name returned by GetSpringAssignment.
                    Params.RegisterOutputParam(SpringProp());                           // AreaSprings
                    break;

                case Mode.AdditionalMass:
                    Params.Clear();

                    Params.RegisterInputParam(Run(), 0);                                // All
                    Params.RegisterInputParam(UniqueName(), 1);                         // All

                    Params.RegisterOutputParam(Return());                               // All
                    Params.RegisterOutputParam(UniqueName());                           // All
                    // Output 2 receives the mass after conversion from the model's default units.
                    Params.RegisterOutputParam(Mass());                                 // AdditionalMass
                    break;

                case Mode.PierLabel:
                    Params.Clear();

                    Params.RegisterInputParam(Run(), 0);                                // All
                    Params.RegisterInputParam(UniqueName(), 1);                         // All

                    Params.RegisterOutputParam(Return());                               // All
                    Params.RegisterOutputParam(UniqueName());                           // All
                    // Output 2 receives the pier name returned by GetPier.
                    Params.RegisterOutputParam(PierName());                             // PierLabel
                    break;

                case Mode.SpandrelLabel:
                    Params.Clear();

                    Params.RegisterInputParam(Run(), 0);                                // All
                    Params.RegisterInputParam(UniqueName(), 1);                         // All

                    Params.RegisterOutputParam(Return());                               // All
                    Params.RegisterOutputParam(UniqueName());                           // All
                    // Output 2 receives the spandrel name returned by GetSpandrel.
                    Params.RegisterOutputParam(SpandrelName());                         // SpandrelLabel
                    break;

                case Mode.AutoEdgeConstraint:
                    Params.Clear();

                    Params.RegisterInputParam(Run(), 0);                                // All
                    Params.RegisterInputParam(UniqueName(), 1);                         // All

                    Params.RegisterOutputParam(Return());                               // All
                    Params.RegisterOutputParam(UniqueName());                           // All
                    // Output 2 receives the boolean returned by GetEdgeConstraint.
                    Params.RegisterOutputParam(ConstraintExists());                     // AutoEdgeConstraint
                    break;

                case Mode.MaterialOverwrite:
                    Params.Clear();

                    Params.RegisterInputParam(Run(), 0);                                // All
                    Params.RegisterInputParam(UniqueName(), 1);                         // All

                    Params.RegisterOutputParam(Return());                               // All
                    Params.RegisterOutputParam(UniqueName());                           // All
                    // Output 2 receives the material name returned by GetMaterialOverwrite.
                    Params.RegisterOutputParam(PropName());                             // MaterialOverwrite
                    break;
            }

            // Needed to refresh components on canvas
            Params.OnParametersChanged();
        }

        // Provide Run Input
        internal static Grasshopper.Kernel.IGH_Param Run()
        {
            // Each factory call returns a new parameter object, because a Grasshopper parameter
            // can belong to only one component slot.
            Grasshopper.Kernel.Parameters.Param_Boolean param = new Grasshopper.Kernel.Parameters.Param_Boolean();
            param.Name = "Run?";
            param.NickName = "R?";
            param.Description = "Run?";
            param.Access = Grasshopper.Kernel.GH_ParamAccess.item;
            param.Optional = false;
            // Persistent false means an unwired Run input leaves SolveInstance returning before
            // any model call, so the component does nothing until Run is set to true.
            param.SetPersistentData(false);
            return param;
        }

        /// <summary>Provide Name Input</summary>
        /// <returns>Input Param</returns>
        internal static Grasshopper.Kernel.IGH_Param UniqueName()
        {
            // Required input; if no name arrives, SolveInstance returns before calling the model
            // and leaves the outputs empty.
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "Name";
            param.NickName = "N";
            param.Description = "The name of an existing area object or group, depending on the value of the ItemType item.";
            param.Access = Grasshopper.Kernel.GH_ParamAccess.item;
            param.Optional = false;
            return param;
        }

        /// <summary>Provide Section Property Name Input</summary>
        /// <returns>Input Param</returns>
        internal static Grasshopper.Kernel.IGH_Param PropName()
        {
            // Left non-optional by default and used only as an output in this class, so the access
            // and optional settings affect nothing here beyond its item access.
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "PropName";
            param.NickName = "P";
            param.Description = "This is None or the name of a area property to be assigned to the specified area object(s). None means that no property is assigned to the area object.";
            param.Access = Grasshopper.Kernel.GH_ParamAccess.item;
            return param;
        }


        /// <summary>Provide Item Type Input</summary>
        /// <returns>Input Param</returns>
        internal static Grasshopper.Kernel.IGH_Param ItemType()
        {
            // Integer parameter whose right-click menu offers the three named presets, with 0
            // stored as persistent data when nothing is wired.
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            param.Name = "ItemType";
            param.NickName = "I";
            param.Description = "This is one of the following items in the eItemType enumeration. If this item is Objects, the restraint assignment is made to the area object specified by the Name item. If this item is Group, the restraint assignment is made to all area objects in the group specified by the Name item. If this item is SelectedObjects, the restraint assignment is made to all selected area objects and the Name item is ignored.";
            param.Access = Grasshopper.Kernel.GH_ParamAccess.item;
            param.Optional = true;
            // Each named value shows its label in the parameter menu and sets the integer after it
            // when picked.
            param.AddNamedValue("Object, 0", 0);
            param.AddNamedValue("Group, 1", 1);
            param.AddNamedValue("SelectedObjects, 2", 2);
            param.SetPersistentData(0);
            return param;
        }

        /// <summary>Provide Open Input</summary>
        /// <returns>Input param</returns>
        internal static Grasshopper.Kernel.IGH_Param IsOpening()
        {
            // Boolean factory used as the Openings output.
            Grasshopper.Kernel.Parameters.Param_Boolean param = new Grasshopper.Kernel.Parameters.Param_Boolean();
            param.Name = "IsOpening";
            param.NickName = "IO";
            param.Description = "This item should be set to True if the specified area object(s) is to be an opening, otherwise it should be False.";
            param.Access = Grasshopper.Kernel.GH_ParamAccess.item;
            return param;
        }

        /// <summary>Provide Diaphragm Name Input</summary>
        /// <returns>Input Param</returns>
        internal static Grasshopper.Kernel.IGH_Param DiaphragmName()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "DiaphragmName";
            param.NickName = "DN";
            param.Description = "The name of an existing diaphragm.";
            param.Access = Grasshopper.Kernel.GH_ParamAccess.item;
            return param;
        }
        /// <summary>Provide Local Axes Angle Input</summary>
        /// <returns>Input Param</returns>
        internal static Grasshopper.Kernel.IGH_Param Ang()
        {
            // Plain number parameter; SolveInstance puts the angle here after converting it with
            // the Angles unit.
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "Ang";
            param.NickName = "A";
            param.Description = "This is the angle that the local 1 and 2 axes are rotated about the positive local 3 axis from the default orientation. The rotation for a positive angle appears counter clockwise when the local +3 axis is pointing toward you. [deg]";
            param.Access = Grasshopper.Kernel.GH_ParamAccess.item;
            return param;
        }

        /// <summary>Provide Advanced Local Axis Parameters Input</summary>
        /// <returns>Input Param</returns>
        internal static Grasshopper.Kernel.IGH_Param Advanced()
        {
            // Used as output 3 in LocalAxes mode, where SolveInstance writes the advanced flag
            // into it.
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "Advanced";
            param.NickName = "A";
            param.Description = "This item is True if the area object local axes orientation was obtained using advanced local axes parameters.";
            param.Access = Grasshopper.Kernel.GH_ParamAccess.item;
            return param;
        }

        /// <summary>Provide Spring Property Input</summary>
        /// <returns>Input Param</returns>
        internal static Grasshopper.Kernel.IGH_Param SpringProp()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "SpringProp";
            param.NickName = "SP";
            param.Description = "The name of an existing area spring property.";
            param.Access = Grasshopper.Kernel.GH_ParamAccess.item;
            return param;
        }

        /// <summary>Provide Mass Input</summary>
        /// <returns>Input Param</returns>
        internal static Grasshopper.Kernel.IGH_Param Mass()
        {
            // Number parameter used as the AdditionalMass output; its value is converted with the
            // Mass_Area unit before being set.
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "Mass";
            param.NickName = "M";
            param.Description = "";
            param.Access = Grasshopper.Kernel.GH_ParamAccess.item;
            return param;
        }

        /// <summary>Provide Pier Name Input</summary>
        /// <returns>Input Param</returns>
        internal static Grasshopper.Kernel.IGH_Param PierName()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "PierName";
            param.NickName = "PN";
            param.Description = "The name of the pier assignment, or 'None', to unset any assignment.";
            param.Access = Grasshopper.Kernel.GH_ParamAccess.item;
            return param;
        }

        /// <summary>Provide Spandrel Name Input</summary>
        /// <returns>Input Param</returns>
        internal static Grasshopper.Kernel.IGH_Param SpandrelName()
        {
            Grasshopper.Kernel.Parameters.Param_String param = new Grasshopper.Kernel.Parameters.Param_String();
            param.Name = "SpandrelName";
            param.NickName = "SN";
            param.Description = "The name of the spandrel assignment, or 'None', to unset any assignment.";
            param.Access = Grasshopper.Kernel.GH_ParamAccess.item;
            return param;
        }

        /// <summary>Provide Constraint Exists Input</summary>
        /// <returns>Input Param</returns>
        internal static Grasshopper.Kernel.IGH_Param ConstraintExists()
        {
            Grasshopper.Kernel.Parameters.Param_Boolean param = new Grasshopper.Kernel.Parameters.Param_Boolean();
            param.Name = "ConstraintExists";
            param.NickName = "CE";
            param.Description = "This item is True if an automatic edge constraint is generated by the program for the area object in the analysis model.";
            param.Access = Grasshopper.Kernel.GH_ParamAccess.item;
            return param;
        }

        /// <summary>Provide Mesh Option Input</summary>
        /// <returns>Input Param</returns>
        internal static Grasshopper.Kernel.IGH_Param MeshOptionInt()
        {
            // Integer input with item access; the description lists the accepted integers 0 to 5
            // and what each one selects.
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            param.Name = "MeshOption";
            param.NickName = "MO";
            param.Description = "0 = For Defining Rigid Diaphragm & Mass Only, 1 = No Auto Meshing, 2 = Mesh Nv x Nh, 3 = Auto Cookie Cut, 4 = Default, 5 = User Mesh";
            param.Access = Grasshopper.Kernel.GH_ParamAccess.item;
            return param;
        }

        /// <summary>Provide Mesh Option Input</summary>
        /// <returns>Input Param</returns>
        internal static Grasshopper.Kernel.IGH_Param MeshOptionString()
        {
            // Built the same way as MeshOptionInt: an integer parameter with the same name,
            // nickname and description.
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            param.Name = "MeshOption";
            param.NickName = "MO";
            param.Description = "0 = For Defining Rigid Diaphragm & Mass Only, 1 = No Auto Meshing, 2 = Mesh Nv x Nh, 3 = Auto Cookie Cut, 4 = Default, 5 = User Mesh";
            param.Access = Grasshopper.Kernel.GH_ParamAccess.item;
            return param;
        }

        /// <summary>Provide Vertical Sections Input</summary>
        /// <returns>Input Param</returns>
        internal static Grasshopper.Kernel.IGH_Param Nv()
        {
            // Integer input whose description ties it to MeshOption 2; Nh below is built the same
            // way.
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            param.Name = "Nv";
            param.NickName = "Nv";
            param.Description = "Number of vertical sections, only required if MeshOption = Mesh Nv x Nh";
            param.Access = Grasshopper.Kernel.GH_ParamAccess.item;
            return param;
        }

        /// <summary>Provide Horizontal Sections Input</summary>
        /// <returns>Input Param</returns>
        internal static Grasshopper.Kernel.IGH_Param Nh()
        {
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            param.Name = "Nh";
            param.NickName = "Nh";
            param.Description = "Number of horizontal sections, only required if MeshOption = Mesh Nv x Nh";
            param.Access = Grasshopper.Kernel.GH_ParamAccess.item;
            return param;
        }

        /// <summary>Provide Add Restraints Input</summary>
        /// <returns>Input Param</returns>
        internal static Grasshopper.Kernel.IGH_Param AddRestraints()
        {
            Grasshopper.Kernel.Parameters.Param_Boolean param = new Grasshopper.Kernel.Parameters.Param_Boolean();
            param.Name = "AddRestraints";
            param.NickName = "AR";
            param.Description = "";
            param.Access = Grasshopper.Kernel.GH_ParamAccess.item;
            // Persistent true means this input reads true until something is wired to it.
            param.SetPersistentData(true);
            return param;
        }

        /// <summary>Provide At Beams Input</summary>
        /// <returns>Input Param</returns>
        internal static Grasshopper.Kernel.IGH_Param AtBeams()
        {
            Grasshopper.Kernel.Parameters.Param_Boolean param = new Grasshopper.Kernel.Parameters.Param_Boolean();
            param.Name = "AtBeams";
            param.NickName = "AB";
            param.Description = "";
            param.Access = Grasshopper.Kernel.GH_ParamAccess.item;
            return param;
        }

        /// <summary>Provide At Walls Input</summary>
        /// <returns>Input Param</returns>
        internal static Grasshopper.Kernel.IGH_Param AtWalls()
        {
            Grasshopper.Kernel.Parameters.Param_Boolean param = new Grasshopper.Kernel.Parameters.Param_Boolean();
            param.Name = "AtWalls";
            param.NickName = "AW";
            param.Description = "";
            param.Access = Grasshopper.Kernel.GH_ParamAccess.item;
            return param;
        }

        /// <summary>Provide At Grids Input</summary>
        /// <returns>Input Param</returns>
        internal static Grasshopper.Kernel.IGH_Param AtGrids()
        {
            Grasshopper.Kernel.Parameters.Param_Boolean param = new Grasshopper.Kernel.Parameters.Param_Boolean();
            param.Name = "AtGrids";
            param.NickName = "AG";
            param.Description = "";
            param.Access = Grasshopper.Kernel.GH_ParamAccess.item;
            return param;
        }

        /// <summary>Provide Sub Mesh Input</summary>
        /// <returns>Input Param</returns>
        internal static Grasshopper.Kernel.IGH_Param SubMesh()
        {
            Grasshopper.Kernel.Parameters.Param_Boolean param = new Grasshopper.Kernel.Parameters.Param_Boolean();
            param.Name = "SubMesh";
            param.NickName = "SM";
            param.Description = "";
            param.Access = Grasshopper.Kernel.GH_ParamAccess.item;
            return param;
        }

        /// <summary>Provide Sub Mesh Size Input</summary>
        /// <returns>Input Param</returns>
        internal static Grasshopper.Kernel.IGH_Param SubMeshSize()
        {
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "SubMeshSize";
            param.NickName = "SMS";
            param.Description = "";
            param.Access = Grasshopper.Kernel.GH_ParamAccess.item;
            return param;
        }

        /// <summary>Provide Value Output</summary>
        /// <returns>Output Param</returns>
        internal static Grasshopper.Kernel.IGH_Param Value()
        {
            // List access, so one SetDataList call fills the output with every modifier in the
            // array, in array order.
            Grasshopper.Kernel.Parameters.Param_Number param = new Grasshopper.Kernel.Parameters.Param_Number();
            param.Name = "Value";
            param.NickName = "V";
            param.Description = "This is a list of ten unitless modifiers: Value(0) = Membrane f11 modifier; Value(1) = Membrane f22 modifier; Value(2) = Membrane f12 modifier; Value(3) = Bending m11 modifier; Value(4) = Bending m22 modifier; Value(5) = Bending m12 modifier; Value(6) = Shear v13 modifier; Value(7) = Shear v23 modifier; Value(8) = Mass modifier; Value(9) = Weight modifier.";
            param.Access = Grasshopper.Kernel.GH_ParamAccess.list;
            return param;
        }

        /// <summary>Provide Return Output</summary>
        /// <returns>Output Param</returns>
        internal static Grasshopper.Kernel.IGH_Param Return()
        {
            // Integer output on index 0 in every layout; SolveInstance sets it from the model
            // call's return value.
            Grasshopper.Kernel.Parameters.Param_Integer param = new Grasshopper.Kernel.Parameters.Param_Integer();
            param.Name = "Ret";
            param.NickName = "R";
            param.Description = "Returns zero if the data is successfully retrieved, otherwise it returns a nonzero value.";
            param.Access = Grasshopper.Kernel.GH_ParamAccess.item;
            return param;
        }

        // Get the mode with a default of SectionProperty.
        Mode GetMode()
        {
            // Reads the integer under "Mode" from the component's stored values, with 0 as the
            // fallback, and casts it without a range check. A stored 11, for example, would become
            // a Mode that no switch in this class matches: GetModeName would return null and
            // UpdateParameters would register nothing.
            return (Mode)GetValue("Mode", 0);
        }

        // Gets a list of values in the given Enum.
        public static IEnumerable<T> GetEnumValues<T>()
        {
            // Enum.GetValues returns the members in ascending value order, so the menu lists modes
            // in their declaration order, 0 to 10.
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        // Given a mode, return its display name.
        static string GetModeName(Mode mode)
        {
            // Supplies both the menu item text and the message shown under the component.
            switch (mode)
            {
                case Mode.SectionProperty:           return "Section Property";
                case Mode.Openings:                  return "Openings";
                case Mode.StiffnessModifiers:        return "Stiffness Modifiers";
                case Mode.Diaphragms:                return "Diaphragms";
                case Mode.LocalAxes:                 return "Local Axes";
                case Mode.AreaSprings:               return "Area Springs";
                case Mode.AdditionalMass:            return "Additional Mass";
                case Mode.PierLabel:                 return "Pier Label";
                case Mode.SpandrelLabel:             return "Spandrel Label";
                case Mode.AutoEdgeConstraint:        return "Auto Edge Constraint";
                case Mode.MaterialOverwrite:         return "Material Overwrite";

                // Only reached for an out-of-range Mode; callers get null, and the menu code
                // passes that straight to Menu_AppendItem as the item text.
                default: return null;
            }
        }

        // Given a mode, return its description.
        static string GetModeDescription(Mode mode)
        {
            // These strings are tooltip text only; nothing in this class calls the names they
            // contain.
            switch (mode)
            {
                case Mode.SectionProperty:           return "CSiAPIv1.SapModel.AreaObj.GetProperty()";
                case Mode.Openings:                  return "CSiAPIv1.SapModel.AreaObj.GetSOpening()";
                case Mode.StiffnessModifiers:        return "CSiAPIv1.SapModel.AreaObj.GetModifiers()";
                case Mode.Diaphragms:                return "CSiAPIv1.SapModel.AreaObj.GetDiaphram()";
                case Mode.LocalAxes:                 return "CSiAPIv1.SapModel.AreaObj.GetLocalAxes()";
                case Mode.AreaSprings:               return "CSiAPIv1.SapModel.AreaObj.GetSpringAssignments()";
                case Mode.AdditionalMass:            return "CSiAPIv1.SapModel.ShellObj.GetMass()";
                case Mode.PierLabel:                 return "CSiAPIv1.SapModel.AreaObj.GetPier()";
                case Mode.SpandrelLabel:             return "CSiAPIv1.SapModel.AreaObj.GetSpandrel()";
                case Mode.AutoEdgeConstraint:        return "CSiAPIv1.SapModel.AreaObj.GetEdgeConstraint()";
                case Mode.MaterialOverwrite:         return "CSiAPIv1.SapModel.AreaObj.GetMaterialOverwrite()";

                // A null here is turned into an empty tooltip by the ?? in the menu code.
                default: return null;
            }
        }

        /// <summary>
        /// Appends additional menu items to the default context menu of the Grasshopper component.
        /// Every object needs a unique ID, and you should never change or re-use that ID.
        /// </summary>
        /// <param name="menu">The context menu to append items to.</param>
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            // Get the current mode.
            Mode mode = this.GetMode();

            // Get all the enums.
            IEnumerable<Mode> modes = GetEnumValues<Mode>();

            // Add each mode to the list.
            foreach(Mode enumMode in modes)
            {
                // One item per mode, all enabled, with a check mark only on the current mode. The
                // handler is the same for every item, so the mode itself travels in the item's
                // Tag.
                ToolStripMenuItem menuItem = Menu_AppendItem(menu, GetModeName(enumMode), Menu_changeMode, true, mode == enumMode);
                // The ?? guards against a null description for a mode that has none.
                menuItem.ToolTipText = GetModeDescription(enumMode) ?? "";
                // Menu_changeMode reads this Tag back and casts it to Mode, so it must hold a Mode
                // value.
                menuItem.Tag = enumMode;
            }
        }

        // Set the mode at many locations.
        void SetMode(Mode mode)
        {
            // Stores the mode as an integer under the same "Mode" key that GetMode reads, so the
            // cast in both directions must stay matched.
            SetValue("Mode", (int)mode);
        }

        // Sets the message and clears the runtime messages.
        protected override void ValuesChanged()
        {
            // Keeps the label under the component in step with the stored mode whenever stored
            // values change.
            base.Message = GetModeName(this.GetMode());
            // Clears messages on the component and then on each input, so warnings from a previous
            // mode do not remain after a switch.
            this.ClearRuntimeMessages();

            foreach (Grasshopper.Kernel.IGH_Param input in Params.Input)
                input.ClearRuntimeMessages();
        }

        // Changes the mode.
        void Menu_changeMode(object sender, EventArgs e)
        {
            // nextMode holds the mode in effect before the click, and mode holds the one that was
            // clicked.
            Mode nextMode = this.GetMode();
            Mode mode = (Mode)((ToolStripMenuItem)sender).Tag;
            // Clicking the already-checked item changes nothing and records no undo step.
            if (nextMode != mode)
            {
                // Recorded before any change so that undo returns to the previous layout and mode.
                this.RecordUndoEvent("Change mode");
                // The parameters are rebuilt before the mode is stored and the message is set.
                UpdateParameters(mode);
                this.SetMode(mode);
                base.Message = GetModeName(mode);
                // Expiring the solution makes Grasshopper recompute with the new layout right
                // away, instead of waiting for an input change.
                ExpireSolution(true);
            }
        }

        #region IGH_VariableParameterComponent

        /// <summary>
        /// Method that determines whether an input or output parameter can be removed based on its index position.
        /// This method will also be evaluated on the base classes.
        /// </summary>
        /// <param name="side">Parameter side of query.</param>
        /// <param name="index">Position index of parameter. This index refers to the entire set of parameters, including those that cannot be modified.</param>
        /// <returns>True if the parameter can be removed, false otherwise.</returns>
        public bool CanRemoveParameter(Grasshopper.Kernel.GH_ParameterSide side, int index)
        {
            // Always false, so Grasshopper's zoomable interface shows no remove buttons on either
            // side.
            return false;
        }

        /// <summary>
        /// Determines whether a new parameter can be inserted on that position.
        /// This method will also be evaluated on base classes.
        /// </summary>
        /// <param name="side">Parameter side of prospective parameter.</param>
        /// <param name="index">Position index of prospective parameter.</param>
        /// <returns>True if a parameter can be inserted to position, false otherwise.</returns>
        public bool CanInsertParameter(Grasshopper.Kernel.GH_ParameterSide side, int index)
        {
            // Always false, so no insert buttons appear; only a mode change alters the layout.
            return false;
        }

        /// <summary>Create a new parameter on given index and side.</summary>
        /// <param name="side">Parameter side.</param>
        /// <param name="index">Index of parameter.</param>
        /// <returns>A valid parameter if the operation was successful, or null if it failed.</returns>
        public Grasshopper.Kernel.IGH_Param CreateParameter(Grasshopper.Kernel.GH_ParameterSide side, int index)
        {
            // Returns null for every request; since insertion is never allowed, this creates no
            // parameters.
            return null;
        }

        /// <summary>
        /// Builds the layout for the stored mode before the saved parameters are read onto it.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            // Builds the layout for the saved mode first, with 0 (SectionProperty) as the fallback
            // argument. base.Read then restores saved parameter data onto slots that already exist
            // in the right order.
            UpdateParameters((Mode)Utilities.StoredMode(reader, 0));
            return base.Read(reader);
        }

        /// <summary>
        /// Deconstruct an already existing parameter.
        /// This method is called when a user right-clicks on an optional parameter and selects 'Disconnect'.
        /// You should remove any trace of this parameter from your component.
        /// </summary>
        /// <param name="side">Parameter side.</param>
        /// <param name="index">Index of parameter that is being removed.</param>
        /// <returns>True on success, false on failure.</returns>
        public bool DestroyParameter(Grasshopper.Kernel.GH_ParameterSide side, int index)
        {
            // Returns true without removing anything; CanRemoveParameter is false, so the removal
            // interface is not offered.
            return true;
        }

        /// <summary>
        /// This method is called when the parameters on this component changes.
        /// </summary>
        public void VariableParameterMaintenance()
        {
            // This method is called when the parameters on this component changes.
            // This method has been declared public to enable external callers to invoke it too.
        }

        #endregion
        /// <summary>
        /// Runs once per solution, before any SolveInstance iteration.
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            // Registers this component as the active object in Utilities before any unit or model
            // work.
            Utilities.SetGH_ActiveObject(this);

            // If the conversion factors cannot be set, the method returns before resetting the
            // table list, so that list keeps its previous contents or stays null on the first
            // solution.
            if (!Utilities.SetConversionFactors())
                return;

            // Each solution that gets past the conversion check starts with a new, empty list.
            tableDataAppendix = new List<string>();
            
        }

        /// <summary>
        /// Runs once after every SolveInstance iteration has finished.
        /// </summary>
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();

            // The unit call is made only when Utilities reports an attached model.
            if (Utilities.IsAttached())
            {
                Utilities.SetSapModelTempPresentUnits();
            }
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(Grasshopper.Kernel.IGH_DataAccess DA)
        {
            // Initize Parameters
            bool run = false;

            // Recieve Parameters
            if (!DA.GetData(0, ref run)) { return; }
            // With Run false the method returns before any model call, so every output stays empty
            // for this iteration.
            if (!run) { return; }

            // Checked again in each iteration; a failure here leaves all outputs empty without
            // touching the model.
            if (!Utilities.SetConversionFactors())
                return;

            // Run SolveInstance
            int ret = 0;
            // Declared outside the switch because every mode reads input 1 into it and writes it
            // back to output 1.
            string name = null;
            // Each case follows the same steps: read Name from input 1, or return with all outputs
            // empty; call the matching AreaObj getter; pass its return code to CheckRet; then
            // write the code to output 0, the name to 1, and the result to 2 (and 3). The code is
            // written even when it is nonzero.
            switch(GetMode())
            {
                case Mode.SectionProperty:
                {
                    string propName = null;
                    if (!DA.GetData(1, ref name))
                        return;
                    // propName is filled through ref. If the call leaves it null, output 2
                    // receives null.
                    ret = Utilities.SapModel.AreaObj.GetProperty(name, ref propName);
                    Utilities.CheckRet(ret);
                    DA.SetData(0, ret);
                    DA.SetData(1, name);
                    DA.SetData(2, propName);
                    break;
                }

                case Mode.Openings:
                {
                    bool isOpening = false;
                    if (!DA.GetData(1, ref name))
                        return;
                    // isOpening starts false, so if the call does not set it, output 2 reports
                    // false.
                    ret = Utilities.SapModel.AreaObj.GetOpening(name, ref isOpening);
                    Utilities.CheckRet(ret);
                    DA.SetData(0, ret);
                    DA.SetData(1, name);
                    DA.SetData(2, isOpening);
                    break;
                }

                case Mode.StiffnessModifiers:
                {
                    // Starts as an empty array and is replaced through ref; if the call returns no
                    // values, output 2 is an empty list rather than missing.
                    double[] value = new double[0];
                    if (!DA.GetData(1, ref name))
                        return;
                    // The array arrives in the order listed in the Value description: membrane,
                    // bending and shear modifiers, then mass and weight.
                    ret = Utilities.SapModel.AreaObj.GetModifiers(name, ref value);
                    Utilities.CheckRet(ret);
                    DA.SetData(0, ret);
                    DA.SetData(1, name);
                    DA.SetDataList(2, value.ToList());
                    break;
                }

                case Mode.Diaphragms:
                {
                    string diaphragmName = null;
                    if (!DA.GetData(1, ref name))
                        return;
                    // The result goes into diaphragmName through ref and is written to output 2
                    // unchanged.
                    ret = Utilities.SapModel.AreaObj.GetDiaphragm(name, ref diaphragmName);
                    Utilities.CheckRet(ret);
                    DA.SetData(0, ret);
                    DA.SetData(1, name);
                    DA.SetData(2, diaphragmName);
                    break;
                }

                case Mode.LocalAxes:
                {
                    double ang = 0;
                    bool advanced = false;
                    if (!DA.GetData(1, ref name))
                        return;
                    // Both results come back through ref: ang in the model's default angle unit
                    // and advanced as a flag.
                    ret = Utilities.SapModel.AreaObj.GetLocalAxes(name, ref ang, ref advanced);
                    Utilities.CheckRet(ret);
                    // The angle is converted in place before it is written, and this happens even
                    // when ret is nonzero.
                    Utilities.ConvertFromDefaultUnits(ref ang, Utilities.Unit.Angles);      // [deg]
                    DA.SetData(0, ret);
                    DA.SetData(1, name);
                    DA.SetData(2, ang);
                    DA.SetData(3, advanced);
                    break;
                }

                case Mode.AreaSprings:
                {
                    string propName = null;
                    if (!DA.GetData(1, ref name))
                        return;
                    // The spring property name comes back through ref and is written to output 2
                    // without conversion.
                    ret = Utilities.SapModel.AreaObj.GetSpringAssignment(name, ref propName);
                    Utilities.CheckRet(ret);
                    DA.SetData(0, ret);
                    DA.SetData(1, name);
                    DA.SetData(2, propName);
                    break;
                }

                case Mode.AdditionalMass:
                {
                    double mass = 0;
                    if (!DA.GetData(1, ref name))
                        return;
                    // The mass is returned in the model's default units and is converted in place
                    // on the next line before output.
                    ret = Utilities.SapModel.AreaObj.GetMass(name, ref mass);
                    Utilities.CheckRet(ret);
                    // Converted with the mass-per-area unit, so the output follows the present
                    // units rather than the model's internal units.
                    Utilities.ConvertFromDefaultUnits(ref mass, Utilities.Unit.Mass_Area);  // [M/L^2]
                    DA.SetData(0, ret);
                    DA.SetData(1, name);
                    DA.SetData(2, mass);
                    break;
                }

                case Mode.PierLabel:
                {
                    string pierName = null;
                    if (!DA.GetData(1, ref name))
                        return;
                    // pierName is passed through unchanged, whether it holds a pier label or
                    // whatever the call returns when no pier is set.
                    ret = Utilities.SapModel.AreaObj.GetPier(name, ref pierName);
                    Utilities.CheckRet(ret);
                    DA.SetData(0, ret);
                    DA.SetData(1, name);
                    DA.SetData(2, pierName);
                    break;
                }

                case Mode.SpandrelLabel:
                {
                    string spandrelName = null;
                    if (!DA.GetData(1, ref name))
                        return;
                    // spandrelName is passed through unchanged to output 2.
                    ret = Utilities.SapModel.AreaObj.GetSpandrel(name, ref spandrelName);
                    Utilities.CheckRet(ret);
                    DA.SetData(0, ret);
                    DA.SetData(1, name);
                    DA.SetData(2, spandrelName);
                    break;
                }

                case Mode.AutoEdgeConstraint:
                {
                    bool constraintExists = false;
                    if (!DA.GetData(1, ref name))
                        return;
                    // constraintExists starts false, so it stays false unless the call sets it.
                    ret = Utilities.SapModel.AreaObj.GetEdgeConstraint(name, ref constraintExists);
                    Utilities.CheckRet(ret);
                    DA.SetData(0, ret);
                    DA.SetData(1, name);
                    DA.SetData(2, constraintExists);
                    break;
                }

                case Mode.MaterialOverwrite:
                {
                    string matProp = null;
                    if (!DA.GetData(1, ref name))
                        return;
                    // matProp is filled through ref and written to the output named PropName,
                    // which this mode shares with SectionProperty.
                    ret = Utilities.SapModel.AreaObj.GetMaterialOverwrite(name, ref matProp);
                    Utilities.CheckRet(ret);
                    DA.SetData(0, ret);
                    DA.SetData(1, name);
                    DA.SetData(2, matProp);
                    break;
                }
            }
        }

    }
}
