/*
 * Builds Cartesian or Cylindrical grid systems for a CSi model from Grasshopper inputs, previews
 * their lines, and writes them into the model's "Grid Definitions" database tables. The context
 * menu switches the mode, and the matching inputs and outputs are rebuilt from fields shared by
 * both modes; Read rebuilds the same layout from the stored mode before the saved data is
 * restored. BeforeSolveInstance clears the per-solution accumulators. Each SolveInstance iteration
 * checks the tower, deletes any grid system with the same name, draws the lines, and appends one
 * general record and one row per grid line. AfterSolveInstance then adds those rows to the current
 * tables in one pass, applies the edits once, and reports the result for each grid system.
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
using Grasshopper.Kernel.Geometry;
using Rhino.Geometry.Intersect;
using CSiAPIv1;
using GH_IO.Serialization;

namespace Kudu.Edit
{
    /// <summary>
    /// Implements IGH_VariableParameterComponent but refuses every insert, remove and create
    /// request, so the parameter lists change only when the mode is switched.
    /// </summary>
    public class EditGridSystems : GH_Component, IGH_VariableParameterComponent
    {
        #region Instance Fields

        // Base input parameters.
        private Param_Boolean run;
        /// <summary>
        /// Optional; when TowerName has no data, SolveInstance keeps the model's active tower, and
        /// any name missing from the model's tower list ends that iteration.
        /// </summary>
        private Param_String towerName;
        /// <summary>
        /// The only required base input; a grid system with this name is deleted from the model
        /// before its rows are appended again.
        /// </summary>
        private Param_String name;
        /// <summary>
        /// X and Y become the grid origin, and Z becomes zOrigin, which is later converted with the
        /// Angles unit before it is written to the general table.
        /// </summary>
        private Param_Vector xoYoRZ;
        /// <summary>
        /// Story indices, with 0 as the lowest entry of the model's elevation list; SolveInstance
        /// clips the range to the model and rounds it inward to whole indices.
        /// </summary>
        private Param_Interval storyRange;
        /// <summary>
        /// Its default depends on the unit system, both here and again in SolveInstance from the
        /// model's present units.
        /// </summary>
        private Param_Number bubbleSize;
        /// <summary>
        /// Packed into an int by Utilities.ConvertColorToInt and written to the general table, not
        /// used for the preview.
        /// </summary>
        private Param_Colour gridColor;

        // Cartesian input parameters.
        private Param_String gridLineIDX;
        /// <summary>
        /// Each value becomes one X line per story that spans from the smallest to the largest Y
        /// ordinate.
        /// </summary>
        private Param_Number ordinateX;
        /// <summary>
        /// Item 9 in Cartesian mode; gets "1" as its default.
        /// </summary>
        private Param_String gridLineIDY;
        /// <summary>
        /// Each value becomes one Y line per story that spans from the smallest to the largest X
        /// ordinate.
        /// </summary>
        private Param_Number ordinateY;
        /// <summary>
        /// Labels for the general lines, read at input index 11.
        /// </summary>
        private Param_String gridLineIDGen;
        /// <summary>
        /// Only the XY coordinates of each line's ends are used; Z is replaced by the story
        /// elevation.
        /// </summary>
        private Param_Line genLine;

        // Cylindrical input parameters.
        private Param_String gridLineIDR;
        /// <summary>
        /// Radii of the R grids, measured from the local origin before the origin shift is applied.
        /// </summary>
        private Param_Number ordinateR;
        /// <summary>
        /// Labels for the angular grids; its default is "1".
        /// </summary>
        private Param_String gridLineIDT;
        /// <summary>
        /// Angles in degrees, turned into radians with PI/180 before Cos and Sin are applied.
        /// </summary>
        private Param_Number ordinateT;

        // All mode input parameters.
        private Param_Boolean visible;
        /// <summary>
        /// Shared by both modes; UpdateInputParameters replaces its default pattern and description
        /// each time the mode changes.
        /// </summary>
        private Param_Integer bubbleLoc;

        // Collection of component input parameters.
        private List<IGH_Param> allInParams;
        /// <summary>
        /// Always the first seven registered inputs, so SolveInstance reads them at indices 0 to 6
        /// and the mode inputs start at index 7.
        /// </summary>
        private List<IGH_Param> baseInParams;
        /// <summary>
        /// Rebuilt by UpdateInputParameters for the current mode and placed after baseInParams.
        /// </summary>
        private List<IGH_Param> modeInParams;

        // Base output parameters.
        private Param_Integer ret;
        /// <summary>
        /// Output 1; it lists the grid system names gathered over one solution.
        /// </summary>
        private Param_String name_;

        // Cartesian output parameters.
        private Param_String gridLineIDX_;
        /// <summary>
        /// Output 2 in Cartesian mode.
        /// </summary>
        private Param_Line xGrid;
        /// <summary>
        /// Label output; it is built but never added to allOutParams or modeOutParams, so it is
        /// never registered.
        /// </summary>
        private Param_String gridLineIDY_;
        /// <summary>
        /// Output 3 in Cartesian mode.
        /// </summary>
        private Param_Line yGrid;
        /// <summary>
        /// Label output, likewise never placed in an output list.
        /// </summary>
        private Param_String gridLineIDGen_;
        /// <summary>
        /// Output 4 in Cartesian mode, with the general lines moved to each story.
        /// </summary>
        private Param_Line gGrid;

        // Cylindrical output parameters.
        private Param_String gridLineIDR_;
        /// <summary>
        /// Output 2 in Cylindrical mode, holding the chord lines between consecutive angles.
        /// </summary>
        private Param_Line rGrid;
        /// <summary>
        /// Label output, never placed in an output list.
        /// </summary>
        private Param_String gridLineIDT_;
        /// <summary>
        /// Output 3 in Cylindrical mode, holding the rays from the local origin.
        /// </summary>
        private Param_Line tGrid;

        // All mode output parameters.
        private Param_String gridLineIDZ_;
        /// <summary>
        /// Receives the vertical lines at grid intersections; it is output 5 in Cartesian mode and
        /// output 4 in Cylindrical mode.
        /// </summary>
        private Param_Line zGrid;

        // Collection of component output parameters.
        private List<IGH_Param> allOutParams;
        /// <summary>
        /// Ret and Name, which stay at outputs 0 and 1 in both modes.
        /// </summary>
        private List<IGH_Param> baseOutParams;
        /// <summary>
        /// The mode-specific outputs placed after baseOutParams.
        /// </summary>
        private List<IGH_Param> modeOutParams;

        // Used for iterative calls to the API.
        private int i;

        // Used for multi-instance calls to the API.
        private int numberNames;
        /// <summary>
        /// Tower names loaded from the model only on the first iteration of a solve, while i is 0;
        /// later iterations reuse this array to check TowerName.
        /// </summary>
        private string[] sapModelTowerMyName;
        /// <summary>
        /// Holds one entry per iteration that gets past the tower check and the ordinate gate, in
        /// the same order as the row blocks in tableDataBAppendix.
        /// </summary>
        private List<String> towerNames;
        /// <summary>
        /// Grid system names, index-aligned with towerNames and numLines.
        /// </summary>
        private List<String> names;
        /// <summary>
        /// The number of grid line rows each iteration added to tableDataBAppendix;
        /// AfterSolveInstance uses it to find each iteration's block of rows.
        /// </summary>
        private List<int> numLines;
        /// <summary>
        /// Collected for each iteration alongside the names; no other code in this class reads it.
        /// </summary>
        private List<Color> gridColors;

        // Appendix tables.
        private List<string> tableDataAAppendix;
        /// <summary>
        /// Counts general records; each record adds twelve strings to tableDataAAppendix.
        /// </summary>
        private int numberRecordsToAppendA;
        /// <summary>
        /// Flat list of grid line rows with eleven strings each; the first string of each row is
        /// the grid system name, which AfterSolveInstance may overwrite.
        /// </summary>
        private List<string> tableDataBAppendix;
        /// <summary>
        /// Incremented by numLine for each iteration, which matches one eleven-field row per
        /// ordinate or general line.
        /// </summary>
        private int numberRecordsToAppendB;
        #endregion

        #region Constructors
        /// <summary>
        /// The category and subcategory strings place the component under Kudu &gt; #Edit; the
        /// description names the CSi table calls used.
        /// </summary>
        public EditGridSystems()
          : base("Edit Grid Systems*", "EdtGrdSystms*",
              "CSiAPIv1.SapModel.DatabaseTables.SetTableForEditingArray(). Grid Definitions - General, Grid Definitions - Grid Lines",
              "Kudu", "#Edit")
        {
            // Refreshes the unit system name held by Utilities when the component is created.
            Utilities.GetRhinoDocUnitSystemName();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Places the component in the secondary group of its panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        /// <summary>
        /// Grasshopper identifies this component in saved definitions by this GUID, so changing it
        /// would stop existing files from loading this component.
        /// </summary>
        public override Guid ComponentGuid => new Guid("1c1e87a8-e9b7-4a36-9400-40bf16ed4de4");
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // The bitmap comes from the embedded resources, and MakeTransparent is applied on
                // every get.
                Bitmap i = Properties.Resources.EditGridSystems;
                i.MakeTransparent();
                return i;
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Creates the input fields of both modes and fills allInParams and baseInParams; it
        /// registers nothing through pManager, so the visible inputs come only from
        /// UpdateInputParameters at the end.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Defaults to false, so no model call happens until the user sets it to true.
            run = new Param_Boolean()
            {
                Name = "Run?",
                NickName = "R?",
                Description = "",
                Access = GH_ParamAccess.item,
                Optional = true
            };

            towerName = new Param_String()
            {
                Name = "TowerName",
                NickName = "TN",
                Description = "",
                Access = GH_ParamAccess.item,
                Optional = true
            };

            // Not optional, so Grasshopper flags the component when Name has no data.
            name = new Param_String()
            {
                Name = "Name",
                NickName = "N",
                Description = "",
                Access = GH_ParamAccess.item,
                Optional = false
            };

            // Defaults to the zero vector, so the grid sits at the model origin unless an origin
            // is given.
            xoYoRZ = new Param_Vector()
            {
                Name = "XoYoRZ",
                NickName = "XoYoRZ",
                Description = "[Absolute Distance]",
                Access = GH_ParamAccess.item,
                Optional = true
            };

            // Its (-1,-1) default never overlaps a valid story range, which SolveInstance treats
            // as the full range.
            storyRange = new Param_Interval()
            {
                Name = "StoryRange",
                NickName = "SR",
                Description = "(-1,-1)=Default",
                Access = GH_ParamAccess.item,
                Optional = true
            };

            // Its persistent value is set below from the document unit system.
            bubbleSize = new Param_Number()
            {
                Name = "BubbleSize",
                NickName = "BS",
                Description = "[Length]",
                Access = GH_ParamAccess.item,
                Optional = true
            };

            // Set to grey below.
            gridColor = new Param_Colour()
            {
                Name = "GridColor",
                NickName = "GC",
                Description = "",
                Access = GH_ParamAccess.item,
                Optional = true
            };

            // Its default "A" is set below; list access lets one label per ordinate be supplied.
            gridLineIDX = new Param_String()
            {
                Name = "GridLineIDX",
                NickName = "GLIDX",
                Description = "",
                Access = GH_ParamAccess.list,
                Optional = true
            };

            // List of X positions; the gate in SolveInstance needs data in this list, in
            // OrdinateY, or in GenLine.
            ordinateX = new Param_Number()
            {
                Name = "OrdinateX",
                NickName = "OX",
                Description = "[Absolute Distance]",
                Access = GH_ParamAccess.list,
                Optional = true
            };

            gridLineIDY = new Param_String()
            {
                Name = "GridLineIDY",
                NickName = "GLIDY",
                Description = "",
                Access = GH_ParamAccess.list,
                Optional = true
            };

            // List of Y positions, read at input index 10.
            ordinateY = new Param_Number()
            {
                Name = "OrdinateY",
                NickName = "OY",
                Description = "[Absolute Distance]",
                Access = GH_ParamAccess.list,
                Optional = true
            };

            gridLineIDGen = new Param_String()
            {
                Name = "GridLineIDGen",
                NickName = "GLIDG",
                Description = "",
                Access = GH_ParamAccess.list,
                Optional = true
            };

            // List of lines read at input index 12; each adds one general grid per story.
            genLine = new Param_Line()
            {
                Name = "GenLine",
                NickName = "GL",
                Description = "[Absolute Distance]",
                Access = GH_ParamAccess.list,
                Optional = true
            };

            gridLineIDR = new Param_String()
            {
                Name = "GridLineIDR",
                NickName = "GLIDR",
                Description = "",
                Access = GH_ParamAccess.list,
                Optional = true
            };

            // List of radii, read at input index 8 in Cylindrical mode.
            ordinateR = new Param_Number()
            {
                Name = "OrdinateR",
                NickName = "OR",
                Description = "[Absolute Distance]",
                Access = GH_ParamAccess.list,
                Optional = true
            };

            gridLineIDT = new Param_String()
            {
                Name = "GridLineIDT",
                NickName = "GLIDT",
                Description = "",
                Access = GH_ParamAccess.list,
                Optional = true
            };

            // List of angles in degrees, read at input index 10 in Cylindrical mode.
            ordinateT = new Param_Number()
            {
                Name = "OrdinateT",
                NickName = "OT",
                Description = "[Angles]",
                Access = GH_ParamAccess.list,
                Optional = true
            };

            // Its defaults and description are set for each mode in UpdateInputParameters, not
            // here.
            visible = new Param_Boolean()
            {
                Name = "Visible",
                NickName = "V",
                Access = GH_ParamAccess.list,
                Optional = true
            };

            // Bubble location codes; per its description, -1 is None, 0 is Start, 1 is End and 2
            // is Both.
            bubbleLoc = new Param_Integer()
            {
                Name = "BubbleLoc",
                NickName = "BL",
                Access = GH_ParamAccess.list,
                Optional = true
            };

            // Every input of both modes; UpdateInputParameters unregisters any member that the
            // current mode does not use.
            allInParams = new List<IGH_Param>
            {
                run, towerName, name, xoYoRZ, storyRange, bubbleSize, gridColor, 
                gridLineIDX, ordinateX, gridLineIDY, ordinateY, gridLineIDGen, genLine, 
                gridLineIDR, ordinateR, gridLineIDT, ordinateT,
                visible, bubbleLoc
            };

            // Order matters here: these positions are the hard-coded indices 0 to 6 read in
            // SolveInstance.
            baseInParams = new List<IGH_Param>
            {
                run, towerName, name, xoYoRZ, storyRange, bubbleSize, gridColor
            };

            // Default data.

            run.SetPersistentData(false);
            // A zero vector, so the origin shift has no effect by default.
            xoYoRZ.SetPersistentData(new Vector3d());
            // The sentinel for the full story range; see the clipping in SolveInstance.
            storyRange.SetPersistentData(new Interval(-1, -1));

            // 60 = Imperial default for GridDefaultBubble. 1250 = SI units default for GridDefaultBubble.
            Utilities.GetRhinoDocUnitSystemName();
            // For a unit system other than Imperial or SI, no persistent bubble size is set, and
            // SolveInstance falls back to its own default based on the model's units.
            if (Utilities.UnitSystem == "Imperial")
            { bubbleSize.SetPersistentData(60); }
            else if (Utilities.UnitSystem == "SI")
            { bubbleSize.SetPersistentData(1250); }

            // Matches the default colour that SolveInstance uses when GridColor has no data.
            gridColor.SetPersistentData(Color.FromArgb(160, 160, 160));

            // Starting labels for the first X grid and, below, the first Y, R and T grids.
            gridLineIDX.SetPersistentData("A");
            gridLineIDY.SetPersistentData("1");
            gridLineIDR.SetPersistentData("A");
            gridLineIDT.SetPersistentData("1");

            // GetMode reads the stored "Mode" value, which is Cartesian for a new component.
            UpdateInputParameters(GetMode());
        }
        /// <summary>
        /// Makes the registered inputs equal baseInParams followed by the current mode's list: it
        /// unregisters unused members of allInParams, then registers any missing input at its
        /// target index. For example, a switch from Cartesian to Cylindrical removes the six
        /// Cartesian ID, ordinate and line inputs, inserts the R and T inputs at 7 to 10, and
        /// pushes Visible and BubbleLoc to 11 and 12.
        /// </summary>
        private void UpdateInputParameters(Mode mode)
        {
            switch (mode)
            {
                // Cartesian mode adds eight inputs, which occupy indices 7 to 14.
                case Mode.Cartesian:
                    modeInParams = new List<IGH_Param>
                    {
                        gridLineIDX, ordinateX, gridLineIDY, ordinateY, gridLineIDGen, genLine, visible, bubbleLoc
                    };
                    // Clearing first keeps the previous mode's pattern from staying alongside the
                    // new defaults.
                    visible.PersistentData.ClearData();
                    // Three entries in X, Y, Gen order, which SolveInstance reads at j*3, j*3+1
                    // and j*3+2.
                    visible.SetPersistentData(new bool[] { true, true, true });
                    visible.Description = "{ VisibleX, VisibleY, VisibleGen } pattern.";
                    bubbleLoc.PersistentData.ClearData();
                    // By the description, the defaults put X bubbles at the End, Y bubbles at the
                    // Start and general bubbles at the End.
                    bubbleLoc.SetPersistentData(new int[] { 1, 0, 1 });
                    bubbleLoc.Description = "{ BubbleLocX, BubbleLocY, BubbleLocGen } pattern; -1=None, 0=Start, 1=End, 2=Both.";
                    break;
                case Mode.Cylindrical:
                    // Cylindrical mode adds six inputs, which occupy indices 7 to 12.
                    modeInParams = new List<IGH_Param>
                    {
                        gridLineIDR, ordinateR, gridLineIDT, ordinateT, visible, bubbleLoc
                    };
                    visible.PersistentData.ClearData();
                    // Two entries in R, T order, which SolveInstance reads at j*2 and j*2+1.
                    visible.SetPersistentData(new bool[] { true, true });
                    visible.Description = "{ VisibleR, VisibleT } pattern.";
                    bubbleLoc.PersistentData.ClearData();
                    // Both R and T bubbles default to 1, which the description gives as End.
                    bubbleLoc.SetPersistentData(new int[] { 1, 1 });
                    bubbleLoc.Description = "{ BubbleLocR, BubbleLocT } pattern; -1=None, 0=Start, 1=End, 2=Both.";
                    break;
            }

            // Determine inputs that need to be removed / added.
            var inputParams = baseInParams.Concat(modeInParams).ToList();
            // The inputs in allInParams that the current mode does not use; not all of them are
            // registered at the time.
            var paramsToRemove = allInParams.Except(inputParams).ToList();

            // Remove deprecated inputs.
            for (int i = 0; i < paramsToRemove.Count; i++)
            {
                // Only parameters that are registered now are removed, so calling this again with
                // the same mode removes nothing.
                if (Params.IsInputParam(paramsToRemove[i]))
                {
                    // Drops any data the removed input still holds before it is unregistered.
                    paramsToRemove[i].ClearData();
                    Params.UnregisterInputParameter(paramsToRemove[i]);
                }
            }

            // Add desired inputs.
            for (int i = 0; i < inputParams.Count; i++)
            {
                if (!Params.IsInputParam(inputParams[i]))
                {
                    // The removals happen first, and the insertions go in ascending order, so each
                    // input lands at its final index.
                    Params.RegisterInputParam(inputParams[i], i);
                }
            }

            // Tells Grasshopper that the parameter layout changed.
            Params.OnParametersChanged();
        }
        /// <summary>
        /// Creates the output fields and registers the ones for the current mode through
        /// UpdateOutputParameters instead of pManager.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Output 0; it gets the return value of ApplyEditedTables, repeated once per grid
            // system name.
            ret = new Param_Integer()
            {
                Name = "Ret",
                NickName = "R",
                Description = "",
                Access = GH_ParamAccess.item
            };

            name_ = new Param_String()
            {
                Name = "Name",
                NickName = "N",
                Description = "",
                Access = GH_ParamAccess.item
            };

            // Marked Optional, which has no effect on outputs; this and the other ID outputs are
            // not registered.
            gridLineIDX_ = new Param_String()
            {
                Name = "X Grid ID",
                NickName = "XID",
                Description = "GridLineIDX",
                Access = GH_ParamAccess.list,
                Optional = true
            };

            xGrid = new Param_Line()
            {
                Name = "X Grid",
                NickName = "XG",
                Description = "",
                Access = GH_ParamAccess.list
            };

            gridLineIDY_ = new Param_String()
            {
                Name = "Y Grid ID",
                NickName = "YID",
                Description = "GridLineIDY",
                Access = GH_ParamAccess.list,
                Optional = true
            };

            yGrid = new Param_Line()
            {
                Name = "Y Grid",
                NickName = "YG",
                Description = "",
                Access = GH_ParamAccess.list
            };

            gridLineIDGen_ = new Param_String()
            {
                Name = "General Grid ID",
                NickName = "GID",
                Description = "GridLineIDGen",
                Access = GH_ParamAccess.list,
                Optional = true
            };

            gGrid = new Param_Line()
            {
                Name = "G Grid",
                NickName = "GG",
                Description = "",
                Access = GH_ParamAccess.list
            };

            gridLineIDR_ = new Param_String()
            {
                Name = "R Grid ID",
                NickName = "RID",
                Description = "GridLineIDR",
                Access = GH_ParamAccess.list,
                Optional = true
            };

            rGrid = new Param_Line()
            {
                Name = "R Grid",
                NickName = "RG",
                Description = "",
                Access = GH_ParamAccess.list
            };

            gridLineIDT_ = new Param_String()
            {
                Name = "T Grid ID",
                NickName = "TID",
                Description = "GridLineIDT",
                Access = GH_ParamAccess.list,
                Optional = true
            };

            tGrid = new Param_Line()
            {
                Name = "T Grid",
                NickName = "TG",
                Description = "",
                Access = GH_ParamAccess.list
            };

            // Created without being added to any output list.
            gridLineIDZ_ = new Param_String()
            {
                Name = "Z Grid ID",
                NickName = "ZID",
                Description = "",
                Access = GH_ParamAccess.list
            };

            zGrid = new Param_Line()
            {
                Name = "Z Grid",
                NickName = "ZG",
                Description = "",
                Access = GH_ParamAccess.list
            };

            // The outputs that UpdateOutputParameters may remove when the mode changes.
            allOutParams = new List<IGH_Param>
            {
                ret, name_, xGrid, yGrid, gGrid, zGrid, rGrid, tGrid, zGrid
            };

            // Always outputs 0 and 1.
            baseOutParams = new List<IGH_Param>
            {
                ret, name_
            };

            // Applies the stored mode so that the outputs agree with the inputs registered
            // earlier.
            UpdateOutputParameters(GetMode());
        }
        /// <summary>
        /// Works like UpdateInputParameters. Cartesian mode gives Ret, Name, X, Y, G and Z Grid at
        /// 0 to 5, and Cylindrical mode gives Ret, Name, R, T and Z Grid at 0 to 4, which are the
        /// indices passed to SetDataList in SolveInstance.
        /// </summary>
        private void UpdateOutputParameters(Mode mode)
        {
            switch (mode)
            {
                case Mode.Cartesian:
                    // The order here sets the SetDataList indices 2 to 5 used in the Cartesian
                    // branch.
                    modeOutParams = new List<IGH_Param>
                    {
                        xGrid, yGrid, gGrid, zGrid
                    };
                    break;
                case Mode.Cylindrical:
                    // The order here sets the SetDataList indices 2 to 4 used in the Cylindrical
                    // branch.
                    modeOutParams = new List<IGH_Param>
                    {
                        rGrid, tGrid, zGrid
                    };
                    break;
            }

            // Determine outputs that need to be removed / added.
            var outputParams = baseOutParams.Concat(modeOutParams).ToList();
            // Output parameters that the current mode does not use.
            var paramsToRemove = allOutParams.Except(outputParams).ToList();

            // Remove deprecated outputs.
            for (int i = 0; i < paramsToRemove.Count; i++)
            {
                if (Params.IsOutputParam(paramsToRemove[i]))
                {
                    // Drops any lines the removed output still holds before it is unregistered.
                    paramsToRemove[i].ClearData();
                    Params.UnregisterOutputParameter(paramsToRemove[i]);
                }
            }

            // Add desired outputs.
            for (int i = 0; i < outputParams.Count; i++)
            {
                if (!Params.IsOutputParam(outputParams[i]))
                {
                    // Inserted in ascending order after the removals, so each output reaches its
                    // listed index.
                    Params.RegisterOutputParam(outputParams[i], i);
                }
            }

            // Tells Grasshopper that the output layout changed.
            Params.OnParametersChanged();
        }
        public bool CanInsertParameter(GH_ParameterSide side, int index)
        {
            // Users cannot add inputs or outputs; only the mode menu changes the layout.
            return false;
        }
        public bool CanRemoveParameter(GH_ParameterSide side, int index)
        {
            // Users cannot delete parameters from the component.
            return false;
        }
        public IGH_Param CreateParameter(GH_ParameterSide side, int index)
        {
            // Never reached, because CanInsertParameter always returns false.
            return null;
        }

        /// <summary>
        /// Builds the layout for the stored mode before the saved parameters are read onto it.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            // Utilities.StoredMode gets the reader and Cartesian as the fallback value.
            Mode mode = (Mode)Utilities.StoredMode(reader, (int)Mode.Cartesian);
            UpdateInputParameters(mode);
            UpdateOutputParameters(mode);
            // Returns the base result, so a failed read still reports a failure.
            return base.Read(reader);
        }
        public bool DestroyParameter(GH_ParameterSide side, int index)
        {
            // Refuses every destroy request.
            return false;
        }
        /// <summary>
        /// Left empty; nothing is renamed or updated after a layout change.
        /// </summary>
        public void VariableParameterMaintenance()
        {
        }
        /// <summary>
        /// Adds one checkable item for each Mode value, with the current mode checked.
        /// </summary>
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            Mode mode = GetMode();
            // Utilities.GetEnumValues lists the Mode values for the menu.
            foreach (Mode structMode in Utilities.GetEnumValues<Mode>())
            {
                ToolStripMenuItem item = Menu_AppendItem(
                    menu,
                    GetModeName(structMode),
                    Menu_ChangeMode,
                    true,
                    mode == structMode
                );
                // GetModeDescription returns null for a mode it does not list, so an empty tooltip
                // is used instead.
                item.ToolTipText = GetModeDescription(structMode) ?? "";
                // The Tag carries the mode that Menu_ChangeMode reads back.
                item.Tag = structMode;
            }
        }
        /// <summary>
        /// Switches the mode only when a different item is picked, then rebuilds both sides and
        /// runs the solution again.
        /// </summary>
        private void Menu_ChangeMode(object sender, EventArgs e)
        {
            Mode oldMode = GetMode();
            // Casts the sender to a menu item; this relies on only the menu items built above
            // using this handler.
            Mode newMode = (Mode)((ToolStripMenuItem)sender).Tag;

            if (oldMode != newMode)
            {
                // Recorded before any change, so undo restores the earlier state.
                RecordUndoEvent("Change mode");

                UpdateInputParameters(newMode);
                UpdateOutputParameters(newMode);
                // Stored under the "Mode" key that GetMode reads.
                SetMode(newMode);

                // Shows the new mode name below the component.
                Message = GetModeName(newMode);
                // Runs the solution again so that the outputs match the new layout.
                ExpireSolution(true);
            }
        }
        private Mode GetMode()
        {
            // The stored int is cast back to Mode, and 0 (Cartesian) is used when no value exists.
            return (Mode)GetValue("Mode", (int)Mode.Cartesian);
        }
        private static string GetModeName(Mode mode)
        {
            switch (mode)
            {
                case Mode.Cartesian: return "Cartesian";
                case Mode.Cylindrical: return "Cylindrical";
            }

            // Reached only for a value not named in the switch.
            return null;
        }
        private static string GetModeDescription(Mode mode)
        {
            switch (mode)
            {
                case Mode.Cartesian: return "CSiAPIv1.SapModel.GridSys.SetGridSysCartesian()*";
                // Shown as the menu tooltip for Cylindrical mode.
                case Mode.Cylindrical: return "CSiAPIv1.SapModel.DatabaseTables.SetGridSysCylindrical()*";
            }

            return null;
        }
        private void SetMode(Mode mode)
        {
            // Saved as an int, so the order of the Mode members decides what each saved value
            // means.
            SetValue("Mode", (int)mode);
        }
        /// <summary>
        /// Runs once per solution before every SolveInstance iteration, so the accumulators hold
        /// only the current solution's grid systems.
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            // Call base variable.
            base.BeforeSolveInstance();

            // Set accessories.
            Utilities.SetGH_ActiveObject(this);

            // Initiate call for itterative solutions.
            i = 0;

            // Initiation of multi-instance solutions.
            numberNames = 0;
            // Empty until the first iteration fills it from the model.
            sapModelTowerMyName = new string[0];
            // These four lists grow together, one entry for each completed iteration.
            towerNames = new List<string>();
            names = new List<string>();
            numLines = new List<int>();
            gridColors = new List<Color>();

            // Cleared for each solution so that no general records carry over into the next write.
            tableDataAAppendix = new List<string>();
            numberRecordsToAppendA = 0;

            // Grid line rows for this solution only.
            tableDataBAppendix = new List<string>();
            numberRecordsToAppendB = 0;
        }
        /// <summary>
        /// Handles one grid system per iteration. It gates on Run, checks the tower, deletes the
        /// old system, reads the stories, clips the story range, builds preview lines for the mode,
        /// and appends table rows that AfterSolveInstance writes.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            #region Ins and Outs
            #region Component Inputs
            #region Base
            // Declare base inputs.
            bool run = false;

            // Collect base data.
            if (!DA.GetData<bool>(0, ref run)) return;
            // When Run is false, the method returns before any model call, so no rows are added
            // and AfterSolveInstance writes nothing.
            if (!run) { return; }

            #region Conversion Unit Setting
            // Stops the iteration when Utilities.SetConversionFactors reports failure.
            if (Utilities.SetConversionFactors() == false)
            { return; }
            #endregion
            #endregion
            #region Mode
            #region Headless Inputs
            // Load system tower name.
            if (i == 0)
            { Utilities.SapModel.Tower.GetNameList(ref numberNames, ref sapModelTowerMyName); }

            // Declare base inputs.
            string towerName = null;
            // The active tower is the default; the GetData call below replaces it only when
            // TowerName has data.
            Utilities.SapModel.Tower.GetActiveTower(ref towerName);
            // Stays null when Name has no data.
            string name = null;
            Vector3d xoYoRZ = new Vector3d();
            Interval storyRange = new Interval(-1, -1);
            double bubbleSize = 0;
            // Model units lb_in_F give 60 and N_mm_C give 1250; any other unit system leaves 0
            // unless BubbleSize has data.
            if (Utilities.SapModelPresentUnits == CSiAPIv1.eUnits.lb_in_F)
            { bubbleSize = 60; }
            else if (Utilities.SapModelPresentUnits == CSiAPIv1.eUnits.N_mm_C)
            { bubbleSize = 1250; }
            // Same grey as the persistent default on the input.
            Color gridColor = Color.FromArgb(160, 160, 160);

            // Cartesian or Cylindrical declarations.
            List<bool> visible = new List<bool>();
            // Read later from the mode's own input index.
            List<int> bubbleLoc = new List<int>();
            string genGridID = null;
            // The number of grid line rows this iteration adds; it stays 0 if the mode switch adds
            // none.
            int numLine = 0;

            // Collect base data.
            DA.GetData<string>(1, ref towerName);
            DA.GetData<string>(2, ref name);
            DA.GetData<Vector3d>(3, ref xoYoRZ);
            DA.GetData<Interval>(4, ref storyRange);
            // Bubble size in document units; it is converted to model units just before the
            // general record is built.
            DA.GetData<double>(5, ref bubbleSize);
            DA.GetData<Color>(6, ref gridColor);

            // Activate the tower and delete the existing grid system of the same name.
            if (sapModelTowerMyName.Contains(towerName))
            {
                // Only towers present in the list loaded on the first iteration are activated; an
                // unknown name ends the iteration with nothing appended.
                Utilities.SapModel.Tower.SetActiveTower(towerName);
                // Removes any grid system with this name so that the rows appended later define it
                // again.
                Utilities.SapModel.GridSys.Delete(name);
            }
            else { return; }

            #region Reset Below Grades
            int numberStories = 0;
            string[] stories = new string[0];
            double[] stories_Height = new double[0];
            double[] stories_Elevation = new double[0];
            bool[] splice = new bool[0];
            string[] mat = new string[0];
            bool[] mKey = new bool[0];
            double[] strengthInc = new double[0];
            // Fills the story names and elevations used for indexing below; the other out arrays
            // are not used after this call.
            Utilities.SapModel.Story.GetStories(
                ref numberStories,
                ref stories,
                ref stories_Elevation,
                ref stories_Height,
                ref splice,
                ref mat,
                ref mKey,
                ref strengthInc
            );
            // Elevations are converted to document units because they become Z coordinates of the
            // preview lines.
            Utilities.ConvertFromDefaultUnits(ref stories_Elevation, Utilities.Unit.AbsoluteDistance);

            // Include the base level.
            numberStories += 1;
            #endregion

            #region Additional Base
            // The origin is in document units here and is converted to model units only after the
            // preview lines are output.
            double xOrigin = xoYoRZ.X;
            double yOrigin = xoYoRZ.Y;
            double zOrigin = xoYoRZ.Z;

            // numberStories includes the added base level, so the valid indices run from 0 to
            // numberStories-1. For example, with indices 0 to 5, an input of (2.5,10) clips to
            // (2.5,5).
            storyRange = Interval.FromIntersection(new Interval(0, numberStories - 1), storyRange);
            // An input with no overlap, such as the (-1,-1) default, gives Unset and falls back to
            // the full range.
            if (storyRange == Interval.Unset)
            { storyRange = new Interval(0, numberStories - 1); }

            // Declare variables for clarity below.
            int stor = (int)Math.Floor(storyRange.Max);
            // Rounding inward keeps both ends inside the clipped range: (2.5,5) becomes star=3 and
            // stor=5.
            int star = (int)Math.Ceiling(storyRange.Min);
            storyRange = new Interval(star, stor);

            // stor minus star, 2 in the example, which is passed to RepeatData for the Cartesian
            // labels.
            int routingFactor = stor - star;

            string towerConfigutation, towerPlanReference, towerRangeReference;
            // A "User" configuration needs a valid sub-range of non-zero length that does not
            // cover every index; a full range or a single story uses "Default" with null
            // references.
            if (!storyRange.IncludesInterval(new Interval(0, numberStories - 1)) && storyRange.IsValid && !storyRange.IsSingleton)
            {
                towerConfigutation = "User";
                // The plan reference is the story at the top index; in the example, stories[5] is
                // the plan reference and stories[3] is the range reference.
                towerPlanReference = stories[stor];
                towerRangeReference = stories[star];
            }
            else
            {
                // The full range or a single story uses the model's default configuration.
                towerConfigutation = "Default";
                towerPlanReference = null;
                towerRangeReference = null;
            }


            // The colour is packed into an int for the general table field.
            int gridColor_Int = Utilities.ConvertColorToInt(gridColor);
            #endregion
            #endregion
            #endregion
            #region # Cartesian or Cylindrical
            string towerConfigutationAbbreviation, xGridType, yGridType, genGridType, rGridType, tGridType;
            // The mode decides both the input indices read and the output indices written below.
            switch (GetMode())
            {
                #region Cartesian
                // Reads inputs 7 to 14, outputs X, Y, G and intersection lines at 2 to 5, and
                // appends one row for each X ordinate, Y ordinate and general line.
                case Mode.Cartesian:
                    // Written as the grid system type field of the general record.
                    towerConfigutationAbbreviation = "Cartesian";
                    // This string and the two below fill the type field of each grid line row.
                    xGridType = "X (Cartesian)";
                    yGridType = "Y (Cartesian)";
                    genGridType = "General (Cartesian)";
                    #region # Iinputs
                    // Declare Cartesian inputs.
                    List<string> gridLineIDX = new List<string>();
                    List<double> ordinateX = new List<double>();
                    List<string> gridLineIDY = new List<string>();
                    List<double> ordinateY = new List<double>();
                    List<string> gridLineIDGen = new List<string>();
                    List<Line> genLine = new List<Line>();

                    // Collect Cartesian data.
                    DA.GetDataList<string>(7, gridLineIDX);
                    // The bool results record whether each geometry list received data; labels,
                    // Visible and BubbleLoc are optional.
                    bool bool_ordinateX = DA.GetDataList<double>(8, ordinateX);
                    DA.GetDataList<string>(9, gridLineIDY);
                    bool bool_ordinateY = DA.GetDataList<double>(10, ordinateY);
                    DA.GetDataList<string>(11, gridLineIDGen);
                    bool bool_genLine = DA.GetDataList<Line>(12, genLine);
                    // Indices 13 and 14 because the Cartesian inputs take 7 to 14.
                    DA.GetDataList<bool>(13, visible);
                    DA.GetDataList<int>(14, bubbleLoc);

                    #region Output Pre-Declaration
                    // Gate Cartesian inputs before solving.
                    if (bool_ordinateX == false && bool_ordinateY == false && bool_genLine == false)
                    {
                        // The error is raised only when all three lists fail; if any one has data,
                        // the iteration continues and the empty lists add no lines.
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input parameters OX, OY, & GL failed to collect data.");
                        return;
                    }

                    // Make variables to efficiently control looping.
                    int numX = ordinateX.Count;
                    // Line counts drive the loops and the row counts below.
                    int numY = ordinateY.Count;
                    int numGen = genLine.Count;
                    numLine = numX + numY + numGen;
                    // The largest of the three counts, for example 5 when numX=3, numY=5 and
                    // numGen=0; it is passed to RepeatData for Visible and BubbleLoc.
                    int maxOrd = new int[] { numX, numY, numGen }.Max();

                    // Auto generate labels if no labels supplied, else fix the bugged labels creation.
                    Utilities.SetGridIDs(ref gridLineIDX, numX);
                    // Utilities.SetGridIDs receives each label list together with its line count,
                    // before labels are indexed by line number below.
                    Utilities.SetGridIDs(ref gridLineIDY, numY);
                    Utilities.SetGridIDs(ref gridLineIDGen, numGen);

                    // routingFactor is passed to RepeatData for the X, Y and general labels.
                    Utilities.RepeatData<string>(ref gridLineIDX, routingFactor);
                    Utilities.RepeatData<string>(ref gridLineIDY, routingFactor);
                    Utilities.RepeatData<string>(ref gridLineIDGen, routingFactor);

                    // Make sure there are values in these inputs if there are line values. Important.
                    if (numLine != 0)
                    {
                        // When lines exist but Visible or BubbleLoc came through empty, a single
                        // entry is used: visible true and bubble location -1.
                        if (visible.Count == 0)
                        { visible = new List<bool> { true }; }
                        if (bubbleLoc.Count == 0)
                        { bubbleLoc = new List<int> { -1 }; }
                    }
                    // The rows below read Visible and BubbleLoc in an X, Y, Gen pattern at
                    // j*3+offset, after RepeatData has been called with maxOrd.
                    Utilities.RepeatData<bool>(ref visible, maxOrd);
                    Utilities.RepeatData<int>(ref bubbleLoc, maxOrd);

                    // Make Cartesian outputs.
                    List<Line> xLines = new List<Line>();
                    List<Line> yLines = new List<Line>();
                    List<Line> genLines = new List<Line>();

                    // Holds the combined label for each intersection line in grids, in the same
                    // order.
                    List<string> gridIDs = new List<string>();

                    // Vertical lines at each grid intersection, sent to the Z Grid output.
                    List<Line> grids = new List<Line>();
                    #endregion
                    #endregion
                    #region Output Code
                    // Make building lines. Start go in order of below grades to above grades if routing below grades.
                    for (int j = star; j <= stor; j++)
                    {
                        // X Grids.
                        for (int k = 0; k < numX; k++)
                        {
                            // Each X line spans the full Y extent at the story elevation. With OX
                            // {0,6} and OY {0,8,16}, the first X line runs from (0,0) to (0,16);
                            // with no Y ordinates, DefaultIfEmpty gives 0 for both ends.
                            xLines.Add(
                                new Line(
                                    ordinateX[k], ordinateY.DefaultIfEmpty().Min(), stories_Elevation[j],
                                    ordinateX[k], ordinateY.DefaultIfEmpty().Max(), stories_Elevation[j]
                                )
                            );
                        }

                        // Y Grids.
                        for (int k = 0; k < numY; k++)
                        {
                            // The Y lines mirror the X lines, spanning from the smallest to the
                            // largest X ordinate.
                            yLines.Add(
                                new Line(
                                    ordinateX.DefaultIfEmpty().Min(), ordinateY[k], stories_Elevation[j],
                                    ordinateX.DefaultIfEmpty().Max(), ordinateY[k], stories_Elevation[j]
                                )
                            );
                        }

                        // Gen Grids.
                        for (int k = 0; k < numGen; k++)
                        {
                            // Only XY is kept from each general line, so a sloped input line is
                            // flattened onto each story.
                            genLines.Add(
                                new Line(
                                    genLine[k].FromX, genLine[k].FromY, stories_Elevation[j],
                                    genLine[k].ToX, genLine[k].ToY, stories_Elevation[j]
                                )
                            );
                        }
                    }

                    // Intersections.
                    for (int k = 0; k < numY; k++)
                    {
                        // One vertical line for each X and Y pair; the lines are in local
                        // coordinates until they are shifted by the origin.
                        for (int l = 0; l < numX; l++)
                        {
                            // X & Y amongst X & Y.
                            if (star == 0)
                            {
                                // When the range starts at index 0, the line runs from that level
                                // to the top selected level.
                                grids.Add(
                                    new Line(
                                        ordinateX[l], ordinateY[k], stories_Elevation[star],
                                        ordinateX[l], ordinateY[k], stories_Elevation[stor]
                                    )
                                );
                            }
                            else
                            {
                                // Otherwise the line starts one level below the lowest selected
                                // story; for star=3 and stor=5 it runs from elevation[2] to
                                // elevation[5].
                                grids.Add(
                                    new Line(
                                        ordinateX[l], ordinateY[k], stories_Elevation[star - 1],
                                        ordinateX[l], ordinateY[k], stories_Elevation[stor]
                                    )
                                );
                            }
                            // Labels are joined without a separator, so "A" and "1" give "A1".
                            gridIDs.Add(gridLineIDX[l] + gridLineIDY[k]);
                        }
                    }

                    for (int k = 0; k < numGen; k++)
                    {
                        // xLines, yLines and genLines hold the first story's copies at indices
                        // below their counts, so only those plan copies are tested.
                        for (int l = 0; l < numX; l++)
                        {
                            // X, Gen.
                            bool inter1 = Intersection.LineLine(genLines[k], xLines[l], out _, out double inter1B, 0.01, true);
                            // LineLine uses a 0.01 tolerance with finite segments, so only
                            // crossings within both segments count.
                            if (inter1)
                            {
                                // inter1B is the parameter on the second line passed, xLines[l],
                                // so the point is evaluated on that line.
                                Point3d inter1Point = xLines[l].PointAt(inter1B);
                                if (star == 0)
                                {
                                    grids.Add(
                                        new Line(
                                            inter1Point.X, inter1Point.Y, stories_Elevation[star],
                                            inter1Point.X, inter1Point.Y, stories_Elevation[stor]
                                        )
                                    );
                                }
                                else
                                {
                                    grids.Add(
                                        new Line(
                                            inter1Point.X, inter1Point.Y, stories_Elevation[star - 1],
                                            inter1Point.X, inter1Point.Y, stories_Elevation[stor]
                                        )
                                    );
                                }
                                // Joins the X label and the general label with a space.
                                gridIDs.Add(gridLineIDX[l] + " " + gridLineIDGen[k]);
                            }
                        }

                        for (int l = 0; l < numY; l++)
                        {
                            // Y, Gen.
                            bool inter2 = Intersection.LineLine(genLines[k], yLines[l], out _, out double inter2B, 0.01, true);
                            // Same test for each Y line against the general line.
                            if (inter2)
                            {
                                // inter2B belongs to yLines[l], the second argument.
                                Point3d inter2Point = yLines[l].PointAt(inter2B);
                                if (star == 0)
                                {
                                    grids.Add(
                                        new Line(
                                            inter2Point.X, inter2Point.Y, stories_Elevation[star],
                                            inter2Point.X, inter2Point.Y, stories_Elevation[stor]
                                        )
                                    );
                                }
                                else
                                {
                                    grids.Add(
                                        new Line(
                                            inter2Point.X, inter2Point.Y, stories_Elevation[star - 1],
                                            inter2Point.X, inter2Point.Y, stories_Elevation[stor]
                                        )
                                    );
                                }
                                // Joins the Y label and the general label with a space.
                                gridIDs.Add(gridLineIDY[l] + " " + gridLineIDGen[k]);
                            }
                        }

                        // Starting at k covers each unordered pair of general lines once.
                        for (int l = k; l < numGen; l++)
                        {
                            // Gen amongst Gen.
                            bool inter3 = Intersection.LineLine(genLines[k], genLines[l], out _, out double inter3B, 0.01, true);
                            if (inter3)
                            {
                                // inter3B is the parameter on genLines[l], the second argument.
                                Point3d inter3Point = genLines[l].PointAt(inter3B);
                                if (star == 0)
                                {
                                    grids.Add(
                                        new Line(
                                            inter3Point.X, inter3Point.Y, stories_Elevation[star],
                                            inter3Point.X, inter3Point.Y, stories_Elevation[stor]
                                        )
                                    );
                                }
                                else
                                {
                                    grids.Add(
                                        new Line(
                                            inter3Point.X, inter3Point.Y, stories_Elevation[star - 1],
                                            inter3Point.X, inter3Point.Y, stories_Elevation[stor]
                                        )
                                    );
                                }
                                // Joins the labels of both general lines with a space.
                                gridIDs.Add(gridLineIDGen[k] + " " + gridLineIDGen[l]);
                            }
                        }
                    }

                    // Transform locations.
                    Utilities.TransformGridOrigin(ref xLines, xOrigin, yOrigin, zOrigin);
                    // Intersections and spans are computed in local coordinates first, and
                    // Utilities.TransformGridOrigin then gets every list together with the origin
                    // values.
                    Utilities.TransformGridOrigin(ref yLines, xOrigin, yOrigin, zOrigin);
                    Utilities.TransformGridOrigin(ref genLines, xOrigin, yOrigin, zOrigin);
                    Utilities.TransformGridOrigin(ref grids, xOrigin, yOrigin, zOrigin);

                    // Output results.
                    DA.SetDataList(2, xLines);
                    // The indices follow the Cartesian output order: 2 is X Grid, 3 is Y Grid, 4
                    // is G Grid and 5 is Z Grid.
                    DA.SetDataList(3, yLines);
                    DA.SetDataList(4, genLines);
                    DA.SetDataList(5, grids);

                    // Convert to distance units for export to .xlsx.
                    Utilities.ConvertToDefaultUnits(ref xOrigin, Utilities.Unit.AbsoluteDistance);
                    // Converted to model units only after the preview is output, because the table
                    // values use the model's units while the preview uses document units.
                    Utilities.ConvertToDefaultUnits(ref yOrigin, Utilities.Unit.AbsoluteDistance);
                    // The Z component is converted with the Angles unit.
                    Utilities.ConvertToDefaultUnits(ref zOrigin, Utilities.Unit.Angles);
                    Utilities.ConvertToDefaultUnits(ref bubbleSize, Utilities.Unit.Length);
                    Utilities.ConvertToDefaultUnits(ref ordinateX, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertToDefaultUnits(ref ordinateY, Utilities.Unit.AbsoluteDistance);
                    // The general lines are converted too, because their endpoints are written
                    // into the grid line rows.
                    Utilities.ConvertToDefaultUnits(ref genLine, Utilities.Unit.AbsoluteDistance);

                    // Twelve strings form one general record: tower, name, type, origin X, Y and
                    // Z, configuration, two story references, bubble size, colour, and genGridID.
                    tableDataAAppendix.AddRange(new List<string> {
                    towerName,
                    name,
                    towerConfigutationAbbreviation,
                    xOrigin.ToString(),
                    yOrigin.ToString(),
                    zOrigin.ToString(),
                    towerConfigutation,
                    towerPlanReference,
                    towerRangeReference,
                    bubbleSize.ToString(),
                    gridColor_Int.ToString(),
                    genGridID
                });
                    // One record for each grid system.
                    numberRecordsToAppendA += 1;

                    // Excelify data.
                    List<string> tableDataB = new List<string>();
                    // Each X row reads Visible and BubbleLoc at j*3, so the second X grid (j=1)
                    // uses index 3.
                    for (int j = 0; j < numX; j++)
                    {
                        string visible_Str = Utilities.ConvertBoolToString(visible[j * 3]);
                        string bubbleLoc_Str = Utilities.ConvertBubbleLocIntToString(bubbleLoc[j * 3]);
                        // Eleven fields per row: name, type, label, ordinate, angle, four
                        // general-line end coordinates, bubble location and visibility; X rows
                        // fill only the ordinate.
                        string[] tempStringList1 = new string[]
                        {
                        name, xGridType, gridLineIDX[j], ordinateX[j].ToString(), null, null, null, null, null, bubbleLoc_Str, visible_Str
                        };
                        List<string> tempList1 = new List<string>(tempStringList1);
                        tableDataB.AddRange(tempList1);
                    }
                    for (int j = 0; j < numY; j++)
                    {
                        // Y rows use index j*3+1, the middle slot of each triple.
                        string visible_Str = Utilities.ConvertBoolToString(visible[j * 3 + 1]);
                        string bubbleLoc_Str = Utilities.ConvertBubbleLocIntToString(bubbleLoc[j * 3 + 1]);
                        string[] tempStringList2 = new string[]
                        {
                        name, yGridType, gridLineIDY[j], ordinateY[j].ToString(), null, null, null, null, null, bubbleLoc_Str, visible_Str
                        };
                        List<string> tempList2 = new List<string>(tempStringList2);
                        tableDataB.AddRange(tempList2);
                    }
                    for (int j = 0; j < numGen; j++)
                    {
                        // General rows use index j*3+2.
                        string visible_Str = Utilities.ConvertBoolToString(visible[j * 3 + 2]);
                        string bubbleLoc_Str = Utilities.ConvertBubbleLocIntToString(bubbleLoc[j * 3 + 2]);
                        // General rows leave the ordinate and angle null and fill the four end
                        // coordinates from the converted lines.
                        string[] tempStringList3 = new string[]
                        {
                        name, genGridType, gridLineIDGen[j], null, null,
                        genLine[j].FromX.ToString(), genLine[j].FromY.ToString(),
                        genLine[j].ToX.ToString(), genLine[j].ToY.ToString(),
                        bubbleLoc_Str, visible_Str
                        };
                        List<string> tempList3 = new List<string>(tempStringList3);
                        tableDataB.AddRange(tempList3);
                    }
                    // Rows are appended in X, Y, Gen order, and this iteration's block contains
                    // exactly numLine rows.
                    tableDataBAppendix.AddRange(tableDataB);
                    // Keeps the record count equal to the number of eleven-field rows added.
                    numberRecordsToAppendB += numLine;
                    break;
                    #endregion
                #endregion
                #region Cylindrical
                // Reads inputs 7 to 12, outputs R, T and intersection lines at 2 to 4, and appends
                // one row for each R and T ordinate.
                case Mode.Cylindrical:
                    // Written as the type field of the general record.
                    towerConfigutationAbbreviation = "Cylindrical";
                    rGridType = "R (Cylindrical)";
                    tGridType = "T (Cylindrical)";
                    #region # Iinputs
                    // Declare Cylindrical inputs.
                    List<string> gridLineIDR = new List<string>();
                    List<double> ordinateR = new List<double>();
                    List<string> gridLineIDT = new List<string>();
                    List<double> ordinateT = new List<double>();

                    // Collect Cylindrical data.
                    DA.GetDataList<string>(7, gridLineIDR);
                    // As in the Cartesian branch, only the ordinate lists take part in the gate.
                    bool bool_ordinateR = DA.GetDataList<double>(8, ordinateR);
                    DA.GetDataList<string>(9, gridLineIDT);
                    bool bool_ordinateT = DA.GetDataList<double>(10, ordinateT);
                    // Indices 11 and 12 because the Cylindrical inputs take 7 to 12.
                    DA.GetDataList<bool>(11, visible);
                    DA.GetDataList<int>(12, bubbleLoc);

                    #region Output Pre-Declaration
                    // Gate Cylindrical inputs before solving.
                    if (bool_ordinateR == false && bool_ordinateT == false)
                    {
                        // The error is raised only when both ordinate lists fail to collect data.
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input parameters OR & OT failed to collect data.");
                        return;
                    }

                    // Make variables to efficiently control looping.
                    int numR = ordinateR.Count;
                    int numT = ordinateT.Count;
                    // One row for each radius and each angle.
                    numLine = numR + numT;
                    // maxOrd, gridIDs, grids and tableDataB are declared in the Cartesian section;
                    // switch sections share one scope, so they are assigned here instead of
                    // declared again.
                    maxOrd = new int[] { numR, numT }.Max();

                    // Auto generate labels if no labels supplied, else fix the bugged labels creation.
                    Utilities.SetGridIDs(ref gridLineIDR, numR);
                    // Utilities.SetGridIDs receives the R and T labels with their counts.
                    Utilities.SetGridIDs(ref gridLineIDT, numT);

                    // Make sure there are values in these inputs if there are line values. Important.
                    if (numLine != 0)
                    {
                        // Same single-entry fallback as in Cartesian mode when lines exist but the
                        // list came through empty.
                        if (visible.Count == 0)
                        { visible = new List<bool> { true }; }
                        if (bubbleLoc.Count == 0)
                        { bubbleLoc = new List<int> { -1 }; }
                    }
                    // Rows below read these lists in an R, T pattern at j*2+offset.
                    Utilities.RepeatData<bool>(ref visible, maxOrd);
                    Utilities.RepeatData<int>(ref bubbleLoc, maxOrd);

                    // Make Cylindrical outputs.
                    List<Line> rLines = new List<Line>();
                    // Chord and ray lines for each story.
                    List<Line> tLines = new List<Line>();
                    gridIDs = new List<string>();
                    // grids again holds the vertical intersection lines, for the Z Grid output.
                    grids = new List<Line>();

                    // Establish maximum R grid for T gridline.
                    double maxOrdinateR = ordinateR.DefaultIfEmpty().Max();
                    #endregion
                    #endregion
                    #region Output Code
                    // Make building lines. Start go in order of below grades to above grades if routing below grades.
                    for (int j = star; j <= stor; j++)
                    {
                        // R and T Grids.
                        for (int k = 0; k < numT - 1; k++)
                        {
                            // Each pair of consecutive angles k and k+1 bounds one chord per
                            // radius. With R {10} and T {0,90}, the chord runs from (10,0) to
                            // (0,10).
                            double cos = Math.Cos(ordinateT[k] * Math.PI / 180.0);
                            double sin = Math.Sin(ordinateT[k] * Math.PI / 180.0);
                            double cosnext = Math.Cos(ordinateT[k + 1] * Math.PI / 180.0);
                            double sinnext = Math.Sin(ordinateT[k + 1] * Math.PI / 180.0);
                            // A ray from the local origin to the largest radius at angle k; with
                            // no radii, maxOrdinateR is 0 and the ray has zero length.
                            tLines.Add(new Line(0, 0, stories_Elevation[j], maxOrdinateR * cos, maxOrdinateR * sin, stories_Elevation[j]));
                            for (int l = 0; l < numR; l++)
                            {
                                // Each R grid is drawn as straight chords between consecutive
                                // angles, not as an arc.
                                rLines.Add(
                                    new Line(
                                        ordinateR[l] * cos, ordinateR[l] * sin, stories_Elevation[j],
                                        ordinateR[l] * cosnext, ordinateR[l] * sinnext, stories_Elevation[j]
                                    )
                                );
                            }
                        }
                        // The loop stops before the last angle, so the closing ray is added here
                        // at the largest angle; the guard keeps Max from running on an empty list.
                        if (numT > 0)
                            tLines.Add(
                                new Line(
                                    0, 0, stories_Elevation[j],
                                    maxOrdinateR * Math.Cos(ordinateT.Max() * Math.PI / 180.0), maxOrdinateR * Math.Sin(ordinateT.Max() * Math.PI / 180.0), stories_Elevation[j]
                                )
                            );
                    }

                    // Intersections.
                    for (int k = 0; k < numT; k++)
                    {
                        // One vertical line for each radius and angle pair, at the polar position
                        // (r*cos, r*sin).
                        for (int l = 0; l < numR; l++)
                        {
                            double cos = Math.Cos(ordinateT[k] * Math.PI / 180.0);
                            double sin = Math.Sin(ordinateT[k] * Math.PI / 180.0);
                            // R, T.
                            if (star == 0)
                            {
                                // Same vertical extent rule as in Cartesian mode: from the lowest
                                // selected level when star is 0, otherwise from the level below
                                // it.
                                grids.Add(
                                    new Line(
                                        ordinateR[l] * cos, ordinateR[l] * sin, stories_Elevation[star],
                                        ordinateR[l] * cos, ordinateR[l] * sin, stories_Elevation[stor]
                                    )
                                );
                            }
                            else
                            {
                                grids.Add(
                                    new Line(
                                        ordinateR[l] * cos, ordinateR[l] * sin, stories_Elevation[star - 1],
                                        ordinateR[l] * cos, ordinateR[l] * sin, stories_Elevation[stor]
                                    )
                                );
                            }
                            // The R label and T label are joined without a separator.
                            gridIDs.Add(gridLineIDR[l] + gridLineIDT[k]);
                        }
                    }

                    // Transform locations.
                    Utilities.TransformGridOrigin(ref rLines, xOrigin, yOrigin, zOrigin);
                    // The preview lines are shifted by the origin after all polar positions are
                    // computed.
                    Utilities.TransformGridOrigin(ref tLines, xOrigin, yOrigin, zOrigin);
                    Utilities.TransformGridOrigin(ref grids, xOrigin, yOrigin, zOrigin);

                    // Output results.
                    DA.SetDataList(2, rLines);
                    // The indices follow the Cylindrical output order: 2 is R Grid, 3 is T Grid
                    // and 4 is Z Grid.
                    DA.SetDataList(3, tLines);
                    DA.SetDataList(4, grids);

                    // Convert to distance units for export to .xlsx.
                    Utilities.ConvertToDefaultUnits(ref xOrigin, Utilities.Unit.AbsoluteDistance);
                    // The table values are converted to model units after the preview is output.
                    Utilities.ConvertToDefaultUnits(ref yOrigin, Utilities.Unit.AbsoluteDistance);
                    Utilities.ConvertToDefaultUnits(ref zOrigin, Utilities.Unit.Angles);
                    Utilities.ConvertToDefaultUnits(ref bubbleSize, Utilities.Unit.Length);
                    Utilities.ConvertToDefaultUnits(ref ordinateR, Utilities.Unit.AbsoluteDistance);
                    // The angles use the Angles unit conversion.
                    Utilities.ConvertToDefaultUnits(ref ordinateT, Utilities.Unit.Angles);

                    // Same twelve-string general record layout as in the Cartesian branch.
                    tableDataAAppendix.AddRange(new List<string> {
                    towerName,
                    name,
                    towerConfigutationAbbreviation,
                    xOrigin.ToString(),
                    yOrigin.ToString(),
                    zOrigin.ToString(),
                    towerConfigutation,
                    towerPlanReference,
                    towerRangeReference,
                    bubbleSize.ToString(),
                    gridColor_Int.ToString(),
                    genGridID
                });
                    numberRecordsToAppendA += 1;

                    // Excelify data.
                    tableDataB = new List<string>();
                    for (int j = 0; j < numR; j++)
                    {
                        // R rows read index j*2 of Visible and BubbleLoc.
                        string visible_Str = Utilities.ConvertBoolToString(visible[j * 2]);
                        string bubbleLoc_Str = Utilities.ConvertBubbleLocIntToString(bubbleLoc[j * 2]);
                        // R rows fill the ordinate field and leave the angle field null.
                        string[] tempStringList1 = new string[]
                        {
                        name, rGridType, gridLineIDR[j], ordinateR[j].ToString(), null, null, null, null, null, bubbleLoc_Str, visible_Str
                        };
                        List<string> tempList1 = new List<string>(tempStringList1);
                        tableDataB.AddRange(tempList1);
                    }
                    for (int j = 0; j < numT; j++)
                    {
                        // T rows read index j*2+1.
                        string visible_Str = Utilities.ConvertBoolToString(visible[j * 2 + 1]);
                        string bubbleLoc_Str = Utilities.ConvertBubbleLocIntToString(bubbleLoc[j * 2 + 1]);
                        // T rows put the angle in the fifth field and leave the ordinate null.
                        string[] tempStringList2 = new string[]
                        {
                        name, tGridType, gridLineIDT[j], null, ordinateT[j].ToString(), null, null, null, null, bubbleLoc_Str, visible_Str
                        };
                        List<string> tempList2 = new List<string>(tempStringList2);
                        tableDataB.AddRange(tempList2);
                    }
                    // This iteration's block is numR rows followed by numT rows.
                    tableDataBAppendix.AddRange(tableDataB);
                    // Adds numLine, which equals numR plus numT.
                    numberRecordsToAppendB += numLine;
                    break;
                    #endregion
                #endregion
            }
            #endregion
            #endregion
            #region Multiple Instance Calls to the API
            // Accessory.
            towerNames.Add(towerName);
            // Appended only after the iteration gets past the tower check and the ordinate gate,
            // so these lists stay aligned with the row blocks AfterSolveInstance walks through.
            names.Add(name);
            // The size of this iteration's block of eleven-field rows.
            numLines.Add(numLine);
            gridColors.Add(gridColor);

            // Set tracking variable.
            i++;
            #endregion
            #endregion
        }
        /// <summary>
        /// Runs once after every iteration of the solution. It adds the batched rows to both
        /// tables, writes each table back, applies the edits in a single call, and fills the Ret
        /// and Name outputs directly.
        /// </summary>
        protected override void AfterSolveInstance()
        {
            #region Base Gate
            // Call base variable.
            base.AfterSolveInstance();

            // Gate the function from executing.
            if (Utilities.IsAttached() == false)
            { return; }
            #endregion

            #region Data Entry
            #region Table A Data Entry
            // Table parameters.
            string tableKeyA = "Grid Definitions - General";
            // A null group name is passed for the table read.
            string groupName = null;

            // The version and field keys from the read are passed back unchanged to the write.
            int tableVersion = 0;
            string[] fieldKeysIncluded = new string[0];

            int numberRecordsA = 0;
            string[] tableDataA = new string[0];

            // Collect Table A data.
            if (tableDataAAppendix != null && tableDataAAppendix.Count() != 0)
            {
                // The current table is read first, because the write replaces the table with the
                // array it is given; the old records are kept and the new ones are concatenated
                // after them.
                Utilities.SapModel.DatabaseTables.GetTableForEditingArray(
                    tableKeyA,
                    groupName,
                    ref tableVersion,
                    ref fieldKeysIncluded,
                    ref numberRecordsA,
                    ref tableDataA
                );

                // Append the table data.
                tableDataA = tableDataA.Concat(tableDataAAppendix.ToArray()).ToArray();

                // Write the table data.
                Utilities.SapModel.DatabaseTables.SetTableForEditingArray(
                    tableKeyA,
                    ref tableVersion,
                    ref fieldKeysIncluded,
                    numberRecordsA + numberRecordsToAppendA,
                    ref tableDataA
                );
            }
            #endregion

            #region Table B Data Entry
            // Table parameters.
            if (tableDataBAppendix != null && tableDataBAppendix.Count() != 0)
            {
                // Rename tower names to allow for multi-instance execution of the API.
                if ((towerNames.Distinct().Count() > 1) | (sapModelTowerMyName.Length > 1))
                {
                    // Runs when this solution used more than one distinct tower or the model has
                    // more than one tower; the first field of every appended row, at counter*11,
                    // then becomes "Tower-Name". With names {G1,G2}, towers {T1,T2} and numLines
                    // {3,2}, rows 0 to 2 get "T1-G1" and rows 3 to 4 get "T2-G2".
                    Utilities.SapModel.Tower.AllowMultipleTowers(true, "", true);
                    // counts rows across all blocks, so counter*11 always lands on the name field
                    // of the next row.
                    int counter = 0;
                    for (int i = 0; i < names.Count(); i++)
                    {
                        for (int j = 0; j < numLines[i]; j++)
                        {
                            // Only the grid line rows are renamed; the general records keep the
                            // plain name.
                            tableDataBAppendix[counter * 11] = towerNames[i] + "-" + names[i];
                            counter++;
                        }
                    }
                }
                else
                {
                    // With a single tower in both checks, multiple towers are turned off.
                    Utilities.SapModel.Tower.AllowMultipleTowers(false, "", true);
                }

                // Grid line rows go to this table.
                string tableKeyB = "Grid Definitions - Grid Lines";
                string tableKeyBGroupName = null;

                int tableVersionB = 0;
                string[] fieldKeysIncludedB = new string[0];

                int numberRecordsB = 0;
                string[] tableDataB = new string[0];

                // Read before writing, so existing grid lines are kept and only the new rows are
                // added.
                Utilities.SapModel.DatabaseTables.GetTableForEditingArray(
                    tableKeyB,
                    tableKeyBGroupName,
                    ref tableVersionB,
                    ref fieldKeysIncludedB,
                    ref numberRecordsB,
                    ref tableDataB
                );

                // Append the table data.
                tableDataB = tableDataB.Concat(tableDataBAppendix.ToArray()).ToArray();

                // Write the table data.
                Utilities.SapModel.DatabaseTables.SetTableForEditingArray(
                    tableKeyB,
                    ref tableVersionB,
                    ref fieldKeysIncludedB,
                    numberRecordsB + numberRecordsToAppendB,
                    ref tableDataB
                );
            }
            #endregion
            #endregion

            #region Apply Edited Tables
            // Apply the edited tables to the model.
            if (
                (tableDataAAppendix != null && tableDataAAppendix.Count() != 0) ||
                (tableDataBAppendix != null && tableDataBAppendix.Count() != 0)
            )
            {
                // These values and the out counters go to ApplyEditedTables; apart from its return
                // value, nothing here reads them afterwards.
                bool changed = true;
                int fileLock = 0;
                int numberFatalErrors = 0;
                int numberErrorMsgs = 0;
                int numberWarningMsgs = 0;
                string importLog = null;

                // A single call applies both edited tables for every grid system in this solution.
                int applied = Utilities.SapModel.DatabaseTables.ApplyEditedTables(
                    changed,
                    ref fileLock,
                    ref numberFatalErrors,
                    ref numberErrorMsgs,
                    ref numberWarningMsgs,
                    ref importLog
                );

                // Each grid system gets its name and the return of applying the tables.
                ret.AddVolatileDataList(new Grasshopper.Kernel.Data.GH_Path(0), Enumerable.Repeat(applied, names.Count));
                // Data is added straight to the outputs' volatile data at path {0}, since the
                // IGH_DataAccess object is only available inside SolveInstance.
                name_.AddVolatileDataList(new Grasshopper.Kernel.Data.GH_Path(0), names);
            }
            #endregion
        }
        /// <summary>
        /// An empty override, so the component draws no wire preview of its output lines.
        /// </summary>
        public override void DrawViewportWires(IGH_PreviewArgs args)
        {
        }
        #endregion

        #region Definitions
        // Supplemental definitions.
        private enum Mode
        {
            /// <summary>
            /// Stored as 0; the menu lists the members in this order.
            /// </summary>
            Cartesian,
            /// <summary>
            /// Stored as 1; adding or reordering members would change what saved files load as.
            /// </summary>
            Cylindrical
        }
        #endregion
    }
}
