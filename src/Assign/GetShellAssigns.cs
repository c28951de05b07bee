/*
 * Assigns shell (area object) settings in an attached CSi model through one Grasshopper component,
 * with one mode per kind of assignment picked from the right-click menu. The mode is kept as the
 * integer component value "Mode". UpdateParameters clears and rebuilds the inputs and the single
 * Ret output to fit that mode when the component registers its parameters, when the menu changes
 * the mode, and before a saved file's parameters are read. Most modes read their inputs in
 * SolveInstance and make one SapModel.AreaObj call per iteration, returning that call's code on
 * Ret. The two auto-mesh modes instead buffer one table row per iteration in tableDataAppendix.
 * BeforeSolveInstance resets that buffer, and AfterSolveInstance merges it into the matching
 * database table and applies it once per solution.
 */
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GH_IO.Serialization;


namespace Kudu.Assign
{
    /// <summary>
    /// Implements IGH_VariableParameterComponent so its inputs can be swapped at runtime, but only
    /// the mode menu changes them; the canvas cannot insert or remove parameters.
    /// </summary>
    public class GetShellAssigns : GH_Component, IGH_VariableParameterComponent
    {
        #region Params

        /// <summary>
        /// Each factory below builds a new parameter object on every call, so each layout
        /// UpdateParameters registers uses its own instances and never shares them with a previous
        /// layout.
        /// </summary>
        internal static IGH_Param RunParam() // p 1
        {
            var p = new Param_Boolean();
            p.Name = "Run?";
            p.NickName = "R?";
            p.Description = "Run?";
            p.Access = GH_ParamAccess.item;
            p.Optional = false;
            // Persistent false means an unconnected Run input stops SolveInstance before any model
            // call, so nothing is sent until a true value arrives.
            p.SetPersistentData(false);
            return p;
        }
        /// <summary>
        /// Optional in every layout; SolveInstance only refuses to go on without it in the
        /// Diaphragms and the two auto-mesh modes.
        /// </summary>
        internal static IGH_Param NameParam() // p2
        {
            var p = new Param_String();
            p.Name = "Name";
            p.NickName = "N";
            p.Description = "The name of an existing area object or group, depending on the value of the ItemType item.";
            p.Access = GH_ParamAccess.item;
            p.Optional = true;
            return p;
        }
        internal static IGH_Param PropNameParam() // p3
        {
            var p = new Param_String();
            p.Name = "PropName";
            p.NickName = "P";
            p.Description = "This is None or the name of a area property to be assigned to the specified area object(s). None means that no property is assigned to the area object.";
            p.Access = GH_ParamAccess.item;
            p.Optional = false;
            return p;
        }
        internal static IGH_Param ItemTypeParam() // p4
        {
            var p = new Param_Integer();
            p.Name = "ItemType";
            p.NickName = "I";
            p.Description = "This is one of the following items in the eItemType enumeration. If this item is Objects, the assignment is made to the area object specified by the Name item. If this item is Group, the assignment is made to all area objects in the group specified by the Name item. If this item is SelectedObjects, the assignment is made to all selected area objects and the Name item is ignored.";
            p.Access = GH_ParamAccess.item;
            p.Optional = true;
            // Each label ends with its integer so the value menu shows both; SolveInstance casts
            // the chosen integer straight to CSiAPIv1.eItemType.
            p.AddNamedValue("Object, 0", 0);
            p.AddNamedValue("Group, 1", 1);
            p.AddNamedValue("SelectedObjects, 2", 2);
            // An unconnected ItemType input therefore yields 0, the Object choice.
            p.SetPersistentData(0);
            return p;
        }
        internal static IGH_Param ModifiersParam() // p5
        {
            var p = new Param_Number();
            p.Name = "Value";
            p.NickName = "V";
            p.Description = "This is a list of ten unitless modifiers: Value(0) = Membrane f11 modifier; Value(1) = Membrane f22 modifier; Value(2) = Membrane f12 modifier; Value(3) = Bending m11 modifier; Value(4) = Bending m22 modifier; Value(5) = Bending m12 modifier; Value(6) = Shear v13 modifier; Value(7) = Shear v23 modifier; Value(8) = Mass modifier; Value(9) = Weight modifier.";
            // List access: SolveInstance collects all values with GetDataList and passes them in
            // the order they arrive.
            p.Access = GH_ParamAccess.list;
            p.Optional = true;
            return p;
        }
        internal static IGH_Param IsOpeningParam() // p6
        {
            var p = new Param_Boolean();
            p.Name = "IsOpening";
            p.NickName = "IO";
            p.Description = "This item should be set to True if the specified area object(s) is to be an opening, otherwise it should be False.";
            p.Access = GH_ParamAccess.item;
            p.Optional = true;
            // Defaults to true, so leaving the input unconnected marks the objects as openings.
            p.SetPersistentData(true);
            return p;
        }
        internal static IGH_Param DiaphragmNameParam() // p7
        {
            var p = new Param_String();
            p.Name = "DiaphragmName";
            p.NickName = "DN";
            p.Description = "The name of an existing diaphragm.";
            p.Access = GH_ParamAccess.item;
            p.Optional = true;
            return p;
        }
        internal static IGH_Param AngleParam() // p8
        {
            var p = new Param_Number();
            p.Name = "Ang";
            p.NickName = "A";
            // Entered in degrees per the description; SolveInstance converts it with
            // Utilities.ConvertToDefaultUnits using the Angles unit before the model call.
            p.Description = "This is the angle that the local 1 and 2 axes are rotated about the positive local 3 axis from the default orientation. The rotation for a positive angle appears counter clockwise when the local +3 axis is pointing toward you. [deg]";
            p.Access = GH_ParamAccess.item;
            p.Optional = true;
            return p;
        }
        internal static IGH_Param SpringPropParam() // p9
        {
            var p = new Param_String();
            p.Name = "SpringProp";
            p.NickName = "SP";
            p.Description = "The name of an existing area spring property.";
            p.Access = GH_ParamAccess.item;
            p.Optional = true;
            return p;
        }
        internal static IGH_Param MassParam() // p10
        {
            // Converted with the Mass_Area unit before it reaches SetMass.
            var p = new Param_Number();
            p.Name = "Mass";
            p.NickName = "M";
            p.Description = "";
            p.Access = GH_ParamAccess.item;
            p.Optional = true;
            return p;
        }
        internal static IGH_Param ReplaceParam() // p11
        {
            var p = new Param_Boolean();
            p.Name = "Replace";
            p.NickName = "R";
            p.Description = "";
            p.Access = GH_ParamAccess.item;
            p.Optional = true;
            return p;
        }
        internal static IGH_Param PierNameParam() // p12
        {
            var p = new Param_String();
            p.Name = "PierName";
            p.NickName = "PN";
            p.Description = "The name of the pier assignment, or 'None', to unset any assignment.";
            p.Access = GH_ParamAccess.item;
            p.Optional = true;
            return p;
        }
        internal static IGH_Param SpandrelNameParam() // p13
        {
            var p = new Param_String();
            p.Name = "SpandrelName";
            p.NickName = "SN";
            p.Description = "The name of the spandrel assignment, or 'None', to unset any assignment.";
            p.Access = GH_ParamAccess.item;
            p.Optional = true;
            return p;
        }
        internal static IGH_Param ConstraintExistsParam() // p14
        {
            var p = new Param_Boolean();
            p.Name = "ConstraintExists";
            p.NickName = "CE";
            p.Description = "This item is True if an automatic edge constraint is generated by the program for the area object in the analysis model.";
            p.Access = GH_ParamAccess.item;
            p.Optional = true;
            return p;
        }
        /// <summary>
        /// The integer 0 to 5 selects which row text and columns the floor case of SolveInstance
        /// writes; persistent data makes 4, Default, the value when unconnected.
        /// </summary>
        internal static IGH_Param FloorMeshOptionParam() // p15
        {
            var p = new Param_Integer();
            p.Name = "MeshOption";
            p.NickName = "MO";
            p.Description = "0 = For Defining Rigid Diaphragm & Mass Only, 1 = No Auto Meshing, 2 = Mesh Nv x Nh, 3 = Auto Cookie Cut, 4 = Default, 5 = User Mesh";
            p.Access = GH_ParamAccess.item;
            p.Optional = false;
            p.AddNamedValue("For Defining Rigid Diaphragm & Mass Only, 0", 0);
            p.AddNamedValue("No Auto Meshing, 1", 1);
            p.AddNamedValue("Mesh Nv x Nh, 2", 2);
            p.AddNamedValue("Auto Cookie Cut, 3", 3);
            p.AddNamedValue("Default, 4", 4);
            p.AddNamedValue("User Mesh, 5", 5);
            p.SetPersistentData(4);
            return p;
        }
        /// <summary>
        /// The integer 0 to 2 selects the wall row text in SolveInstance; 0, Default, is used when
        /// unconnected.
        /// </summary>
        internal static IGH_Param WallMeshOptionParam() // p16
        {
            var p = new Param_Integer();
            p.Name = "MeshOption";
            p.NickName = "MO";
            p.Description = "0 = Default, 1 = Mesh Nv x Nh, 2 = Auto Rectangular";
            p.Access = GH_ParamAccess.item;
            p.Optional = false;
            p.AddNamedValue("Default, 0", 0);
            p.AddNamedValue("Mesh Nv x Nh, 1", 1);
            p.AddNamedValue("Auto Rectangular, 2", 2);
            p.SetPersistentData(0);
            return p;
        }
        /// <summary>
        /// Written into the table row only when the mesh option is Mesh Nv x Nh (2 for floors, 1
        /// for walls); otherwise that column stays null.
        /// </summary>
        internal static IGH_Param NvParam() // p17
        {
            var p = new Param_Integer();
            p.Name = "Nv";
            p.NickName = "Nv";
            p.Description = "Number of vertical sections, only required if MeshOption = Mesh Nv x Nh";
            p.Access = GH_ParamAccess.item;
            p.Optional = true;
            return p;
        }
        internal static IGH_Param NhParam() // p18
        {
            var p = new Param_Integer();
            p.Name = "Nh";
            p.NickName = "Nh";
            p.Description = "Number of horizontal sections, only required if MeshOption = Mesh Nv x Nh";
            p.Access = GH_ParamAccess.item;
            p.Optional = true;
            return p;
        }
        /// <summary>
        /// In the floor layout this is input 10 and is written only for Auto Cookie Cut; in the
        /// wall layout it sits at input 5.
        /// </summary>
        internal static IGH_Param AddRestraintsParam() // p19
        {
            var p = new Param_Boolean();
            p.Name = "AddRestraints";
            p.NickName = "AR";
            p.Description = "";
            p.Access = GH_ParamAccess.item;
            p.Optional = false;
            p.SetPersistentData(true);
            return p;
        }
        /// <summary>
        /// Like AtWalls and AtGrids, written as Yes or No only when the floor mesh option is 3,
        /// Auto Cookie Cut.
        /// </summary>
        internal static IGH_Param AtBeamsParam() // p20
        {
            var p = new Param_Boolean();
            p.Name = "AtBeams";
            p.NickName = "AB";
            p.Description = "";
            p.Access = GH_ParamAccess.item;
            p.Optional = true;
            p.SetPersistentData(true);
            return p;
        }
        internal static IGH_Param AtWallsParam() // p21
        {
            var p = new Param_Boolean();
            p.Name = "AtWalls";
            p.NickName = "AW";
            p.Description = "";
            p.Access = GH_ParamAccess.item;
            p.Optional = true;
            p.SetPersistentData(true);
            return p;
        }
        internal static IGH_Param AtGridsParam() // p22
        {
            var p = new Param_Boolean();
            p.Name = "AtGrids";
            p.NickName = "AG";
            p.Description = "";
            p.Access = GH_ParamAccess.item;
            p.Optional = true;
            p.SetPersistentData(true);
            return p;
        }
        internal static IGH_Param SubMeshParam() // p23
        {
            var p = new Param_Boolean();
            p.Name = "SubMesh";
            p.NickName = "SM";
            p.Description = "";
            p.Access = GH_ParamAccess.item;
            p.Optional = true;
            p.SetPersistentData(true);
            return p;
        }
        /// <summary>
        /// Written only for floor option 3, as the number's ToString() text.
        /// </summary>
        internal static IGH_Param SubMeshSizeParam() // p24
        {
            var p = new Param_Number();
            p.Name = "SubMeshSize";
            p.NickName = "SMS";
            p.Description = "";
            p.Access = GH_ParamAccess.item;
            p.Optional = true;
            return p;
        }
        /// <summary>
        /// Every layout registers exactly this one output, so SolveInstance always writes to output
        /// 0.
        /// </summary>
        internal static IGH_Param RetParam() // o1
        {
            var p = new Param_Integer();
            p.Name = "Ret";
            p.NickName = "R";
            p.Description = "Returns zero if the data is successfully assigned, otherwise it returns a nonzero value.";
            p.Access = GH_ParamAccess.item;
            return p;
        }

