/*
 * Defines a slab area property through the CSi API, optionally adding ribbed or waffle geometry
 * depending on a mode picked from the component's context menu. The mode is kept as an int in the
 * component's value store. UpdateParameters clears and rebuilds the whole parameter layout for a
 * given mode, and is called from parameter registration, from the menu handler, and from Read
 * before the saved parameters are loaded. When Run is true and Utilities reports an attached
 * model, SolveInstance calls SetSlab; in Ribbed or Waffle mode it then calls the matching setter
 * on the same name and outputs the last return code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Special;
using Kudu.Properties;
using GH_IO.Serialization;


namespace Kudu.Define
{

  public class GetAreas2 : GH_Component, IGH_VariableParameterComponent
  {
    #region Constants
    /// <summary>
    /// Key for the int-valued mode in the component's value store, read by GetMode and written by
    /// SetMode.
    /// </summary>
    private const string Key_Mode = "Mode";
    /// <summary>
    /// Used when nothing is stored yet, so a new component starts with the nine-input Type layout.
    /// </summary>
    private const Mode DEFAULT_MODE = Mode.Type;

    /// <summary>
    /// Fallback values for optional inputs: DA.GetData leaves its ref argument unchanged when an
    /// input has no data, so these are what reach the API in that case.
    /// </summary>
    private const bool DEFAULT_RUN = false;
    private const string DEFAULT_MatProp = null;
    private const double DEFAULT_Thickness = 0d;
    private static readonly Color DEFAULT_COLOR = default(Color);
    private const string DEFAULT_NOTES = null;
    private const string DEFAULT_GUID = null;
    private const double DEFAULT_OverallDepth = 0d;
    private const double DEFAULT_SlabThickness = 0d;
    private const double DEFAULT_StemwidthTop = 0d;
    private const double DEFAULT_StemwidthBot = 0d;
    private const double DEFAULT_RibSpacing = 0d;
    private const int DEFAULT_RibsParallelTo = 0;

    /// <summary>
    /// Slot numbers must match the order of RegisterInputParam calls in UpdateParameters;
    /// reordering those calls without updating these reads the wrong inputs.
    /// </summary>
    private const int Index_Run = 0;
    private const int Index_Name = 1;
    private const int Index_SlabType = 2;
    private const int Index_ShellType = 3;
    private const int Index_MatProp = 4;
    private const int Index_Thickness = 5;
    private const int Index_Color = 6;
    private const int Index_Notes = 7;
    private const int Index_GUID = 8;
    private const int Index_OverallDepth = 9;
    private const int Index_SlabThickness = 10;
    private const int Index_StemwidthTop = 11;
    private const int Index_StemwidthBot = 12;
    private const int Index_RibSpacing = 13;
    private const int Index_RibsParallelTo = 14;
    /// <summary>
    /// The Waffle layout puts RibSpacing1/RibSpacing2 in slots 13 and 14, where the Ribbed layout
    /// has RibSpacing and RibsParallelTo; each pair is only read inside its own mode branch of
    /// SolveInstance.
    /// </summary>
    private const int Index_RibSpacing1 = 13;
    private const int Index_RibSpacing2 = 14;

    /// <summary>
    /// Slot of the single output, which every layout registers.
    /// </summary>
    private const int Index_Ret = 0;
    #endregion Constants

    #region Constuctor & Destructor
    public GetAreas2()
      : base
      (
        name: "Define Slab Sections*",
        nickname: "DfnSlbSctns*",
        description: "CSiAPIv1.SapModel.PropArea.SetSlab(). Initializes a slab property.",
        category: "Kudu",
        subCategory: "%Define"
      )
    {
      Utilities.GetRhinoDocUnitSystemName();

    }
    #endregion Constuctor & Destructor

    #region Exposure
    public override GH_Exposure Exposure
    {
      get
      {
        // Secondary places the component in the second group of its subcategory on the toolbar.
        return GH_Exposure.secondary;
      }
    }
    #endregion Exposure

    #region RegisterParams
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      // pManager is not used; the layout is built directly on Params from the stored mode, and
      // since each call clears first, running both Register methods gives the same result as
      // running one.
      UpdateParameters(GetMode());
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      UpdateParameters(GetMode());
    }
    #endregion RegisterParams

    #region Runtime
    /// <summary>
    /// Each branch calls Params.Clear, which drops existing parameters and their wires, then
    /// re-registers in Index_ order: Type gives inputs 0–8, Ribbed and Waffle give 0–14, and all
    /// give one Ret output. A value matching no case leaves the current parameters in place.
    /// </summary>
    private void UpdateParameters(Mode mode)
    {
      switch (mode)
      {
        case Mode.Type:
          Params.Clear();

          Params.RegisterInputParam(Param_Run());
          Params.RegisterInputParam(Param_Name());
          Params.RegisterInputParam(Param_SlabType());
          Params.RegisterInputParam(Param_ShellType());
          Params.RegisterInputParam(Param_MatProp());
          Params.RegisterInputParam(Param_Thickness());
          Params.RegisterInputParam(Param_Color());
          Params.RegisterInputParam(Param_Notes());
          Params.RegisterInputParam(Param_GUID());

          Params.RegisterOutputParam(Param_Ret());
          break;

        case Mode.Ribbed:
          Params.Clear();

          Params.RegisterInputParam(Param_Run());
          Params.RegisterInputParam(Param_Name());
          Params.RegisterInputParam(Param_SlabType());
          Params.RegisterInputParam(Param_ShellType());
          Params.RegisterInputParam(Param_MatProp());
          Params.RegisterInputParam(Param_Thickness());
          Params.RegisterInputParam(Param_Color());
          Params.RegisterInputParam(Param_Notes());
          Params.RegisterInputParam(Param_GUID());
          Params.RegisterInputParam(Param_OverallDepth());
          Params.RegisterInputParam(Param_SlabThickness());
          Params.RegisterInputParam(Param_StemwidthTop());
          Params.RegisterInputParam(Param_StemwidthBot());
          Params.RegisterInputParam(Param_RibSpacing());
          Params.RegisterInputParam(Param_RibsParallelTo());

          Params.RegisterOutputParam(Param_Ret());
          break;

        case Mode.Waffle:
          Params.Clear();

          Params.RegisterInputParam(Param_Run());
          Params.RegisterInputParam(Param_Name());
          Params.RegisterInputParam(Param_SlabType());
          Params.RegisterInputParam(Param_ShellType());
          Params.RegisterInputParam(Param_MatProp());
          Params.RegisterInputParam(Param_Thickness());
          Params.RegisterInputParam(Param_Color());
          Params.RegisterInputParam(Param_Notes());
          Params.RegisterInputParam(Param_GUID());
          Params.RegisterInputParam(Param_OverallDepth());
          Params.RegisterInputParam(Param_SlabThickness());
          Params.RegisterInputParam(Param_StemwidthTop());
          Params.RegisterInputParam(Param_StemwidthBot());
          Params.RegisterInputParam(Param_RibSpacing1());
          Params.RegisterInputParam(Param_RibSpacing2());

          Params.RegisterOutputParam(Param_Ret());
          break;
      }

      // Tells Grasshopper the parameter set changed so the component's layout is refreshed on the
      // canvas.
      Params.OnParametersChanged();
    }


    // Private (helper stuff)
    private Mode GetMode() => (Mode)GetValue(Key_Mode, (int)DEFAULT_MODE);

    /// <summary>
    /// Lists enum members in declaration order, so menu items appear as Type, Ribbed, Waffle.
    /// </summary>
    public static IEnumerable<T> GetEnumValues<T>() => Enum.GetValues(typeof(T)).Cast<T>();

    /// <summary>
    /// Label used both for the menu item and for the Message shown under the component; an
    /// undefined value gives null.
    /// </summary>
    private static string GetModeName(Mode mode)
    {
      return mode switch
      {
        Mode.Type => "Type",
        Mode.Ribbed => "Ribbed",
        Mode.Waffle => "Waffle",
        _ => null,
      };
    }
    /// <summary>
    /// Every description is empty, so the menu tooltips come out blank.
    /// </summary>
    private static string GetModeDescription(Mode mode)
    {
      return mode switch
      {
        Mode.Type => "",
        Mode.Ribbed => "",
        Mode.Waffle => "",
        _ => null,
      };
    }
    /// <summary>
    /// Adds one checkable item per mode, checked for the current one; the item's Tag carries the
    /// Mode so Menu_changeMode can read it back.
    /// </summary>
    protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
    {
      Mode currentMode = GetMode();
      foreach (Mode mode in GetEnumValues<Mode>())
      {
        ToolStripMenuItem item = Menu_AppendItem(menu, GetModeName(mode), Menu_changeMode, enabled: true, currentMode == mode);
        item.ToolTipText = GetModeDescription(mode) ?? "";
        item.Tag = mode;
      }
    }
    private void SetMode(Mode mode) => SetValue(Key_Mode, (int)mode);
    /// <summary>
    /// Runs after a stored value changes, e.g. via SetMode, refreshing the Message to the mode name
    /// and clearing old runtime messages on the component and on each input.
    /// </summary>
    protected override void ValuesChanged()
    {
      this.Message = GetModeName(GetMode());

      this.ClearRuntimeMessages();
      foreach (var p in Params.Input)
        p.ClearRuntimeMessages();
    }
    /// <summary>
    /// Choosing the already active mode does nothing. Otherwise the undo event is recorded before
    /// any change so the step holds the prior state, then the layout is rebuilt, the mode stored,
    /// and a recompute is triggered.
    /// </summary>
    private void Menu_changeMode(Object sender, EventArgs e)
    {
      Mode mode = GetMode();
      Mode newMode = (Mode)((ToolStripMenuItem)sender).Tag;
      if (mode != newMode)
      {
        RecordUndoEvent("Change mode");
        UpdateParameters(newMode);
        SetMode(newMode);
        ExpireSolution(recompute: true);
      }
    }


    // Params
    #region Variable Param Stuff
    public bool CanInsertParameter(GH_ParameterSide side, int index)
    {
      // Users cannot add or remove parameters by hand; the layout changes only through the mode
      // menu.
      return false;
    }
    public bool CanRemoveParameter(GH_ParameterSide side, int index)
    {
      return false;
    }
    public IGH_Param CreateParameter(GH_ParameterSide side, int index)
    {
      // Returns null, as no insertion is ever allowed by CanInsertParameter.
      return null;
    }

    /// <summary>
    /// Builds the layout for the stored mode before the saved parameters are read onto it.
    /// </summary>
    public override bool Read(GH_IReader reader)
    {
      // Utilities.StoredMode supplies the mode from the file, with Type as the fallback.
      UpdateParameters((Mode)Utilities.StoredMode(reader, (int)DEFAULT_MODE));
      return base.Read(reader);
    }
    public bool DestroyParameter(GH_ParameterSide side, int index)
    {
      return true;
    }
    public void VariableParameterMaintenance()
    {
    }
    #endregion Variable Param Stuff
    #endregion Runtime


    #region Solution Related Stuff
    protected override void BeforeSolveInstance()
    {
      base.BeforeSolveInstance();
      // Hands this component to Utilities before each solution.
      Utilities.SetGH_ActiveObject(this);
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      bool run = DEFAULT_RUN;
      // No Run data or Run false ends the solve with nothing sent and no Ret output; Run's
      // persistent default is false, so an unwired component does nothing.
      if (!DA.GetData(Index_Run, ref run))
        return;
      if (!run)
        return;

      // Also stops, without output, when Utilities reports no attached model.
      if (!Utilities.IsAttached())
        return;

      // Holds the most recent API return code; in Ribbed or Waffle mode the SetSlab code is
      // replaced by the second call's code before output.
      int ret = 0;

      // Inputs
      string name = null;
      int slabType = 0;
      int shellType = 0;
      string matProp = DEFAULT_MatProp;
      double thickness = DEFAULT_Thickness;
      Color color = DEFAULT_COLOR;
      string notes = DEFAULT_NOTES;
      string guid = DEFAULT_GUID;
      // Name is the only required input; without it no API call is made.
      if (!DA.GetData(Index_Name, ref name)) return;
      // Unwired SlabType and ShellType take their parameters' persistent data (0 and 1), so these
      // local zeros only matter if that data is removed.
      DA.GetData(Index_SlabType, ref slabType);
      DA.GetData(Index_ShellType, ref shellType);
      DA.GetData(Index_MatProp, ref matProp);
      DA.GetData(Index_Thickness, ref thickness);
      DA.GetData(Index_Color, ref color);
      DA.GetData(Index_Notes, ref notes);
      DA.GetData(Index_GUID, ref guid);

      // Convert Color to int
      int color2 = Utilities.ConvertColorToInt(color);

      // Set 
      ret = Utilities.SapModel.PropArea.SetSlab(name, (CSiAPIv1.eSlabType)slabType, (CSiAPIv1.eShellType)shellType, matProp, thickness, color2, notes, guid);
      // The SetSlab result goes through CheckRet before any mode-specific call.
      Utilities.CheckRet(ret);

      // Type mode has no case here, so only SetSlab runs and Ret is its code.
      switch (GetMode())
      {
        // Reads slots 9–14 of the Ribbed layout; unset numbers stay 0, while RibsParallelTo gets 1
        // from its parameter's persistent data.
        case Mode.Ribbed:
          {
            double overallDepth = DEFAULT_OverallDepth;
            double slabThickness = DEFAULT_SlabThickness;
            double stemwidthTop = DEFAULT_StemwidthTop;
            double stemwidthBot = DEFAULT_StemwidthBot;
            double ribSpacing = DEFAULT_RibSpacing;
            int ribsParallelTo = DEFAULT_RibsParallelTo;
            DA.GetData(Index_OverallDepth, ref overallDepth);
            DA.GetData(Index_SlabThickness, ref slabThickness);
            DA.GetData(Index_StemwidthTop, ref stemwidthTop);
            DA.GetData(Index_StemwidthBot, ref stemwidthBot);
            DA.GetData(Index_RibSpacing, ref ribSpacing);
            DA.GetData(Index_RibsParallelTo, ref ribsParallelTo);

            // Targets the property named by the SetSlab call just above, which has added or
            // modified that name.
            ret = Utilities.SapModel.PropArea.SetSlabRibbed(name, overallDepth, slabThickness, stemwidthTop, stemwidthBot, ribSpacing, ribsParallelTo);
            Utilities.CheckRet(ret);
          }
          break;
        case Mode.Waffle:
          {
            // Same as the ribbed branch except slots 13 and 14 hold the two rib spacings, both
            // falling back to 0.
            double overallDepth = DEFAULT_OverallDepth;
            double slabThickness = DEFAULT_SlabThickness;
            double stemwidthTop = DEFAULT_StemwidthTop;
            double stemwidthBot = DEFAULT_StemwidthBot;
            double ribSpacing1 = DEFAULT_RibSpacing;
            double ribSpacing2 = DEFAULT_RibSpacing;
            DA.GetData(Index_OverallDepth, ref overallDepth);
            DA.GetData(Index_SlabThickness, ref slabThickness);
            DA.GetData(Index_StemwidthTop, ref stemwidthTop);
            DA.GetData(Index_StemwidthBot, ref stemwidthBot);
            DA.GetData(Index_RibSpacing1, ref ribSpacing1);
            DA.GetData(Index_RibSpacing2, ref ribSpacing2);

            ret = Utilities.SapModel.PropArea.SetSlabWaffle(name, overallDepth, slabThickness, stemwidthTop, stemwidthBot, ribSpacing1, ribSpacing2);
            Utilities.CheckRet(ret);
          }
          break;
      }

      // Written only when the solve gets past the Run, attach and Name checks.
      DA.SetData(Index_Ret, ret);
      return;
    }
    #endregion Solution Related Stuff

    #region Icon
    protected override Bitmap Icon
    {
      get
      {
        var bm = Kudu.Properties.Resources.DefineSlabSections;
        // MakeTransparent with no argument makes the bitmap's lower-left pixel colour transparent.
        bm.MakeTransparent();
        return bm;
      }
    }
    #endregion Icon
    /// <summary>
    /// Fixed identity of this component type in saved documents; changing it stops existing files
    /// from finding the component.
    /// </summary>
    public override Guid ComponentGuid { get => new Guid("5b8ecc15-0d1f-4737-b012-704a9b6a1efe"); }

    /// <summary>
    /// Stored and read back as ints, so renumbering members changes what saved files mean.
    /// </summary>
    public enum Mode
    {
      Type = 0,
      Ribbed = 1,
      Waffle = 2
    }

    #region Params
    /// <summary>
    /// Each Param_ factory returns a new parameter on every call, so UpdateParameters never
    /// re-registers an instance that Params.Clear has just removed.
    /// </summary>
    internal static IGH_Param Param_Run()
    {
      var param = new Param_Boolean
      {
        Name = "Run?",
        NickName = "R?",
        Description = "Run?",
        Access = GH_ParamAccess.item,
        Optional = true,
      };
      // Persistent false keeps the component idle until Run is set or wired to true.
      param.SetPersistentData(DEFAULT_RUN);
      return param;
    }
    internal static IGH_Param Param_Name()
    {
      // No persistent data and not optional, so the component warns until a name is supplied.
      var param = new Param_String
      {
        Name = "Name",
        NickName = "N",
        Description = "The name of a slab property. If this is an existing property, that property is modified; otherwise, a new property is added.",
        Access = GH_ParamAccess.item,
        Optional = false,
      };
      return param;
    }
    internal static IGH_Param Param_SlabType()
    {
      var param = new Param_Integer
      {
        Name = "SlabType",
        NickName = "ST",
        Description = "This is one of the items in the eSlabType enumeration.",
        Access = GH_ParamAccess.item,
        Optional = true,
      };
      // Named values offer these choices in the parameter's menu; the chosen int is cast straight
      // to eSlabType in SolveInstance.
      param.AddNamedValue("Slab,0", 0);
      param.AddNamedValue("Drop,1", 1);
      param.AddNamedValue("Ribbed,3", 3);
      param.AddNamedValue("Waffle,4", 4);
      param.AddNamedValue("Mat,5", 5);
      param.AddNamedValue("Footing,6", 6);
      param.SetPersistentData(0);
      return param;
    }
    internal static IGH_Param Param_ShellType()
    {
      var param = new Param_Integer
      {
        Name = "ShellType",
        NickName = "ST",
        Description = "This is one of the items in the eShellType enumeration.",
        Access = GH_ParamAccess.item,
        Optional = true,
      };
      param.AddNamedValue("ShellThin,1", 1);
      param.AddNamedValue("ShellThick,2", 2);
      param.AddNamedValue("Membrane,3", 3);
      param.AddNamedValue("Layered,6", 6);
      // Default 1 is the ShellThin entry listed above.
      param.SetPersistentData(1);
      return param;
    }
    internal static IGH_Param Param_MatProp()
    {
      var param = new Param_String
      {
        Name = "MatProp",
        NickName = "MP",
        Description = "The name of the material property for the area property.",
        Access = GH_ParamAccess.item,
        Optional = true,
      };
      return param;
    }
    internal static IGH_Param Param_Thickness()
    {
      var param = new Param_Number
      {
        Name = "Thickness",
        NickName = "T",
        Description = "The membrane thickness. [L]",
        Access = GH_ParamAccess.item,
        Optional = true,
      };
      return param;
    }
    internal static IGH_Param Param_Color()
    {
      var param = new Param_Colour
      {
        Name = "Color",
        NickName = "C",
        Description = "The display color assigned to the property.",
        Access = GH_ParamAccess.item,
        Optional = true,
      };
      return param;
    }
    internal static IGH_Param Param_Notes()
    {
      var param = new Param_String
      {
        Name = "Notes",
        NickName = "N",
        Description = string.Empty,
        Access = GH_ParamAccess.item,
        Optional = true,
      };
      return param;
    }
    internal static IGH_Param Param_GUID()
    {
      var param = new Param_String
      {
        Name = "GUID",
        NickName = "G",
        Description = "The GUID (global unique identifier), if any, assigned to the property.",
        Access = GH_ParamAccess.item,
        Optional = true,
      };
      return param;
    }

    internal static IGH_Param Param_OverallDepth()
    {
      var param = new Param_Number
      {
        Name = "OverallDepth",
        NickName = "OD",
        Description = "Overall Depth",
        Access = GH_ParamAccess.item,
        Optional = true,
      };
      return param;
    }
    internal static IGH_Param Param_SlabThickness()
    {
      var param = new Param_Number
      {
        Name = "SlabThickness",
        NickName = "ST",
        Description = "Slab Thickness",
        Access = GH_ParamAccess.item,
        Optional = true,
      };
      return param;
    }
    internal static IGH_Param Param_StemwidthTop()
    {
      var param = new Param_Number
      {
        Name = "StemwidthTop",
        NickName = "SwT",
        Description = "Stem Width at Top",
        Access = GH_ParamAccess.item,
        Optional = true,
      };
      return param;
    }
    internal static IGH_Param Param_StemwidthBot()
    {
      var param = new Param_Number
      {
        Name = "StemwidthBot",
        NickName = "SwB",
        Description = "Stem Width at Bottom",
        Access = GH_ParamAccess.item,
        Optional = true,
      };
      return param;
    }
    internal static IGH_Param Param_RibSpacing()
    {
      var param = new Param_Number
      {
        Name = "RibSpacing",
        NickName = "RS",
        Description = "Rib Spacing (Perpendicular to Rib Direction)",
        Access = GH_ParamAccess.item,
        Optional = true,
      };
      return param;
    }
    internal static IGH_Param Param_RibsParallelTo()
    {
      var param = new Param_Integer
      {
        Name = "RibsParallelTo",
        NickName = "RPT",
        Description = "This is the Local Axis that the Rib Direction is Parallel to. This value is 1 for the Local 1 Axis, and 2 for the Local 2 Axis.",
        Access = GH_ParamAccess.item,
        Optional = true,
      };
      param.AddNamedValue("Local 1 Axis, 1", 1);
      param.AddNamedValue("Local 2 Axis, 2", 2);
      // Default 1 matches the Local 1 Axis entry.
      param.SetPersistentData(1);
      return param;
    }

    internal static IGH_Param Param_RibSpacing1()
    {
      var param = new Param_Number
      {
        Name = "RibSpacing1",
        NickName = "RS1",
        Description = "Spacing of Ribs that are Parallel to Slab 1-Axis",
        Access = GH_ParamAccess.item,
        Optional = true,
      };
      return param;
    }
    internal static IGH_Param Param_RibSpacing2()
    {
      var param = new Param_Number
      {
        Name = "RibSpacing2",
        NickName = "RS2",
        Description = "Spacing of Ribs that are Parallel to Slab 2-Axis",
        Access = GH_ParamAccess.item,
        Optional = true,
      };
      return param;
    }

    internal static IGH_Param Param_Ret()
    {
      // Receives the last API return code written by SolveInstance.
      var param = new Param_Integer
      {
        Name = "Ret",
        NickName = "R",
        Description = "Ret",
        Access = GH_ParamAccess.item,
      };
      return param;
    }
    #endregion Params
  }
}
