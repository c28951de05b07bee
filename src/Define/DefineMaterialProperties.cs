/*
 * Creates or updates a steel or concrete material in the attached CSi model from a Grasshopper
 * component whose inputs depend on a mode chosen from its context menu. The mode is stored as an
 * integer under the component value "Mode". UpdateParameters rebuilds the whole input and output
 * layout for that mode when the component is created, read from a file or switched. Each solve
 * reads the inputs, converts unit-bearing values to the model's units, adds the material if its
 * name is new, and then runs three property setters in sequence. The fields i and MyName carry
 * state between the solves of one solution, so the model's material name list is fetched only once
 * per solution.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CSiAPIv1;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Kudu.Properties;
using Rhino.Geometry;
using GH_IO.Serialization;

namespace Kudu.Define
{
    /// <summary>
    /// Implements IGH_VariableParameterComponent so the component can replace its own parameters at
    /// run time, while the Can* methods below block users from adding or removing them by hand.
    /// </summary>
    public class DefineMaterialProperties :
      GH_Component, IGH_VariableParameterComponent
    {
        /// <summary>
        /// The arguments are, in order, the display name, nickname, description, tab and panel
        /// under which Grasshopper lists the component.
        /// </summary>
        public DefineMaterialProperties() : base
            ("Define Material*",
            "DfnMtrlPrprts*",
            "CSiAPIv1.SapModel.PropMaterial.AddMaterial(). Adds a new material property.",
            "Kudu",
            "%Define")
        {
        }
        /// <summary>
        /// Counts the SolveInstance calls made in the current solution: BeforeSolveInstance sets it
        /// to 0 and each completed solve adds 1, so it is 0 only on the first item of a solution.
        /// </summary>
        int i;
        // This starts as an empty array rather than null so the Contains checks still work when
        // the name list is not fetched.
        string[] MyName = new string[]{};

        /// <summary>
        /// Carries the mode into the parameter builders by ref. The builders only read it, choosing
        /// defaults for Steel or Concrete.
        /// </summary>
        private struct ModeOptions
        {
            public Mode mode;
        }

        /// <summary>
        /// The enum value is cast to int and saved under "Mode", so Steel is 0 and Concrete is 1;
        /// reordering these members would change which layout a saved file restores.
        /// </summary>
        public enum Mode
        {
            Steel,
            Concrete
        }

        /// <summary>
        /// The pManager argument is ignored; UpdateParameters registers every input and output
        /// straight through Params, which clears and refills both sides.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Runs before the builders, which branch on Utilities.UnitSystem to pick their default
            // values.
            Utilities.GetRhinoDocUnitSystemName();
            UpdateParameters(GetMode());
        }
        /// <summary>
        /// Calls UpdateParameters again, so the full layout is rebuilt once more. The result is the
        /// same because the mode is read from the same stored value.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            UpdateParameters(GetMode());
        }

        /// <summary>
        /// Both layouts share the same first seven inputs (Run?, Name, MyOption, Value, E, U, A)
        /// and the same last input (Temp), so SolveInstance can read those by fixed index in either
        /// mode. Indices 7 to 16 differ by mode and must match the GetData indices used in
        /// SolveInstance.
        /// </summary>
        private void UpdateParameters(Mode mode)
        {
            ModeOptions modeOps;
            modeOps.mode = mode;

            // A Mode value outside Steel and Concrete matches no case and leaves the existing
            // parameters untouched.
            switch (modeOps.mode)
            {
                // Params.Clear removes both inputs and outputs, so the Ret output has to be
                // registered again after the inputs.
                case Mode.Steel:
                    {
                        // Clear input and output params
                        Params.Clear();

                        // Run?
                        Params.RegisterInputParam(Run_Param(), 0);

                        // Name
                        Params.RegisterInputParam(Name_Param(), 1);

                        // MyOption
                        Params.RegisterInputParam(MyOption_Param(), 2);

                        // Value
                        Params.RegisterInputParam(Value_Param(ref modeOps), 3);

                        // E
                        Params.RegisterInputParam(E_Param(ref modeOps), 4);

                        // U
                        Params.RegisterInputParam(U_Param(ref modeOps), 5);

                        // A
                        Params.RegisterInputParam(A_Param(ref modeOps), 6);

                        // Fy
                        Params.RegisterInputParam(Fy_Param(), 7);

                        // Fu
                        Params.RegisterInputParam(Fu_Param(), 8);

                        // EFy
                        Params.RegisterInputParam(EFy_Param(), 9);

                        // EFu
                        Params.RegisterInputParam(EFu_Param(), 10);

                        // SSType
                        Params.RegisterInputParam(SSType_Param(ref modeOps), 11);

                        // SSHysType
                        Params.RegisterInputParam(SSHysType_Param(ref modeOps), 12);

                        // StrainAtHardening
                        Params.RegisterInputParam(StrainAtHardening_Param(), 13);

                        // StrainAtMaxStress
                        Params.RegisterInputParam(StrainAtMaxStress_Param(), 14);

                        // StrainAtRupture
                        Params.RegisterInputParam(StrainAtRupture_Param(), 15);

                        // FinalSlope
                        Params.RegisterInputParam(FinalSlope_Param(), 16);

                        // Temp
                        Params.RegisterInputParam(Temp_Param(), 17);

                        // Ret
                        Params.RegisterOutputParam(Ret_Param());
                        break;
                    }
                // This layout puts Fc at index 7 and Temp at index 17. A new input inserted here
                // shifts every later index that SolveInstance reads in the Concrete branch.
                case Mode.Concrete:
                    {
                        // Clear input and output params
                        Params.Clear();

                        // Run?
                        Params.RegisterInputParam(Run_Param(), 0);

                        // Name
                        Params.RegisterInputParam(Name_Param(), 1);

                        // MyOption
                        Params.RegisterInputParam(MyOption_Param(), 2);

                        // Value
                        Params.RegisterInputParam(Value_Param(ref modeOps), 3);

                        // E
                        Params.RegisterInputParam(E_Param(ref modeOps), 4);

                        // U
                        Params.RegisterInputParam(U_Param(ref modeOps), 5);

                        // A
                        Params.RegisterInputParam(A_Param(ref modeOps), 6);

                        // Fc
                        Params.RegisterInputParam(Fc_Param(), 7);

                        // IsLightweight
                        Params.RegisterInputParam(IsLightweight_Param(), 8);

                        // FcsFactor
                        Params.RegisterInputParam(FcsFactor_Param(), 9);

                        // SSType
                        Params.RegisterInputParam(SSType_Param(ref modeOps), 10);

                        // SSHysType
                        Params.RegisterInputParam(SSHysType_Param(ref modeOps), 11);

                        // StrainAtFc
                        Params.RegisterInputParam(StrainAtFc_Param(), 12);

                        // StrainUltimate
                        Params.RegisterInputParam(StrainUltimate_Param(), 13);

                        // FinalSlope
                        Params.RegisterInputParam(FinalSlope_Param(), 14);

                        // FrictionAngle
                        Params.RegisterInputParam(FrictionAngle_Param(), 15);

                        // DilatationalAngle
                        Params.RegisterInputParam(DilatationalAngle_Param(), 16);

                        // Temp
                        Params.RegisterInputParam(Temp_Param(), 17);

                        // Ret
                        Params.RegisterOutputParam(Ret_Param());
                        break;
                    }
            }

            // Tells Grasshopper that the parameter set changed, so the component is redrawn with
            // the new inputs.
            Params.OnParametersChanged();
        }

        /// <summary>
        /// Steel is returned when no "Mode" value has been stored yet, for example on a freshly
        /// placed component.
        /// </summary>
        private Mode GetMode()
        {
            return (Mode)GetValue("Mode", (int)Mode.Steel);
        }

        /// <summary>
        /// Lists every member of an enum in declaration order; the context menu uses it to get one
        /// entry per Mode.
        /// </summary>
        public static IEnumerable<T> GetEnumValues<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        /// <summary>
        /// Gives the menu label and the message shown under the component; an undefined Mode yields
        /// null.
        /// </summary>
        static string GetModeName(Mode mode)
        {
            switch (mode)
            {
                case Mode.Steel:
                    return "Steel";
                case Mode.Concrete:
                    return "Concrete";
            }
            return null;
        }
        /// <summary>
        /// Gives the tooltip for each mode's menu entry; an undefined Mode yields null, which the
        /// menu replaces with an empty string.
        /// </summary>
        static string GetModeDescription(Mode mode)
        {
            switch (mode)
            {
                case Mode.Steel:
                    return "CSiAPIv1.SapModel.PropArea.SetOSteel_1().";
                case Mode.Concrete:
                    return "CSiAPIv1.SapModel.PropArea.SetOConcrete_1().";
            }
            return null;
        }

        /// <summary>
        /// Adds one entry per mode, with a check mark on the current one. Each entry's Tag holds
        /// its Mode, which Menu_changeMode reads back.
        /// </summary>
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            var mode = GetMode();
            foreach (Mode x in GetEnumValues<Mode>())
            {
                // The last argument sets the check mark, so only the entry equal to the stored
                // mode is shown as checked.
                var item = Menu_AppendItem(menu, GetModeName(x), Menu_changeMode, true, mode == x);
                item.ToolTipText = GetModeDescription(x) ?? "";
                item.Tag = x;
            }
        }

        /// <summary>
        /// Stores the mode as an int so it is kept with the component's saved values.
        /// </summary>
        private void SetMode(Mode mode)
        {
            SetValue("Mode", (int)mode);
        }

        /// <summary>
        /// Runs when the component's stored values change, such as after SetMode. It refreshes the
        /// message under the component to the current mode's name.
        /// </summary>
        protected override void ValuesChanged()
        {
            Message = GetModeName(GetMode());

            // Clears old warnings on the component and on every input, so messages raised under
            // the previous mode do not stay on the new layout.
            ClearRuntimeMessages();
            foreach (var param in Params.Input)
                param.ClearRuntimeMessages();
        }

        /// <summary>
        /// Picking the entry that is already checked does nothing, so the layout is not rebuilt
        /// needlessly.
        /// </summary>
        private void Menu_changeMode(object sender, EventArgs e)
        {
            var currentMode = GetMode();
            var newMode = (Mode)((ToolStripMenuItem)sender).Tag;
            if (currentMode != newMode)
            {
                // Recorded before any change, so undo brings back the previous mode and layout.
                RecordUndoEvent("Change mode");
                // The layout is rebuilt before the mode is saved. The new parameters are fresh
                // objects with no sources, so inputs must be connected again after a switch.
                UpdateParameters(newMode);
                SetMode(newMode);
                // Expires the solution and asks for a recompute, so the component solves again
                // with the new inputs.
                ExpireSolution(true);
            }
        }

        /// <summary>
        /// Returning false here and in CanRemoveParameter keeps users from adding or removing
        /// inputs through the zoomable interface; only a mode change alters the layout.
        /// </summary>
        public bool CanInsertParameter(GH_ParameterSide side, int index)
        {
            return false;
        }
        public bool CanRemoveParameter(GH_ParameterSide side, int index)
        {
            return false;
        }
        /// <summary>
        /// Never reached for inserts, because CanInsertParameter always returns false.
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
            // Utilities.StoredMode is given Steel's int as its fallback value.
            UpdateParameters((Mode)Utilities.StoredMode(reader, (int)Mode.Steel));
            return base.Read(reader);
        }

        public bool DestroyParameter(GH_ParameterSide side, int index)
        {
            return true;
        }
        public void VariableParameterMaintenance()
        {
        }

        /// <summary>
        /// Runs once per solution, before the first SolveInstance call of that solution.
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            // Registers this component with Utilities before any model call is made.
            Utilities.SetGH_ActiveObject(this);
            // When the conversion factors cannot be set, this returns early and leaves i at its
            // previous value.
            if (!Utilities.SetConversionFactors())
            {
                return;
            }
            // Resetting to 0 makes the first SolveInstance of the solution fetch the model's
            // material name list.
            this.i = 0;
        }

        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
        }

        /// <summary>
        /// Called once per data item. If Run? is missing or false, or no model is attached, the
        /// method returns before any model call and Ret is not written.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool Run = false;
            if (!DA.GetData(0, ref Run))
            {
                return;
            }
            if (!Run)
            {
                return;
            }
            // Every model call below goes through Utilities.SapModel, so nothing runs without an
            // attached model.
            if (!Utilities.IsAttached())
            {
                return;
            }
            int ret = default;

            string Name = default;
            int MyType = default;
            // Region and Standard are fixed to "User" and Grade to an empty string; no input feeds
            // them.
            string Region = "User";
            string Standard = "User";
            string Grade = string.Empty;
            string UserName = default;
            int MyOption = default;
            double Value = default;
            double E = default;
            double U = default;
            double A = default;
            int SSType = default;
            int SSHysType = default;
            double StrainAtHardening = default;
            double StrainAtMaxStress = default;
            double StrainAtRupture = default;
            double Fc = default;
            bool IsLightweight = default;
            double FcsFactor = default;
            double StrainAtFc = default;
            double StrainUltimate = default;
            double FinalSlope = default;
            double FrictionAngle = default;
            double DilatationalAngle = default;
            double Temp = default;


            // Receives the count from GetNameList; the count itself is not used afterwards.
            int NumberNames = 0;
            // The material name list is read only on the first solve of each run, because
            // BeforeSolveInstance resets i to 0 and every solve raises it by one. Later solves of
            // the run check their names against that list.
            if (this.i == 0)
            {
                // MyName is passed by ref and replaced with the model's current list, which every
                // later solve of this solution reuses.
                Utilities.SapModel.PropMaterial.GetNameList(ref NumberNames, ref MyName, default(eMatType));
            }

            switch (GetMode())
            {
                // Name is required: without it the solve stops before any model call. Every other
                // input falls back to its persistent default or to the default value declared
                // above.
                case Mode.Steel:
                    {
                        // Name
                        if (!DA.GetData(1, ref Name)) { return; }

                        // MyOption
                        DA.GetData(2, ref MyOption);

                        // Value
                        DA.GetData(3, ref Value);

                        // E
                        DA.GetData(4, ref E);

                        // U
                        DA.GetData(5, ref U);

                        // A
                        DA.GetData(6, ref A);

                        // These four hold Fy, Fu, EFy and EFu, read from inputs 7 to 10. They are
                        // passed to SetOSteel_1 in that order after conversion as stresses.
                        double SPPA = 0;
                        double SPPB = 0;
                        double SPPC = 0;
                        double SPPD = 0;

                        // Fy
                        DA.GetData(7, ref SPPA);

                        // Fu
                        DA.GetData(8, ref SPPB);

                        // EFy
                        DA.GetData(9, ref SPPC);

                        // EFu
                        DA.GetData(10, ref SPPD);

                        // SSType
                        DA.GetData(11, ref SSType);

                        // SSHysType
                        DA.GetData(12, ref SSHysType);

                        // StrainAtHardening
                        DA.GetData(13, ref StrainAtHardening);

                        // StrainAtMaxStress
                        DA.GetData(14, ref StrainAtMaxStress);

                        // StrainAtRupture
                        DA.GetData(15, ref StrainAtRupture);

                        // FinalSlope
                        DA.GetData(16, ref FinalSlope);

                        // Temp
                        DA.GetData(17, ref Temp);

                        // Type
                        {
                            // MyOption 1 converts Value as weight per volume and 2 as mass per
                            // volume; any other number leaves Value unconverted. E, A and the four
                            // stresses are always converted, while U, Temp and the strains are
                            // passed as entered. For example, MyOption 2 with Value 7.85 is
                            // converted with the Mass_Volume factor before SetWeightAndMass gets
                            // it.
                            switch (MyOption)
                            {
                                case 1:
                                    // FORCE_LENGTH, Unit weight
                                    Utilities.ConvertToDefaultUnits(ref Value, Utilities.Unit.Weight_Volume);
                                    break;
                                case 2:
                                    // FORCE_TIME2_LENGTH4, mass/unit volume
                                    Utilities.ConvertToDefaultUnits(ref Value, Utilities.Unit.Mass_Volume);
                                    break;
                            }

                            // E Modulus, value
                            Utilities.ConvertToDefaultUnits(ref E, Utilities.Unit.Modulus);

                            // A ThermalCoefficient, value
                            Utilities.ConvertToDefaultUnits(ref A, Utilities.Unit.ThermalCoefficient);

                            // SPPA StressInput, value
                            Utilities.ConvertToDefaultUnits(ref SPPA, Utilities.Unit.StressInput);

                            // SPPB StressInput, value
                            Utilities.ConvertToDefaultUnits(ref SPPB, Utilities.Unit.StressInput);

                            // SPPC StressInput, value
                            Utilities.ConvertToDefaultUnits(ref SPPC, Utilities.Unit.StressInput);

                            // SPPD StressInput, value
                            Utilities.ConvertToDefaultUnits(ref SPPD, Utilities.Unit.StressInput);

                        }

                        // The model type is fixed by the mode; the MatType builder is not part of
                        // either layout.
                        MyType = (int)eMatType.Steel;
                        // Copied before AddMaterial, so the user name stays the requested name
                        // even if AddMaterial hands back a different Name.
                        UserName = Name;

                        // AddMaterial is called only for names the model did not list. Name is
                        // passed by ref, so the model may hand back a different name, and the
                        // setters below then use that returned name. The list gains it, so a later
                        // solve of the run with the same name (another temperature) updates it.
                        if (!MyName.Contains(Name))
                        {
                            Utilities.SapModel.PropMaterial.AddMaterial(ref Name, (eMatType)MyType, Region, Standard, Grade, UserName);
                            // Append yields a new sequence, so the array is rebuilt with the added
                            // name at the end.
                            MyName = MyName.Append(Name).ToArray();
                        }

                        // Create Steel Material
                        ret = Utilities.SapModel.PropMaterial.SetWeightAndMass(Name, MyOption, Value, Temp);

                        // Each setter runs only if the previous one returned 0, so ret holds the
                        // first nonzero code. For example, if SetMPIsotropic returns 1,
                        // SetOSteel_1 is skipped and Ret outputs 1.
                        if (ret == 0)
                        {
                            ret = Utilities.SapModel.PropMaterial.SetMPIsotropic(Name, E, U, A, Temp);
                        }

                        if (ret == 0)
                        {
                            ret = Utilities.SapModel.PropMaterial.SetOSteel_1(Name, SPPA, SPPB, SPPC, SPPD, SSType, SSHysType, StrainAtHardening, StrainAtMaxStress, StrainAtRupture, FinalSlope, Temp);
                        }

                        // Receives the final code: 0 when all three setters succeeded, or the
                        // first failing call's code otherwise.
                        Utilities.CheckRet(ret);
                        break;
                    }


                // Reads the same shared inputs as Steel at indices 1 to 6 and 17, but Fc at index
                // 7 is also required here; without it the solve stops before any model call.
                case Mode.Concrete:
                    {
                        // Name
                        if (!DA.GetData(1, ref Name)) { return; }

                        // MyOption
                        DA.GetData(2, ref MyOption);

                        // Value
                        DA.GetData(3, ref Value);

                        // E
                        DA.GetData(4, ref E);

                        // U
                        DA.GetData(5, ref U);

                        // A
                        DA.GetData(6, ref A);

                        // Fc
                        if (!DA.GetData(7, ref Fc)) { return; }

                        // IsLightweight
                        DA.GetData(8, ref IsLightweight);

                        // FcsFactor
                        DA.GetData(9, ref FcsFactor);

                        // SSType
                        DA.GetData(10, ref SSType);

                        // SSHysType
                        DA.GetData(11, ref SSHysType);

                        // StrainAtFc
                        DA.GetData(12, ref StrainAtFc);

                        // StrainUltimate
                        DA.GetData(13, ref StrainUltimate);

                        // FinalSlope
                        DA.GetData(14, ref FinalSlope);

                        // FrictionAngle
                        DA.GetData(15, ref FrictionAngle);

                        // DilatationalAngle
                        DA.GetData(16, ref DilatationalAngle);

                        // Temp
                        DA.GetData(17, ref Temp);

                        // UserName is taken from the name read from input, before AddMaterial can
                        // change Name.
                        MyType = (int)eMatType.Concrete;
                        UserName = Name;

                        // Type
                        {
                            // Same rule as the Steel branch: MyOption 1 or 2 picks the density
                            // conversion and other values pass Value through unchanged. E, A and
                            // Fc are converted; U, the strains, the angles and Temp are not.
                            switch (MyOption)
                            {
                                case 1:
                                    // FORCE_LENGTH, Unit weight
                                    Utilities.ConvertToDefaultUnits(ref Value, Utilities.Unit.Weight_Volume);
                                    break;
                                case 2:
                                    // FORCE_TIME2_LENGTH4, mass/unit volume
                                    Utilities.ConvertToDefaultUnits(ref Value, Utilities.Unit.Mass_Volume);
                                    break;
                            }

                            // E Modulus, value
                            Utilities.ConvertToDefaultUnits(ref E, Utilities.Unit.Modulus);

                            // A ThermalCoefficient, value
                            Utilities.ConvertToDefaultUnits(ref A, Utilities.Unit.ThermalCoefficient);

                            // Fc StressInput, value
                            Utilities.ConvertToDefaultUnits(ref Fc, Utilities.Unit.StressInput);
                        }

                        // Delete is tried on every concrete solve, whether or not the name was
                        // listed; a return of 0 counts as deleted.
                        bool deleted = Utilities.SapModel.PropMaterial.Delete(Name) == 0;

                        // A deleted material is added again from scratch. A listed name that could
                        // not be deleted is kept and its properties are overwritten by the setters
                        // below.
                        if (deleted || !MyName.Contains(Name))
                        {
                            // Name is passed by ref, so the setters below use whatever name
                            // AddMaterial hands back.
                            Utilities.SapModel.PropMaterial.AddMaterial(ref Name, (eMatType)MyType, Region, Standard, Grade, UserName);
                        }

                        // Create Concrete Material
                        ret = Utilities.SapModel.PropMaterial.SetWeightAndMass(Name, MyOption, Value, Temp);
                        // Same chaining as the Steel branch: after the first nonzero code, the
                        // remaining setters are skipped.
                        if (ret == 0)
                        {
                            ret = Utilities.SapModel.PropMaterial.SetMPIsotropic(Name, E, U, A, Temp);
                        }

                        if (ret == 0)
                        {
                            ret = Utilities.SapModel.PropMaterial.SetOConcrete_1(Name, Fc, IsLightweight, FcsFactor, SSType, SSHysType, StrainAtFc, StrainUltimate, FinalSlope, FrictionAngle, DilatationalAngle, Temp);
                        }

                        Utilities.CheckRet(ret);
                        break;
                    }
            }

            // Ret is written only by solves that reach this point; every early return leaves it
            // empty for that item.
            DA.SetData(0, ret);
            // Raising the counter here makes every later solve of the solution skip the name-list
            // fetch.
            this.i++;
        }


        protected override Bitmap Icon
        {
            get
            {
                Bitmap icon = Resources.DrawJointObjects;
                // Makes the bitmap's background color transparent before Grasshopper draws the
                // icon.
                icon.MakeTransparent();
                return icon;
            }
        }

        /// <summary>
        /// Grasshopper matches saved components to this class by this Guid, so it must stay
        /// unchanged for existing files to load.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("d1bc860d-c9f6-482f-959e-2304fbb19a3b"); }
        }

        #region Params

        /// <summary>
        /// Defaults to false, so nothing is sent to the model until the input is set to true.
        /// </summary>
        internal static IGH_Param Run_Param()
        {
            Param_Boolean param = new Param_Boolean
            {
                Name = "Run?",
                NickName = "R?",
                Description = "Run?",
                Access = GH_ParamAccess.item,
                Optional = false
            };
            param.SetPersistentData(false);
            return param;
        }
        /// <summary>
        /// Has no persistent default, so the Name input must be supplied or SolveInstance stops
        /// early.
        /// </summary>
        internal static IGH_Param Name_Param()
        {
            Param_String param = new Param_String
            {
                Name = "Name",
                NickName = "N",
                Description = "Name",
                Access = GH_ParamAccess.item,
                Optional = false
            };
            return param;
        }

        /// <summary>
        /// Offers the eMatType values 1 to 8 as named choices, defaulting to 1.
        /// </summary>
        internal static IGH_Param MyType_Param()
        {
            Param_Integer param = new Param_Integer
            {
                Name = "MatType",
                NickName = "MT",
                Description = "This is one of the items in the eMatType enumeration. Steel 1; Concrete 2; NoDesign 3; Aluminum 4; ColdFormed 5; Rebar 6; Tendon 7; Masonry 8",
                Access = GH_ParamAccess.item,
                Optional = false
            };

            param.AddNamedValue("Steel, 1", 1);
            param.AddNamedValue("Concrete, 2", 2);
            param.AddNamedValue("NoDesign, 3", 3);
            param.AddNamedValue("Aluminum, 4", 4);
            param.AddNamedValue("ColdFormed, 5", 5);
            param.AddNamedValue("Rebar, 6", 6);
            param.AddNamedValue("Tendon, 7", 7);
            param.AddNamedValue("Masonry, 8", 8);

            param.SetPersistentData(1);
            return param;
        }
        /// <summary>
        /// Its default "User" is the same value SolveInstance passes to AddMaterial as Region.
        /// </summary>
        internal static IGH_Param Region_Param()
        {
            Param_String param = new Param_String
            {
                Name = "Region",
                NickName = "R",
                Description = "The region name of the material property that is user-predefined in the file 'CSiMaterialLibrary *.xml'' located in subfolder 'Property Libraries' under the program installation.",
                Access = GH_ParamAccess.item,
                Optional = false
            };
            // The same "User" default appears in Standard_Param below.
            param.SetPersistentData("User");
            return param;
        }
        internal static IGH_Param Standard_Param()
        {
            Param_String param = new Param_String
            {
                Name = "Standard",
                NickName = "S",
                Description = "The Standard name of the material property with the specified MatType within the specified region.",
                Access = GH_ParamAccess.item,
                Optional = false
            };
            param.SetPersistentData("User");
            return param;
        }
        internal static IGH_Param Grade_Param()
        {
            Param_String param = new Param_String
            {
                Name = "Grade",
                NickName = "G",
                Description = "The name of the material property for the area property.",
                Access = GH_ParamAccess.item,
                Optional = false
            };
            param.SetPersistentData(string.Empty);
            return param;
        }

        /// <summary>
        /// Has no persistent default, so it only carries data once something is connected.
        /// </summary>
        internal static IGH_Param Weight_Param()
        {
            Param_Number param = new Param_Number
            {
                Name = "W",
                NickName = "W",
                Description = "This is the weight per unit volume. [F/L3]",
                Access = GH_ParamAccess.item,
                Optional = false
            };

            return param;
        }
        /// <summary>
        /// The default depends on both the unit system and the mode. For example, with Imperial and
        /// Steel the input starts at 29000000. A UnitSystem other than "Imperial" or "SI" sets no
        /// default.
        /// </summary>
        static IGH_Param E_Param(ref ModeOptions modeOps)
        {
            Param_Number param = new Param_Number
            {
                Name = "E",
                NickName = "E",
                Description = "The modulus of elasticity. [F/L2]",
                Access = GH_ParamAccess.item,
                Optional = false
            };
            if (Utilities.UnitSystem == "Imperial")
            {
                switch (modeOps.mode)
                {
                    case Mode.Steel:
                        param.SetPersistentData(29000000);
                        break;
                    case Mode.Concrete:
                        param.SetPersistentData(3604996.53);
                        break;
                }
            }
            if (Utilities.UnitSystem == "SI")
            {
                switch (modeOps.mode)
                {
                    case Mode.Steel:
                        param.SetPersistentData(199947.98);
                        break;
                    case Mode.Concrete:
                        param.SetPersistentData();
                        break;
                }
            }
            return param;
        }
        /// <summary>
        /// Unlike the other number builders, its default depends only on the mode: 0.3 for Steel
        /// and 0.2 for Concrete. It is passed to SetMPIsotropic without unit conversion.
        /// </summary>
        static IGH_Param U_Param(ref ModeOptions modeOps)
        {
            Param_Number param = new Param_Number
            {
                Name = "U",
                NickName = "U",
                Description = "Poisson’s ratio.",
                Access = GH_ParamAccess.item,
                Optional = false
            };
            switch (modeOps.mode)
            {
                case Mode.Steel:
                    param.SetPersistentData(0.3);
                    break;
                case Mode.Concrete:
                    {
                        param.SetPersistentData(0.2);
                        break;
                    }
            }

            return param;
        }
        /// <summary>
        /// Defaults depend on unit system and mode. For example, SI Concrete starts at 0.0000099.
        /// The value is converted as a thermal coefficient before SetMPIsotropic.
        /// </summary>
        static IGH_Param A_Param(ref ModeOptions modeOps)
        {
            Param_Number param = new Param_Number
            {
                Name = "A",
                NickName = "A",
                Description = "The thermal coefficient. [1/T]",
                Access = GH_ParamAccess.item,
                Optional = false
            };
            if (Utilities.UnitSystem == "Imperial")
            {
                switch (modeOps.mode)
                {
                    case Mode.Steel:
                        param.SetPersistentData(0.0000065);
                        break;
                    case Mode.Concrete:
                        param.SetPersistentData(0.0000055);
                        break;
                }
            }
            if (Utilities.UnitSystem == "SI")
            {
                switch (modeOps.mode)
                {
                    case Mode.Steel:
                        param.SetPersistentData(0.0000117);
                        break;
                    case Mode.Concrete:
                        param.SetPersistentData(0.0000099);
                        break;
                }
            }
            return param;
        }
        /// <summary>
        /// Defaults to 1, so Value is read as weight per volume unless this input is changed.
        /// </summary>
        internal static IGH_Param MyOption_Param()
        {
            Param_Integer param = new Param_Integer
            {
                Name = "MyOption",
                NickName = "MO",
                Description = "This is either 1 or 2, indicating what is specified by the Value item. Value Option: 1 Weight per unit volume is specified; 2 Mass per unit volume is specified.",
                Access = GH_ParamAccess.item,
                Optional = false
            };
            param.AddNamedValue("Weight per unit volume, 1", 1);
            param.AddNamedValue("Mass per unit volume, 2", 2);
            param.SetPersistentData(1);
            return param;
        }
        /// <summary>
        /// Marked optional, and its default follows the unit system and mode. For example, Imperial
        /// Steel starts at 490 and SI Concrete at 23.5631.
        /// </summary>
        static IGH_Param Value_Param(ref ModeOptions modeOps)
        {
            Param_Number param = new Param_Number
            {
                Name = "Value",
                NickName = "V",
                Description = "This is either the weight per unit volume or the mass per unit volume, depending on the value of the MyOption item. [F/L3] for MyOption = 1 (weight), and [M/L3] for MyOption = 2 (mass)",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            if (Utilities.UnitSystem == "Imperial")
            {
                switch (modeOps.mode)
                {
                    case Mode.Steel:
                        param.SetPersistentData(490);
                        break;
                    case Mode.Concrete:
                        param.SetPersistentData(150);
                        break;
                }
            }
            if (Utilities.UnitSystem == "SI")
            {
                switch (modeOps.mode)
                {
                    case Mode.Steel:
                        param.SetPersistentData(76.9729);
                        break;
                    case Mode.Concrete:
                        param.SetPersistentData(23.5631);
                        break;
                }
            }
            return param;
        }

        /// <summary>
        /// Like Fu, EFy and EFu below, its default comes only from the unit system; any other
        /// UnitSystem string leaves it without one.
        /// </summary>
        internal static IGH_Param Fy_Param()
        {
            Param_Number param = new Param_Number
            {
                Name = "Fy",
                NickName = "Fy",
                Description = "Fy",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            // Imperial gives 50000; SI gives 344.74.
            if (Utilities.UnitSystem == "Imperial")
            {
                param.SetPersistentData(50000);
            }
            if (Utilities.UnitSystem == "SI")
            {
                param.SetPersistentData(344.74);
            }
            return param;
        }
        internal static IGH_Param Fu_Param()
        {
            Param_Number param = new Param_Number
            {
                Name = "Fu",
                NickName = "Fu",
                Description = "Fu",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            if (Utilities.UnitSystem == "Imperial")
            {
                param.SetPersistentData(65000);
            }
            if (Utilities.UnitSystem == "SI")
            {
                param.SetPersistentData(448.16);
            }
            return param;
        }
        internal static IGH_Param EFy_Param()
        {
            Param_Number param = new Param_Number
            {
                Name = "EFy",
                NickName = "EFy",
                Description = "EFy",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            if (Utilities.UnitSystem == "Imperial")
            {
                param.SetPersistentData(55000);
            }
            if (Utilities.UnitSystem == "SI")
            {
                param.SetPersistentData(379.21);
            }
            return param;
        }
        internal static IGH_Param EFu_Param()
        {
            Param_Number param = new Param_Number
            {
                Name = "EFu",
                NickName = "EFu",
                Description = "EFu",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            if (Utilities.UnitSystem == "Imperial")
            {
                param.SetPersistentData(71500);
            }
            if (Utilities.UnitSystem == "SI")
            {
                param.SetPersistentData(492.98);
            }
            return param;
        }
        /// <summary>
        /// Defaults to 0.015. The three steel strain defaults rise in order: 0.015 at hardening,
        /// 0.11 at maximum stress and 0.17 at rupture.
        /// </summary>
        internal static IGH_Param StrainAtHardening_Param()
        {
            Param_Number param = new Param_Number
            {
                Name = "StrainAtHardening",
                NickName = "SAH",
                Description = "",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            param.SetPersistentData(0.015);
            return param;
        }
        internal static IGH_Param StrainAtMaxStress_Param()
        {
            Param_Number param = new Param_Number
            {
                Name = "StrainAtMaxStress",
                NickName = "SAMS",
                Description = "",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            param.SetPersistentData(0.11);
            return param;
        }
        internal static IGH_Param StrainAtRupture_Param()
        {
            Param_Number param = new Param_Number
            {
                Name = "StrainAtRupture",
                NickName = "SAR",
                Description = "",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            param.SetPersistentData(0.17);
            return param;
        }
        /// <summary>
        /// Optional here, but SolveInstance stops the Concrete branch when Fc yields no data.
        /// </summary>
        internal static IGH_Param Fc_Param()
        {
            Param_Number param = new Param_Number
            {
                Name = "Fc",
                NickName = "Fc",
                Description = "Fc",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            if (Utilities.UnitSystem == "Imperial")
            {
                param.SetPersistentData(4000);
            }
            if (Utilities.UnitSystem == "SI")
            {
                param.SetPersistentData(27.58);
            }
            return param;
        }
        /// <summary>
        /// Defaults to false, which is passed straight to SetOConcrete_1 as IsLightweight.
        /// </summary>
        internal static IGH_Param IsLightweight_Param()
        {
            Param_Boolean param = new Param_Boolean
            {
                Name = "IsLightweight",
                NickName = "IL",
                Description = "If this item is True, the concrete is assumed to be lightweight concrete.",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            param.SetPersistentData(false);
            return param;
        }
        /// <summary>
        /// Defaults to 1 and is passed to SetOConcrete_1 without unit conversion.
        /// </summary>
        internal static IGH_Param FcsFactor_Param()
        {
            Param_Number param = new Param_Number
            {
                Name = "FcsFactor",
                NickName = "FF",
                Description = "",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            param.SetPersistentData(1);
            return param;
        }
        /// <summary>
        /// The default follows the mode: 1 (Parametric - Simple) for Steel and 2 (Parametric -
        /// Mander) for Concrete.
        /// </summary>
        static IGH_Param SSType_Param(ref ModeOptions modeOps)
        {
            Param_Integer param = new Param_Integer
            {
                Name = "SSType",
                NickName = "SST",
                Description = "This is 0, 1 or 2, indicating the stress-strain curve type. Value SSType; 0 User defined; 1 Parametric - Simple; 2 Parametric - Mander",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            param.AddNamedValue("User defined, 0", 0);
            param.AddNamedValue("Parametric - Simple, 1", 1);
            param.AddNamedValue("Parametric - Mander, 2", 2);
            switch (modeOps.mode)
            {
                case Mode.Steel:
                    param.SetPersistentData(1);
                    break;
                case Mode.Concrete:
                    param.SetPersistentData(2);
                    break;
            }
            return param;
        }
        /// <summary>
        /// The default follows the mode: 1 (Kinematic) for Steel and 4 (Concrete) for Concrete.
        /// </summary>
        static IGH_Param SSHysType_Param(ref ModeOptions modeOps)
        {
            Param_Integer param = new Param_Integer
            {
                Name = "SSHysType",
                NickName = "SSHT",
                Description = "This is 0 through 7, indicating the stress-strain curve type. Value SSHysType; 0 Elastic; 1 Kinematic; 2 Takeda; 3 Pivot; 4 Concrete; 5 BRB Hardening; 6 Degrading; 7 Isotropic",
                Access = GH_ParamAccess.item,
                Optional = true
            };

            param.AddNamedValue("Elastic, 0", 0);
            param.AddNamedValue("Kinematic, 1", 1);
            param.AddNamedValue("Takeda, 2", 2);
            param.AddNamedValue("Pivot, 3", 3);
            param.AddNamedValue("Concrete, 4", 4);
            param.AddNamedValue("BRB Hardening, 5", 5);
            param.AddNamedValue("Degrading, 6", 6);
            param.AddNamedValue("Isotropic, 7", 7);

            switch (modeOps.mode)
            {
                case Mode.Steel:
                    param.SetPersistentData(1);
                    break;
                case Mode.Concrete:
                    param.SetPersistentData(4);
                    break;
            }
            return param;
        }
        internal static IGH_Param StrainAtFc_Param()
        {

            Param_Number param = new Param_Number
            {
                Name = "StrainAtFc",
                NickName = "SAFc",
                Description = "",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            param.SetPersistentData(0.002);
            return param;
        }
        /// <summary>
        /// The defaults keep this input's stated rule: 0.005 is larger than StrainAtFc's default of
        /// 0.002.
        /// </summary>
        internal static IGH_Param StrainUltimate_Param()
        {
            Param_Number param = new Param_Number
            {
                Name = "StrainUltimate",
                NickName = "SAU",
                Description = "This item applies only to parametric stress-strain curves. It is the ultimate unconfined strain capacity. This item must be larger than the StrainAtfc item.",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            param.SetPersistentData(0.005);
            return param;
        }
        /// <summary>
        /// Shared by both layouts. With the default of -0.1 and E = 29000000, the final slope would
        /// come to -2900000, per this input's description.
        /// </summary>
        internal static IGH_Param FinalSlope_Param()
        {
            Param_Number param = new Param_Number
            {
                Name = "FinalSlope",
                NickName = "FS",
                Description = "This item applies only to parametric stress-strain curves. It is a multiplier on the material modulus of elasticity, E. This value multiplied times E gives the final slope on the compression side of the curve.",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            param.SetPersistentData(-0.100);
            return param;
        }
        /// <summary>
        /// Both Drucker-Prager angles default to 0 and are passed to SetOConcrete_1 in degrees,
        /// unconverted.
        /// </summary>
        internal static IGH_Param FrictionAngle_Param()
        {
            Param_Number param = new Param_Number()
            {
                Name = "FrictionAngle",
                NickName = "FA",
                Description = "The Drucker-Prager friction angle. This item must be smaller or equal to 0 and less than 90. [deg]",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            param.SetPersistentData(0);
            return param;
        }
        internal static IGH_Param DilatationalAngle_Param()
        {
            Param_Number param = new Param_Number()
            {
                Name = "DilatationalAngle",
                NickName = "DA",
                Description = "The Drucker-Prager dilatational angle. This item must be smaller or equal to 0 and less than 90. [deg]",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            param.SetPersistentData(0);
            return param;
        }
        /// <summary>
        /// Defaults to 0 and is passed to every setter call in both modes.
        /// </summary>
        internal static IGH_Param Temp_Param()
        {
            Param_Number param = new Param_Number
            {
                Name = "Temp",
                NickName = "T",
                Description = "The temperature at which the specified data applies. The temperature must have been defined previously for the material. This item applies only if the specified material has properties that are temperature dependent. That is, it applies only if properties are specified for the material at more than one temperature.",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            param.SetPersistentData(0);
            return param;
        }
        /// <summary>
        /// The only output: it carries the return code from the last setter that ran for each item.
        /// </summary>
        internal static IGH_Param Ret_Param()
        {
            Param_Integer param = new Param_Integer
            {
                Name = "Ret",
                NickName = "R",
                Description = "Ret",
                Access = GH_ParamAccess.item,
            };
            return param;
        }

        #endregion
    }
}
