using System;
using System.Linq;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino;
using System.Runtime.InteropServices;
using Rhino.Geometry;

namespace Kudu.Get
{
    /// <summary>
    /// Component to get joints.
    /// </summary>
    public class GetJoints241022_OBSOLETE : GH_Component
    {
        /// <summary>
        /// Public constructor.
        /// </summary>
        public GetJoints241022_OBSOLETE()
          : base("Get Joints", "GtJnts",
              "CSiAPIv1.SapModel.PointObj.",
              "Kudu", "?Get")
        {
            // Called only for its side effect; the returned unit name is discarded here.
            Utilities.GetRhinoDocUnitSystemName(); // Get the unit system name
        }

        /// <summary>
        /// Do not show this component in the Grasshopper UI.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // The manager argument is ignored: parameters for both sides are built by
            // UpdateParameters from the stored mode, so one call would be enough, and the second
            // rebuilds the same set again.
            UpdateParameters(GetMode());
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // Runs the same full rebuild as the input registration, clearing and re-adding every
            // input and output for the stored mode.
            UpdateParameters(GetMode());
        }

        /// <summary>
        /// Updates the parameters based on the given mode.
        /// </summary>
        private void UpdateParameters(Mode mode)
        {
            // Every mode keeps the same five outputs in the same order (Ret, NumberNames, Name,
            // Point, CSys), so SolveInstance can write by fixed index whatever the mode. Only
            // input 1 differs: absent, a joint name, or a story name.
            switch (mode)
            {
                case Mode.AllJoints:
                    // Clearing first drops wires on every parameter, including Run?, whenever the
                    // mode changes.
                    Params.Clear();
                    Params.RegisterInputParam(RunInput(), 0);
                    Params.RegisterOutputParam(RetParam());
                    Params.RegisterOutputParam(NumberNamesParam());
                    Params.RegisterOutputParam(NameParam());
                    Params.RegisterOutputParam(PointParam());
                    Params.RegisterOutputParam(CSysParam());
                    break;
                case Mode.ByName:
                    Params.Clear();
                    Params.RegisterInputParam(RunInput(), 0);
                    Params.RegisterInputParam(NameParam(), 1);
                    Params.RegisterOutputParam(RetParam());
                    Params.RegisterOutputParam(NumberNamesParam());
                    Params.RegisterOutputParam(NameParam());
                    Params.RegisterOutputParam(PointParam());
                    Params.RegisterOutputParam(CSysParam());
                    break;
                case Mode.OnStory:
                    Params.Clear();
                    Params.RegisterInputParam(RunInput(), 0);
                    Params.RegisterInputParam(StoryNameParam(), 1);
                    Params.RegisterOutputParam(RetParam());
                    Params.RegisterOutputParam(NumberNamesParam());
                    Params.RegisterOutputParam(NameParam());
                    Params.RegisterOutputParam(PointParam());
                    Params.RegisterOutputParam(CSysParam());
                    break;
                default:
                    break;
            }
            // Tells Grasshopper the parameter layout changed so the canvas redraws the component
            // with the new inputs and outputs.
            Params.OnParametersChanged();
        }

        /// <summary>
        /// Retrieves the current mode of the component.
        /// </summary>
        private Mode GetMode()
        {
            // The mode is stored as an int under the key "Mode"; a component without a stored
            // value starts in AllJoints.
            return (Mode)this.GetValue("Mode", (int)Mode.AllJoints);
        }

        /// <summary>
        /// The order of these members sets both the stored int values and the order of the context
        /// menu items; reordering changes the mode that saved files reopen in.
        /// </summary>
        public enum Mode
        {
            AllJoints, ByName, OnStory
        }

