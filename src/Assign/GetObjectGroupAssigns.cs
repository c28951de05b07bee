/*
 * Grasshopper component that adds objects to, or removes them from, a named group in the attached
 * CSi model. When Run is true and a model is attached, SolveInstance requires Name and GroupName
 * and calls SetGroupAssign with the same arguments on the point, frame, area, link, cable and
 * tendon collections. It folds their return codes into one Ret value and echoes GroupName on a
 * second output.
 */
using CSiAPIv1;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Kudu.Properties;
using System;
using System.Drawing;
using System.Linq;

namespace Kudu.Assign
{
    public class GetObjectGroupAssigns : GH_Component
    {
        public GetObjectGroupAssigns() : base("Assign Objects To Group", "AssgnObjctsToGrp", "CSiAPIv1.SapModel._.SetGroup(). Adds/removes objects to/from a specified group.", "Kudu", "+Assign")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Run defaults to false, so no API call is made until the user sets it true; Remove
            // likewise defaults to adding.
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
            pManager.AddTextParameter("Name", "N", "The name of an existing object or group depending on the value of the ItemType item.", GH_ParamAccess.item);
            pManager.AddTextParameter("GroupName", "GN", "The name of an existing group to which the assignment is made.", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Remove", "R", "Remove", GH_ParamAccess.item, false);
            // ItemType comes from the factory below so it carries named values, and it is inserted
            // at index 4, the slot SolveInstance reads.
            Params.RegisterInputParam(ItemType(), 4);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Ret", "R", "Returns zero if the group assignment is successful, otherwise it returns a nonzero value.", GH_ParamAccess.item);
            pManager.AddTextParameter("GroupName", "GN", "The name of an existing group to which the assignment is made.", GH_ParamAccess.item);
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
            bool run = false;
            if (!DA.GetData(0, ref run))
            {
                return;
            }
            if (!run)
            {
                return;
            }
            if (!Utilities.IsAttached())
            {
                return;
            }
            string ObjName = null;
            string GroupName = null;
            bool Remove = false;
            int ItemMode = 0;
            // Name is required here even when ItemType is 2, although the ItemType description
            // says it is ignored in that case.
            if (!DA.GetData(1, ref ObjName))
            {
                return;
            }
            if (!DA.GetData(2, ref GroupName))
            {
                return;
            }
            DA.GetData(3, ref Remove);
            DA.GetData(4, ref ItemMode);
            // Starting at 1 and multiplying makes RetVal 0 if any of the six calls returns 0, and
            // nonzero only if every call does; for example, codes 0,1,1,1,1,1 give 0. Every call
            // runs whatever the earlier ones returned.
            int RetVal = 1;
            RetVal *= Utilities.SapModel.PointObj.SetGroupAssign(ObjName, GroupName, Remove, (eItemType)ItemMode);
            RetVal *= Utilities.SapModel.FrameObj.SetGroupAssign(ObjName, GroupName, Remove, (eItemType)ItemMode);
            RetVal *= Utilities.SapModel.AreaObj.SetGroupAssign(ObjName, GroupName, Remove, (eItemType)ItemMode);
            RetVal *= Utilities.SapModel.LinkObj.SetGroupAssign(ObjName, GroupName, Remove, (eItemType)ItemMode);
            RetVal *= Utilities.SapModel.CableObj.SetGroupAssign(ObjName, GroupName, Remove, (eItemType)ItemMode);
            RetVal *= Utilities.SapModel.TendonObj.SetGroupAssign(ObjName, GroupName, Remove, (eItemType)ItemMode);
            // CheckRet sees only the combined product, not the individual codes.
            Utilities.CheckRet(RetVal);
            DA.SetData(0, RetVal);
            // Echoing GroupName lets downstream components take it from here, so they are solved
            // after this assignment.
            DA.SetData(1, GroupName);
        }
        protected override Bitmap Icon
        {
            get
            {
                // Reuses the group-definitions icon; MakeTransparent makes its lower-left pixel
                // colour transparent.
                var bmp = Resources.DefineGroupDefinitions;
                bmp.MakeTransparent();
                return bmp;
            }
        }
        public override Guid ComponentGuid
        {
            // Grasshopper matches saved instances to this class by this GUID, so it has to stay
            // fixed.
            get { return new Guid("e2ae7ed0-8c44-4e50-88c6-5e34f320ae6e"); }
        }
        /// <summary>
        /// Same item-type mapping as the joint-load component: 0 Object, 1 Group, 2
        /// SelectedObjects, defaulting to 0.
        /// </summary>
        internal static IGH_Param ItemType()
        {
            var param = new Param_Integer()
            {
                Name = "ItemType",
                NickName = "IT",
                Description = "This is one of the following items in the eItemType enumeration. If this item is Objects, the object specified by the Name item is added or removed from the group specified by the GroupName item. If this item is Group, all objects in the group specified by the Name item are added or removed from the group specified by the GroupName item. If this item is SelectedObjects, all selected objects are added or removed from the group specified by the GroupName item and the Name item is ignored.",
                Access = GH_ParamAccess.item,
                Optional = true
            };
            param.AddNamedValue("Object, 0", 0);
            param.AddNamedValue("Group, 1", 1);
            param.AddNamedValue("SelectedObjects, 2", 2);
            param.SetPersistentData(0);
            return param;
        }
    }
}
