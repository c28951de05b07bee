/*
 * Builds a Grasshopper component that, once Run is true, reads shell results for area elements
 * from the CSi model held in SapModel and outputs them as lists, with one point for each result. A
 * right-click menu picks one of three modes: shell forces, shell joint forces or shell stresses.
 * The mode is stored as an integer value, and UpdateParameters rebuilds every input and output for
 * it, so the output indices written in SolveInstance must follow the registration order there.
 * Each solution starts in BeforeSolveInstance, which resets the counter i. SolveInstance then
 * sends the load case and combo selection to the model when it is needed, calls the results
 * function for the current mode, looks up global coordinates for each reported point element,
 * converts values out of the model's default units and writes them out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CSiAPIv1;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;
using static Kudu.Utilities;


namespace Kudu.Display
{
    /// <summary>
    /// This class will display the various shell (area) element forces and stressed.
    /// </summary>
    public class ShellForcesStresses241022_OBSOLETE : GH_Component
    {
        /// <summary>
        /// Counts SolveInstance calls within one solution. It is zero only for the first data
        /// branch, which is when the output selection is always sent to the model.
        /// </summary>
        private int i;

        /// <summary>
        /// The LoadCaseComboName list last sent to the model in the current solution.
        /// </summary>
        private List<string> lastLoadCaseList;

        /// <summary>
        /// A new instance of this class will be created for each drag operation.
        /// </summary>
        public ShellForcesStresses241022_OBSOLETE() : base("Shell Forces/Stresses*", "ShllFrcsStrsss*", "CSiAPIv1.SapModel.AnalysisResults.", "Kudu", ":Display")
        {
            // Runs for every new instance, whether it is dragged onto the canvas or created while
            // a file loads.
            GetRhinoDocUnitSystemName();
        }

        /// <summary>
        /// Hidden keeps the component off the toolbar, while documents that already contain it can
        /// still load it through its fixed ComponentGuid.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        /// <summary>
        /// pManager is not used: UpdateParameters adds the parameters straight to Params for the
        /// stored mode, or for ShellForces when no mode is stored yet. The output method does the
        /// same full rebuild.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            UpdateParameters(GetMode());
        }

        /// <summary>
        /// UpdateParameters clears Params before registering, so this second rebuild replaces the
        /// set made for the inputs rather than adding a second copy of every parameter.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            UpdateParameters(GetMode());
        }

        /// <summary>
        /// This function updates the component parameters based on the
        /// mode: ShellForces, ShellJointForces, ShellStresses
        /// </summary>
        /// <param name="mode"></param>
        private void UpdateParameters(Mode mode)
        {
            // The three modes share the same four inputs (0 Run, 1 Name, 2 ItemTypeElm, 3
            // LoadCaseComboName) and the same first eight outputs (0 Ret to 7 StepNum), and each
            // ends with Point. Only the result columns between them differ. Clear sits inside each
            // case, so a stored value that matches none of the three leaves the current parameters
            // as they are.
            switch (mode)
            {
                case Mode.ShellForces:
                    // Clear drops every input and output, so the parameter objects that held wires
                    // are replaced by new ones when the mode changes.
                    Params.Clear();

                    // Set inputs
                    Params.RegisterInputParam(CreateBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false));
                    // Name is the only string input passed optional = true. With SelectionElm the
                    // model ignores the name, so this input may be left empty.
                    Params.RegisterInputParam(CreateStringParameter("Name", "N", "The name of an existing object or group depending on the value of the ItemType item.", GH_ParamAccess.item, true));
                    // The default 0 is the value of the ObjectElm entry added in
                    // CreateItemTypeElmParameter.
                    Params.RegisterInputParam(CreateItemTypeElmParameter("ItemTypeElm", "ITE", "This is one of the following items in the eItemTypeElm enumeration. If this item is ObjectElm, the result request is for the area elements corresponding to the area object specified by the Name item. If this item is Element, the result request is for the area element specified by the Name item. If this item is GroupElm, the result request is for the area elements corresponding to all area objects included in the group specified by the Name item. If this item is SelectionElm, the result request is for area elements corresponding to all selected area objects and the Name item is ignored.", GH_ParamAccess.item, 0));
                    // List access hands the whole list to one SolveInstance call, where it is
                    // compared with lastLoadCaseList as a unit.
                    Params.RegisterInputParam(CreateStringParameter("LoadCaseComboName", "LCCN", "Sets a load case or combo selected for output flag.", GH_ParamAccess.list));


                    // Set outputs
                    Params.RegisterOutputParam(CreateIntegerParameter("Ret", "R", "Ret", GH_ParamAccess.item));
                    // NumberResults is the count the API reports. Each list output after it holds
                    // one entry per result, in the same order.
                    Params.RegisterOutputParam(CreateIntegerParameter("NumberResults", "NR", "NumberResults", GH_ParamAccess.item));
                    Params.RegisterOutputParam(CreateStringParameter("Obj", "O", "This is a list that includes the area object name associated with each result, if any.", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateStringParameter("Elm", "E", "This is a list that includes the area element name associated with each result.", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateStringParameter("PointElm", "PE", "This is a list that includes the name of the point element where the results are reported.", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateStringParameter("LoadCase", "LC", "This is a list that includes the name of the analysis case or load combination associated with each result.", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateStringParameter("StepType", "ST", "This is a list that includes the step type, if any, for each result.", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("StepNum", "SN", "This is a list that includes the step number, if any, for each result.", GH_ParamAccess.list));
                    // F11 is output 8. Outputs 8 to 24 correspond one to one to the arrays F11
                    // through VAngle that SolveInstance writes to the same indices.
                    Params.RegisterOutputParam(CreateNumberParameter("F11", "F11", "The area element internal F11 membrane direct force per length reported in the area element local coordinate system. [F/L].", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("F22", "F22", "The area element internal F22 membrane direct force per length reported in the area element local coordinate system. [F/L].", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("F12", "F12", "The area element internal F12 membrane shear force per length reported in the area element local coordinate system. [F/L].", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("FMax", "FMax", "The maximum principal membrane force per length. [F/L].", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("FMin", "FMin", "The minimum principal membrane force per length. [F/L].", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("FAngle", "FA", "The angle measured counter clockwise (when the local 3 axis is pointing toward you) from the area local 1 axis to the direction of the maximum principal membrane force. [deg].", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("FVM", "FVM", "The area element internal Von Mises membrane force per length. [F/L].", GH_ParamAccess.list));
                    Params.RegisterOutputParam( CreateNumberParameter("M11", "M11", "The area element internal M11 plate bending moment per length reported in the area element local coordinate system. This item is only reported for area elements with properties that allow plate bending behavior. [FL/L].", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("M22", "M22", "The area element internal M22 plate bending moment per length reported in the area element local coordinate system. This item is only reported for area elements with properties that allow plate bending behavior. [FL/L].", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("M12", "M12", "The area element internal M12 plate twisting moment per length reported in the area element local coordinate system. This item is only reported for area elements with properties that allow plate bending behavior. [FL/L].", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("MMax", "MMax", "The maximum principal plate moment per length. This item is only reported for area elements with properties that allow plate bending behavior. [FL/L].", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("MMin", "MMin", "The minimum principal plate moment per length. This item is only reported for area elements with properties that allow plate bending behavior. [FL/L].", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("MAngle", "MA", "The angle measured counter clockwise (when the local 3 axis is pointing toward you) from the area local 1 axis to the direction of the maximum principal plate moment. This item is only reported for area elements with properties that allow plate bending behavior. [deg].", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("V13", "V13", "The area element internal V13 plate transverse shear force per length reported in the area element local coordinate system. This item is only reported for area elements with properties that allow plate bending behavior. [F/L].", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("V23", "V23", "The area element internal V23 plate transverse shear force per length reported in the area element local coordinate system. This item is only reported for area elements with properties that allow plate bending behavior. [F/L].", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("VMax", "VMax", "The maximum plate transverse shear force. It is equal to the square root of the sum of the squares of V13 and V23. This item is only reported for area elements with properties that allow plate bending behavior. [F/L].", GH_ParamAccess.list));
                    // VAngle is output 24, so the Point parameter registered next is output 25,
                    // the index SolveInstance fills with the coordinate list in this mode.
                    Params.RegisterOutputParam(CreateNumberParameter("VAngle", "VA", "The angle measured counter clockwise (when the local 3 axis is pointing toward you) from the area local 1 axis to the direction of Vmax. This item is only reported for area elements with properties that allow plate bending behavior. [deg].", GH_ParamAccess.list));
                    

                    // Points
                    Params.RegisterOutputParam(CreatePointParameter("Point", "P", "Point", GH_ParamAccess.list));
                    break;
                // Joint force mode has six result columns, F1 to M3, at outputs 8 to 13, so Point
                // is output 14. These are whole forces and moments [F], [FL], not values per
                // length.
                case Mode.ShellJointForces:
                    Params.Clear();

                    // Set inputs
                    Params.RegisterInputParam(CreateBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false));
                    Params.RegisterInputParam(CreateStringParameter("Name", "N", "The name of an existing object or group depending on the value of the ItemType item.", GH_ParamAccess.item, true));
                    Params.RegisterInputParam(CreateItemTypeElmParameter("ItemTypeElm", "ITE", "This is one of the following items in the eItemTypeElm enumeration. If this item is ObjectElm, the result request is for the area elements corresponding to the area object specified by the Name item. If this item is Element, the result request is for the area element specified by the Name item. If this item is GroupElm, the result request is for the area elements corresponding to all area objects included in the group specified by the Name item. If this item is SelectionElm, the result request is for area elements corresponding to all selected area objects and the Name item is ignored.", GH_ParamAccess.item, 0));
                    Params.RegisterInputParam(CreateStringParameter("LoadCaseComboName", "LCCN", "Sets a load case or combo selected for output flag.", GH_ParamAccess.list));

                    // Set outputs
                    Params.RegisterOutputParam(CreateIntegerParameter("Ret", "R", "Ret", GH_ParamAccess.item));
                    Params.RegisterOutputParam(CreateIntegerParameter("NumberResults", "NR", "NumberResults", GH_ParamAccess.item));
                    Params.RegisterOutputParam(CreateStringParameter("Obj", "O", "This is a list that includes the area object name associated with each result, if any.", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateStringParameter("Elm", "E", "This is a list that includes the area element name associated with each result.", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateStringParameter("PointElm", "PE", "This is a list that includes the name of the point element where the results are reported.", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateStringParameter("LoadCase", "LC", "This is a list that includes the name of the analysis case or load combination associated with each result.", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateStringParameter("StepType", "ST", "This is a list that includes the step type, if any, for each result.", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("StepNum", "SN", "This is a list that includes the step number, if any, for each result.", GH_ParamAccess.list));
                    // F1 is output 8, which matches DA.SetDataList(8, F1) in the joint force
                    // branch of SolveInstance.
                    Params.RegisterOutputParam(CreateNumberParameter("F1", "F1", "This is a list that contains the joint force component in the point element local 1 axis direction. [F].", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("F2", "F2", "This is a list that contains the joint force component in the point element local 2 axis direction. [F].", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("F3", "F3", "This is a list that contains the joint force component in the point element local 3 axis direction. [F].", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("M1", "M1", "This is a list that contains the joint moment component about the point element local 1 axis direction. [FL].", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("M2", "M2", "This is a list that contains the joint moment component about the point element local 2 axis direction. [FL].", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("M3", "M3", "This is a list that contains the joint moment component about the point element local 3 axis direction. [FL].", GH_ParamAccess.list));

                    // Points
                    Params.RegisterOutputParam(CreatePointParameter("Point", "P", "Point", GH_ParamAccess.list));
                    break;
                // Stress mode has eighteen result columns at outputs 8 to 25: seven top-face
                // values, seven bottom-face values and four averages. Point is output 26. These
                // outputs carry empty descriptions.
                case Mode.ShellStresses:
                    Params.Clear();

                    // Set inputs
                    Params.RegisterInputParam(CreateBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false));
                    Params.RegisterInputParam(CreateStringParameter("Name", "N", "The name of an existing object or group depending on the value of the ItemType item.", GH_ParamAccess.item, true));
                    Params.RegisterInputParam(CreateItemTypeElmParameter("ItemTypeElm", "ITE", "This is one of the following items in the eItemTypeElm enumeration. If this item is ObjectElm, the result request is for the area elements corresponding to the area object specified by the Name item. If this item is Element, the result request is for the area element specified by the Name item. If this item is GroupElm, the result request is for the area elements corresponding to all area objects included in the group specified by the Name item. If this item is SelectionElm, the result request is for area elements corresponding to all selected area objects and the Name item is ignored.", GH_ParamAccess.item, 0));
                    Params.RegisterInputParam(CreateStringParameter("LoadCaseComboName", "LCCN", "Sets a load case or combo selected for output flag.", GH_ParamAccess.list));

                    // Set outputs
                    Params.RegisterOutputParam(CreateIntegerParameter("Ret", "R", "Ret", GH_ParamAccess.item));
                    Params.RegisterOutputParam(CreateIntegerParameter("NumberResults", "NR", "NumberResults", GH_ParamAccess.item));
                    Params.RegisterOutputParam(CreateStringParameter("Obj", "O", "This is a list that includes the area object name associated with each result, if any.", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateStringParameter("Elm", "E", "This is a list that includes the area element name associated with each result.", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateStringParameter("PointElm", "PE", "This is a list that includes the name of the point element where the results are reported.", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateStringParameter("LoadCase", "LC", "This is a list that includes the name of the analysis case or load combination associated with each result.", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateStringParameter("StepType", "ST", "This is a list that includes the step type, if any, for each result.", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("StepNum", "SN", "This is a list that includes the step number, if any, for each result.", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("S11Top", "S11T", "", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("S22Top", "S22T", "", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("S12Top", "S12T", "", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("SMaxTop", "SMaxT", "", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("SMinTop", "SMinT", "", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("SAngleTop", "SAT", "", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("SVMTop", "SVMT", "", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("S11Bot", "S11B", "", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("S22Bot", "S22B", "", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("S12Bot", "S12B", "", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("SMaxBot", "SMaxB", "", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("SMinBot", "SMinB", "", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("SAngleBot", "SAB", "", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("SVMBot", "SVMB", "", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("S13Avg", "S13A", "", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("S23Avg", "S23A", "", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("SMaxAvg", "SMaxA", "", GH_ParamAccess.list));
                    Params.RegisterOutputParam(CreateNumberParameter("SAngleAvg", "SAA", "", GH_ParamAccess.list));

                    // Points
                    Params.RegisterOutputParam(CreatePointParameter("Point", "P", "Point", GH_ParamAccess.list));
                    break;
            }
            // Called once after any case, so Grasshopper refreshes the component's parameter
            // layout after each rebuild.
            Params.OnParametersChanged();
        }

        /// <summary>
        /// This function creates a boolean parameter with a default value.
        /// </summary>
        internal static IGH_Param CreateBooleanParameter(string name, string nickName, string description, GH_ParamAccess access, bool defaultValue)
        {
            // Run is required, yet its persistent value false gives it data even when unwired, so
            // a new component makes no API calls until the input is set true.
            var param = new Param_Boolean
            {
                Name = name,
                NickName = nickName,
                Description = description,
                Access = access,
                Optional = false
            };
            // Persistent data is the value used when no wire feeds the input.
            param.SetPersistentData(defaultValue);
            return param;
        }

        /// <summary>
        /// This function creates a string parameter.
        /// </summary>
        internal static IGH_Param CreateStringParameter(string name, string nickName, string description, GH_ParamAccess access, bool optional = false)
        {
            // Optional defaults to false. Only the Name input passes true; the string outputs use
            // the default.
            return new Param_String
            {
                Name = name,
                NickName = nickName,
                Description = description,
                Access = access,
                Optional = optional
            };
        }

        /// <summary>
        /// This function creates the eItemTypeElm integer parameter with its named values and a default value.
        /// </summary>
        internal static IGH_Param CreateItemTypeElmParameter(string name, string nickName, string description, GH_ParamAccess access, int defaultValue)
        {
            // The type selector is optional, and its persistent default still supplies a value
            // when nothing is connected.
            var param = new Param_Integer
            {
                Name = name,
                NickName = nickName,
                Description = description,
                Access = access,
                Optional = true
            };
            // Each label shows a member name with its number. SolveInstance casts the chosen
            // integer straight to eItemTypeElm, so these values must stay aligned with that
            // enumeration's members.
            param.AddNamedValue("ObjectElm, 0", 0);
            param.AddNamedValue("Element, 1", 1);
            param.AddNamedValue("GroupElm, 2", 2);
            param.AddNamedValue("SelectionElm, 3", 3);
            param.SetPersistentData(defaultValue);
            return param;
        }

        /// <summary>
        /// This function creates an integer parameter.
        /// </summary>
        internal static IGH_Param CreateIntegerParameter(string name, string nickName, string description, GH_ParamAccess access)
        {
            // Used here only for the Ret and NumberResults outputs, so no Optional flag or default
            // is set.
            return new Param_Integer
            {
                Name = name,
                NickName = nickName,
                Description = description,
                Access = access
            };
        }

        /// <summary>
        /// This function creates a number parameter.
        /// </summary>
        internal static IGH_Param CreateNumberParameter(string name, string nickName, string description, GH_ParamAccess access)
        {
            // Used only for result outputs here. Access is list for every result column and
            // StepNum.
            return new Param_Number
            {
                Name = name,
                NickName = nickName,
                Description = description,
                Access = access
            };
        }

        /// <summary>
        /// This function creates a point parameter.
        /// </summary>
        internal static IGH_Param CreatePointParameter(string name, string nickName, string description, GH_ParamAccess access)
        {
            // Used once per mode for the Point output, which runs parallel to the result lists.
            return new Param_Point
            {
                Name = name,
                NickName = nickName,
                Description = description,
                Access = access
            };
        }

        /// <summary>
        /// This function reads the mode from the component settings.
        /// </summary>
        /// <returns></returns>
        private Mode GetMode()
        {
            // nameof(Mode) makes the storage key "Mode". When no value is stored, as on a new
            // instance, the default (int)ShellForces, which is 0, is returned. Renaming the enum
            // would change the key, and a stored mode would no longer be found.
            return (Mode)GetValue(nameof(Mode), (int)Mode.ShellForces);
        }

        /// <summary>
        /// This function returns an array of all enum values.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static IEnumerable<T> GetEnumValues<T>()
        {
            // Enum.GetValues returns the values in order of their underlying numbers, so the menu
            // lists ShellForces, ShellJointForces, ShellStresses in that order.
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        /// <summary>
        /// This function gets the name for the appropriate mode
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        private static string GetModeName(Mode mode)
        {
            // Returns the menu and Message text for a mode, or null for any value outside the
            // three cases.
            switch (mode)
            {
                case Mode.ShellForces:
                    return "Shell Forces";
                case Mode.ShellJointForces:
                    return "Shell Joint Forces";
                case Mode.ShellStresses:
                    return "Shell Stresses";
            }
            return null;
        }

        /// <summary>
        /// This function gets the description for the appropriate mode
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        private static string GetModeDescription(Mode mode)
        {
            // The tooltip names the API function that SolveInstance calls in that mode. It is null
            // for any other value, which the menu replaces with an empty string.
            switch (mode)
            {
                case Mode.ShellForces:
                    return "CSiAPIv1.SapModel.AnalysisResults.AreaForceShell().";
                case Mode.ShellJointForces:
                    return "CSiAPIv1.SapModel.AnalysisResults.AreaJointForceShell().";
                case Mode.ShellStresses:
                    return "CSiAPIv1.SapModel.AnalysisResults.AreaStressShell().";
            }
            return null;
        }

        /// <summary>
        /// This function updates the menu when the mode changes.
        /// </summary>
        /// <param name="menu"></param>
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            // The mode is read once, so every item's check mark is compared against the same
            // value.
            var currentMode = GetMode();
            foreach (var mode in GetEnumValues<Mode>())
            {
                // Each item is enabled, and only the item equal to the current mode is checked.
                var item = Menu_AppendItem(menu, GetModeName(mode), Menu_changeMode, true, currentMode == mode);
                item.ToolTipText = GetModeDescription(mode) ?? "";
                // The Tag holds the enum value, which Menu_changeMode casts back to learn which
                // mode was clicked.
                item.Tag = mode;
            }
        }

        /// <summary>
        /// This function sets the current mode.
        /// </summary>
        /// <param name="mode"></param>
        private void SetMode(Mode mode)
        {
            // Stored under the same "Mode" key that GetMode reads, as an integer.
            SetValue(nameof(Mode), (int)mode);
        }

        /// <summary>
        /// This function is called when the mode changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Menu_changeMode(object sender, EventArgs e)
        {
            var oldMode = GetMode();
            var newMode = (Mode)((ToolStripMenuItem)sender).Tag;
            // Clicking the item that is already checked does nothing: no undo record, no rebuild,
            // no recompute.
            if (oldMode != newMode)
            {
                // The undo event is recorded before anything changes, so undo can restore the
                // previous parameters and mode.
                RecordUndoEvent("Change mode");
                // newMode is passed in directly because SetMode has not run yet, and GetMode would
                // still return the old mode here.
                UpdateParameters(newMode);
                SetMode(newMode);
                // Message is set only here, so it shows nothing until the first mode change.
                Message = GetModeName(newMode);
                // Expiring with recompute true runs a new solution that fills the rebuilt outputs.
                ExpireSolution(true);
            }
        }

        // These functions are for editing variable parameters.

        public bool CanInsertParameter(GH_ParameterSide side, int index)
        {
            // These five members return fixed values for every side and index: insert and remove
            // give false, create gives null, destroy gives true, and maintenance does nothing.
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

        protected override void BeforeSolveInstance()
        {
            // The base call runs first, before the active object is set and the conversion factors
            // are checked.
            base.BeforeSolveInstance();

            // Set current grasshopper component for storing possible error messages.
            SetGH_ActiveObject(this);

            // Make sure conversion factors are known.
            if (!SetConversionFactors())
            {
                return;
            }
            // The reset makes the first SolveInstance call of this solution resend the case and
            // combo selection.
            i = 0;
        }

        protected override void AfterSolveInstance()
        {
            // Adds nothing to the base behaviour.
            base.AfterSolveInstance();
        }

        /// <summary>
        /// Runs once for each data branch or item of the inputs. Outputs keep the numbering set by
        /// UpdateParameters for the current mode.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Inputs
            bool run = false;
            // A missing Run value returns at once: no API call, the outputs stay empty and i is
            // not raised.
            if (!DA.GetData(0, ref run))
            {
                return;
            }

            // When Run is false nothing goes to the model, so a branch switched off leaves its
            // outputs empty.
            if (!run)
            {
                return;
            }

            // Make sure conversion factors are known.
            if (!SetConversionFactors())
            {
                // Checked again on each call as well as in BeforeSolveInstance, and this call is
                // skipped if the factors cannot be set.
                return;
            }

            // Call CSiAPI.
            int ret = 0;
            // Stays null when the optional Name input is empty, and is passed to the API that way.
            string name = null;
            // Stays 0 if GetData fails, but the input's persistent default normally supplies a
            // value.
            int itemTypeElm = 0;
            int numberResults = 0;
            // The arrays start empty and are passed by ref. The results function replaces them
            // with its own arrays.
            string[] pointElm = { };
            string[] obj = { }, elm = { }, loadCase = { }, stepType = { };
            double[] stepNum = { };

            List<string> loadCaseList = new List<string>();
            List<Point3d> point = new List<Point3d>();

            // The GetData results are not checked, so name and itemTypeElm keep their initial
            // values whenever those inputs give no data.
            DA.GetData(1, ref name); // Input: Name
            DA.GetData(2, ref itemTypeElm); // Input: ItemTypeElm
            // GetDataList appends every item of the list input to loadCaseList.
            DA.GetDataList(3, loadCaseList); // Input: LoadCaseComboName

            // The case/combo selection is sent to the model on the first solve of a run, because
            // i is reset in BeforeSolveInstance and raised after each SolveInstance. Later data
            // branches reuse that selection unless their LoadCaseComboName values differ from the
            // list last sent, in which case the selection is sent again.
            if (i == 0 || lastLoadCaseList == null || !lastLoadCaseList.SequenceEqual(loadCaseList))
            {
                // A copy is stored so the remembered list belongs to the component and stays apart
                // from this call's local list.
                lastLoadCaseList = new List<string>(loadCaseList);

                // First deselect all load cases and combos.
                int ret2 = SapModel.Results.Setup.DeselectAllCasesAndCombosForOutput();
                // Select the requested load cases and combos.
                for (int j = 0; j < loadCaseList.Count; j++)
                {
                    // Each name is tried both as a load case and as a combo because the one list
                    // may hold either kind. The return codes are not read, so a name that matches
                    // neither adds nothing and gives no message.
                    int ret1 = SapModel.Results.Setup.SetCaseSelectedForOutput(loadCaseList[j], true);
                    int ret3 = SapModel.Results.Setup.SetComboSelectedForOutput(loadCaseList[j], true);
                }
            }

            // The stored mode picks the API call and must match the outputs UpdateParameters
            // built, since it writes to fixed indices.
            switch (GetMode())
            {
                case Mode.ShellForces:
                    {
                        double[] F11 = { }, F22 = { }, F12 = { }, FMax = { }, FMin = { }, FAngle = { }, FVM = { }; // 1/length unit.
                        double[] M11 = { }, M22 = { }, M12 = { }, MMax = { }, MMin = { }, MAngle = { }; // 1/length unit. moment per unit length.
                        double[] V13 = { }, V23 = { }, VMax = { }, VAngle = { }; // 1/length unit.
                        // The API fills numberResults and all ref arrays. Entry k of each array
                        // belongs to the same result, so the arrays stay parallel.
                        ret = SapModel.Results.AreaForceShell(name, (eItemTypeElm)itemTypeElm, ref numberResults, ref obj, ref elm, ref pointElm, ref loadCase, ref stepType, ref stepNum,
                        ref F11, ref F22, ref F12, ref FMax, ref FMin, ref FAngle, ref FVM,
                        ref M11, ref M22, ref M12, ref MMax, ref MMin, ref MAngle,
                        ref V13, ref V23, ref VMax, ref VAngle);

                        // One point is added per entry of pointElm, so Point lines up with the
                        // other lists. For example, 4 joints under 2 load cases give 8 results and
                        // 8 points, with each coordinate appearing twice.
                        for (int j = 0; j < pointElm.Count(); j++)
                        {
                            double x = 0.0;
                            double y = 0.0;
                            double z = 0.0;
                            // Coordinates are asked for in the "Global" coordinate system, so
                            // points stay comparable across elements with different local axes.
                            // The return code of this call is not read.
                            SapModel.PointElm.GetCoordCartesian(pointElm[j], ref x, ref y, ref z, "Global");
                            // Each coordinate is converted from the model's default units as an
                            // absolute distance before the Rhino point is built.
                            ConvertFromDefaultUnits(ref x, Unit.AbsoluteDistance);
                            ConvertFromDefaultUnits(ref y, Unit.AbsoluteDistance);
                            ConvertFromDefaultUnits(ref z, Unit.AbsoluteDistance);

                            Point3d output_3D_Point = new Point3d(x, y, z);
                            point.Add(output_3D_Point);
                        }
                        // Conversion runs after the API call and before output, changing each
                        // array through its ref. The unit kind matches the column: force per
                        // length for F and V, moment per length for M.
                        ConvertFromDefaultUnits(ref F11, Unit.Force_Length);
                        ConvertFromDefaultUnits(ref F22, Unit.Force_Length);
                        ConvertFromDefaultUnits(ref F12, Unit.Force_Length);
                        ConvertFromDefaultUnits(ref FMax, Unit.Force_Length);
                        ConvertFromDefaultUnits(ref FMin, Unit.Force_Length);
                        // Angles use the Angles unit rather than force per length, even though
                        // they sit among the force arrays.
                        ConvertFromDefaultUnits(ref FAngle, Unit.Angles);
                        ConvertFromDefaultUnits(ref FVM, Unit.Force_Length);
                        ConvertFromDefaultUnits(ref M11, Unit.Moment_Length);
                        ConvertFromDefaultUnits(ref M22, Unit.Moment_Length);
                        ConvertFromDefaultUnits(ref M12, Unit.Moment_Length);
                        ConvertFromDefaultUnits(ref MMax, Unit.Moment_Length);
                        ConvertFromDefaultUnits(ref MMin, Unit.Moment_Length);
                        ConvertFromDefaultUnits(ref MAngle, Unit.Angles);
                        ConvertFromDefaultUnits(ref V13, Unit.Force_Length);
                        ConvertFromDefaultUnits(ref V23, Unit.Force_Length);
                        ConvertFromDefaultUnits(ref VMax, Unit.Force_Length);
                        ConvertFromDefaultUnits(ref VAngle, Unit.Angles);

                        // Ret is output unchanged, and this branch makes no further check on it.
                        DA.SetData(0, ret);
                        DA.SetData(1, numberResults);
                        // Arrays become lists because SetDataList takes a collection. An empty
                        // array gives an empty output list.
                        DA.SetDataList(2, obj.ToList());
                        DA.SetDataList(3, elm.ToList());
                        DA.SetDataList(4, pointElm.ToList());
                        DA.SetDataList(5, loadCase.ToList());
                        DA.SetDataList(6, stepType.ToList());
                        DA.SetDataList(7, stepNum.ToList());
                        DA.SetDataList(8, F11.ToList());
                        DA.SetDataList(9, F22.ToList());
                        DA.SetDataList(10, F12.ToList());
                        DA.SetDataList(11, FMax.ToList());
                        DA.SetDataList(12, FMin.ToList());
                        DA.SetDataList(13, FAngle.ToList());
                        DA.SetDataList(14, FVM.ToList());
                        DA.SetDataList(15, M11.ToList());
                        DA.SetDataList(16, M22.ToList());
                        DA.SetDataList(17, M12.ToList());
                        DA.SetDataList(18, MMax.ToList());
                        DA.SetDataList(19, MMin.ToList());
                        DA.SetDataList(20, MAngle.ToList());
                        DA.SetDataList(21, V13.ToList());
                        DA.SetDataList(22, V23.ToList());
                        DA.SetDataList(23, VMax.ToList());
                        DA.SetDataList(24, VAngle.ToList());

                        // Output 25 is the Point parameter registered last for ShellForces.
                        DA.SetDataList(25, point);
                        break;
                    }
                case Mode.ShellJointForces:
                    {
                        // These joint values are whole forces and moments, so they are converted
                        // with Force and Moment rather than the per-length units.
                        double[] F1 = { }, F2 = { }, F3 = { }, M1 = { }, M2 = { }, M3 = { };
                        // Same shared outputs as the force branch (obj, elm, pointElm, loadCase,
                        // stepType, stepNum), plus six joint columns.
                        ret = SapModel.Results.AreaJointForceShell(name, (eItemTypeElm)itemTypeElm, ref numberResults, ref obj, ref elm, ref pointElm, ref loadCase, ref stepType, ref stepNum,
                        ref F1, ref F2, ref F3, ref M1, ref M2, ref M3);

                        for (int j = 0; j < pointElm.Count(); j++)
                        {
                            double x = 0.0;
                            double y = 0.0;
                            double z = 0.0;
                            SapModel.PointElm.GetCoordCartesian(pointElm[j], ref x, ref y, ref z, "Global");
                            ConvertFromDefaultUnits(ref x, Unit.AbsoluteDistance);
                            ConvertFromDefaultUnits(ref y, Unit.AbsoluteDistance);
                            ConvertFromDefaultUnits(ref z, Unit.AbsoluteDistance);

                            Point3d output_3D_Point = new Point3d(x, y, z);
                            point.Add(output_3D_Point);
                        }
                        // F1 to F3 use Force and M1 to M3 use Moment, matching the [F] and [FL]
                        // noted in their output descriptions.
                        ConvertFromDefaultUnits(ref F1, Unit.Force);
                        ConvertFromDefaultUnits(ref F2, Unit.Force);
                        ConvertFromDefaultUnits(ref F3, Unit.Force);
                        ConvertFromDefaultUnits(ref M1, Unit.Moment);
                        ConvertFromDefaultUnits(ref M2, Unit.Moment);
                        ConvertFromDefaultUnits(ref M3, Unit.Moment);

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

                        // Output 14 is the Point parameter in joint force mode, right after M3 at
                        // 13.
                        DA.SetDataList(14, point);
                        break;
                    }
                case Mode.ShellStresses:
                    {
                        double[] S11Top = { }, S22Top = { }, S12Top = { }, SMaxTop = { }, SMinTop = { }, SAngleTop = { }, SVMTop = { };
                        double[] S11Bot = { }, S22Bot = { }, S12Bot = { }, SMaxBot = { }, SMinBot = { }, SAngleBot = { }, SVMBot = { };
                        double[] S13Avg = { }, S23Avg = { }, SMaxAvg = { }, SAngleAvg = { };
                        // The top and bottom arrays hold face stresses. The four Avg arrays are
                        // the averaged transverse values, which sit at outputs 22 to 25.
                        ret = SapModel.Results.AreaStressShell(name, (eItemTypeElm)itemTypeElm, ref numberResults, ref obj, ref elm, ref pointElm, ref loadCase, ref stepType, ref stepNum,
                        ref S11Top, ref S22Top, ref S12Top, ref SMaxTop, ref SMinTop, ref SAngleTop, ref SVMTop,
                        ref S11Bot, ref S22Bot, ref S12Bot, ref SMaxBot, ref SMinBot, ref SAngleBot, ref SVMBot,
                        ref S13Avg, ref S23Avg, ref SMaxAvg, ref SAngleAvg);
                        // Only this branch passes ret to CheckRet right after the API call.
                        CheckRet(ret);

                        // Same coordinate lookup as the other modes, giving one global point per
                        // reported point element.
                        for (int j = 0; j < pointElm.Count(); j++)
                        {
                            double x = 0.0;
                            double y = 0.0;
                            double z = 0.0;
                            SapModel.PointElm.GetCoordCartesian(pointElm[j], ref x, ref y, ref z, "Global");
                            ConvertFromDefaultUnits(ref x, Unit.AbsoluteDistance);
                            ConvertFromDefaultUnits(ref y, Unit.AbsoluteDistance);
                            ConvertFromDefaultUnits(ref z, Unit.AbsoluteDistance);

                            Point3d output_3D_Point = new Point3d(x, y, z);
                            point.Add(output_3D_Point);
                        }
                        // Every stress column uses StressOutput except the four angle columns.
                        ConvertFromDefaultUnits(ref S11Top, Unit.StressOutput);
                        ConvertFromDefaultUnits(ref S22Top, Unit.StressOutput);
                        ConvertFromDefaultUnits(ref S12Top, Unit.StressOutput);
                        ConvertFromDefaultUnits(ref SMaxTop, Unit.StressOutput);
                        ConvertFromDefaultUnits(ref SMinTop, Unit.StressOutput);
                        // SAngleTop, SAngleBot and SAngleAvg are angles and use the Angles unit.
                        ConvertFromDefaultUnits(ref SAngleTop, Unit.Angles);
                        ConvertFromDefaultUnits(ref SVMTop, Unit.StressOutput);
                        ConvertFromDefaultUnits(ref S11Bot, Unit.StressOutput);
                        ConvertFromDefaultUnits(ref S22Bot, Unit.StressOutput);
                        ConvertFromDefaultUnits(ref S12Bot, Unit.StressOutput);
                        ConvertFromDefaultUnits(ref SMaxBot, Unit.StressOutput);
                        ConvertFromDefaultUnits(ref SMinBot, Unit.StressOutput);
                        ConvertFromDefaultUnits(ref SAngleBot, Unit.Angles);
                        ConvertFromDefaultUnits(ref SVMBot, Unit.StressOutput);
                        ConvertFromDefaultUnits(ref S13Avg, Unit.StressOutput);
                        ConvertFromDefaultUnits(ref S23Avg, Unit.StressOutput);
                        ConvertFromDefaultUnits(ref SMaxAvg, Unit.StressOutput);
                        ConvertFromDefaultUnits(ref SAngleAvg, Unit.Angles);

                        DA.SetData(0, ret);
                        DA.SetData(1, numberResults);
                        DA.SetDataList(2, obj.ToList());
                        DA.SetDataList(3, elm.ToList());
                        DA.SetDataList(4, pointElm.ToList());
                        DA.SetDataList(5, loadCase.ToList());
                        DA.SetDataList(6, stepType.ToList());
                        DA.SetDataList(7, stepNum.ToList());
                        DA.SetDataList(8, S11Top.ToList());
                        DA.SetDataList(9, S22Top.ToList());
                        DA.SetDataList(10, S12Top.ToList());
                        DA.SetDataList(11, SMaxTop.ToList());
                        DA.SetDataList(12, SMinTop.ToList());
                        DA.SetDataList(13, SAngleTop.ToList());
                        DA.SetDataList(14, SVMTop.ToList());
                        DA.SetDataList(15, S11Bot.ToList());
                        DA.SetDataList(16, S22Bot.ToList());
                        DA.SetDataList(17, S12Bot.ToList());
                        DA.SetDataList(18, SMaxBot.ToList());
                        DA.SetDataList(19, SMinBot.ToList());
                        DA.SetDataList(20, SAngleBot.ToList());
                        DA.SetDataList(21, SVMBot.ToList());
                        DA.SetDataList(22, S13Avg.ToList());
                        DA.SetDataList(23, S23Avg.ToList());
                        DA.SetDataList(24, SMaxAvg.ToList());
                        DA.SetDataList(25, SAngleAvg.ToList());
                        // Output 26 is the Point parameter in stress mode, after SAngleAvg at 25.
                        DA.SetDataList(26, point);
                        break;
                    }
            }
            // Raised only when a call gets this far. Calls that returned early leave i unchanged,
            // so the next branch still sees i == 0 and sends the selection.
            i++;
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                var image = Properties.Resources.DisplayShellStressesForces;
                // MakeTransparent is applied to the resource bitmap before it is returned as the
                // icon.
                image.MakeTransparent();
                return image;
            }
        }

        /// <summary>
        /// This GUID identifies the component type in saved files, so it must stay fixed for
        /// existing definitions to load it.
        /// </summary>
        public override Guid ComponentGuid => new Guid("54ca72c5-ce77-4f32-bde4-e3e9f0e86a46");

        /// <summary>
        /// The different modes of this component.
        /// </summary>
        public enum Mode
        {
            /// <summary>
            /// ShellForces is 0, the default that GetMode uses. The order of these members sets the
            /// integers stored by SetMode, so reordering them would change which mode a saved value
            /// selects.
            /// </summary>
            ShellForces,
            ShellJointForces,
            ShellStresses
        }
    }
}
