/*
 * Wraps the SAP results call for modal participating mass ratios as a Grasshopper component. When
 * the Run input is true, SolveInstance clears the output selection and selects each name from the
 * second input both as a load case and as a combination. It then asks the model for the ratios and
 * sends each returned array to its own output. The shared Utilities class supplies the model
 * handle, unit conversion and return-code checking. BeforeSolveInstance registers this component
 * as the active object and refreshes conversion factors before the solves, and the field i gates
 * the selection step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;

namespace Kudu.Display
{
  public class ModalParticipatingMassRatios : GH_Component
  {
    /// <summary>
    /// Gate for the case-selection step. It is reset to 0 in BeforeSolveInstance and changed
    /// nowhere else in this class, so the selection runs on every solve.
    /// </summary>
    int i;

    /// <summary>
    /// Name, nickname, description, category and subcategory go to the Grasshopper base, and the
    /// unit-system lookup runs once when the component is created.
    /// </summary>
    public ModalParticipatingMassRatios() : base("Modal Participating Mass Ratios", "MdlPrtcptngMssRts", "CSiAPIv1.SapModel.AnalysisResults.ModalParticipatingMassRatios(). Reports the modal participating mass ratios for each mode of each selected modal analysis case.", "Kudu", ":Display") { Utilities.GetRhinoDocUnitSystemName(); }

    /// <summary>
    /// Places the component in the third exposure group of its panel tab.
    /// </summary>
    public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }

    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      // Defaults to false, so nothing is queried until the user sets Run.
      pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
      // Each name is applied both as a case and as a combination in SolveInstance; an empty list
      // leaves nothing selected after the deselect step.
      pManager.AddTextParameter("LoadCaseComboName", "LCCN", "Sets a load case or combo selected for output flag.", GH_ParamAccess.list);
    }

    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
      // Outputs 0 through 17 are filled by position in SolveInstance, so adding or reordering
      // outputs here needs matching changes to the index in each SetData call.
      pManager.AddIntegerParameter("Ret", "R", "Returns zero if the reactions are successfully recovered, otherwise it returns a nonzero value.", GH_ParamAccess.item);
      pManager.AddIntegerParameter("NumberResults", "NR", "The total number of results returned by the program.", GH_ParamAccess.item);
      pManager.AddTextParameter("LoadCase", "LC", "This is a list that includes the name of the analysis case or load combination associated with each result.", GH_ParamAccess.list);
      pManager.AddTextParameter("StepType", "ST", "This is a list that includes the step type, if any, for each result.", GH_ParamAccess.list);
      pManager.AddNumberParameter("StepNum", "SN", "This is a list that includes the step number, if any, for each result.", GH_ParamAccess.list);
      pManager.AddNumberParameter("Period", "P", "This is an array that includes the period for each result. [s]", GH_ParamAccess.list);
      pManager.AddNumberParameter("UX", "UX", "This is a list that includes the modal participating mass ratio for the structure Ux degree of freedom. The ratio applies to the specified mode.", GH_ParamAccess.list);
      pManager.AddNumberParameter("UY", "UY", "This is a list that includes the modal participating mass ratio for the structure Uy degree of freedom. The ratio applies to the specified mode.", GH_ParamAccess.list);
      pManager.AddNumberParameter("UZ", "UZ", "This is a list that includes the modal participating mass ratio for the structure Uz degree of freedom. The ratio applies to the specified mode.", GH_ParamAccess.list);
      pManager.AddNumberParameter("SumUX", "SUX", "This is a list that includes the cumulative sum of the modal participating mass ratios for the structure Ux degree of freedom.", GH_ParamAccess.list);
      pManager.AddNumberParameter("SumUY", "SUY", "This is a list that includes the cumulative sum of the modal participating mass ratios for the structure Uy degree of freedom.", GH_ParamAccess.list);
      pManager.AddNumberParameter("SumUZ", "SUZ", "This is a list that includes the cumulative sum of the modal participating mass ratios for the structure Uz degree of freedom.", GH_ParamAccess.list);
      pManager.AddNumberParameter("RX", "RX", "This is a list that includes the modal participating mass ratio for the structure Rx degree of freedom. The ratio applies to the specified mode.", GH_ParamAccess.list);
      pManager.AddNumberParameter("RY", "RY", "This is a list that includes the modal participating mass ratio for the structure Ry degree of freedom. The ratio applies to the specified mode.", GH_ParamAccess.list);
      pManager.AddNumberParameter("RZ", "RZ", "This is a list that includes the modal participating mass ratio for the structure Rz degree of freedom. The ratio applies to the specified mode.", GH_ParamAccess.list);
      pManager.AddNumberParameter("SumRX", "SRX", "This is a list that includes the cumulative sum of the modal participating mass ratios for the structure Rx degree of freedom.", GH_ParamAccess.list);
      pManager.AddNumberParameter("SumRY", "SRY", "This is a list that includes the cumulative sum of the modal participating mass ratios for the structure Ry degree of freedom.", GH_ParamAccess.list);
      pManager.AddNumberParameter("SumRZ", "SRZ", "This is a list that includes the cumulative sum of the modal participating mass ratios for the structure Rz degree of freedom.", GH_ParamAccess.list);
    }

    /// <summary>
    /// Runs before the solves of a pass and makes this component the active object for Utilities.
    /// If conversion factors cannot be set, it returns before resetting i.
    /// </summary>
    protected override void BeforeSolveInstance()
    {
      base.BeforeSolveInstance();
      Utilities.SetGH_ActiveObject(this);
      if (!Utilities.SetConversionFactors()) return;
      i = 0;
    }

    protected override void AfterSolveInstance()
    {
      base.AfterSolveInstance();
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      //Input
      bool Run = false;
      // Stops with no output if Run has no value, and the next check does the same when Run is
      // false.
      if (!DA.GetData(0, ref Run)) return;
      if (!Run) return;
      // Checked again because SolveInstance still runs after the same check has failed in
      // BeforeSolveInstance.
      if (!Utilities.SetConversionFactors()) return;

      // 1. Declare and initialize output variables.
      int Ret = 0;

      // 2. Set any inputs
      List<string> Name_in = new List<string>();
      DA.GetDataList(1, Name_in);

      if (i == 0)
      {
        // Clearing first means only the listed names contribute results. Calling both setters for
        // each name lets one list mix cases and combinations, and the return values of these calls
        // are not read.
        Utilities.SapModel.Results.Setup.DeselectAllCasesAndCombosForOutput();
        for (int info = 0; info < Name_in.Count(); info++)
        {
          Utilities.SapModel.Results.Setup.SetCaseSelectedForOutput(Name_in[info]);
          Utilities.SapModel.Results.Setup.SetComboSelectedForOutput(Name_in[info]);
        }
      }

      // 3. Declare any additional variables that are unique to parameter 4.
      int NumberResults = 0;
      // Empty arrays passed by ref so the results call can replace each of them with its own
      // result array.
      string[] LoadCase = new string[0];
      string[] StepType = new string[0];
      double[] StepNum = new double[0];
      double[] Period = new double[0];
      double[] UX = new double[0];
      double[] UY = new double[0];
      double[] UZ = new double[0];
      double[] SumUX = new double[0];
      double[] SumUY = new double[0];
      double[] SumUZ = new double[0];
      double[] RX = new double[0];
      double[] RY = new double[0];
      double[] RZ = new double[0];
      double[] SumRX = new double[0];
      double[] SumRY = new double[0];
      double[] SumRZ = new double[0];

      // 4. Compute
      Ret = Utilities.SapModel.Results.ModalParticipatingMassRatios(ref NumberResults, ref LoadCase, ref StepType, ref StepNum, ref Period, ref UX, ref UY, ref UZ, ref SumUX, ref SumUY, ref SumUZ, ref RX, ref RY, ref RZ, ref SumRX, ref SumRY, ref SumRZ);
      // Ret is sent to output 0 below whatever its value, so a nonzero code still reaches the user
      // if execution continues.
      Utilities.CheckRet(Ret);

      // 5. Set outputs
      DA.SetData(0, Ret);
      DA.SetData(1, NumberResults);
      // ToList turns each parallel result array into a list for its list output, and entry k of
      // each list describes the same result.
      DA.SetDataList(2, LoadCase.ToList());
      DA.SetDataList(3, StepType.ToList());
      DA.SetDataList(4, StepNum.ToList());
      DA.SetDataList(5, Period.ToList());
      DA.SetDataList(6, UX.ToList());
      DA.SetDataList(7, UY.ToList());
      DA.SetDataList(8, UZ.ToList());
      DA.SetDataList(9, SumUX.ToList());
      DA.SetDataList(10, SumUY.ToList());
      DA.SetDataList(11, SumUZ.ToList());
      DA.SetDataList(12, RX.ToList());
      DA.SetDataList(13, RY.ToList());
      DA.SetDataList(14, RZ.ToList());
      DA.SetDataList(15, SumRX.ToList());
      DA.SetDataList(16, SumRY.ToList());
      DA.SetDataList(17, SumRZ.ToList());
    }

    /// <summary>
    /// Reuses the DrawJointObjects bitmap and applies its transparent color on every access.
    /// </summary>
    protected override System.Drawing.Bitmap Icon { get { var Icon = Kudu.Properties.Resources.DrawJointObjects; Icon.MakeTransparent(); return (Icon); } }
    /// <summary>
    /// Fixed identifier Grasshopper uses to recognize this component in saved files, so it must
    /// stay the same.
    /// </summary>
    public override Guid ComponentGuid { get { return new Guid("a2673e1f-f067-43bd-8753-d3b0591c8e0d"); } }
  }
}
