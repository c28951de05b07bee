/*
 * Assigns area (shell) loads in an attached CSi model through the SapModel.AreaObj API, in one of
 * three modes chosen from the component's context menu: uniform, uniform to frame, or temperature.
 * The mode is stored as an integer under the "Mode" key. UpdateParameters rebuilds the whole input
 * and output layout from a mode, and registration, the menu handler and Read all call it, so the
 * visible inputs follow the chosen mode. SolveInstance reads inputs by position according to that
 * layout, converts the value to the model's default units, calls the matching API method and
 * outputs its return code. Static factory methods build a new parameter object, with defaults and
 * named values, for every rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using CSiAPIv1;
using Kudu.Properties;
using Rhino.Geometry;
using Rhino.UI;
using GH_IO.Serialization;

namespace Kudu.Assign
{
    /// <summary>
    /// The component also implements IGH_VariableParameterComponent, but it refuses every insert
    /// and remove so that only mode changes alter the layout.
    /// </summary>
    public class GetShellLoadAssigns : GH_Component, IGH_VariableParameterComponent
    {
        /// <summary>
        /// Modes are stored as their integer values, so this order is part of saved files: Uniform
        /// is 0 and is also the default when no value is stored.
        /// </summary>
        public enum Mode
        { 
            Uniform,
            UniformToFrame, 
            Temperature
        };

        /// <summary>
        /// Initializes a new instance of the GetShellLoadAssigns class.
        /// </summary>
        public GetShellLoadAssigns()
          : base("Assign Shell Loads*", "AssgnShllLds*",
             "CSiAPIv1.SapModel.AreaObj.",
                "Kudu", "+Assign")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }

        /// <summary>
        /// Secondary exposure places the component in the second group of its toolbar panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.secondary;


        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {

            // The manager argument is not used; the layout is built through Params, and inputs and
            // the output are both registered here.
            UpdateParameters(GetMode());

        }


        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // This repeats the build from RegisterInputParams; because UpdateParameters clears
            // Params first, the second call produces the same layout rather than doubling it.
            UpdateParameters(GetMode());
        }



        // This method replaces the parameters based on the provided mode.
        private void UpdateParameters(Mode mode)
        {
            // Clear existing parameters.
            switch (mode)
            {
                // Uniform input positions are Run 0, Name 1, LoadPat 2, Value 3, Dir 4, Replace 5
                // and ItemType 6, and SolveInstance reads the same indices.
                case Mode.Uniform:
                    // Clear removes outputs as well as inputs, which is why every case registers
                    // Ret again.
                    Params.Clear();
                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(NameParam());
                    Params.RegisterInputParam(LoadPatParam());
                    Params.RegisterInputParam(ValueParam());
                    Params.RegisterInputParam(DirParam());
                    Params.RegisterInputParam(ReplaceParam());
                    Params.RegisterInputParam(ItemTypeParam());
                    Params.RegisterOutputParam(RetParam());
                    break;
                // DistType is inserted at position 5, so Replace moves to 6 and ItemType to 7
                // compared with Uniform.
                case Mode.UniformToFrame:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(NameParam());
                    Params.RegisterInputParam(LoadPatParam());
                    Params.RegisterInputParam(ValueParam());
                    Params.RegisterInputParam(DirParam());
                    Params.RegisterInputParam(DistTypeParam());
                    Params.RegisterInputParam(ReplaceParam());
                    Params.RegisterInputParam(ItemTypeParam());
                    Params.RegisterOutputParam(RetParam());
                    break;
                // Temperature puts MyType at 3 before Value at 4 and replaces Dir with PatternName
                // at 5; Replace is 6 and ItemType 7.
                case Mode.Temperature:
                    Params.Clear();
                    Params.RegisterInputParam(RunParam());
                    Params.RegisterInputParam(NameParam());
                    Params.RegisterInputParam(LoadPatParam());
                    Params.RegisterInputParam(MyTypeParam());
                    Params.RegisterInputParam(ValueParam());
                    Params.RegisterInputParam(PatternNameParam());
                    Params.RegisterInputParam(ReplaceParam());
                    Params.RegisterInputParam(ItemTypeParam());
                    Params.RegisterOutputParam(RetParam());
                    break;
            }

            // Notify Grasshopper of changes
            Params.OnParametersChanged();
        }


        private Mode GetMode()
        {
            // Reads the stored integer and casts it back; with nothing stored, the default gives
            // Uniform.
            return (Mode)this.GetValue("Mode", (int)Mode.Uniform);
        }


        /// <summary>
        /// Yields the enum values in declaration order, so the menu lists Uniform, Uniform To
        /// Frame, Temperature.
        /// </summary>
        public static IEnumerable<T> GetEnumValues<T>()
        {

            return Enum.GetValues(typeof(T)).Cast<T>();

        }


        /// <summary>
        /// The display name is shared by the menu entries and the Message label under the
        /// component.
        /// </summary>
        private static string GetModeName(Mode mode)
        {
            switch (mode)
            {
                case Mode.Uniform: return "Uniform";
                case Mode.UniformToFrame: return "Uniform To Frame";
                case Mode.Temperature: return "Temperature";
                default: return null;
            }
        }


        /// <summary>
        /// Each description names the API call made in that mode and becomes the menu item's
        /// tooltip.
        /// </summary>
        private static string GetModeDescription(Mode mode)
        {
            switch (mode)
            {
                case Mode.Uniform: return "CSiAPIv1.SapModel.AreaObj.SetLoadUniform()." +
                                        " Assigns uniform loads to area objects.";
                case Mode.UniformToFrame: return "CSiAPIv1.SapModel.AreaObj.SetLoadUniformToFrame()." +
                                               " Uniform load is used to apply uniformly distributed forces to the frames of area objects.";
                case Mode.Temperature: return "CSiAPIv1.SapModel.AreaObj.SetLoadTemperature()." +
                                             " Assigns temperature loads to area objects.";
                default: return null;
            }
        }


        /// <summary>
        /// Adds one entry per mode, with a check mark on the entry that matches the stored mode.
        /// </summary>
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            // Fetch the current mode from the persistent storage
            Mode currentMode = GetMode();

            foreach (var item in GetEnumValues<Mode>())
            {
                var itemName = GetModeName(item);
                var itemDescription = GetModeDescription(item);

                var menuItem = GH_DocumentObject.Menu_AppendItem(menu, itemName, Menu_changeMode, true,
                                                   currentMode == item);
                // A mode without a description gets an empty tooltip instead of null.
                menuItem.ToolTipText = itemDescription ?? "";
                // The Tag carries the mode, so Menu_changeMode can recover it without matching the
                // menu text.
                menuItem.Tag = item;
            }
        }


        private void SetMode(Mode mode)
        {
            this.SetValue("Mode", (int)mode);
        }

        /// <summary>
        /// Runs when a stored value such as "Mode" changes, refreshing the label and clearing
        /// messages that belonged to the previous layout.
        /// </summary>
        protected override void ValuesChanged()
        {
            Message = GetModeName(GetMode());

            ClearRuntimeMessages();
            foreach (IGH_Param input in Params.Input)
                input.ClearRuntimeMessages();
        }


        private void Menu_changeMode(object sender, EventArgs e)
        {
            // Clicking the mode that is already active returns at once, with no undo record and no
            // rebuild.
            Mode prec = this.GetMode();
            Mode next = ((Mode)((ToolStripMenuItem)sender).Tag);
            if (prec == next)
                return;

            // The undo record is taken before the layout and stored mode change, so undoing
            // returns to the previous mode.
            RecordUndoEvent("Change mode");

            // The layout is rebuilt first, then the mode is stored, so the stored value and the
            // visible inputs agree before the solution is expired.
            this.UpdateParameters(next);
            this.SetMode(next);
            Message = GetModeName(next);
            // Expiring with recompute true makes the component solve again under the new layout.
            this.ExpireSolution(true);
        }


        // The parameter layout is fixed by the selected mode, so inserting or removing parameters is not supported.
        public bool CanInsertParameter(GH_ParameterSide side, int index)
        {
            // The layout depends only on the mode, so users cannot add parameters.
            return false;
        }

        public bool CanRemoveParameter(GH_ParameterSide side, int index)
        {
            // Removing parameters is refused for the same reason.
            return false;
        }

        public IGH_Param CreateParameter(GH_ParameterSide side, int index)
        {
            // Never reached while CanInsertParameter returns false.
            return null;
        }

        /// <summary>
        /// Builds the layout for the stored mode before the saved parameters are read onto it.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            // The layout for the saved mode must exist before base.Read restores parameter data;
            // otherwise the saved inputs would be read onto the default Uniform layout.
            UpdateParameters((Mode)Utilities.StoredMode(reader, (int)Mode.Uniform));
            return base.Read(reader);
        }

        public bool DestroyParameter(GH_ParameterSide side, int index)
        {
            return true;
        }

        public void VariableParameterMaintenance()
        {
        }

        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            // Registers this component with Utilities as the active object before solving.
            Utilities.SetGH_ActiveObject(this);

            // Runs the Utilities conversion-factor setup before each solution; SolveInstance calls
            // ConvertToDefaultUnits afterwards.
            if (Utilities.SetConversionFactors() == false) { return; }
        }

        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
        }



        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">
        /// The DA object can be used to retrieve data from input parameters and 
        /// to store data in output parameters.
        /// </param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Run defaults to false in RunParam, so nothing is sent to the model until the user
            // sets it true.
            bool b_runScript = false;
            if (!DA.GetData(0, ref b_runScript))
                return;

            if (!b_runScript)
                return;

            // Without an attached model there is nothing to call, and no output is set.
            if (!Utilities.IsAttached())
                return;

            int ret = 0;
            // Name is optional; if it is missing, null is passed on, which matters only when
            // ItemType is not SelectedObjects.
            string s_Name = null;
            string s_LoadPat = null;
            double d_Value = 0.0;
            int i_Dir = 0;
            string s_CSys = null;
            bool b_Repleace = false;
            int i_ItemType = 0;

            switch (GetMode())
            {
                // SetLoadUniform
                case Mode.Uniform:
                    // Values are read from the Uniform layout positions set in UpdateParameters.
                    i_Dir = 0;

                    s_CSys = null;
                    DA.GetData(1, ref s_Name);
                    if (!DA.GetData(2, ref s_LoadPat))
                        return;
                    if (!DA.GetData(3, ref d_Value))
                        return;

                    // Dir has persistent data of 10, so this usually succeeds with the gravity
                    // direction.
                    if (!DA.GetData(4, ref i_Dir))
                        return;

                    // Replace and ItemType are read without a check, so the values remain false
                    // and 0 if nothing is read.
                    DA.GetData(5, ref b_Repleace);


                    DA.GetData(6, ref i_ItemType);

                    // Directions 1 to 3 are local axes and take "Local"; 4 to 11 are global
                    // directions, so for example the default Dir 10 gives "Global".
                    if (i_Dir == 1 || i_Dir == 2 || i_Dir == 3) { s_CSys = "Local"; }
                    else { s_CSys = "Global"; }

                    // The value is treated as force per area and converted in place from the
                    // document units before the call.
                    Utilities.ConvertToDefaultUnits(ref d_Value, Utilities.Unit.Force_Area);

                    ret = Utilities.SapModel.AreaObj.SetLoadUniform(s_Name, s_LoadPat, d_Value, i_Dir, b_Repleace,
                                                                 s_CSys, (eItemType)i_ItemType);

                    break;


                // SetLoadUniformToFrame
                case Mode.UniformToFrame:
                    i_Dir = 0;
                    s_CSys = null;
                    // DistType is read without a check, so it keeps 0 if nothing is read; the
                    // parameter's persistent default is 1 (One-Way).
                    int i_DistType = 0;
                    DA.GetData(1, ref s_Name);
                    if (!DA.GetData(2, ref s_LoadPat))
                        return;
                    if (!DA.GetData(3, ref d_Value))
                        return;

                    if (!DA.GetData(4, ref i_Dir))
                        return;
                    // Indices from here on are one higher than in Uniform because DistType sits at
                    // 5.
                    DA.GetData(5, ref i_DistType);

                    DA.GetData(6, ref b_Repleace);


                    DA.GetData(7, ref i_ItemType);

                    // The coordinate system comes from Dir exactly as in Uniform mode.
                    if (i_Dir == 1 || i_Dir == 2 || i_Dir == 3) { s_CSys = "Local"; }
                    else { s_CSys = "Global"; }

                    // The value is converted as force per area, as in Uniform.
                    Utilities.ConvertToDefaultUnits(ref d_Value, Utilities.Unit.Force_Area);

                    ret = Utilities.SapModel.AreaObj.SetLoadUniformToFrame(s_Name, s_LoadPat, d_Value, i_Dir, i_DistType,
                                                                 b_Repleace, s_CSys, (eItemType)i_ItemType);

                    break;



                // SetLoadTemperature
                case Mode.Temperature:
                    // MyType and the pattern name exist only in this mode, matching the
                    // Temperature layout.
                    int i_MyType = 0;
                    string s_Pattern = null;

                    DA.GetData(1, ref s_Name);
                    if (!DA.GetData(2, ref s_LoadPat))
                        return;
                    if (!DA.GetData(3, ref i_MyType))
                        return;
                    if (!DA.GetData(4, ref d_Value))
                        return;

                    // PatternName is optional and is passed as null when empty.
                    DA.GetData(5, ref s_Pattern);

                    DA.GetData(6, ref b_Repleace);

                    DA.GetData(7, ref i_ItemType);
                    // MyType 1 converts the value as a temperature change and 2 as a temperature
                    // gradient; any other integer passes the value on unconverted.
                    switch (i_MyType)
                    {
                        case 1: Utilities.ConvertToDefaultUnits(ref d_Value, Utilities.Unit.TemperatureChange); break;
                        case 2: Utilities.ConvertToDefaultUnits(ref d_Value, Utilities.Unit.TemperatureGradient); break;
                        default: break;
                    }

                    ret = Utilities.SapModel.AreaObj.SetLoadTemperature(s_Name, s_LoadPat, i_MyType, d_Value, s_Pattern,
                                                 b_Repleace, (eItemType)i_ItemType);
                    // Only this mode passes the return code to Utilities.CheckRet before it is
                    // output.
                    Utilities.CheckRet(ret);
                    break;
            }




            // Outputs the API return code; the Ret description states zero for success and nonzero
            // otherwise.
            DA.SetData(0, ret);
        }


        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // The resource bitmap is made transparent before it is returned as the icon.
                var bm = Resources.AssignShellLoads;
                bm.MakeTransparent();
                return bm;
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid => new Guid("2dc3b551-60f9-44df-974f-97ab0ff40306");


        /// <summary>
        /// Every factory returns a new parameter object, which UpdateParameters needs because Clear
        /// discards the previous ones.
        /// </summary>
        internal static IGH_Param RunParam()
        {
            var ParamRun = new Param_Boolean
            {
                Name = "Run?",
                NickName = "R?",
                Description = "Run?",
                Access = GH_ParamAccess.item,
                Optional = false
            };
            // Persistent false keeps a new component idle until Run is set.
            ParamRun.SetPersistentData(false);
            return ParamRun;
        }

        /// <summary>
        /// Optional, since with ItemType SelectedObjects the API ignores the name.
        /// </summary>
        internal static IGH_Param NameParam()
        {
            var ParamName = new Param_String
            {
                Name = "Name",
                NickName = "N",
                Description = "The name of an existing area object or group depending on the value of the ItemType item.",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            return ParamName;
        }

        internal static IGH_Param LoadPatParam()
        {
            var ParamLoadPattern = new Param_String
            {

                Name = "LoadPat",
                NickName = "LP",
                Description = "The name of the load pattern.",
                Access = GH_ParamAccess.item,
                Optional = false
            };
            return ParamLoadPattern;
        }


        /// <summary>
        /// The unit depends on the mode: force per area in the two uniform modes, temperature
        /// change or gradient in Temperature mode.
        /// </summary>
        internal static IGH_Param ValueParam()
        {
            var ParamValue = new Param_Number
            {

                Name = "Value",
                NickName = "V",
                Description = string.Empty,
                Access = GH_ParamAccess.item,
                Optional = false
            };
            return ParamValue;
        }


        /// <summary>
        /// Named values 1 to 11 show as a pick list; the default 10 is the gravity direction, which
        /// SolveInstance maps to "Global".
        /// </summary>
        internal static IGH_Param DirParam()
        {
            var ParamDir = new Param_Integer
            {

                Name = "Dir",
                NickName = "D",
                Description = "This is an integer between 1 and 11, indicating the direction of the load. " +
                              "The positive gravity direction (see Dir = 10 and 11) is in the negative Global Z direction.",
                Access = GH_ParamAccess.item,
                Optional = false
            };
            ParamDir.AddNamedValue("Local 1 axis, 1", 1);
            ParamDir.AddNamedValue("Local 2 axis, 2", 2);
            ParamDir.AddNamedValue("Local 3 axis, 3", 3);
            ParamDir.AddNamedValue("X direction, 4", 4);
            ParamDir.AddNamedValue("Y direction, 5", 5);
            ParamDir.AddNamedValue("Z direction, 6", 6);
            ParamDir.AddNamedValue("Projected X direction, 7", 7);
            ParamDir.AddNamedValue("Projected Y direction, 8", 8);
            ParamDir.AddNamedValue("Projected Z direction, 9", 9);
            ParamDir.AddNamedValue("Gravity direction, 10", 10);
            ParamDir.AddNamedValue("Projected Gravity direction, 11", 11);
            ParamDir.SetPersistentData(10);
            return ParamDir;
        }

        /// <summary>
        /// Named values 1 and 2 select One-Way or Two-Way distribution, with One-Way as the
        /// default.
        /// </summary>
        internal static IGH_Param DistTypeParam()
        {
            var ParamDistType = new Param_Integer
            {

                Name = "DistType",
                NickName = "DT",
                Description = "When the One-Way option is selected, the load is distributed in the Axis 1 direction." +
                              " When the Two-Way option is selected, the load is distributed along the Axis 1 and Axis 2 directions.",
                Access = GH_ParamAccess.item,
                Optional = false
            };
            ParamDistType.AddNamedValue("One-Way, 1", 1);
            ParamDistType.AddNamedValue("Two-Way, 2", 2);
            ParamDistType.SetPersistentData(1);
            return ParamDistType;
        }

        /// <summary>
        /// Defaults to true, so unless the user changes it, previous loads in the same pattern are
        /// replaced.
        /// </summary>
        internal static IGH_Param ReplaceParam()
        {
            var ParamReplace = new Param_Boolean
            {

                Name = "Replace",
                NickName = "R",
                Description = "If this item is True, all previous loads, if any, " +
                              "assigned to the specified area object(s) in the specified load pattern are" +
                              " deleted before making the new assignment.",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            ParamReplace.SetPersistentData(true);
            return ParamReplace;
        }

        /// <summary>
        /// Builds a coordinate-system input defaulting to "Global".
        /// </summary>
        internal static IGH_Param CSysParam()
        {
            var ParamCSys = new Param_String
            {

                Name = "CSys",
                NickName = "CS",
                Description = "The name of the coordinate system for the considered area load. " +
                              "This is Local or the name of a defined coordinate system.",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            ParamCSys.SetPersistentData("Global");
            return ParamCSys;
        }

        /// <summary>
        /// The integers 0, 1 and 2 are cast straight to eItemType in SolveInstance, so these named
        /// values must match that enumeration's numbering.
        /// </summary>
        internal static IGH_Param ItemTypeParam()
        {
            var ParamItemType = new Param_Integer
            {

                Name = "ItemType",
                NickName = "IT",
                Description = "This is one of the following items in the eItemType enumeration. " +
                              "If this item is Objects, the assignment is made to the area object specified by the Name item. " +
                              "If this item is Group, the assignment is made to all area objects in the group specified by the Name item. " +
                              "If this item is SelectedObjects, the assignment is made to all selected area objects and the Name item is ignored.",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            ParamItemType.AddNamedValue("Objects, 0", 0);
            ParamItemType.AddNamedValue("Group, 1", 1);
            ParamItemType.AddNamedValue("SelectedObjects, 2", 2);
            ParamItemType.SetPersistentData(0);
            return ParamItemType;
        }

        /// <summary>
        /// Named values 1 and 2 select how SolveInstance converts the temperature value, with
        /// temperature change as the default.
        /// </summary>
        internal static IGH_Param MyTypeParam()
        {
            var ParamMyType = new Param_Integer
            {
                Name = "MyType",
                NickName = "MT",
                Description = string.Empty,
                Access = GH_ParamAccess.item,
                Optional = false
            };
            ParamMyType.AddNamedValue("Temperature Change, 1", 1);
            ParamMyType.AddNamedValue("Temperature Gradient, 2", 2);
            ParamMyType.SetPersistentData(1);
            return ParamMyType;
        }

        /// <summary>
        /// Optional string passed as the pattern name for temperature loads; it stays null when
        /// empty.
        /// </summary>
        internal static IGH_Param PatternNameParam()
        {
            var ParamPattern = new Param_String
            {
                Name = "PatternName",
                NickName = "PN",
                Description = "PatternName",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            return ParamPattern;
        }

        /// <summary>
        /// Ret is the only output and is registered again by every mode in UpdateParameters.
        /// </summary>
        internal static IGH_Param RetParam()
        {
            var ParamRet = new Param_Integer
            {
                Name = "Ret",
                NickName = "R",
                Description = "Returns zero if the data is successfully assigned, otherwise it returns a nonzero value.",
                Access = GH_ParamAccess.item
            };

            return ParamRet;
        }

    }
}
