/*
 * Grasshopper component that, when Run? is true, connects to the CSi analysis program picked by
 * the integer input (0 to 3) and leaves the program object and its model in Utilities' static
 * properties for other components to use. With a ProgramPath it starts a new instance from that
 * path; without one it attaches to a running instance. Output 0 means both the program object and
 * its model were obtained, and 1 means they were not.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using CSiAPIv1;
using Rhino.DocObjects;

namespace Kudu
{
    public class Attach : GH_Component
    {
        public Attach()
          : base("Attach", "Attch",
              "CSiAPIv1.Helper.GetObject(). Attaches to the active running instance of the program. Gets a reference to SapModel.",
              "Kudu", "!File")
        {
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
            pManager.AddParameter(CreateProgramPathParameter());
            pManager.AddTextParameter("ProgramPath", "PP", "", GH_ParamAccess.item);
            // With no path wired, GetData(2) returns false, and SolveInstance then attaches to a
            // running instance instead of creating a new one.
            pManager[2].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Ret", "R", "Ret", GH_ParamAccess.item);
        }

        protected override void BeforeSolveInstance()
        {
            // Utilities posts all its messages through the registered object, so this has to run
            // before SolveInstance calls any Utilities method.
            base.BeforeSolveInstance();
            // Set static references to active object
            Utilities.SetGH_ActiveObject(this);
        }

        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Verify that Run? = true
            bool @run = false;
            if (!DA.GetData(0, ref @run)) { return; }
            else
            {
                if (!@run)
                {
                    // When Run? is false, the shared connection references are cleared and the
                    // method returns without setting the output.
                    Utilities.CleanUpVariables();
                    return;
                }
            }

            // Get and verify program path and program variables
            int pathType = 0;
            string programPath = null;
            bool programExists = false;
            // The selector carries persistent data 1, so it yields 1 (ETABS) unless the user picks
            // another value.
            if (!DA.GetData(1, ref pathType)) { return; }
            if (DA.GetData(2, ref programPath))
            {
                // ProgramPath entered by user within Rhino/Grasshopper
            }
            else
            {
                // ProgramPath not entered by user, attach to the running instance
                programPath = null;
            }
            // A value outside 0 to 3 matches no case, so programExists stays false and the output
            // becomes 1.
            switch (pathType)
            {
                case 0: // SAP2000
                    if (programPath != null) { programExists = Utilities.GetSAPObject(programPath); }
                    else { programExists = Utilities.GetSAPObject(); }
                    break;
                case 1: // ETABS
                    if (programPath != null) { programExists = Utilities.GetETABSObject(programPath); }
                    else { programExists = Utilities.GetETABSObject(); }
                    break;
                case 2: // SAFE
                    if (programPath != null) { programExists = Utilities.GetSAFEObject(programPath); }
                    else { programExists = Utilities.GetSAFEObject(); }
                    break;
                case 3: // CSiBridge
                    if (programPath != null) { programExists = Utilities.GetCSiBridgeObject(programPath); }
                    else { programExists = Utilities.GetCSiBridgeObject(); }
                    break;
            }
            int ret_int = 0;
            // The && skips GetSapModel when no program object was obtained; otherwise GetSapModel
            // copies that object's SapModel into Utilities.SapModel.
            if (programExists && Utilities.GetSapModel()) { ret_int = 0; }
            else { ret_int = 1; }

            // Check return value, set output
            Utilities.CheckRet(ret_int);
            DA.SetData(0, ret_int);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                System.Drawing.Bitmap img = Properties.Resources.Attach;
                img.MakeTransparent();
                return img;
            }
        }

        public override Guid ComponentGuid
        {
            // Saved definitions find this component by this GUID, so changing it stops them from
            // loading it.
            get { return new Guid("a74408c9-dab1-4861-89ef-a2d9c779fd36"); }
        }

        /// <summary>
        /// Builds the integer selector with named values 0 to 3, shown as a pick list.
        /// RegisterInputParams must keep it at input 1, because SolveInstance reads it by that
        /// index.
        /// </summary>
        internal static IGH_Param CreateProgramPathParameter()
        {
            Grasshopper.Kernel.Parameters.Param_Integer parameter =
                new Grasshopper.Kernel.Parameters.Param_Integer()
                {
                    Name = "Object",
                    NickName = "O",
                    Description = "[0] = SAPObject; [1] = ETABS Object; [2] = SAFEObject; [3] = CSiBridgeObject",
                    Access = GH_ParamAccess.item,
                    Optional = true
                };
            parameter.AddNamedValue("SAP2000Object, 0", 0);
            parameter.AddNamedValue("ETABSObject, 1", 1);
            parameter.AddNamedValue("SAFEObject, 2", 2);
            parameter.AddNamedValue("CSiBridgeObject, 3", 3);
            parameter.SetPersistentData(1);
            return parameter;
        }
    }
}
