/*
 * Grasshopper component that deletes one named item from the attached model, choosing the API
 * collection by the integer ObjectType input. ObjectType values 0 to 26 each map to one
 * collection's delete call. Only values 18 to 23 also pass ItemType, cast to eItemType, so the
 * name can refer to an object, a group or the current selection. Both integer inputs are built by
 * the static helpers below, with named values and a persistent default of 0.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;

namespace Kudu.View
{
	public class Delete : GH_Component
	{
		public Delete() : base("Delete", "Dlt", "CSiAPIv1.SapModel._.Delete().", "Kudu", "#Edit") { }
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
			pManager.AddTextParameter("Name", "N", "The name of an existing object or group depending on the value of the ItemType item.", GH_ParamAccess.item);
			// Registered through Params at fixed indices instead of pManager, so the custom
			// Param_Integer instances with their named-value menus become inputs 2 and 3.
			Params.RegisterInputParam(ItemType(), 2);
			Params.RegisterInputParam(ObjectType(), 3);

			pManager[2].Optional = true;
			pManager[3].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddIntegerParameter("Ret", "R", "Returns zero if the object is successfully deleted, otherwise it returns a nonzero value.", GH_ParamAccess.item);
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
			bool runMe = false;
			if (!DA.GetData("Run?", ref runMe)) return;
			if (!runMe) return;
			if (!Utilities.IsAttached()) return;

			string Name = null;
			// Both default to 0, matching the persistent data of the helper parameters: Object for
			// ItemType and GridSys for ObjectType.
			int ItemType = 0;
			int ObjectType = 0;
			DA.GetData("Name", ref Name);
			DA.GetData("ItemType", ref ItemType);
			DA.GetData("ObjectType", ref ObjectType);

			// Stays -1 if ObjectType is outside 0 to 26, because no case matches; that value then
			// goes to CheckRet and the output.
			int Ret = -1;

			switch (ObjectType)
			{
				case 0:
					Ret = Utilities.SapModel.GridSys.Delete(Name);
					break;
				case 1:
					Ret = Utilities.SapModel.PropMaterial.Delete(Name);
					break;
				case 2:
					Ret = Utilities.SapModel.LoadPatterns.Delete(Name);
					break;
				case 3:
					Ret = Utilities.SapModel.RespCombo.Delete(Name);
					break;
				case 4:
					Ret = Utilities.SapModel.LoadCases.Delete(Name);
					break;
				case 5:
					Ret = Utilities.SapModel.Func.Delete(Name);
					break;
				case 6:
					Ret = Utilities.SapModel.PropFrame.Delete(Name);
					break;
				case 7:
					Ret = Utilities.SapModel.PropLink.Delete(Name);
					break;
				case 8:
					Ret = Utilities.SapModel.PropArea.Delete(Name);
					break;
				case 9:
					Ret = Utilities.SapModel.PropTendon.Delete(Name);
					break;
				case 10:
					Ret = Utilities.SapModel.PropPointSpring.Delete(Name);
					break;
				case 11:
					Ret = Utilities.SapModel.PropLineSpring.Delete(Name);
					break;
				case 12:
					Ret = Utilities.SapModel.PropAreaSpring.Delete(Name);
					break;
				case 13:
					Ret = Utilities.SapModel.Diaphragm.Delete(Name);
					break;
				case 14:
					Ret = Utilities.SapModel.PierLabel.Delete(Name);
					break;
				case 15:
					Ret = Utilities.SapModel.SpandrelLabel.Delete(Name);
					break;
				case 16:
					Ret = Utilities.SapModel.GDispl.Delete(Name);
					break;
				case 17:
					Ret = Utilities.SapModel.ConstraintDef.Delete(Name);
					break;
				case 18:
					// For points, only DeleteSpecialPoint is called, not a general point delete.
					Ret = Utilities.SapModel.PointObj.DeleteSpecialPoint(Name, (CSiAPIv1.eItemType)ItemType);
					break;
				case 19:
					Ret = Utilities.SapModel.FrameObj.Delete(Name, (CSiAPIv1.eItemType)ItemType);
					break;
				case 20:
					Ret = Utilities.SapModel.LinkObj.Delete(Name, (CSiAPIv1.eItemType)ItemType);
					break;
				case 21:
					Ret = Utilities.SapModel.AreaObj.Delete(Name, (CSiAPIv1.eItemType)ItemType);
					break;
				case 22:
					Ret = Utilities.SapModel.CableObj.Delete(Name, (CSiAPIv1.eItemType)ItemType);
					break;
				case 23:
					Ret = Utilities.SapModel.TendonObj.Delete(Name, (CSiAPIv1.eItemType)ItemType);
					break;
				case 24:
					// The design strip collection sits under DesignConcreteSlab rather than
					// directly on SapModel.
					Ret = Utilities.SapModel.DesignConcreteSlab.DesignStrip.Delete(Name);
					break;
				case 25:
					Ret = Utilities.SapModel.GroupDef.Delete(Name);
					break;
				case 26:
					Ret = Utilities.SapModel.PropCable.Delete(Name);
					break;
			}

			Utilities.CheckRet(Ret);
			DA.SetData(0, Ret);
		}
		protected override Bitmap Icon
		{
			get
			{
				Bitmap Im = Properties.Resources.Delete;
				Im.MakeTransparent();
				return Im;
			}
		}
		public override Guid ComponentGuid
		{
			get { return new Guid("1d6bb58c-7a61-44d0-bc6c-82438c6d1110"); }
		}
		/// <summary>
		/// Static and free of instance state; it returns a new parameter on each call, so each
		/// registration gets its own object.
		/// </summary>
		internal static IGH_Param ItemType()
		{
			Param_Integer par_Integer = new Param_Integer();
			par_Integer.Name = "ItemType";
			par_Integer.NickName = "IT";
			par_Integer.Description = "This is one of the following items in the eItemType enumeration.";
			par_Integer.Access = GH_ParamAccess.item;
			par_Integer.Optional = true;
			Param_Integer iTEM = par_Integer;

			// The labels carry their numbers so users can see which integer the menu sends; these
			// values are cast straight to eItemType.
			iTEM.AddNamedValue("Object, 0", 0);
			iTEM.AddNamedValue("Group, 1", 1);
			iTEM.AddNamedValue("SelectedObjects, 2", 2);

			// Persistent data makes Object the value when nothing is connected; it is ignored
			// unless ObjectType is 18 to 23.
			iTEM.SetPersistentData(new object[] { 0 });

			return iTEM;
		}
		internal static IGH_Param ObjectType()
		{
			Param_Integer par_Integer = new Param_Integer();
			par_Integer.Name = "ObjectType";
			par_Integer.NickName = "OT";
			par_Integer.Description = "";
			par_Integer.Access = GH_ParamAccess.item;
			par_Integer.Optional = true;
			Param_Integer oBJECTTYPE = par_Integer;

			// The values must stay in step with the switch cases in SolveInstance, since only the
			// integer is passed on.
			oBJECTTYPE.AddNamedValue("GridSys, 0", 0);
			oBJECTTYPE.AddNamedValue("PropMaterial, 1", 1);
			oBJECTTYPE.AddNamedValue("LoadPatterns, 2", 2);
			oBJECTTYPE.AddNamedValue("RespCombo, 3", 3);
			oBJECTTYPE.AddNamedValue("LoadCases, 4", 4);
			oBJECTTYPE.AddNamedValue("Func, 5", 5);
			oBJECTTYPE.AddNamedValue("PropFrame, 6", 6);
			oBJECTTYPE.AddNamedValue("PropLink, 7", 7);
			oBJECTTYPE.AddNamedValue("PropArea, 8", 8);
			oBJECTTYPE.AddNamedValue("PropTendon, 9", 9);
			oBJECTTYPE.AddNamedValue("PropPointSpring, 10", 10);
			oBJECTTYPE.AddNamedValue("PropLineSpring, 11", 11);
			oBJECTTYPE.AddNamedValue("PropAreaSpring, 12", 12);
			oBJECTTYPE.AddNamedValue("Diaphragm, 13", 13);
			oBJECTTYPE.AddNamedValue("PierLabel, 14", 14);
			oBJECTTYPE.AddNamedValue("SpandrelLabel, 15", 15);
			oBJECTTYPE.AddNamedValue("GDispl, 16", 16);
			oBJECTTYPE.AddNamedValue("ConstraintDef, 17", 17);
			oBJECTTYPE.AddNamedValue("PointObj, 18", 18);
			oBJECTTYPE.AddNamedValue("FrameObj, 19", 19);
			oBJECTTYPE.AddNamedValue("LinkObj, 20", 20);
			oBJECTTYPE.AddNamedValue("AreaObj, 21", 21);
			oBJECTTYPE.AddNamedValue("CableObj, 22", 22);
			oBJECTTYPE.AddNamedValue("TendonObj, 23", 23);
			oBJECTTYPE.AddNamedValue("DesignStrip, 24", 24);
			oBJECTTYPE.AddNamedValue("GroupDef, 25", 25);
			oBJECTTYPE.AddNamedValue("PropCable, 26", 26);

			// Defaults to 0, so an unconnected ObjectType deletes a grid system with the given
			// name.
			oBJECTTYPE.SetPersistentData(new object[] { 0 });

			return oBJECTTYPE;
		}
	}
}