        /// <summary>
        /// Yields every declared member of the enum in value order; used to build one menu item per
        /// mode.
        /// </summary>
        public static IEnumerable<T> GetEnumValues<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        /// <summary>
        /// Gets the name of the mode.
        /// </summary>
        private static string GetModeName(Mode mode)
        {
            // The returned text is shown both as the menu item label and as the component message
            // under the icon.
            switch (mode)
            {
                case Mode.AllJoints:
                    return "AllJoints";
                case Mode.ByName:
                    return "ByName";
                case Mode.OnStory:
                    return "OnStory";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets the description of the mode.
        /// </summary>
        private static string GetModeDescription(Mode mode)
        {
            // All descriptions are empty, so mode menu items carry empty tooltips.
            switch (mode)
            {
                case Mode.AllJoints:
                    return "";
                case Mode.ByName:
                    return "";
                case Mode.OnStory:
                    return "";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Appends additional component menu items to the given menu.
        /// </summary>
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            Mode current = GetMode();
            foreach (Mode mode in GetEnumValues<Mode>())
            {
                // The item is checked when it is the current mode; its Tag carries the mode back
                // to Menu_changeMode.
                ToolStripMenuItem tool = GH_DocumentObject.Menu_AppendItem(menu, GetModeName(mode), Menu_changeMode, true, current == mode);
                tool.ToolTipText = GetModeDescription(mode) ?? "";
                tool.Tag = mode;
            }
        }

        /// <summary>
        /// Sets the mode of the component.
        /// </summary>
        private void SetMode(Mode mode)
        {
            this.SetValue("Mode", (int)mode);
        }

        /// <summary>
        /// Updates the message and clears runtime messages when values change.
        /// </summary>
        protected override void ValuesChanged()
        {
            // Shows the active mode under the component, and clears old warnings so they do not
            // outlive a mode switch.
            this.Message = GetModeName(GetMode());
            this.ClearRuntimeMessages();

            foreach (IGH_Param param in Params.Input)
                param.ClearRuntimeMessages();
        }

        /// <summary>
        /// This event is triggered when the mode is changed via the context menu.
        /// </summary>
        private void Menu_changeMode(object sender, EventArgs e)
        {
            Mode current = GetMode();
            // The mode is read from the clicked item's Tag, set when the menu was built.
            Mode novo = (Mode)((ToolStripMenuItem)sender).Tag;
            if (current != novo)
            {
                // The undo record is taken before the parameters change so undo restores the
                // previous layout.
                this.RecordUndoEvent("Change mode");
                // Parameters are rebuilt before the new mode is stored; SetValue then fires
                // ValuesChanged, which updates the message.
                UpdateParameters(novo);
                SetMode(novo);
                // Re-solves at once so the outputs match the new layout.
                ExpireSolution(true);
            }
        }

        /// <summary>
        /// Determines if a parameter can be inserted.
        /// </summary>
        public bool CanInsertParameter(GH_ParameterSide side, int index)
        {
            return false;
        }

        /// <summary>
        /// Determines if a parameter can be removed.
        /// </summary>
        public bool CanRemoveParameter(GH_ParameterSide side, int index)
        {
            return false;
        }

        /// <summary>
        /// Creates a new parameter.
        /// </summary>
        public IGH_Param CreateParameter(GH_ParameterSide side, int index)
        {
            return null;
        }

        /// <summary>
        /// Destroys a parameter.
        /// </summary>
        public bool DestroyParameter(GH_ParameterSide side, int index)
        {
            return true;
        }

        /// <summary>
        /// Performs parameter maintenance.
        /// </summary>
        public void VariableParameterMaintenance()
        {
            return;
        }

        /// <summary>
        /// Performs actions before the solve instance.
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            // Registers this component as the active one so shared Utilities calls report messages
            // against it.
            base.BeforeSolveInstance();
            // Set the references for the integrations with CSi API.
            Utilities.SetGH_ActiveObject(this);
        }

        /// <summary>
        /// Performs actions after the solve instance.
        /// </summary>
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();

            // Only restores the model's present units when a model is attached; otherwise there is
            // nothing to reset.
            if (Utilities.IsAttached())
            {
                // Set the present units in the model back to the initial config.
                Utilities.SetSapModelTempPresentUnits();
            }
        }

        /// <summary>
        /// Performs the main computation for the component.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Declare variables to match the parameters
            bool ok = false; // Run?

            // Check for successful data retrieval
            if (!DA.GetData(0, ref ok))
            {
                return;
            }

            // Check if Run? is true
            if (!ok)
            {
                return;
            }

            // Execute only if environment is attached.
            if (!Utilities.SetConversionFactors())
            {
                // Returns quietly when conversion factors cannot be set, which the shown comment
                // ties to no attached program.
                return;
            }

            // Variables
            int ret = 0;
            int NumberNames = 0;
            string[] MyName = new string[0];
            string StoryName = null;
            string[] Names = new string[0];
            string Name = null;
            double X = 0.0;
            double Y = 0.0;
            double Z = 0.0;
            double[] MyX = new double[0]; 
            double[] MyY = new double[0]; 
            double[] MyZ = new double[0]; 
            string CSys = "Global";
            List<Point3d> Point3d = new List<Point3d>();
            List<int> Ret = new List<int>();

            // Initialize the variable to hold the Point3d object
            Point3d myPoint3d;

            // Check the value of the _mode parameter
            switch (GetMode())
            {
                case Mode.AllJoints:

                    // ETABS and SAFE objects get every point and its coordinates in one
                    // GetAllPoints call; the SAP2000 and CSiBridge branch below has to query each
                    // point by name instead.
                    if (Utilities.SAPObjectName == "CSI.ETABS.API.ETABSObject" || Utilities.SAPObjectName == "CSI.SAFE.API.ETABSObject")
                    {
                        ret = Utilities.SapModel.PointObj.GetAllPoints(
                        ref NumberNames,// numbe of names retrieved: should be equal to the NumberLabels
                        ref Names,// all joint labels
                        ref MyX,// x coordinate
                        ref MyY,// y coordinate
                        ref MyZ,// z coordinate
                        CSys);
                        Utilities.CheckRet(ret);

                        // Coordinates come back in the program's default units and are converted
                        // to the document's units before points are built.
                        Utilities.ConvertFromDefaultUnits(ref MyX, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref MyY, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref MyZ, Utilities.Unit.AbsoluteDistance);


                        Point3d = new List<Point3d>();
                        // Loops over NumberNames, not the array lengths, so the point count
                        // follows the count the API reports.
                        for (int i = 0; i < NumberNames; i++)
                        {
                            Point3d myPoint = new Point3d(MyX[i], MyY[i], MyZ[i]);
                            Point3d.Add(myPoint);
                        }

                        // Set output values
                        DA.SetData(0, ret);
                        DA.SetData(1, NumberNames);
                        DA.SetDataList(2, Names.ToList());
                        DA.SetDataList(3, Point3d);
                        DA.SetData(4, CSys);

                    }
                    else if (Utilities.SAPObjectName == "CSI.SAP2000.API.SAPObject" || Utilities.SAPObjectName == "CSI.CSiBridge.API.SAPObject")
                    {
                        // The return code of GetNameList is not kept or checked; ret below carries
                        // only the last per-joint result.
                        Utilities.SapModel.PointObj.GetNameList(
                            ref NumberNames,// numbe of names retrieved: should be equal to the NumberLabels
                            ref Names);// all joint labels

                        Ret = new List<int>();
                        Point3d = new List<Point3d>();

                        MyName = Names;
                        for (int i = 0; i < NumberNames; i++)
                        {
                            // Each point is fetched by name; with no names, the loop never runs
                            // and ret stays 0.
                            ret = Utilities.SapModel.PointObj.GetCoordCartesian(MyName[i], ref X, ref Y, ref Z, CSys);
                            Utilities.CheckRet(ret);
                            Utilities.ConvertFromDefaultUnits(ref X, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref Y, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref Z, Utilities.Unit.AbsoluteDistance);

                            Point3d myPoint = new Point3d(X, Y, Z);
                            Point3d.Add(myPoint);

                            Ret.Add(ret);
                        }
                        // Set output values
                        DA.SetData(0, ret);
                        DA.SetData(1, NumberNames);
                        DA.SetDataList(2, Names.ToList());
                        DA.SetDataList(3, Point3d);
                        DA.SetData(4, CSys);
                    }

                break;
                    
                case Mode.ByName:
                        
                    // The joint name is read without checking success, so an unset input passes a
                    // null name to the API.
                    DA.GetData(1, ref Name);
                        ret = Utilities.SapModel.PointObj.GetCoordCartesian(Name, ref X, ref Y, ref Z, CSys);
                        Utilities.CheckRet(ret);
                        Utilities.ConvertFromDefaultUnits(ref X, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref Y, Utilities.Unit.AbsoluteDistance);
                        Utilities.ConvertFromDefaultUnits(ref Z, Utilities.Unit.AbsoluteDistance);
                        myPoint3d = new Point3d(X, Y, Z);

                        // Set output values
                        DA.SetData(0, ret);
                        // NumberNames is still 0 in this mode because no name list is read.
                        DA.SetData(1, NumberNames);
                        DA.SetData(2, Name);
                        DA.SetData(3, myPoint3d);
                        DA.SetData(4, CSys);
                        break;

                    case Mode.OnStory:

                    // The story name is read without checking success; GetNameListOnStory's return
                    // code is not checked either.
                    DA.GetData(1, ref StoryName);
                        Utilities.SapModel.PointObj.GetNameListOnStory(StoryName, ref NumberNames, ref Names);
                        Ret = new List<int>();
                        Point3d = new List<Point3d>();

                        MyName = Names;
                        for (int i = 0; i < NumberNames; i++)
                        {
                            ret = Utilities.SapModel.PointObj.GetCoordCartesian(MyName[i], ref X, ref Y, ref Z, CSys);
                            Utilities.CheckRet(ret);
                            Utilities.ConvertFromDefaultUnits(ref X, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref Y, Utilities.Unit.AbsoluteDistance);
                            Utilities.ConvertFromDefaultUnits(ref Z, Utilities.Unit.AbsoluteDistance);

                            Point3d myPoint = new Point3d(X, Y, Z);
                            Point3d.Add(myPoint);

                            Ret.Add(ret);
                        }
                        // Set output values
                        DA.SetData(0, ret);
                        DA.SetData(1, NumberNames);
                        DA.SetDataList(2, Names.ToList());
                        DA.SetDataList(3, Point3d);
                        DA.SetData(4, CSys);
                        break;
            }

            // Set the final output
            DA.SetData(0, ret);
        }