        #endregion

        /// <summary>
        /// Flat list of table fields: row after row, each row one object's values.
        /// AfterSolveInstance cuts it into rows by the table's field count, so each buffered row
        /// must be exactly that long.
        /// </summary>
        List<string> tableDataAppendix;
        /// <summary>
        /// Set in SolveInstance to 1 for floor meshes, 2 for wall meshes and 3 for openings;
        /// AfterSolveInstance only picks a table for 1 or 2. The field keeps its last value across
        /// solutions.
        /// </summary>
        private int mmode = 0;

        // Determines which parameters to expose; must be saved in the gh file
        public enum Mode
        {
            /// <summary>
            /// Members take the values 0 to 12 in declaration order, and that integer is what is
            /// stored and cast back, so inserting or reordering members changes which mode an
            /// existing file opens in.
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
            FloorAutoMeshOptions,
            WallAutoMeshOptions,
            AutoEdgeConstraint,
            MaterialOverwrite,
        }


        /// <summary>
        /// Base arguments are name, nickname, description, category and subcategory; the
        /// description is the API path prefix shared by the modes.
        /// </summary>
        public GetShellAssigns() : base("Assign Shell*", "AssgnShll*", "CSiAPIv1.SapModel.AreaObj.", "Kudu", "+Assign")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }
        /// <summary>
        /// Both registration overrides ignore the manager and rebuild the whole layout; because
        /// UpdateParameters clears first, running it twice still leaves one set. With no stored
        /// value the mode is 0, SectionProperty.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            Mode mode = GetMode();
            UpdateParameters(mode);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            Mode mode = GetMode();
            UpdateParameters(mode);
        }
        /// <summary>
        /// Each case clears all parameters, then registers inputs at fixed indices plus the Ret
        /// output. Those indices are the ones SolveInstance reads, so moving an input here needs
        /// the matching DA.GetData index changed too. An unnamed mode hits the default case, which
        /// keeps the current layout but still raises the change notice.
        /// </summary>
        private void UpdateParameters(Mode mode)
        {
            switch (mode)
            {
                case Mode.SectionProperty:
                    base.Params.Clear();
                    base.Params.RegisterInputParam(RunParam(), 0);
                    base.Params.RegisterInputParam(NameParam(), 1); 
                    base.Params.RegisterInputParam(PropNameParam(), 2);
                    base.Params.RegisterInputParam(ItemTypeParam(), 3);
                    base.Params.RegisterOutputParam(RetParam());
                    break;
                case Mode.Openings:
                    base.Params.Clear();
                    base.Params.RegisterInputParam(RunParam(), 0);
                    base.Params.RegisterInputParam(NameParam(), 1);
                    base.Params.RegisterInputParam(IsOpeningParam(), 2);
                    base.Params.RegisterInputParam(ItemTypeParam(), 3);
                    base.Params.RegisterOutputParam(RetParam());
                    break;
                case Mode.StiffnessModifiers:
                    base.Params.Clear();
                    base.Params.RegisterInputParam(RunParam(), 0);
                    base.Params.RegisterInputParam(NameParam(), 1);
                    base.Params.RegisterInputParam(ModifiersParam(), 2);
                    base.Params.RegisterInputParam(ItemTypeParam(), 3);
                    base.Params.RegisterOutputParam(RetParam());
                    break;
                // No ItemType input here, matching the two-argument SetDiaphragm call in
                // SolveInstance.
                case Mode.Diaphragms:
                    base.Params.Clear();
                    base.Params.RegisterInputParam(RunParam(), 0);
                    base.Params.RegisterInputParam(NameParam(), 1);
                    base.Params.RegisterInputParam(DiaphragmNameParam(), 2);
                    base.Params.RegisterOutputParam(RetParam());
                    break;
                case Mode.LocalAxes:
                    base.Params.Clear();
                    base.Params.RegisterInputParam(RunParam(), 0);
                    base.Params.RegisterInputParam(NameParam(), 1);
                    base.Params.RegisterInputParam(AngleParam(), 2);
                    base.Params.RegisterInputParam(ItemTypeParam(), 3);
                    base.Params.RegisterOutputParam(RetParam());
                    break;
                case Mode.AreaSprings:
                    base.Params.Clear();
                    base.Params.RegisterInputParam(RunParam(), 0);
                    base.Params.RegisterInputParam(NameParam(), 1);
                    base.Params.RegisterInputParam(SpringPropParam(), 2);
                    base.Params.RegisterInputParam(ItemTypeParam(), 3);
                    base.Params.RegisterOutputParam(RetParam());
                    break;
                // Five inputs, so ItemType moves to index 4, which SolveInstance reads for this
                // mode.
                case Mode.AdditionalMass:
                    base.Params.Clear();
                    base.Params.RegisterInputParam(RunParam(), 0);
                    base.Params.RegisterInputParam(NameParam(), 1);
                    base.Params.RegisterInputParam(MassParam(), 2);
                    base.Params.RegisterInputParam(ReplaceParam(), 3);
                    base.Params.RegisterInputParam(ItemTypeParam(), 4);
                    base.Params.RegisterOutputParam(RetParam());
                    break;
                case Mode.PierLabel:
                    base.Params.Clear();
                    base.Params.RegisterInputParam(RunParam(), 0);
                    base.Params.RegisterInputParam(NameParam(), 1);
                    base.Params.RegisterInputParam(PierNameParam(), 2);
                    base.Params.RegisterInputParam(ItemTypeParam(), 3);
                    base.Params.RegisterOutputParam(RetParam());
                    break;
                case Mode.SpandrelLabel:
                    base.Params.Clear();
                    base.Params.RegisterInputParam(RunParam(), 0);
                    base.Params.RegisterInputParam(NameParam(), 1);
                    base.Params.RegisterInputParam(SpandrelNameParam(), 2);
                    base.Params.RegisterInputParam(ItemTypeParam(), 3);
                    base.Params.RegisterOutputParam(RetParam());
                    break;
                // Eleven inputs; SubMesh is 8, SubMeshSize 9 and AddRestraints 10, the indices the
                // floor case reads.
                case Mode.FloorAutoMeshOptions:
                    base.Params.Clear();
                    base.Params.RegisterInputParam(RunParam(), 0);
                    base.Params.RegisterInputParam(NameParam(), 1);
                    base.Params.RegisterInputParam(FloorMeshOptionParam(), 2);
                    base.Params.RegisterInputParam(NvParam(), 3);
                    base.Params.RegisterInputParam(NhParam(), 4);
                    base.Params.RegisterInputParam(AtBeamsParam(), 5);
                    base.Params.RegisterInputParam(AtWallsParam(), 6);
                    base.Params.RegisterInputParam(AtGridsParam(), 7);
                    base.Params.RegisterInputParam(SubMeshParam(), 8);
                    base.Params.RegisterInputParam(SubMeshSizeParam(), 9);
                    base.Params.RegisterInputParam(AddRestraintsParam(), 10);
                    base.Params.RegisterOutputParam(RetParam());
                    break;
                // Six inputs; SolveInstance reads index 5 of this layout as the sub-mesh flag.
                case Mode.WallAutoMeshOptions:
                    base.Params.Clear();
                    base.Params.RegisterInputParam(RunParam(), 0);
                    base.Params.RegisterInputParam(NameParam(), 1);
                    base.Params.RegisterInputParam(WallMeshOptionParam(), 2);
                    base.Params.RegisterInputParam(NvParam(), 3);
                    base.Params.RegisterInputParam(NhParam(), 4);
                    base.Params.RegisterInputParam(AddRestraintsParam(), 5);
                    base.Params.RegisterOutputParam(RetParam());
                    break;
                case Mode.AutoEdgeConstraint:
                    base.Params.Clear();
                    base.Params.RegisterInputParam(RunParam(), 0);
                    base.Params.RegisterInputParam(NameParam(), 1);
                    base.Params.RegisterInputParam(ConstraintExistsParam(), 2);
                    base.Params.RegisterInputParam(ItemTypeParam(), 3);
                    base.Params.RegisterOutputParam(RetParam());
                    break;
                // Reuses PropNameParam at index 2, so the input is labelled PropName while its
                // value goes to SetMaterialOverwrite.
                case Mode.MaterialOverwrite:
                    base.Params.Clear();
                    base.Params.RegisterInputParam(RunParam(), 0);
                    base.Params.RegisterInputParam(NameParam(), 1);
                    base.Params.RegisterInputParam(PropNameParam(), 2);
                    base.Params.RegisterInputParam(ItemTypeParam(), 3);
                    base.Params.RegisterOutputParam(RetParam());
                    break;
                default:
                    break;
            }

            // notify changes, so the UI gets refreshed
            base.Params.OnParametersChanged();

        }
        private Mode GetMode()
        {
            // The key must match the one SetMode writes. An integer outside 0 to 12 casts to an
            // unnamed Mode, which every switch in this class sends to its default branch: no
            // layout rebuild, a null name and no model call.
            return (Mode)base.GetValue("Mode", 0);
        }

        #region  GUI

        /// <summary>
        /// Enum.GetValues returns the members sorted by value, so the mode menu lists them in
        /// declaration order.
        /// </summary>
        public static IEnumerable<T> GetEnumValues<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }
        /// <summary>
        /// Used both for the menu labels and for the component's Message; returns null for an
        /// unnamed mode.
        /// </summary>
        private static string GetModeName(Mode mode)
        {
            switch (mode)
            {
                case Mode.SectionProperty:
                    return "Section Property";
                case Mode.Openings:
                    return "Openings";
                case Mode.StiffnessModifiers:
                    return "Stiffness Modifiers";
                case Mode.Diaphragms:
                    return "Diaphragms";
                case Mode.LocalAxes:
                    return "Local Axes";
                case Mode.AreaSprings:
                    return "Area Springs";
                case Mode.AdditionalMass:
                    return "Additional Mass";
                case Mode.PierLabel:
                    return "Pier Label";
                case Mode.SpandrelLabel:
                    return "Spandrel Label";
                case Mode.FloorAutoMeshOptions:
                    return "Floor Auto Mesh Options";
                case Mode.WallAutoMeshOptions:
                    return "Wall Auto Mesh Options";
                case Mode.AutoEdgeConstraint:
                    return "Auto Edge Constraint";
                case Mode.MaterialOverwrite:
                    return "Material Overwrite";
                default:
                    return null;
            }
        }
        /// <summary>
        /// Tooltip text for each menu item; the caller turns null into an empty string.
        /// </summary>
        private static string GetModeDescription(Mode mode)
        {
            switch (mode)
            {
                case Mode.SectionProperty:
                    return "CSiAPIv1.SapModel.AreaObj.SetProperty(). Assigns an area property to area objects.";
                case Mode.Openings:
                    return "CSiAPIv1.SapModel.AreaObj.SetSOpening(). Designates an area object(s) as an opening.";
                case Mode.StiffnessModifiers:
                    return "CSiAPIv1.SapModel.AreaObj.SetModifiers(). Sets the stiffness modifier assignments for area objects. The default value for all modifiers is one.";
                case Mode.Diaphragms:
                    return "CSiAPIv1.SapModel.AreaObj.SetDiaphram(). Assigns a diaphragm to a specified area object.";
                case Mode.LocalAxes:
                    return "CSiAPIv1.SapModel.AreaObj.SetLocalAxes(). Assigns a local axis angle to area objects.";
                case Mode.AreaSprings:
                    return "CSiAPIv1.SapModel.AreaObj.SetSpringAssignments(). Assigns an existing named area spring property to area objects.";
                case Mode.AdditionalMass:
                    return "CSiAPIv1.SapModel.ShellObj.SetMass()";
                case Mode.PierLabel:
                    return "CSiAPIv1.SapModel.AreaObj.SetPier(). Sets the pier label assignment of one or more area objects.";
                case Mode.SpandrelLabel:
                    return "CSiAPIv1.SapModel.AreaObj.SetSpandrel(). Sets the Spandrel label assignment of one or more area objects.";
                case Mode.FloorAutoMeshOptions:
                    return "CSiAPIv1.SapModel.DatabaseTables.SetTableForEditingArray(). Assign Shell Floor Auto Mesh Options.";
                case Mode.WallAutoMeshOptions:
                    return "CSiAPIv1.SapModel.DatabaseTables.SetTableForEditingArray(). Assign Shell Wall Auto Mesh Options.";
                case Mode.AutoEdgeConstraint:
                    return "CSiAPIv1.SapModel.AreaObj.SetEdgeConstraint(). Makes generated edge constraint assignments to area objects.";
                case Mode.MaterialOverwrite:
                    return "CSiAPIv1.SapModel.AreaObj.SetMaterialOverwrite()";
                default:
                    return null;
            }
        }

        // Right click component -> Mode options

        protected override void AppendAdditionalComponentMenuItems(System.Windows.Forms.ToolStripDropDown menu)
        {
            // Each menu item is checked when it is the current mode, and its Tag holds the Mode
            // value that Menu_changeMode reads back.
            Mode mode = GetMode();
            foreach (Mode mode2 in GetEnumValues<Mode>())
            {
                var item = Menu_AppendItem(menu, GetModeName(mode2), Menu_changeMode, true, mode == mode2);
                item.ToolTipText = GetModeDescription(mode2) ?? "";
                item.Tag = mode2;
            }
        }
        private void SetMode(Mode mode)
        {
            // Stored as an int, which GetMode casts back to Mode.
            base.SetValue("Mode", (int)mode); // this will be saved in the file
        }
        protected override void ValuesChanged()
        {
            // Runs after stored component values change, such as through SetMode. Runtime messages
            // on the component and on every input are cleared so warnings raised under the
            // previous mode do not stay on the new layout.
            base.Message = GetModeName(GetMode()); // component label

            ClearRuntimeMessages();
            foreach (var input in Params.Input)
                input.ClearRuntimeMessages();
        }
        /// <summary>
        /// Switches the layout, stores the mode and recomputes, in that order, with one undo record
        /// for the whole change.
        /// </summary>
        private void Menu_changeMode(object sender, EventArgs e)
        {
            Mode oldMode = GetMode();
            Mode newMode = (Mode)((System.Windows.Forms.ToolStripMenuItem)sender).Tag;

            // Picking the checked item returns early, so no undo record is made and the inputs are
            // not rebuilt.
            if (oldMode == newMode)
                return;

            // Recorded before any change, so undoing restores the previous layout and mode
            // together.
            RecordUndoEvent("Change mode");

            // The layout is rebuilt before the mode is stored; the Message is also set directly,
            // though storing the value refreshes it through ValuesChanged as well.
            UpdateParameters(newMode);
            SetMode(newMode);

            Message = GetModeName(newMode);

            // Recomputes so the new inputs are solved straight away.
            ExpireSolution(recompute: true);
        }
        #endregion




        #region VariableParameterMaintenance

        public bool CanInsertParameter(GH_ParameterSide side, int index)
        {
            // Both Can methods return false, so the canvas offers no add or remove;
            // CreateParameter is therefore not reached from the canvas.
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

        /// <summary>
        /// Builds the layout for the stored mode before the saved parameters are read onto it.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            UpdateParameters((Mode)Utilities.StoredMode(reader, 0));
            return base.Read(reader);
        }
        public bool DestroyParameter(GH_ParameterSide side, int index)
        {
            // Always allows destruction; with removal refused above, the layout changes only
            // through UpdateParameters.
            return true;
        }
        /// <summary>
        /// Nothing to renumber or rename, since every parameter's names come from its factory.
        /// </summary>
        public void VariableParameterMaintenance()
        {
        }

        #endregion

        /// <summary>
        /// Runs once per solution before any iteration, so the buffer starts empty and rows from
        /// the last solution are never applied again.
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();

            Utilities.SetGH_ActiveObject(this);

            tableDataAppendix = new List<string>();

            // If conversion factors cannot be set, the method returns early.
            if (!Utilities.SetConversionFactors())
                return;
        }
        /// <summary>
        /// Runs once after all iterations, so every buffered row goes into one table edit and one
        /// apply.
        /// </summary>
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
            // Without an attached model nothing is written; the buffer is replaced at the next
            // BeforeSolveInstance.
            if (!Utilities.IsAttached())
                return;

            // Stays null unless mmode is 1 or 2; rows are only buffered in the two modes that set
            // those values.
            string TableKey = null;
            if (tableDataAppendix.Count != 0) // if there is something to append
            {
                if (this.mmode == 1)
                {
                    TableKey = "Area Assignments - Floor Auto Mesh Options";
                }

                if (this.mmode == 2)
                {
                    TableKey = "Area Assignments - Wall Auto Mesh Options";
                }

                string FieldKeyList = null;
                int GroupName = 0;
                string[] FieldName = new string[0];
                int NumberRecords = 0;
                string[] tabledata = new string[0];

                // Returns the whole table as one flat array, row-major: field f of record r sits
                // at r times the field count plus f, and FieldName holds the field list.
                Utilities.SapModel.DatabaseTables.GetTableForEditingArray(TableKey, FieldKeyList, ref GroupName, ref FieldName, ref NumberRecords, ref tabledata);

                int tablecolcount = FieldName.Length;
                // With no fields the stride below would be zero, looping without end and dividing
                // by zero at the record count, so the method stops before writing anything.
                if (tablecolcount == 0)
                    return;

                // Steps one buffered row at a time. Example: 10 floor fields and two buffered rows
                // (20 entries) give i = 0 and i = 10.
                for (int i = 0; i < tableDataAppendix.Count; i += tablecolcount)
                {
                    // Find the portion of the table to replace

                    bool replaced = false;
                    // Scans the start of every existing record.
                    for (int j = 0; j < tabledata.Length; j += tablecolcount)
                    {
                        // Matches on the first field, which is where SolveInstance puts the object
                        // name in each row.
                        if (tabledata[j] == tableDataAppendix[i])
                        {
                            // Replace with new data
                            replaced = true;
                            
                            // Overwrites the whole record; there is no break, so every record with
                            // that name is overwritten.
                            for (int k = 0; k < tablecolcount; k++)
                            {
                                tabledata[j + k] = tableDataAppendix[i + k];
                            }
                        }
                    }

                    // If portion of data not found, append it to the end of the table
                    if (!replaced)
                    {
                        for (int k = 0; k < tablecolcount; k++)
                        {
                            // Append k to data
                            tabledata = tabledata.Append(tableDataAppendix[i + k]).ToArray();
                        }
                    }
                }

                // Whole records in the merged array. Example: 3 existing 10-field records plus one
                // appended row give 40 / 10 = 4.
                NumberRecords = tabledata.Length / tablecolcount;
                Utilities.SapModel.DatabaseTables.SetTableForEditingArray(TableKey, ref GroupName, ref FieldName, NumberRecords, ref tabledata);

                // FillImportLog true asks the apply call to return the log text used in the error
                // message below.
                bool FillImportLog = true;
                int NumFatalErrors = 0;
                int NumErrorMsgs = 0;
                int NumWarnMsgs = 0;
                int NumInfoMsgs = 0;
                string ImportLog = null;
                // Fatal errors from the import are shown as a runtime error with the import log.
                Utilities.SapModel.DatabaseTables.ApplyEditedTables(FillImportLog, ref NumFatalErrors, ref NumErrorMsgs, ref NumWarnMsgs, ref NumInfoMsgs, ref ImportLog);
                if (NumFatalErrors > 0)
                    this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, ImportLog ?? "Applying the edited table failed.");
            }
        }
        /// <summary>
        /// Runs once per data iteration, so in the auto-mesh modes each iteration adds one row to
        /// the buffer.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Boolean run = false;
            // A missing or false Run, or no attached model, returns before Ret is set, so the
            // output gets nothing for that iteration.
            if (!DA.GetData(0, ref run))
                return;

            if (!run)
                return;

            if (!Utilities.IsAttached())
                return;

            // Stays 0 in the auto-mesh modes and for an unnamed mode, since no model call is made
            // there; the table result is only reported as an error in AfterSolveInstance.
            int ret = 0;
            string name = null;
            int itemType = 0;
            string propName = null;
            string springProp;
            string diaphragmName;
            string pierName;
            string spandrelName;

            switch (GetMode())
            {
                case Mode.SectionProperty:
                    // A missing name is passed on, as SelectedObjects ignores it; only Diaphragm
                    // and the mesh modes return before any model call without one.
                    DA.GetData(1, ref name);
                    DA.GetData(2, ref propName);
                    DA.GetData(3, ref itemType);
                    ret = Utilities.SapModel.AreaObj.SetProperty(name, propName, (CSiAPIv1.eItemType)itemType);

                    break;
                case Mode.Openings:
                    // This value matches neither table key in AfterSolveInstance, and this mode
                    // buffers no rows.
                    mmode = 3;

                    bool isOpening = false;

                    DA.GetData(1, ref name);
                    DA.GetData(2, ref isOpening); // default = true
                    DA.GetData(3, ref itemType);
                    ret = Utilities.SapModel.AreaObj.SetOpening(name, isOpening, (CSiAPIv1.eItemType)itemType);

                    break;
                case Mode.StiffnessModifiers:
                    List<double> dubs = new List<double>();
                    DA.GetData(1, ref name);
                    DA.GetDataList(2, dubs);
                    DA.GetData(3, ref itemType);
                    // The collected list is passed as an array by reference, in input order.
                    double[] value = dubs.ToArray();
                    ret = Utilities.SapModel.AreaObj.SetModifiers(name, ref value, (CSiAPIv1.eItemType)itemType);

                    break;
                case Mode.Diaphragms:
                    diaphragmName = null;
                    // Without a Name this mode returns before the model call, leaving Ret unset.
                    if (!DA.GetData(1, ref name))
                        return;
                    DA.GetData(2, ref diaphragmName);
                    ret = Utilities.SapModel.AreaObj.SetDiaphragm(name, diaphragmName);

                    break;
                case Mode.LocalAxes:
                    double ang = 0.0;

                    DA.GetData(1, ref name);
                    DA.GetData(2, ref ang);
                    DA.GetData(3, ref itemType);
                    // The angle is converted before the call, so the model receives it in its own
                    // units.
                    Utilities.ConvertToDefaultUnits(ref ang, Utilities.Unit.Angles);
                    ret = Utilities.SapModel.AreaObj.SetLocalAxes(name, ang, (CSiAPIv1.eItemType)itemType);

                    break;
                case Mode.AreaSprings:
                    springProp = null; 

                    DA.GetData(1, ref name);
                    DA.GetData(2, ref springProp);
                    DA.GetData(3, ref itemType);
                    ret = Utilities.SapModel.AreaObj.SetSpringAssignment(name, springProp, (CSiAPIv1.eItemType)itemType);

                    break;
                case Mode.AdditionalMass:
                    double mass = 0.0;
                    bool replace = false;

                    DA.GetData(1, ref name);
                    DA.GetData(2, ref mass);
                    DA.GetData(3, ref replace);
                    DA.GetData(4, ref itemType);
                    // Converted with the Mass_Area unit before SetMass; replace is passed
                    // unchanged.
                    Utilities.ConvertToDefaultUnits(ref mass, Utilities.Unit.Mass_Area);
                    ret = Utilities.SapModel.AreaObj.SetMass(name, mass, replace, (CSiAPIv1.eItemType)itemType);

                    break;
                case Mode.PierLabel:
                    pierName = null;
                    
                    DA.GetData(1, ref name);
                    DA.GetData(2, ref pierName);
                    DA.GetData(3, ref itemType);
                    ret = Utilities.SapModel.AreaObj.SetPier(name, pierName, (CSiAPIv1.eItemType)itemType);

                    break;
                case Mode.SpandrelLabel:
                    spandrelName = null;

                    DA.GetData(1, ref name);
                    DA.GetData(2, ref spandrelName);
                    DA.GetData(3, ref itemType);
                    ret = Utilities.SapModel.AreaObj.SetSpandrel(name, spandrelName, (CSiAPIv1.eItemType)itemType);

                    break;
                case Mode.FloorAutoMeshOptions:
                    // Set before the Name check, so it is already 1 even when this iteration
                    // returns early.
                    mmode = 1;

                    int meshOption = 0;
                    bool atBeams = false;
                    bool atWalls = false;
                    bool atGrids = false;
                    bool addRestraints = false;
                    double subMeshSize = 0.0;
                    int Nv = 0;
                    int Nh = 0;
                    bool subMesh = false;

                    if (!DA.GetData(1, ref name))
                        return;
                    DA.GetData(2, ref meshOption);
                    DA.GetData(3, ref Nv);
                    DA.GetData(4, ref Nh);
                    DA.GetData(5, ref atBeams);
                    DA.GetData(6, ref atWalls);
                    DA.GetData(7, ref atGrids);
                    // Inputs 10, 9 and 8 are read out of layout order; only the indices matter,
                    // and they match the floor layout.
                    DA.GetData(10, ref addRestraints);
                    DA.GetData(9, ref subMeshSize);
                    DA.GetData(8, ref subMesh);

                    // Each flag becomes the table text Yes or No; since a bool is either true or
                    // false, the else branch always runs when the first does not, and the text is
                    // never null.
                    string atBeams_ = null;
                    if (atBeams == true)
                    {
                        atBeams_ = "Yes";
                    }
                    else if (atBeams == false)
                    {
                        atBeams_ = "No";
                    }

                    string atWalls_ = null;
                    if (atWalls == true)
                    {
                        atWalls_ = "Yes";
                    }
                    else if (atWalls == false)
                    {
                        atWalls_ = "No";
                    }

                    string atGrids_ = null;
                    if (atGrids == true)
                    {
                        atGrids_ = "Yes";
                    }
                    else if (atGrids == false)
                    {
                        atGrids_ = "No";
                    }

                    string addRestraints_ = null;
                    if (addRestraints == true)
                    {
                        addRestraints_ = "Yes";
                    }
                    else if (addRestraints == false)
                    {
                        addRestraints_ = "No";
                    }

                    string subMesh_ = null;
                    if (subMesh == true)
                    {
                        subMesh_ = "Yes";
                    }
                    else if (subMesh == false)
                    {
                        subMesh_ = "No";
                    }

                    // Stays empty when the mesh option is outside 0 to 5, so AddRange adds nothing
                    // and no row is buffered for that object.
                    List<string> meshOption_ = new List<string>();

                    // Builds a ten-field row: name, option text, Nv, Nh, the four Yes/No
                    // cookie-cut flags, sub-mesh size, sub-mesh flag; columns that do not apply
                    // stay null. Example: option 2 with Nv 3 and Nh 4 gives {name, "Mesh N1 x N2",
                    // "3", "4", six nulls..., subMesh_}.
                    switch (meshOption)
                    {
                        case 0:
                            meshOption_ = new List<string>() { name, "Diaphragm and Mass Only", null, null, null, null, null, null, null, subMesh_ };
                            break;
                        case 1:
                            meshOption_ = new List<string>() { name, "No Auto Mesh", null, null, null, null, null, null, null, subMesh_ };
                            break;
                        case 2:
                            meshOption_ = new List<string>() { name, "Mesh N1 x N2", Nv.ToString(), Nh.ToString(), null, null, null, null, null, subMesh_ };
                            break;
                        case 3:
                            meshOption_ = new List<string>() { name, "Auto Cookie Cut", null, null, atBeams_, atWalls_, atGrids_, addRestraints_, subMeshSize.ToString(), subMesh_ };
                            break;
                        case 4:
                            meshOption_ = new List<string>() { name, "Default", null, null, null, null, null, null, null, subMesh_ };
                            break;
                        case 5:
                            meshOption_ = new List<string>() { name, "User Mesh", null, null, null, null, null, null, null, subMesh_ };
                            break;
                        default:
                            break;
                    }

                    // Added flat to the buffer; AfterSolveInstance splits it by the table's field
                    // count.
                    tableDataAppendix.AddRange(meshOption_);

                    break;
                case Mode.WallAutoMeshOptions:
                    mmode = 2;

                    // These variables were declared in the floor case and share the switch block's
                    // scope, so they are reassigned here rather than declared again.
                    meshOption = 0;
                    subMesh = false;
                    Nv = 0;
                    Nh = 0;

                    if (!DA.GetData(1, ref name))
                        return;
                    DA.GetData(2, ref meshOption);
                    DA.GetData(3, ref Nv);
                    DA.GetData(4, ref Nh);
                    // Input 5 is read into subMesh and written as the row's last Yes/No column.
                    DA.GetData(5, ref subMesh);

                    subMesh_ = null;
                    if (subMesh == true)
                    {
                        subMesh_ = "Yes";
                    }
                    else if (subMesh == false)
                    {
                        subMesh_ = "No";
                    }

                    meshOption_ = new List<string>();

                    // Builds a five-field row: name, option text, Nv, Nh and the Yes/No flag; Nv
                    // and Nh are filled only for option 1.
                    switch (meshOption)
                    {
                        case 0:
                            meshOption_ = new List<string>() { name, "Default", null, null, subMesh_ };
                            break;
                        case 1:
                            meshOption_ = new List<string>() { name, "Mesh Nv x Nh", Nv.ToString(), Nh.ToString(), subMesh_ };
                            break;
                        case 2:
                            meshOption_ = new List<string>() { name, "Auto Rectangular", null, null, subMesh_ };
                            break;
                        default:
                            break;
                    }

                    tableDataAppendix.AddRange(meshOption_);

                    break;
                case Mode.AutoEdgeConstraint:
                    bool constraintExists = false;
                    DA.GetData(1, ref name);
                    DA.GetData(2, ref constraintExists);
                    DA.GetData(3, ref itemType); // default 0
                    ret = Utilities.SapModel.AreaObj.SetEdgeConstraint(name, constraintExists, (CSiAPIv1.eItemType)itemType);

                    break;
                case Mode.MaterialOverwrite:
                    DA.GetData(1, ref name);
                    DA.GetData(2, ref propName);
                    DA.GetData(3, ref itemType);
                    ret = Utilities.SapModel.AreaObj.SetMaterialOverwrite(name, propName, (CSiAPIv1.eItemType)itemType);
                    // In this mode ret also goes to Utilities.CheckRet as well as to the output.
                    Utilities.CheckRet(ret);


                    break;
                default:
                    break;
            }
            // Reached by every mode that did not return early; the value is the last model call's
            // code, or 0 where none was made.
            DA.SetData(0, ret);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                System.Drawing.Bitmap icon = Properties.Resources.AssignShell;
                // MakeTransparent with no argument turns the bitmap's default transparent colour
                // transparent before the icon is shown.
                icon.MakeTransparent();
                return icon;
            }
        }
        public override Guid ComponentGuid
        {
            // Fixed identifier that saved files use to find this component type, so changing it
            // stops existing files from loading it.
            get { return new Guid("931d9e2a-3e82-4f4c-abc2-ce140964af37"); }
        }
    }
}
