/*
 * Reads the deck data for area properties of the attached model and returns it as parallel lists.
 * When Run is true and conversion factors can be set, it fetches all area property names and calls
 * GetDeck for each. Only names whose GetDeck call returns zero are added, so every output list has
 * the same length and the same order. Deck and shell types are turned into strings before output.
 * As with the other getters, the component registers itself as the active object before solving
 * and calls SetSapModelTempPresentUnits afterwards when attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using CSiAPIv1;
using System.Windows.Forms;

namespace Kudu.Get
{
    public class GetDeckSectionProperties : GH_Component
	{ 
		/// Each implementation of GH_Component must provide a public 
		/// constructor without any arguments.
		/// Category represents the Tab in which the component will appear, 
		/// Subcategory the panel. If you use non-existing tab or panel names, 
		/// new tabs/panels will automatically be created.
		public GetDeckSectionProperties()
			: base("Get Deck Section Properties", "GtDckSctnPrprts",
				"CSiAPIv1.SapModel.PropArea.GetDeck(). Retrieves property data for a deck section.",
				"Kudu", "?Get")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }

        public override GH_Exposure Exposure => GH_Exposure.secondary;
        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{

            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
        }

		/// <summary>
		/// Registers all the output parameters for this component.
		/// </summary>
		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
            // Because failed calls are filtered out below, this list only ever holds zeros, one
            // per reported deck.
            pManager.AddIntegerParameter("Ret", "R", "Returns zero if the property data is successfully retrieved; otherwise it returns a nonzero value.", GH_ParamAccess.list);
            pManager.AddTextParameter("Name", "N", "The name of an existing deck property.", GH_ParamAccess.list);
            pManager.AddGenericParameter("DeckType", "DT", "This is one of the items in the eDeckType enumeration.", GH_ParamAccess.list);
            pManager.AddGenericParameter("ShellType", "ST", "This is one of the items in the eShellType enumeration.", GH_ParamAccess.list);
            pManager.AddTextParameter("MatProp", "MP", "The name of the material property for the area property. This item does not apply when ShellType is Layered.", GH_ParamAccess.list);
            pManager.AddNumberParameter("Thickness", "T", "The membrane thickness. [L] This item does not apply when ShellType is Layered.", GH_ParamAccess.list);
            pManager.AddIntegerParameter("color", "c", "The display color assigned to the property.", GH_ParamAccess.list);
            pManager.AddTextParameter("notes", "n", "The notes, if any, assigned to the property.", GH_ParamAccess.list);
            pManager.AddTextParameter("GUID", "G", "The GUID (global unique identifier), if any, assigned to the property.", GH_ParamAccess.list);
        }
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
        }
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
            // The unit reset is skipped when Utilities reports no attached model.
            if (Utilities.IsAttached()) Utilities.SetSapModelTempPresentUnits();
        }
        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
		{

            bool inRun = false;
            if (!DA.GetData(0, ref inRun)) { return; }
            if (!inRun) { return; }

            if (!Utilities.SetConversionFactors()) { return; }

            #region WrapperBody
            #region Inputs
            int AreaCount = 0;
            string[] pname = null;
            // This returns the names of area properties in general, not only decks; the filter on
            // GetDeck's return code decides which ones reach the outputs.
            Utilities.SapModel.PropArea.GetNameList(ref AreaCount, ref pname, 0);
            // These variables live outside the loop and are overwritten by each GetDeck call
            // through ref; a call that fails leaves stale values from the previous name, which is
            // why results are copied only when retCode is zero.
            eDeckType DeckType = eDeckType.Filled;
            eShellType ShellType = eShellType.Membrane;
            string MatProp = null;
            double Thickness = 0;
            int color = 0;
            string notes = null;
            string GUID = null;
            #endregion

            #region API Call

            List<int> ret = new List<int>();
            List<string> Name = new List<string>();
            List<string> DeckTypeOut = new List<string>();
            List<string> ShellTypeOut = new List<string>();
            List<string> MatPropOut = new List<string>();
            List<double> ThicknessOut = new List<double>();
            List<int> colorOut = new List<int>();
            List<string> notesOut = new List<string>();
            List<string> guidOut = new List<string>();
            // If GetNameList returns a count of zero, the loop does not run and every output is an
            // empty list.
            for (int ii = 0; ii < AreaCount; ii++)
            {
                int retCode = 0;
                retCode = Utilities.SapModel.PropArea.GetDeck(pname[ii], ref DeckType, ref ShellType, ref MatProp, ref Thickness, ref color, ref notes, ref GUID);
                // ShellTypeR stays null for any eShellType member other than the four tested
                // below, and that null is what is added to the ShellType output.
                string ShellTypeR = null;
                if (ShellType == eShellType.ShellThin) ShellTypeR = "ShellThin";
                else if(ShellType == eShellType.ShellThick) ShellTypeR = "ShellThick";
                else if(ShellType == eShellType.Membrane) ShellTypeR = "Membrane";
                else if(ShellType == eShellType.Layered) ShellTypeR = "Layered";
                // Skipping nonzero codes keeps the nine lists aligned. For example, if three names
                // are listed and only the second fails, each output has two entries, for the first
                // and third names.
                if (retCode == 0) { 
                    ret.Add(retCode);
                    Name.Add(pname[ii]);
                    // ToString gives the enum member name, so the initial value would appear as
                    // "Filled".
                    DeckTypeOut.Add(DeckType.ToString());
                    ShellTypeOut.Add(ShellTypeR);
                    MatPropOut.Add(MatProp);
                    ThicknessOut.Add(Thickness);
                    colorOut.Add(color);
                    notesOut.Add(notes);
                    guidOut.Add(GUID);
                    // CheckRet is only reached with a zero code here, so failed calls never pass
                    // through it.
                    Utilities.CheckRet(retCode);
                }
            }
            #endregion

            #region Outputs from API Call
            // SetDataList is called for every output even when nothing was collected, so
            // downstream components receive empty lists rather than stale data.
            DA.SetDataList(0, ret);
            DA.SetDataList(1,Name);
            DA.SetDataList(2, DeckTypeOut);
            DA.SetDataList(3, ShellTypeOut);
            DA.SetDataList(4, MatPropOut);
            DA.SetDataList(5, ThicknessOut);
            DA.SetDataList(6, colorOut);
            DA.SetDataList(7, notesOut);
            DA.SetDataList(8, guidOut);
            #endregion

            #endregion

        }

		/// <summary>
		/// Provides an Icon for the component.
		/// </summary>
		protected override System.Drawing.Bitmap Icon
		{
			get
			{
                // MakeTransparent with no argument uses the bitmap's own colour, read from its
                // corner pixel, as the transparent one.
                var bitmap = Properties.Resources.DefineDeckSections;
                bitmap.MakeTransparent();
                return bitmap;
            }
		}

		/// <summary>
		/// Gets the unique ID for this component. Do not change this ID after release.
		/// </summary>
		public override Guid ComponentGuid
		{
			get { return new Guid("8b541d9b-1778-485f-8b51-84ae1df625af"); }
		}
    }
}