        /// <summary>
        /// Gets the Icon for the component.
        /// </summary>
        protected override Bitmap Icon
        {
            get
            {
                // Each read creates and changes a fresh bitmap, so MakeTransparent does not alter
                // a shared image.
                Bitmap icon = Kudu.Properties.Resources.DrawJointObjects;
                icon.MakeTransparent();
                return icon;
            }
        }

        /// <summary>
        /// Gets the Component Guid.
        /// </summary>
        public override Guid ComponentGuid => new Guid("f1b1b96f-9b98-42bd-8059-1157a6c2c380");

        /// <summary>
        /// Creates the parameter indicating whether the component should run.
        /// </summary>
        // Input: 0
        internal static IGH_Param RunInput()
        {
            var param = new Param_Boolean();
            param.Name = "Run?";
            param.NickName = "R?";
            param.Description = "Run?";
            param.Access = GH_ParamAccess.item;
            param.Optional = false; // Set the parameter as not optional
            // Defaults to false so the component does nothing until Run? is set true.
            param.SetPersistentData(false);
            return param;
        }

        /// <summary>
        /// Creates the parameter holding the joint name.
        /// </summary>
        // Input: 1, Output: 2
        internal static IGH_Param NameParam()
        {
            // Used both as the ByName input and as the Name output in every mode.
            var param = new Param_String();
            param.Name = "Name";
            param.NickName = "N";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            return param;
        }

