/*
 * Provides a Grasshopper component that, when run, lists every material in the attached CSi model
 * with its type, weight and mass, isotropic elastic values and the main strength values for its
 * type. SolveInstance fetches the name list once, then makes a fixed series of API calls for each
 * name. It converts the results to the document's units through Utilities and appends them to
 * parallel lists, so index i of every output refers to material i. Only the return code of the
 * name-list call is kept and reported, and BeforeSolveInstance and AfterSolveInstance make the
 * same Utilities calls as in GetJoints.
 */
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;
using CSiAPIv1;
using Kudu.Properties;

namespace Kudu.Get
{
    public class GetMaterialProperties : GH_Component
    {
        public GetMaterialProperties()
          : base("Get Material Properties", "GtMtrlPrprts", "CSiAPIv1.SapModel.PropMaterial.GetMPIsotropic(). Retrieves the mechanical properties for a material with an isotropic directional symmetry type.", "Kudu", "?Get")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }

        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.secondary; }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Defaults to false, so the component does nothing until the toggle is set.
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // The order of these outputs fixes the indices 0 to 14 used by SetData and SetDataList
            // at the end of SolveInstance; every output after Ret is a list aligned with the name
            // list.
            pManager.AddIntegerParameter("Ret", "R", "Returns zero if the data is successfully retrieved, otherwise it returns a nonzero value.", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "", GH_ParamAccess.item);
            pManager.AddTextParameter("MatType", "MT", "", GH_ParamAccess.item);
            pManager.AddNumberParameter("Weight", "W", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("Mass", "M", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("E", "E", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("U", "U", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("A", "A", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("G", "G", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("Fy", "Fy", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("Fu", "Fu", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("EFy", "EFy", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("EFu", "EFu", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("Fc", "Fc", "", GH_ParamAccess.list);
            pManager.AddBooleanParameter("IsLightweight", "IL", "", GH_ParamAccess.list);
        }

        /// <summary>
        /// Hands this component to Utilities before any API call in SolveInstance.
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();

            Utilities.SetGH_ActiveObject(this);
        }

        /// <summary>
        /// Runs after every solve, including one stopped early by the Run check.
        /// </summary>
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();

            if (Utilities.IsAttached())
            {
                Utilities.SetSapModelTempPresentUnits();
            }
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Get and Setup *
            bool run = false;
            if (!DA.GetData(0, ref run)) return;
            if (!run) return; // Don't run anything...

            // Get set temp units, conversion factors 
            if (!Utilities.SetConversionFactors())
                return;

            // Variables
            int Ret = 0;
            // NumberNames bounds the loop, and Name, filled by GetNameList, is also sent out whole
            // as output 1.
            int NumberNames = 0;
            string[] Name = new string[] { };
            List<string> MatType = new List<string>();
            List<double> Weight = new List<double>();
            List<double> Mass = new List<double>();
            List<double> E = new List<double>();
            List<double> U = new List<double>();
            List<double> A = new List<double>();
            List<double> G = new List<double>();

            List<double> Fy = new List<double>();
            List<double> Fu = new List<double>();
            List<double> EFy = new List<double>();
            List<double> EFu = new List<double>();
            List<double> Fc = new List<double>();
            List<bool> IsLightweight = new List<bool>();
            List<string> SSHysType = new List<string>();

            // Call GetNameList to get Names
            Ret = Utilities.SapModel.PropMaterial.GetNameList(ref NumberNames, ref Name);

            // Iterate on names 
            for (int i = 0; i < NumberNames; i++)
            {
                // Every per-material value is declared inside the loop, so each material starts
                // from zero, false or null. A value that its type-specific call does not fill,
                // such as Fc for steel or EFy for a tendon, stays 0 in the output.
                double Weight_i = 0;
                double Mass_i = 0;
                int Color = 0;
                string Notes = null;
                string GUID = null;
                double E_i = 0;
                double U_i = 0;
                double A_i = 0;
                double G_i = 0;
                CSiAPIv1.eMatType eType = eMatType.NoDesign;
                double Fy_i = 0;
                double Fu_i = 0;
                double EFy_i = 0;
                double EFu_i = 0;
                int SSType = 0;
                int SSHysTyp_i = 0;
                double StrainAtHardening = 0;
                double StrainAtMaxStress = 0;
                double StrainAtRupture = 0;
                double FinalSlope = 0;
                double Fc_i = 0;
                bool IsLightweight_i = false;
                double FcsFactor = 0;
                double StrainAtFc = 0;
                double StrainUltimate = 0;
                double FrictionAngle = 0;
                double DilatationalAngle = 0;
                bool UseCaltransSSDefaults = false;

                // The material type read here decides which of the four type-specific calls runs,
                // if any; the return codes of these calls are discarded.
                Utilities.SapModel.PropMaterial.GetMaterial(Name[i], ref eType, ref Color, ref Notes, ref GUID);
                Utilities.SapModel.PropMaterial.GetWeightAndMass(Name[i], ref Weight_i, ref Mass_i, 0);

                // E, U, A and G come from the isotropic call for every material, whatever its
                // type.
                Utilities.SapModel.PropMaterial.GetMPIsotropic(Name[i], ref E_i, ref U_i, ref A_i, ref G_i, 0);

                // A type that matches none of the four branches keeps all strengths at 0. SSType
                // and SSHysTyp_i are shared by the four calls and are not output; only the
                // strengths and, for concrete, the lightweight flag are kept.
                if (eType == eMatType.Steel)
                    Utilities.SapModel.PropMaterial.GetOSteel_1(Name[i], ref Fy_i, ref Fu_i, ref EFy_i, ref EFu_i, ref SSType, ref SSHysTyp_i, ref StrainAtHardening, ref StrainAtMaxStress, ref StrainAtRupture, ref FinalSlope, 0);
                if (eType == eMatType.Concrete)
                    Utilities.SapModel.PropMaterial.GetOConcrete_1(Name[i], ref Fc_i, ref IsLightweight_i, ref FcsFactor, ref SSType, ref SSHysTyp_i, ref StrainAtFc, ref StrainUltimate, ref FinalSlope, ref FrictionAngle, ref DilatationalAngle, 0);
                if (eType == eMatType.Rebar)
                    Utilities.SapModel.PropMaterial.GetORebar_1(Name[i], ref Fy_i, ref Fu_i, ref EFy_i, ref EFu_i, ref SSType, ref SSHysTyp_i, ref StrainAtHardening, ref StrainUltimate, ref FinalSlope, ref UseCaltransSSDefaults, 0);
                if (eType == eMatType.Tendon)
                    Utilities.SapModel.PropMaterial.GetOTendon_1(Name[i], ref Fy_i, ref Fu_i, ref SSType, ref SSHysTyp_i, ref FinalSlope, 0);

                // Convert Units
                Utilities.ConvertFromDefaultUnits(ref Weight_i, Utilities.Unit.Weight_Volume);
                // Each quantity is converted with its own unit kind: volume units for weight and
                // mass, modulus for E and G, thermal coefficient for A and the stress kind for all
                // five strengths, while U is appended unconverted.
                Utilities.ConvertFromDefaultUnits(ref Mass_i, Utilities.Unit.Mass_Volume);
                Utilities.ConvertFromDefaultUnits(ref E_i, Utilities.Unit.Modulus);
                Utilities.ConvertFromDefaultUnits(ref A_i, Utilities.Unit.ThermalCoefficient);
                Utilities.ConvertFromDefaultUnits(ref G_i, Utilities.Unit.Modulus);
                Utilities.ConvertFromDefaultUnits(ref Fy_i, Utilities.Unit.StressInput);
                Utilities.ConvertFromDefaultUnits(ref Fu_i, Utilities.Unit.StressInput);
                Utilities.ConvertFromDefaultUnits(ref EFy_i, Utilities.Unit.StressInput);
                Utilities.ConvertFromDefaultUnits(ref EFu_i, Utilities.Unit.StressInput);
                Utilities.ConvertFromDefaultUnits(ref Fc_i, Utilities.Unit.StressInput);

                // Enum to String
                MatType.Add(eType.ToString());
                // Each list receives exactly one entry per material, which keeps every list
                // index-aligned with Name; MatType holds the enum member name from ToString.
                Weight.Add(Weight_i);
                Mass.Add(Mass_i);
                E.Add(E_i);
                U.Add(U_i);
                A.Add(A_i);
                G.Add(G_i);
                Fy.Add(Fy_i);
                Fu.Add(Fu_i);
                EFy.Add(EFy_i);
                EFu.Add(EFu_i);
                Fc.Add(Fc_i);
                IsLightweight.Add(IsLightweight_i);
            }
            // Return
            Utilities.CheckRet(Ret);
            // Ret reflects only GetNameList, so a failure in a per-material call does not change
            // it; with no materials, every list goes out empty.
            DA.SetData(0, Ret);
            DA.SetDataList(1, Name);
            DA.SetDataList(2, MatType);
            DA.SetDataList(3, Weight);
            DA.SetDataList(4, Mass);
            DA.SetDataList(5, E);
            DA.SetDataList(6, U);
            DA.SetDataList(7, A);
            DA.SetDataList(8, G);
            DA.SetDataList(9, Fy);
            DA.SetDataList(10, Fu);
            DA.SetDataList(11, EFy);
            DA.SetDataList(12, EFu);
            DA.SetDataList(13, Fc);
            DA.SetDataList(14, IsLightweight);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // Reuses the same joint-objects bitmap as GetJoints.
                var img = Resources.DrawJointObjects;
                img.MakeTransparent();
                return img;
            }
        }

        /// <summary>
        /// The identifier for saved files; it differs from the GetJoints value and must stay
        /// unchanged.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("1dfb7302-5b63-4594-b48d-3aec9b4c5640"); }
        }
    }
}
