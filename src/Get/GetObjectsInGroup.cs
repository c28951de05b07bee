/*
 * Lists every object assigned to one group in the attached model, giving a type code and a name
 * for each object. SolveInstance waits for a true Run? toggle and an attached model, then reads
 * the group name. It makes a single GroupDef.GetAssignments call, which fills two parallel arrays.
 * The return code, echoed name, item count and the two lists go to the outputs in registration
 * order.
 */
using Grasshopper.Kernel;
using Rhino.Geometry;
using System;
using System.Linq;

namespace Kudu.Get
{
    public class GetObjectsInGroup : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the GetObjectsInGroup class.
        /// </summary>
        public GetObjectsInGroup()
          : base("Get Objects In Group", "GtObjctsInGrp",
            "CSiAPIv1.SapModel.GroupDef.GetAssignments()",
            "Kudu", "?Get")
        { }

        /// <summary>
        /// Places the component in the fourth section of the Kudu "?Get" panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.quarternary;

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);

            pManager.AddTextParameter("Name", "N",
              "The name of an existing object.",
              GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Ret", "R",
              "Returns zero if the data is successfully retrieved, otherwise it returns a nonzero value.",
              GH_ParamAccess.item);

            pManager.AddTextParameter("Name", "N",
              "The name of an existing group.",
              GH_ParamAccess.item);

            pManager.AddIntegerParameter("NumberItems", "NI",
              "The number of assignments made to the specified group.",
              GH_ParamAccess.item);

            // Parallel to ObjectName: the type code at each index belongs to the object name at
            // the same index.
            pManager.AddIntegerParameter("ObjectType", "OT",
              "This is a list that includes the object type of each item in the group. " +
                "1 = Point object, 2 = Frame object, 3 = Cable object, 4 = Tendon object, 5 = Area object, 6 = Solid object, 7 = Link object.",
              GH_ParamAccess.list);

            pManager.AddTextParameter("ObjectName", "ON",
              "This is a list that includes the name of each item in the group.",
              GH_ParamAccess.list);
        }

        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            // Called once before the SolveInstance iterations, so the component is handed to
            // Utilities before the first one runs.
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

            // Always overwritten by GetAssignments before it is output, so the initial 0 never
            // reaches output 0.
            int ret = 0;
            string name = null;

            int numberItems = 0;
            // Empty arrays give ToList an array to convert; if the call leaves them as they are,
            // both list outputs are empty.
            int[] objectType = { };
            string[] objectName = { };

            // A missing name ends the iteration before the API is called, leaving all outputs
            // unset.
            if (!DA.GetData(1, ref name)) { return; }
            
            ret = Utilities.SapModel.GroupDef.GetAssignments(name, ref numberItems, ref objectType, ref objectName);
            
            // The return code is passed on here and still goes to output 0 whatever its value.
            Utilities.CheckRet(ret);

            DA.SetData(0, ret);
            DA.SetData(1, name);
            DA.SetData(2, numberItems);
            DA.SetDataList(3, objectType.ToList());
            DA.SetDataList(4, objectName.ToList());

        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                System.Drawing.Bitmap BMP = Properties.Resources.DefineGroupDefinitions;
                BMP.MakeTransparent();
                return BMP;
            }
        }

        public override Guid ComponentGuid
        {
            // Must stay fixed, because saved Grasshopper definitions find this component by this
            // GUID.
            get { return new Guid("3914c25e-59bc-4819-9f7b-b1a3fb18a45d"); }
        }
    }
}