        /// <summary>
        /// Creates the parameter holding the number of names.
        /// </summary>
        // Output: 1
        internal static IGH_Param NumberNamesParam()
        {
            var param = new Param_Integer();
            param.Name = "NumberNames";
            param.NickName = "NN";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            return param;
        }

        /// <summary>
        /// Creates a parameter holding the model item name.
        /// </summary>
        internal static IGH_Param ItemNameParam()
        {
            var param = new Param_String();
            param.Name = "Name";
            param.NickName = "N";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            return param;
        }

        /// <summary>
        /// Creates the parameter holding the story name.
        /// </summary>
        // Input 1
        internal static IGH_Param StoryNameParam()
        {
            var param = new Param_String();
            param.Name = "StoryName";
            param.NickName = "SN";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            return param;
        }

        /// <summary>
        /// Creates the parameter holding the joint point.
        /// </summary>
        // Output: 3
        internal static IGH_Param PointParam()
        {
            // Access is item, though AllJoints and OnStory write lists to this output.
            var param = new Param_Point();
            param.Name = "Point";
            param.NickName = "P";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            return param;
        }

        /// <summary>
        /// Creates the parameter holding the coordinate system name.
        /// </summary>
        // Output: 4
        internal static IGH_Param CSysParam()
        {
            var param = new Param_String();
            param.Name = "CSys";
            param.NickName = "CS";
            param.Description = "";
            param.Access = GH_ParamAccess.item;
            return param;
        }

        /// <summary>
        /// Creates the parameter holding the returned value.
        /// </summary>
        // Output: 0
        internal static IGH_Param RetParam()
        {
            var param = new Param_Integer();
            param.Name = "Ret";
            param.NickName = "R";
            param.Description = "Ret";
            param.Access = GH_ParamAccess.item;
            return param;
        }

    }
}
