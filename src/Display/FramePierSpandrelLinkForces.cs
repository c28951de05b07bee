/*
 * Reads analysis force results from an attached CSi model and exposes them as Grasshopper outputs,
 * in one of five modes: frame, frame joint, pier, spandrel or link forces. The chosen mode is
 * stored as an integer value under "Mode" and decides which inputs and outputs UpdateParameters
 * registers. Construction, loading a file and the context menu all rebuild that layout through the
 * same method. Each solve first checks the Run input, then selects the requested load cases and
 * combos for output and calls the matching results function. It then converts the returned arrays
 * from default units and writes them to outputs in the order the layout registered them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

using Rhino.Geometry;

using CSiAPIv1;
using GH_IO.Serialization;


namespace Kudu.Display
{
  /// <summary>
  /// Grasshopper component whose parameter layout changes with the stored Mode. It implements
  /// IGH_VariableParameterComponent so the layout can be rebuilt at run time, while the user still
  /// cannot add or remove parameters by hand.
  /// </summary>
  public class FramePierSpandrelLinkForces : GH_Component, IGH_VariableParameterComponent
  {
    /// <summary>
    /// Counts SolveInstance calls within one solution. BeforeSolveInstance sets it to 0, and it
    /// goes up by one at the end of each SolveInstance, so 0 marks the first iteration of a solve.
    /// </summary>
    private int i;

    /// <summary>
    /// The LoadCaseComboName list last sent to the model in the current solution.
    /// </summary>
    private List<string> lastLoadCaseList;

    /// <summary>
    /// The second base argument is the nickname and the third is the description shown for the
    /// component; the last two place it under the "Kudu" tab in the ":Display" panel.
    /// </summary>
    public FramePierSpandrelLinkForces() : base("Frame/Pier/Spandrel/Link Forces*", "FrmPrSpndrlLnkFrcs*", "CSiAPIv1.SapModel.AnalysisResults.", "Kudu", ":Display")
    {
      // Runs a Utilities unit-system helper each time a component instance is created; its return
      // value is discarded.
      Utilities.GetRhinoDocUnitSystemName();
    }
    /// <summary>
    /// Places the component in the tertiary group of its panel on the toolbar.
    /// </summary>
    public override GH_Exposure Exposure => GH_Exposure.tertiary;
    /// <summary>
    /// Ignores pManager and builds the layout from the stored mode. When a new component is created
    /// nothing is stored yet, so GetMode returns 0 and the FrameForces layout is used.
    /// </summary>
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      // UpdateParameters clears and rebuilds both sides, so running it here and again from
      // RegisterOutputParams ends in the same layout.
      UpdateParameters(GetMode());
    }
    /// <summary>
    /// Same rebuild as RegisterInputParams; the second call just replaces the layout the first one
    /// made.
    /// </summary>
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      // Reads the mode again so both registration calls agree on one layout.
      UpdateParameters(GetMode());
    }
    /// <summary>
    /// Rebuilds every input and output for the given mode. The trailing index comments are the
    /// slots SolveInstance passes to GetData and SetData, so a register call added or moved here
    /// must be matched there.
    /// </summary>
    private void UpdateParameters(Mode mode)
    {
      // Each branch begins with Params.Clear, so a mode switch never keeps parameters, wires or
      // persistent input values from the earlier layout.
      switch(mode)
      {
        // Frame forces take Name, ItemType and the case list, and return object and element
        // stations besides the six force components.
        case Mode.FrameForces:
          Params.Clear();
          Params.RegisterInputParam(Run());                         //0
          Params.RegisterInputParam(Name());                        //1
          Params.RegisterInputParam(ItemType());                    //2
          Params.RegisterInputParam(LoadCaseComboNames());          //3
          Params.RegisterOutputParam(Ret());                       //0
          Params.RegisterOutputParam(NumberResults());             //1
          Params.RegisterOutputParam(Obj());                       //2
          Params.RegisterOutputParam(ObjSta());                    //3
          Params.RegisterOutputParam(Elm());                       //4
          Params.RegisterOutputParam(ElmSta());                    //5
          Params.RegisterOutputParam(LoadCase());                  //6
          Params.RegisterOutputParam(StepType());                  //7
          Params.RegisterOutputParam(StepNum());                   //8
          Params.RegisterOutputParam(P());                         //9
          Params.RegisterOutputParam(V2());                        //10
          Params.RegisterOutputParam(V3());                        //11
          Params.RegisterOutputParam(T());                         //12
          Params.RegisterOutputParam(M2());                        //13
          Params.RegisterOutputParam(M3());                        //14
          break;
        // Joint forces drop the stations and add PointElm, and return F1 to F3 and M1 to M3 in
        // place of P, V2, V3 and T.
        case Mode.FrameJointForces:
          Params.Clear();
          Params.RegisterInputParam(Run());                         //0
          Params.RegisterInputParam(Name());                        //1
          Params.RegisterInputParam(ItemType());                    //2
          Params.RegisterInputParam(LoadCaseComboNames());          //3
          Params.RegisterOutputParam(Ret());                       //0
          Params.RegisterOutputParam(NumberResults());             //1
          Params.RegisterOutputParam(Obj());                       //2
          Params.RegisterOutputParam(Elm());                       //3
          Params.RegisterOutputParam(PointElm());                  //4
          Params.RegisterOutputParam(LoadCase());                  //5
          Params.RegisterOutputParam(StepType());                  //6
          Params.RegisterOutputParam(StepNum());                   //7
          Params.RegisterOutputParam(F1());                        //8
          Params.RegisterOutputParam(F2());                        //9
          Params.RegisterOutputParam(F3());                        //10
          Params.RegisterOutputParam(M1());                        //11
          Params.RegisterOutputParam(M2());                        //12
          Params.RegisterOutputParam(M3());                        //13
          break;
        // Pier results cover every pier in the model, so this layout has no Name or ItemType input
        // and the case list moves to input index 1.
        case Mode.PierForces:
          Params.Clear();
          Params.RegisterInputParam(Run());                         //0
          Params.RegisterInputParam(LoadCaseComboNames());          //1
          Params.RegisterOutputParam(Ret());                       //0
          Params.RegisterOutputParam(NumberResults());             //1
          Params.RegisterOutputParam(StoryName());                 //2
          Params.RegisterOutputParam(PierName());                  //3
          Params.RegisterOutputParam(LoadCase());                  //4
          Params.RegisterOutputParam(Location());                  //5
          Params.RegisterOutputParam(P());                         //6
          Params.RegisterOutputParam(V2());                        //7
          Params.RegisterOutputParam(V3());                        //8
          Params.RegisterOutputParam(T());                         //9
          Params.RegisterOutputParam(M2());                        //10
          Params.RegisterOutputParam(M3());                        //11
          break;
        // Same shape as pier forces, with SpandrelName in output slot 3 in place of PierName.
        case Mode.SpandrelForces:
          Params.Clear();
          Params.RegisterInputParam(Run());                         //0
          Params.RegisterInputParam(LoadCaseComboNames());          //1
          Params.RegisterOutputParam(Ret());                       //0
          Params.RegisterOutputParam(NumberResults());             //1
          Params.RegisterOutputParam(StoryName());                 //2
          Params.RegisterOutputParam(SpandrelName());              //3
          Params.RegisterOutputParam(LoadCase());                  //4
          Params.RegisterOutputParam(Location());                  //5
          Params.RegisterOutputParam(P());                         //6
          Params.RegisterOutputParam(V2());                        //7
          Params.RegisterOutputParam(V3());                        //8
          Params.RegisterOutputParam(T());                         //9
          Params.RegisterOutputParam(M2());                        //10
          Params.RegisterOutputParam(M3());                        //11
          break;
        // Link forces use the joint-force layout of names and points but return P, V2, V3, T, M2
        // and M3.
        case Mode.LinkForces:
          Params.Clear();
          Params.RegisterInputParam(Run());                         //0
          Params.RegisterInputParam(Name());                        //1
          Params.RegisterInputParam(ItemType());                    //2
          Params.RegisterInputParam(LoadCaseComboNames());          //3
          Params.RegisterOutputParam(Ret());                       //0
          Params.RegisterOutputParam(NumberResults());             //1
          Params.RegisterOutputParam(Obj());                       //2
          Params.RegisterOutputParam(Elm());                       //3
          Params.RegisterOutputParam(PointElm());                  //4
          Params.RegisterOutputParam(LoadCase());                  //5
          Params.RegisterOutputParam(StepType());                  //6
          Params.RegisterOutputParam(StepNum());                   //7
          Params.RegisterOutputParam(P());                         //8
          Params.RegisterOutputParam(V2());                        //9
          Params.RegisterOutputParam(V3());                        //10
          Params.RegisterOutputParam(T());                         //11
          Params.RegisterOutputParam(M2());                        //12
          Params.RegisterOutputParam(M3());                        //13
          break;
      }
      // Tells Grasshopper the parameter collection changed so the component's look and wiring are
      // refreshed after the rebuild.
      Params.OnParametersChanged();
    }
    /// <summary>
    /// A missing value gives 0, which is FrameForces. The stored integer is cast without a range
    /// check, so it relies on the order of the Mode enum.
    /// </summary>
    private Mode GetMode()
    {
      int modeVal = GetValue("Mode", 0);
      return (Mode) modeVal;
    }
    /// <summary>
    /// Lists every value of an enum type in declaration order; the context menu uses it to add one
    /// item per Mode.
    /// </summary>
    public static IEnumerable<T> GetEnumValues<T>() => Enum.GetValues(typeof(T)).Cast<T>();
    /// <summary>
    /// Text of each mode's menu item and of the component Message after a menu switch. The default
    /// null is only reached for an integer outside the enum.
    /// </summary>
    private static string GetModeName(Mode mode)
    {
      switch(mode)
      {
        case Mode.FrameForces: return "Frame Forces";
        case Mode.FrameJointForces: return  "Frame Joint Forces";
        case Mode.PierForces: return "Pier Forces";
        case Mode.SpandrelForces: return "Spandrel Forces";
        case Mode.LinkForces: return "LinkForces";
        default: return null;
      }
    }
    /// <summary>
    /// Tooltip text for each mode's menu item, naming the API results call that mode makes.
    /// </summary>
    private static string GetModeDescription(Mode mode)
    {
      switch(mode)
      {
        case Mode.FrameForces: return "CSiAPIv1.SapModel.AnalysisResults.FrameForce(). Reports the frame forces for the specified line elements.";
        case Mode.FrameJointForces: return  "CSiAPIv1.SapModel.AnalysisResults.FrameJointForce(). Reports the frame joint forces for the point elements at each end of the specified line elements.";
        case Mode.PierForces: return "CSiAPIv1.SapModel.AnalysisResults.PierForce(). Retrieves pier forces for any defined pier objects in the model.";
        case Mode.SpandrelForces: return "CSiAPIv1.SapModel.AnalysisResults.SpandrelForce(). Retrieves spandrel forces for any defined spandrel objects in the model.";
        case Mode.LinkForces: return "CSiAPIv1.SapModel.AnalysisResults.LinkForce(). Reports the link forces at the point elements at the ends of the specified link elements.";
        default: return null;
      }
    }
    /// <summary>
    /// Adds one checkable item per mode to the component's right-click menu, with the current mode
    /// ticked.
    /// </summary>
    protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
    {
      Mode currentMode = GetMode();
      foreach(Mode mode in GetEnumValues<Mode>())
      {
        // Every item shares the Menu_changeMode handler and is told apart by its Tag.
        ToolStripMenuItem modeItem = Menu_AppendItem(menu, GetModeName(mode), Menu_changeMode, enabled: true, mode == currentMode);
        // Menu_changeMode reads this Tag to learn which mode was picked, so the Tag must hold the
        // Mode value itself.
        modeItem.ToolTipText = GetModeDescription(mode) ?? "";
        modeItem.Tag = mode;
      }
    }
    /// <summary>
    /// Stores the mode as an integer under "Mode", the key GetMode reads it from.
    /// </summary>
    private void SetMode(Mode mode)
    {
      SetValue("Mode", (int)mode);
    }
    /// <summary>
    /// Handles a mode pick from the context menu. Picking the mode that is already active does
    /// nothing.
    /// </summary>
    private void Menu_changeMode(Object sender, EventArgs e)
    {
      Mode currentMode = GetMode();
      // The sender is the menu item built in AppendAdditionalComponentMenuItems, and its Tag holds
      // the Mode.
      Mode targetMode = (Mode)((ToolStripMenuItem)sender).Tag;

      if(currentMode != targetMode)
      {
        // The undo record is taken before anything changes, so undo can bring back the earlier
        // mode and layout.
        RecordUndoEvent("Change mode");
        // The layout is rebuilt before the mode is stored, and then the solution is expired, so
        // the next solve sees the new parameters and the new mode together.
        UpdateParameters(targetMode);
        SetMode(targetMode);
        Message = GetModeName(targetMode);
        // Expires this component and starts a new solution, so the outputs are recomputed in the
        // new layout.
        ExpireSolution(true);
      }
    }
    /// <summary>
    /// Returning false on both sides stops users from adding parameters through the zoomable UI;
    /// only a mode change alters the layout.
    /// </summary>
    public bool CanInsertParameter(GH_ParameterSide side, int index) => false;
    /// <summary>
    /// Users cannot remove parameters either, so each mode's layout stays fixed.
    /// </summary>
    public bool CanRemoveParameter(GH_ParameterSide side, int index) => false;
    /// <summary>
    /// Never used, since CanInsertParameter always returns false.
    /// </summary>
    public IGH_Param CreateParameter(GH_ParameterSide side, int index) => null;

    /// <summary>
    /// Builds the layout for the stored mode before the saved parameters are read onto it.
    /// </summary>
    public override bool Read(GH_IReader reader)
    {
      // The layout has to match the stored mode before base.Read restores parameter data, because
      // that data is read onto parameters by position.
      UpdateParameters((Mode)Utilities.StoredMode(reader, 0));
      return base.Read(reader);
    }
    /// <summary>
    /// Lets Grasshopper drop a parameter when asked.
    /// </summary>
    public bool DestroyParameter(GH_ParameterSide side, int index) => true;
    /// <summary>
    /// Nothing to do, since the layout is only ever set by UpdateParameters.
    /// </summary>
    public void VariableParameterMaintenance() { }
    /// <summary>
    /// Runs once before the solve iterations of a solution begin.
    /// </summary>
    protected override void BeforeSolveInstance()
    {
      base.BeforeSolveInstance();

      // Registers this component with Utilities as the active object before any iteration runs.
      Utilities.SetGH_ActiveObject(this);

      // When conversion factors cannot be set, the method returns before resetting i, so the case
      // selection is not forced to refresh on the first iteration.
      if(!Utilities.SetConversionFactors()) return;

      // Makes the next SolveInstance call count as the first iteration of this solution.
      i = 0;
    }
    /// <summary>
    /// Runs once after all solve iterations of a solution.
    /// </summary>
    protected override void AfterSolveInstance()
    {
      base.AfterSolveInstance();

      // Only acts while Utilities reports an attached model, and then calls
      // SetSapModelTempPresentUnits on it.
      if(Utilities.IsAttached()){Utilities.SetSapModelTempPresentUnits();}
    }
    /// <summary>
    /// One iteration per input data set. It does nothing when Run is missing or false, or when
    /// conversion factors cannot be set. In those cases no output is written and i is not
    /// incremented.
    /// </summary>
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      //Input 

      bool run = false;
      // Run is input 0 in every mode's layout, so this read does not depend on the mode.
      if(!DA.GetData(0, ref run)) return;
      if(!run) return;
      if(!Utilities.SetConversionFactors()) return;

      // Return code from the API results call; CheckRet receives it and it is also sent to output
      // 0.
      int ret = 0;

      // Every array starts with length 0, and the results call passes them by ref and fills them.
      // With 3 results, each list output then holds 3 items.
      int numberResults = 0;
      string api_s_obj = null;
      string[] obj = new string[numberResults];
      double[] stOj = new double[numberResults];
      string[] elm = new string[numberResults];
      double[] stEm = new double[numberResults];
      string[] pointElm = new string[numberResults];
      string[] loadCase = new string[numberResults];
      string[] stepType = new string[numberResults];
      double[] stepNum = new double[numberResults];
      double[] p = new double[numberResults];
      double[] v2 = new double[numberResults];
      double[] v3 = new double[numberResults];
      double[] t = new double[numberResults];
      double[] m2 = new double[numberResults];
      double[] m3 = new double[numberResults];

      // Only the FrameJointForces branch fills these joint force and moment arrays.
      double[] f1 = new double[numberResults];
      double[] f2 = new double[numberResults];
      double[] f3 = new double[numberResults];
      double[] m1 = new double[numberResults];

      // The ItemType value, cast to eItemTypeElm for the frame, frame joint and link calls.
      int api_i_ItemType = 0;

      // Only the pier and spandrel branches fill these arrays; the names and the Top, Bottom, Left
      // or Right location come back per result.
      string[] stories = new string[numberResults];
      string[] pierNames = new string[numberResults];
      string[] spandrelNames = new string[numberResults];
      string[] location = new string[numberResults];

      // Filled from the LoadCaseComboName input; an empty list leaves no case or combo selected.
      List<string> loadCaseComboNames = new List<string>();

      // The mode is read here, not passed in, so it must match the layout UpdateParameters built;
      // Menu_changeMode rebuilds the layout before it stores the mode.
      switch(GetMode())
      {
        case Mode.FrameForces:

          // Name and ItemType are optional; when either is missing its read fails and the value
          // set above stays, null for Name and 0 (ObjectElm) for ItemType.
          DA.GetData(1, ref api_s_obj);
          DA.GetData(2, ref api_i_ItemType);
          DA.GetDataList(3, loadCaseComboNames);

          // Output case/combo selection is reset on the first iteration of a solve, because
          // BeforeSolveInstance sets i back to 0. Later iterations reuse that selection unless
          // their LoadCaseComboName list differs from the one last sent.
          if(i == 0 || lastLoadCaseList == null || !lastLoadCaseList.SequenceEqual(loadCaseComboNames))
          {
            // A copy is stored so a later change to the input list cannot change the saved
            // comparison value.
            lastLoadCaseList = new List<string>(loadCaseComboNames);
            // Clears the previous selection so only the names in this list are selected for
            // output.
            Utilities.SapModel.Results.Setup.DeselectAllCasesAndCombosForOutput();
            // This loop's i is a local counter and does not touch the i field. For each name, both
            // the case flag and the combo flag are set, so one list can mix cases and combos; two
            // names make four setup calls.
            for(int i = 0; i < loadCaseComboNames.Count(); i++)
            {
              Utilities.SapModel.Results.Setup.SetCaseSelectedForOutput(loadCaseComboNames[i], true);
              Utilities.SapModel.Results.Setup.SetComboSelectedForOutput(loadCaseComboNames[i], true);
            }
          }

          // The integer from the ItemType input is cast straight to eItemTypeElm. Its named values
          // 0 to 3 are ObjectElm, Element, GroupElm and SelectionElm.
          ret = Utilities.SapModel.Results.FrameForce(api_s_obj, (eItemTypeElm)api_i_ItemType, ref numberResults, ref obj, ref stOj, ref elm, ref stEm, ref loadCase, ref stepType, ref stepNum, ref p, ref v2, ref v3, ref t, ref m2, ref m3);

          // CheckRet is passed the return code before the arrays are converted and sent to
          // outputs.
          Utilities.CheckRet(ret);

          // Only this mode converts stations, as absolute distances; ElmSta is converted the same
          // way.
          Utilities.ConvertFromDefaultUnits(ref stOj, Utilities.Unit.AbsoluteDistance);
          Utilities.ConvertFromDefaultUnits(ref stEm, Utilities.Unit.AbsoluteDistance);
          // Forces use the Force unit while torsion and the moments use the Moment unit.
          Utilities.ConvertFromDefaultUnits(ref p, Utilities.Unit.Force);
          Utilities.ConvertFromDefaultUnits(ref v2, Utilities.Unit.Force);
          Utilities.ConvertFromDefaultUnits(ref v3, Utilities.Unit.Force);
          Utilities.ConvertFromDefaultUnits(ref t, Utilities.Unit.Moment);
          Utilities.ConvertFromDefaultUnits(ref m2, Utilities.Unit.Moment);
          Utilities.ConvertFromDefaultUnits(ref m3, Utilities.Unit.Moment);

          // Output indices here follow the index comments in the FrameForces branch of
          // UpdateParameters.
          DA.SetData(0, ret);
          DA.SetData(1, numberResults);
          DA.SetDataList(2, obj.ToList());
          DA.SetDataList(3, stOj.ToList());
          DA.SetDataList(4, elm.ToList());
          DA.SetDataList(5, stEm.ToList());
          DA.SetDataList(6, loadCase.ToList());
          DA.SetDataList(7, stepType.ToList());
          DA.SetDataList(8, stepNum.ToList());
          DA.SetDataList(9, p.ToList());
          DA.SetDataList(10, v2.ToList());
          DA.SetDataList(11, v3.ToList());
          DA.SetDataList(12, t.ToList());
          DA.SetDataList(13, m2.ToList());
          DA.SetDataList(14, m3.ToList());

          break;
        case Mode.FrameJointForces:

          // Same inputs and case selection as FrameForces; only the results call and outputs
          // differ.
          DA.GetData(1, ref api_s_obj);
          DA.GetData(2, ref api_i_ItemType);
          DA.GetDataList(3, loadCaseComboNames);

          // Refreshes the output selection on the first iteration of a solve or when this case
          // list differs from the last one sent.
          if(i == 0 || lastLoadCaseList == null || !lastLoadCaseList.SequenceEqual(loadCaseComboNames))
          {
            lastLoadCaseList = new List<string>(loadCaseComboNames);
            Utilities.SapModel.Results.Setup.DeselectAllCasesAndCombosForOutput();
            for(int i = 0; i < loadCaseComboNames.Count(); i++)
            {
              Utilities.SapModel.Results.Setup.SetCaseSelectedForOutput(loadCaseComboNames[i], true);
              Utilities.SapModel.Results.Setup.SetComboSelectedForOutput(loadCaseComboNames[i], true);
            }
          }

          // The results come back per point element at the line ends, so PointElm is filled and no
          // stations are returned.
          ret = Utilities.SapModel.Results.FrameJointForce(api_s_obj, (eItemTypeElm)api_i_ItemType, ref numberResults, ref obj, ref elm, ref pointElm, ref loadCase, ref stepType, ref stepNum, ref f1, ref f2, ref f3, ref m1, ref m2, ref m3);
          Utilities.CheckRet(ret);
          // Only F1 to F3 and M1 to M3 are converted; StepNum is passed through as returned.
          Utilities.ConvertFromDefaultUnits(ref f1, Utilities.Unit.Force);
          Utilities.ConvertFromDefaultUnits(ref f2, Utilities.Unit.Force);
          Utilities.ConvertFromDefaultUnits(ref f3, Utilities.Unit.Force);
          Utilities.ConvertFromDefaultUnits(ref m1, Utilities.Unit.Moment);
          Utilities.ConvertFromDefaultUnits(ref m2, Utilities.Unit.Moment);
          Utilities.ConvertFromDefaultUnits(ref m3, Utilities.Unit.Moment);
          // Output indices follow the FrameJointForces branch of UpdateParameters.
          DA.SetData(0, ret);
          DA.SetData(1, numberResults);
          DA.SetDataList(2, obj.ToList());
          DA.SetDataList(3, elm.ToList());
          DA.SetDataList(4, pointElm.ToList());
          DA.SetDataList(5, loadCase.ToList());
          DA.SetDataList(6, stepType.ToList());
          DA.SetDataList(7, stepNum.ToList());
          DA.SetDataList(8, f1.ToList());
          DA.SetDataList(9, f2.ToList());
          DA.SetDataList(10, f3.ToList());
          DA.SetDataList(11, m1.ToList());
          DA.SetDataList(12, m2.ToList());
          DA.SetDataList(13, m3.ToList());
          break;
        case Mode.PierForces:

          // In this layout the case list is input 1, since there is no Name or ItemType input.
          DA.GetDataList(1, loadCaseComboNames);

          // Same selection refresh as the other modes, keyed on the pier mode's case list.
          if(i == 0 || lastLoadCaseList == null || !lastLoadCaseList.SequenceEqual(loadCaseComboNames))
          {
            lastLoadCaseList = new List<string>(loadCaseComboNames);
            Utilities.SapModel.Results.Setup.DeselectAllCasesAndCombosForOutput();
            for(int i = 0; i < loadCaseComboNames.Count(); i++)
            {
              Utilities.SapModel.Results.Setup.SetCaseSelectedForOutput(loadCaseComboNames[i], true);
              Utilities.SapModel.Results.Setup.SetComboSelectedForOutput(loadCaseComboNames[i], true);
            }
          }

          // Takes no name or item type and returns results for every pier the model defines.
          ret = Utilities.SapModel.Results.PierForce(ref numberResults, ref stories, ref pierNames, ref loadCase, ref location, ref p, ref v2, ref v3, ref t, ref m2, ref m3);
          Utilities.CheckRet(ret);
          // Stories, pier names and locations are text and are passed through unconverted.
          Utilities.ConvertFromDefaultUnits(ref p, Utilities.Unit.Force);
          Utilities.ConvertFromDefaultUnits(ref v2, Utilities.Unit.Force);
          Utilities.ConvertFromDefaultUnits(ref v3, Utilities.Unit.Force);
          Utilities.ConvertFromDefaultUnits(ref t, Utilities.Unit.Moment);
          Utilities.ConvertFromDefaultUnits(ref m2, Utilities.Unit.Moment);
          Utilities.ConvertFromDefaultUnits(ref m3, Utilities.Unit.Moment);
          // Output indices follow the PierForces branch of UpdateParameters.
          DA.SetData(0, ret);
          DA.SetData(1, numberResults);
          DA.SetDataList(2, stories.ToList());
          DA.SetDataList(3, pierNames.ToList());
          DA.SetDataList(4, loadCase.ToList());
          DA.SetDataList(5, location.ToList());
          DA.SetDataList(6, p.ToList());
          DA.SetDataList(7, v2.ToList());
          DA.SetDataList(8, v3.ToList());
          DA.SetDataList(9, t.ToList());
          DA.SetDataList(10, m2.ToList());
          DA.SetDataList(11, m3.ToList());
          break;
        case Mode.SpandrelForces:
          // Case list read from input 1, as in the pier layout.
          DA.GetDataList(1, loadCaseComboNames);

          // Refreshes the output selection on the first iteration or when the case list changes.
          if(i == 0 || lastLoadCaseList == null || !lastLoadCaseList.SequenceEqual(loadCaseComboNames))
          {
            lastLoadCaseList = new List<string>(loadCaseComboNames);
            Utilities.SapModel.Results.Setup.DeselectAllCasesAndCombosForOutput();
            for(int i = 0; i < loadCaseComboNames.Count(); i++)
            {
              Utilities.SapModel.Results.Setup.SetCaseSelectedForOutput(loadCaseComboNames[i], true);
              Utilities.SapModel.Results.Setup.SetComboSelectedForOutput(loadCaseComboNames[i], true);
            }
          }

          // Returns results for every spandrel the model defines, filling spandrelNames in place
          // of pierNames.
          ret = Utilities.SapModel.Results.SpandrelForce(ref numberResults, ref stories, ref spandrelNames, ref loadCase, ref location, ref p, ref v2, ref v3, ref t, ref m2, ref m3);
          Utilities.CheckRet(ret);
          // Forces and moments are converted as in the pier branch.
          Utilities.ConvertFromDefaultUnits(ref p, Utilities.Unit.Force);
          Utilities.ConvertFromDefaultUnits(ref v2, Utilities.Unit.Force);
          Utilities.ConvertFromDefaultUnits(ref v3, Utilities.Unit.Force);
          Utilities.ConvertFromDefaultUnits(ref t, Utilities.Unit.Moment);
          Utilities.ConvertFromDefaultUnits(ref m2, Utilities.Unit.Moment);
          Utilities.ConvertFromDefaultUnits(ref m3, Utilities.Unit.Moment);
          // Output indices follow the SpandrelForces branch of UpdateParameters.
          DA.SetData(0, ret);
          DA.SetData(1, numberResults);
          DA.SetDataList(2, stories.ToList());
          DA.SetDataList(3, spandrelNames.ToList());
          DA.SetDataList(4, loadCase.ToList());
          DA.SetDataList(5, location.ToList());
          DA.SetDataList(6, p.ToList());
          DA.SetDataList(7, v2.ToList());
          DA.SetDataList(8, v3.ToList());
          DA.SetDataList(9, t.ToList());
          DA.SetDataList(10, m2.ToList());
          DA.SetDataList(11, m3.ToList());
          break;
        case Mode.LinkForces:

          // Link results take the same Name and ItemType inputs as the frame modes.
          DA.GetData(1, ref api_s_obj);
          DA.GetData(2, ref api_i_ItemType);
          DA.GetDataList(3, loadCaseComboNames);

          // Refreshes the output selection on the first iteration or when the case list changes.
          if(i == 0 || lastLoadCaseList == null || !lastLoadCaseList.SequenceEqual(loadCaseComboNames))
          {
            lastLoadCaseList = new List<string>(loadCaseComboNames);
            Utilities.SapModel.Results.Setup.DeselectAllCasesAndCombosForOutput();
            for(int i = 0; i < loadCaseComboNames.Count(); i++)
            {
              Utilities.SapModel.Results.Setup.SetCaseSelectedForOutput(loadCaseComboNames[i], true);
              Utilities.SapModel.Results.Setup.SetComboSelectedForOutput(loadCaseComboNames[i], true);
            }
          }

          // Fills the same name and step arrays as the frame joint call, but returns P, V2, V3, T,
          // M2 and M3 for the link ends.
          ret = Utilities.SapModel.Results.LinkForce(api_s_obj, (eItemTypeElm)api_i_ItemType, ref numberResults, ref obj, ref elm, ref pointElm, ref loadCase, ref stepType, ref stepNum, ref p, ref v2, ref v3, ref t, ref m2, ref m3);
          Utilities.CheckRet(ret);
          // Only forces and moments are converted; there are no stations in this mode.
          Utilities.ConvertFromDefaultUnits(ref p, Utilities.Unit.Force);
          Utilities.ConvertFromDefaultUnits(ref v2, Utilities.Unit.Force);
          Utilities.ConvertFromDefaultUnits(ref v3, Utilities.Unit.Force);
          Utilities.ConvertFromDefaultUnits(ref t, Utilities.Unit.Moment);
          Utilities.ConvertFromDefaultUnits(ref m2, Utilities.Unit.Moment);
          Utilities.ConvertFromDefaultUnits(ref m3, Utilities.Unit.Moment);
          // Output indices follow the LinkForces branch of UpdateParameters.
          DA.SetData(0, ret);
          DA.SetData(1, numberResults);
          DA.SetDataList(2, obj.ToList());
          DA.SetDataList(3, elm.ToList());
          DA.SetDataList(4, pointElm.ToList());
          DA.SetDataList(5, loadCase.ToList());
          DA.SetDataList(6, stepType.ToList());
          DA.SetDataList(7, stepNum.ToList());
          DA.SetDataList(8, p.ToList());
          DA.SetDataList(9, v2.ToList());
          DA.SetDataList(10, v3.ToList());
          DA.SetDataList(11, t.ToList());
          DA.SetDataList(12, m2.ToList());
          DA.SetDataList(13, m3.ToList());
          break;
      }
      // Reached only after a full pass; from here on i is non-zero, so later iterations keep the
      // output selection while their case list matches.
      i++;
    }
    protected override Bitmap Icon
    {
      get 
      {
        // MakeTransparent with no argument treats the color of the bitmap's lower-left pixel as
        // transparent.
        Bitmap b = Properties.Resources.DisplayFramePierSpandrelLinkForces;
        b.MakeTransparent();
        return b;
      }
    }
    /// <summary>
    /// Grasshopper identifies saved instances of this component by this GUID, so changing it would
    /// stop saved definitions from loading this component.
    /// </summary>
    public override Guid ComponentGuid { get => new Guid("fa5205a1-8a58-41ba-b5df-5ecf19004484"); }
    /// <summary>
    /// Required input 0 in every layout. Its persistent default is false, so nothing is requested
    /// from the model until it is set to true.
    /// </summary>
    internal static IGH_Param Run()
    {
      Param_Boolean param = new Param_Boolean() { Name = "Run?", NickName = "R?", Description = "Run?", Access = GH_ParamAccess.item, Optional = false };
      param.SetPersistentData(false);
      return param;
    }
    /// <summary>
    /// Optional, because ItemType SelectionElm ignores it.
    /// </summary>
    internal static IGH_Param Name() => new Param_String() { Name = "Name", NickName = "N", Description = "The name of an existing object or group depending on the value of the ItemType item.", Access = GH_ParamAccess.item, Optional = true };
    /// <summary>
    /// Optional integer input whose value is cast straight to eItemTypeElm in SolveInstance.
    /// </summary>
    internal static IGH_Param ItemType()
    {
      // The value picks which elements the results come from. The persistent default 0 means Name
      // is treated as an object name.
      Param_Integer param = new Param_Integer() { Name = "ItemType", NickName = "IT", Description = "This is one of the following items in the eItemTypeElm enumeration. If this item is ObjectElm, the result request is for the elements corresponding to the object specified by the Name item. If this item is Element, the result request is for the element specified by the Name item. If this item is GroupElm, the result request is for all elements directly or indirectly specified in the group specified by the Name item. If this item is SelectionElm, the result request is for all elements directly or indirectly selected and the Name item is ignored.", Access = GH_ParamAccess.item, Optional = true };
      // The named values give a pick list for 0 to 3 on the input. A value of 2, for example, is
      // cast to GroupElm and makes Name a group name.
      param.AddNamedValue("ObjectElm, 0", 0);
      param.AddNamedValue("Element, 1", 1);
      param.AddNamedValue("GroupElm, 2", 2);
      param.AddNamedValue("SelectionElm, 3", 3);
      param.SetPersistentData(0);
      return param;
    }
    /// <summary>
    /// Item output 0 in every layout, set to the API return code.
    /// </summary>
    internal static IGH_Param Ret() => new Param_Integer() { Name = "Ret", NickName = "R", Description = "Ret", Access = GH_ParamAccess.item, Optional = false };
    /// <summary>
    /// Item output 1 in every layout, set to the result count the API returned.
    /// </summary>
    internal static IGH_Param NumberResults() => new Param_Integer() { Name = "NumberResults", NickName = "NR", Description = "NumberResults", Access = GH_ParamAccess.item, Optional = false };
    /// <summary>
    /// One entry per result, like every list output built below.
    /// </summary>
    internal static IGH_Param Obj() => new Param_String() { Name = "Obj", NickName = "O", Description = "This is a list that includes the line object name associated with each result, if any.", Access = GH_ParamAccess.list, Optional = false };
    /// <summary>
    /// Converted from default units as an absolute distance before it is output.
    /// </summary>
    internal static IGH_Param ObjSta() => new Param_Number() { Name = "ObjSta", NickName = "OS", Description = "This is a list that includes the distance measured from the I-end of the line object to the result location.", Access = GH_ParamAccess.list, Optional = false };
    internal static IGH_Param Elm() => new Param_String() { Name = "Elm", NickName = "E", Description = "This is a list that includes the line element name associated with each result.", Access = GH_ParamAccess.list, Optional = false };
    internal static IGH_Param ElmSta() => new Param_Number() { Name = "ElmSta", NickName = "ES", Description = "This is a list that includes the distance measured from the I-end of the line element to the result location.", Access = GH_ParamAccess.list, Optional = false };
    /// <summary>
    /// Entries are names from the LoadCaseComboName input that the API reports per result.
    /// </summary>
    internal static IGH_Param LoadCase() => new Param_String() { Name = "LoadCase", NickName = "LC", Description = "This is a list that includes the name of the analysis case or load combination associated with each result.", Access = GH_ParamAccess.list, Optional = false };
    internal static IGH_Param StepType() => new Param_String() { Name = "StepType", NickName = "ST", Description = "This is a list that includes the step type, if any, for each result.", Access = GH_ParamAccess.list, Optional = false };
    internal static IGH_Param StepNum() => new Param_Number() { Name = "StepNum", NickName = "SN", Description = "This is a list that includes the step number, if any, for each result.", Access = GH_ParamAccess.list, Optional = false };
    /// <summary>
    /// Converted with the Force unit; the [F] in the description marks a force unit.
    /// </summary>
    internal static IGH_Param P() => new Param_Number() { Name = "P", NickName = "P", Description = "This is a list of the axial force for each result. [F].", Access = GH_ParamAccess.list, Optional = false };
    internal static IGH_Param V2() => new Param_Number() { Name = "V2", NickName = "V2", Description = "This is a list of the shear force in the local 2 direction for each result. [F].", Access = GH_ParamAccess.list, Optional = false };
    internal static IGH_Param V3() => new Param_Number() { Name = "V3", NickName = "V3", Description = "This is a list of the shear force in the local 3 direction for each result. [F].", Access = GH_ParamAccess.list, Optional = false };
    /// <summary>
    /// Converted with the Moment unit, force times length as [FL] shows.
    /// </summary>
    internal static IGH_Param T() => new Param_Number() { Name = "T", NickName = "T", Description = "This is a list of the torsion for each result. [FL].", Access = GH_ParamAccess.list, Optional = false };
    internal static IGH_Param M2() => new Param_Number() { Name = "M2", NickName = "M2", Description = "This is a list of the moment about the local 2-axis for each result. [FL].", Access = GH_ParamAccess.list, Optional = false };
    internal static IGH_Param M3() => new Param_Number() { Name = "M3", NickName = "M3", Description = "This is a list of the moment about the local 3-axis for each result. [FL].", Access = GH_ParamAccess.list, Optional = false };
    /// <summary>
    /// Filled only in the joint-force and link modes.
    /// </summary>
    internal static IGH_Param PointElm() => new Param_String() { Name = "PointElm", NickName = "PE", Description = "This is a list that includes the point element name associated with each result.", Access = GH_ParamAccess.list, Optional = false };
    /// <summary>
    /// Used only in FrameJointForces, converted with the Force unit.
    /// </summary>
    internal static IGH_Param F1() => new Param_Number() { Name = "F1", NickName = "F1", Description = "This is a list that includes the joint force component in the point element local 1-axis direction [F].", Access = GH_ParamAccess.list, Optional = false };
    internal static IGH_Param F2() => new Param_Number() { Name = "F2", NickName = "F2", Description = "This is a list that includes the joint force component in the point element local 2-axis direction [F].", Access = GH_ParamAccess.list, Optional = false };
    internal static IGH_Param F3() => new Param_Number() { Name = "F3", NickName = "F3", Description = "This is a list that includes the joint force component in the point element local 3-axis direction [F].", Access = GH_ParamAccess.list, Optional = false };
    /// <summary>
    /// Used only in FrameJointForces, converted with the Moment unit.
    /// </summary>
    internal static IGH_Param M1() => new Param_Number() { Name = "M1", NickName = "M1", Description = "This is a list that includes the joint moment component about the point element local 1-axis. [FL].", Access = GH_ParamAccess.list, Optional = false };
    /// <summary>
    /// Shared by the pier and spandrel layouts as output 2.
    /// </summary>
    internal static IGH_Param StoryName() => new Param_String() { Name = "StoryName", NickName = "SN", Description = "The story name of the object.", Access = GH_ParamAccess.list, Optional = false };
    /// <summary>
    /// Output 3 in the pier layout.
    /// </summary>
    internal static IGH_Param PierName() => new Param_String() { Name = "PierName", NickName = "PN", Description = "The name of the pier object.", Access = GH_ParamAccess.list, Optional = false };
    /// <summary>
    /// Shared by the pier and spandrel layouts as output 5.
    /// </summary>
    internal static IGH_Param Location() => new Param_String() { Name = "Location", NickName = "L", Description = "The location on the pier, either 'Top or 'Bottom', or spandrel, either 'Left' or 'Right', of the result being reported.", Access = GH_ParamAccess.list, Optional = false };
    /// <summary>
    /// Output 3 in the spandrel layout.
    /// </summary>
    internal static IGH_Param SpandrelName() => new Param_String() { Name = "SpandrelName", NickName = "SN", Description = "The name of the spandrel object.", Access = GH_ParamAccess.list, Optional = false };
    /// <summary>
    /// Required list input giving the names to mark for output; each name is set both as a case and
    /// as a combo.
    /// </summary>
    internal static IGH_Param LoadCaseComboNames() => new Param_String() { Name = "LoadCaseComboName", NickName = "LCCN", Description = "Sets a load case or combo selected for output flag.", Access = GH_ParamAccess.list, Optional = false };
    /// <summary>
    /// Stored as an integer under "Mode" and cast back in GetMode and Read, so reordering or
    /// inserting members would change which mode a saved component opens in.
    /// </summary>
    public enum Mode 
    {
      FrameForces,
      FrameJointForces,
      PierForces,
      SpandrelForces,
      LinkForces
    }
  }
}
