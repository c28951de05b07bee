/*
 * Reads the slab data of every area property that PropArea.GetNameList reports and returns it as
 * nine parallel output lists. Nothing runs until the Run input is true and
 * Utilities.SetConversionFactors succeeds. BeforeSolveInstance first passes this component to
 * Utilities.SetGH_ActiveObject, and AfterSolveInstance calls SetSapModelTempPresentUnits when a
 * model is attached. A property whose GetSlab call returns nonzero is left out of every list at
 * once, so index i points to the same property in all nine outputs.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Rhino.Geometry;

namespace Kudu.Get
{
    public class GetSlabSectionProperties : GH_Component
    {
        public GetSlabSectionProperties() : base("Get Slab Section Properties", "GtSlbSctnPrprts",
            "CSiAPIv1.SapModel.PropArea.GetSlab(). Retrieves property data for a slab section.",
            "Kudu", "?Get")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }

        /// <summary>
        /// Secondary exposure places the component in the second group of its subcategory panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // All nine outputs are lists that SolveInstance fills in step, so item i of each list
            // belongs to the same slab property.
            pManager.AddIntegerParameter("Ret", "R",
                "Returns zero if the property data is successfully retrieved; otherwise it returns a nonzero value.",
                GH_ParamAccess.list);
            pManager.AddTextParameter("Name", "N", "The name of an existing slab property.", GH_ParamAccess.list);
            pManager.AddGenericParameter("SlabType", "ST", "This is one of the items in the eSlabType enumeration.",
                GH_ParamAccess.list);
            pManager.AddGenericParameter("ShellType", "ST", "This is one of the items in the eShellType enumeration.",
                GH_ParamAccess.list);
            pManager.AddTextParameter("MatProp", "MP",
                "The name of the material property for the area property. This item does not apply when ShellType is Layered.",
                GH_ParamAccess.list);
            pManager.AddNumberParameter("Thickness", "T",
                "The membrane thickness. [L] This item does not apply when ShellType is Layered.",
                GH_ParamAccess.list);
            pManager.AddIntegerParameter("color", "c", "The display color assigned to the property.",
                GH_ParamAccess.list);
            pManager.AddTextParameter("notes", "n", "The notes, if any, assigned to the property.",
                GH_ParamAccess.list);
            pManager.AddTextParameter("GUID", "G", "The GUID (global unique identifier), if any, assigned to the property.",
                GH_ParamAccess.list);
        }

        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
        }

        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
            if (Utilities.IsAttached())
                Utilities.SetSapModelTempPresentUnits();
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            var run = false;
            // Each early return leaves every output empty: the Run input has no value, Run is
            // false, or conversion factors cannot be set.
            if (!DA.GetData(0, ref run)) return;
            if (!run) return;
            if (!Utilities.SetConversionFactors()) return;

            // Get the names of all slabs
            var nn = 0;
            string[] names = null;
            // The count nn sets the loop bound below and is used to index names, so the loop
            // depends on names having at least nn entries.
            Utilities.SapModel.PropArea.GetNameList(ref nn, ref names, 0);
            // Declare variables
            var slabType = new CSiAPIv1.eSlabType(); 
            var shellType = CSiAPIv1.eShellType.Membrane; 
            string matProp = null;
            double thickness = 0;
            int color = 0;
            string notes = null;
            string GUID = null;

            // Store variables
            var RetGlist = new List<int>();
            var NameGlist = new List<string>();
            var SlabTypeGlist = new List<string>();
            var ShellTypeGlist = new List<string>();
            var MatPropGlist = new List<string>();
            var ThicknessGlist = new List<double>();
            var ColorGlist = new List<int>();
            var NotesGlist = new List<string>();
            var GUIDGlist = new List<string>();
            
            for (int i = 0; i < nn; i++)
            {
                var ret = Utilities.SapModel.PropArea.GetSlab(names[i], ref slabType, ref shellType, ref matProp, ref thickness,
                    ref color, ref notes, ref GUID);
                
                string shellTypeString = null;
                // Only the four listed shell types get text, and any other enum value leaves
                // shellTypeString null. SlabType is turned into text with ToString instead.
                if (shellType == CSiAPIv1.eShellType.ShellThin)
                    shellTypeString = "ShellThin";
                else if (shellType == CSiAPIv1.eShellType.ShellThick)
                    shellTypeString = "ShellThick";
                else if (shellType == CSiAPIv1.eShellType.Membrane)
                    shellTypeString = "Membrane";
                else if (shellType == CSiAPIv1.eShellType.Layered)
                    shellTypeString = "Layered";

                // The skip happens before any Add, so all nine lists stay the same length. A
                // property that fails the lookup appears in none of them.
                if (ret != 0) continue;
                RetGlist.Add(ret);
                NameGlist.Add(names[i]);
                SlabTypeGlist.Add(slabType.ToString());
                ShellTypeGlist.Add(shellTypeString);
                MatPropGlist.Add(matProp);
                ThicknessGlist.Add(thickness);
                ColorGlist.Add(color);
                NotesGlist.Add(notes);
                GUIDGlist.Add(GUID);
                Utilities.CheckRet(ret);
            }

            // The output indices follow the order used in RegisterOutputParams, so a change to one
            // must be matched in the other.
            DA.SetDataList(0, RetGlist);
            DA.SetDataList(1, NameGlist);
            DA.SetDataList(2, SlabTypeGlist);
            DA.SetDataList(3, ShellTypeGlist);
            DA.SetDataList(4, MatPropGlist);
            DA.SetDataList(5, ThicknessGlist);
            DA.SetDataList(6, ColorGlist);
            DA.SetDataList(7, NotesGlist);
            DA.SetDataList(8, GUIDGlist);
        }
        
        protected override System.Drawing.Bitmap Icon {
            get
            {
                // The embedded bitmap is made transparent in place before it is returned as the
                // component icon.
                var icon = Properties.Resources.DefineSlabSections;;
                icon.MakeTransparent();
                return icon;
            }
        }
        /// <summary>
        /// Grasshopper identifies this component in saved definitions by this fixed GUID, so
        /// changing it would break files that already use the component.
        /// </summary>
        public override Guid ComponentGuid => new Guid("ac993bc8-6c8d-4274-8bd0-b0dc01a531af");
    }
}
