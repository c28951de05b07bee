/*
 * Reads, from the attached model, the names of the groups that one object belongs to. The object
 * can be a point, frame, cable, tendon, area, solid or link object, chosen by an integer input.
 * SolveInstance does nothing until the Run? toggle is true and Utilities.IsAttached() returns
 * true. It then dispatches on the object type to the GetGroupAssign of the matching SapModel
 * object collection. The return code, the echoed name, the group count and the group names go to
 * the four outputs in that order. ObjectTypeParameter builds the ObjectType input instead of
 * pManager, which is how it gets named values and a persistent default.
 */
using Grasshopper.Kernel;
using Rhino.Geometry;
using System;
using System.Linq;

namespace Kudu.Get
{
    public class GetObjectGroupAssigns : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the GetObjectGroupAssigns class.
        /// </summary>
        public GetObjectGroupAssigns()
          : base("Get Object Group Assigns", "GtObjctGrpAssgns",
            "CSiAPIv1.SapModel._.GetGroup()",
            "Kudu", "?Get")
        { }

        /// <summary>
        /// Places the component in the fifth section of the Kudu "?Get" panel; GetObjectsInGroup
        /// and GetPiers sit in the fourth and third sections.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.quinary;

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);

            pManager.AddTextParameter("Name", "N",
              "The name of an existing object.",
              GH_ParamAccess.item);

            // Registered at index 2 through Params, so the Param_Integer built by
            // ObjectTypeParameter keeps its named values and default of 0; SolveInstance reads it
            // as input 2.
            Params.RegisterInputParam(ObjectTypeParameter(), 2);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Ret", "R",
              "Returns zero if the data is successfully retrieved, otherwise it returns a nonzero value.",
              GH_ParamAccess.item);

            pManager.AddTextParameter("Name", "N",
              "The name of an existing object.",
              GH_ParamAccess.item);

            pManager.AddIntegerParameter("NumberGroups", "NG",
              "The number of group names retrieved.",
              GH_ParamAccess.item);

            pManager.AddTextParameter("GroupName", "GN",
              "This is a list of the names of the groups to which the object is assigned.",
              GH_ParamAccess.list);
        }

        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            // Grasshopper calls this once per solution before any SolveInstance iteration, so the
            // component is handed to Utilities before the first iteration runs.
            Utilities.SetGH_ActiveObject(this);
        }

        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool runIt = false;
            // A missing or false Run? value, or no attached model, ends the iteration with no
            // outputs set.
            if (!DA.GetData(0, ref runIt)) { return; }
            if (!runIt) { return; }
            if (!Utilities.IsAttached()) { return; }

            string name = null;

            int numberGroups = 0;
            // Starts as an empty array so the final ToList has an array to convert when no
            // GetGroupAssign call is made.
            string[] groupName = { };
            int objectType = 0;

            // Stays -1 when objectType matches no case; with the default 0, for example, no API
            // call is made and the outputs are -1, the name, 0 and an empty list.
            int ret = -1;

            if (!DA.GetData(1, ref name)) { return; }
            // The result of GetData is not checked, so a failed read leaves objectType at 0.
            DA.GetData(2, ref objectType);

            // Each value from 1 to 7 makes the same GetGroupAssign call on a different object
            // collection, in the order of the named values set in ObjectTypeParameter; any other
            // value, such as 0 or 8, skips every case.
            switch (objectType)
            {
                case 1:
                    ret = Utilities.SapModel.PointObj.GetGroupAssign(name, ref numberGroups, ref groupName);
                    break;
                case 2:
                    ret = Utilities.SapModel.FrameObj.GetGroupAssign(name, ref numberGroups, ref groupName);
                    break;
                case 3:
                    ret = Utilities.SapModel.CableObj.GetGroupAssign(name, ref numberGroups, ref groupName);
                    break;
                case 4:
                    ret = Utilities.SapModel.TendonObj.GetGroupAssign(name, ref numberGroups, ref groupName);
                    break;
                case 5:
                    ret = Utilities.SapModel.AreaObj.GetGroupAssign(name, ref numberGroups, ref groupName);
                    break;
                case 6:
                    ret = Utilities.SapModel.SolidObj.GetGroupAssign(name, ref numberGroups, ref groupName);
                    break;
                case 7:
                    ret = Utilities.SapModel.LinkObj.GetGroupAssign(name, ref numberGroups, ref groupName);
                    break;
            }
            
            // Also receives -1 when no case matched, not only a code returned by the model.
            Utilities.CheckRet(ret);

            DA.SetData(0, ret);
            DA.SetData(1, name);
            DA.SetData(2, numberGroups);
            DA.SetDataList(3, groupName.ToList());
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // MakeTransparent with no color argument makes the bitmap's lower-left pixel color
                // transparent.
                System.Drawing.Bitmap BMP = Properties.Resources.DefineGroupDefinitions;
                BMP.MakeTransparent();
                return BMP;
            }
        }

        public override Guid ComponentGuid
        {
            // Must stay fixed, because saved Grasshopper definitions find this component by this
            // GUID.
            get { return new Guid("3914c25e-59bc-4819-9f7b-b1a3fb18a45a"); }
        }

        /// <summary>
        /// Builds the optional ObjectType input: named values 1 to 7 label the object kinds, and
        /// persistent data of 0 is the value used when nothing is connected. It is internal and
        /// static, so other components in the assembly can call it.
        /// </summary>
        internal static IGH_Param ObjectTypeParameter()
        {
            Grasshopper.Kernel.Parameters.Param_Integer IP = new Grasshopper.Kernel.Parameters.Param_Integer();

            IP.Name = "ObjectType";
            IP.NickName = "OT";
            IP.Description = "";
            IP.Access = GH_ParamAccess.item;
            IP.Optional = true;

            Grasshopper.Kernel.Parameters.Param_Integer Param = IP;

            Param.AddNamedValue("PointObj, 1", 1);
            Param.AddNamedValue("FrameObj, 2", 2);
            Param.AddNamedValue("CableObj, 3", 3);
            Param.AddNamedValue("TendonObj, 4", 4);
            Param.AddNamedValue("AreaObj, 5", 5);
            Param.AddNamedValue("SolidObj, 6", 6);
            Param.AddNamedValue("LinkObj, 7", 7);
            Param.SetPersistentData(new object[] { 0 });
            return Param;
        }
    }
}
