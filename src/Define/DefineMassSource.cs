/*
 * Grasshopper component that sets the mass source of the attached CSi model. When Run is true and
 * a model is attached, it reads three inclusion flags and two parallel lists of load pattern names
 * and scale factors. It converts the lists to arrays and passes them, with the pattern count, to
 * PropMaterial.SetMassSource_1. The return code goes to Utilities.CheckRet and to the single Ret
 * output.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CSiAPIv1;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

namespace Kudu.Define
{
    public class DefineMassSource : GH_Component
    {
        public DefineMassSource() : base("Define Mass Source", "DfnMssSrc", "CSiAPIv1.SapModel.cPropMaterial.SetMassSource_1(). Sets the mass source for the model.", "Kudu", "%Define")
        {
        }

        public override GH_Exposure Exposure => GH_Exposure.senary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
			//Run componenent
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
			
			//CSiAPIv1 method
            pManager.AddBooleanParameter("IncludeElements", "IE", "", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("IncludeAddedMass ", "IAM", "", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("IncludeLoads ", "IL", "", GH_ParamAccess.item, true);
            // LoadPat and SF are list inputs read as parallel arrays, so the nth scale factor
            // applies to the nth pattern name.
            pManager.AddTextParameter("LoadPat ", "LP", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("SF ", "SF", "", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Ret", "R", "", GH_ParamAccess.item);
        }
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
        }
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool _run = false;
            
			// SolveInstance produces no Ret when Run is false or unreadable, or when no model is
			// attached.
			if (!DA.GetData(0, ref _run))		{			return;		}			if (!_run)		{			return;		}			if (!Utilities.IsAttached())		{			return;		}
            
			bool IncludeElements = false;
			bool IncludeAddedMass = false;
			bool IncludeLoads = false;
			int numberPat = 0;
			string[] LoadPat = new string[0];
			double[] SF = new double[0];
			
			DA.GetData(1, ref IncludeElements);
			DA.GetData(2, ref IncludeAddedMass);
			DA.GetData(3, ref IncludeLoads);
			List<string> loadPatList = new List<string>();
			List<double> sFList = new List<double>();
			DA.GetDataList(4, loadPatList);
			DA.GetDataList(5, sFList);
			// The pattern count comes from the LoadPat list alone. For example, three names and
			// three factors give numberPat 3, and the SF array is passed as given.
			numberPat = loadPatList.Count;
			LoadPat = loadPatList.ToArray();
			SF = sFList.ToArray();
			
			// The flags and arrays go by ref because the API signature takes them that way; their
			// values after the call are not read.
			int ret = Utilities.SapModel.PropMaterial.SetMassSource_1(ref IncludeElements, ref IncludeAddedMass, ref IncludeLoads, numberPat, ref LoadPat, ref SF);
			
			Utilities.CheckRet(ret);
			
			DA.SetData(0, ret);
        }
        protected override Bitmap Icon
        {
            get
            {
                Bitmap bitmap = Properties.Resources.DrawJointObjects;
                bitmap.MakeTransparent();
                return bitmap;
            }
        }
        public override Guid ComponentGuid
        {
            // This fixed GUID identifies the component in saved definitions, so changing it would
            // break existing documents.
            get { return new Guid("9b7f392e-5cdb-4cac-938d-ca2daaf35bdf"); }
        }
    }
}
