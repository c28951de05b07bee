using System;
using Grasshopper.Kernel;
using CSiAPIv1;

namespace Kudu.Display
{
    /// <summary>
    /// Grasshopper node that lists every database table of the attached model as four parallel
    /// lists, plus the table count and the API return code.
    /// </summary>
    public class GetAllTables : GH_Component
    {
        /// <summary>
        /// Each implementation of GH_Component must provide a public 
        /// constructor without any arguments.
        /// Category represents the Tab in which the component will appear, 
        /// Subcategory the panel. If you use non-existing tab or panel names, 
        /// new tabs/panels will automatically be created.
        /// </summary>
        public GetAllTables()
          : base("Get All Tables", "GetAllTbls", "CSiAPIv1.SapModel.DatabaseTables.GetAllTables().", "Kudu", ":Display")
        {
        }

        /// <summary>
        /// Places the node in the fourth exposure group of the Display panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.quarternary;

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Defaults to false, so a newly placed node does not query the model until Run is set.
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Ret", "R", "Returns 0 if the function executes correctly, otherwise returns nonzero.", GH_ParamAccess.item);
            pManager.AddIntegerParameter("NumberTables", "NT", "Returned Item: The number of tables that are currently available for display.", GH_ParamAccess.item);
            pManager.AddTextParameter("TableKey", "TK", "Returned Item: A list of the table keys for the available tables.", GH_ParamAccess.item);
            pManager.AddTextParameter("TableName", "TN", "Returned Item: A list of the table names for the available tables.", GH_ParamAccess.item);
            // Codes run from 0 to 3; higher values allow more import.
            pManager.AddTextParameter("ImportType", "IT", "Returned Item: This is either 0, 1, 2 or 3 indicating the import type for the table. 0. not importable; 1. importable but not interactively importable; 2. importable and interactively importable when the model is unlocked; 3. importable and interactively importable when the model is unlocked and locked.", GH_ParamAccess.item);
            pManager.AddBooleanParameter("IsEmpty", "IE", "Returned Item: False means data is available in the model to fill the table. True means there is no data in the model to fill the table.", GH_ParamAccess.item);
        }

        /// <summary>
        /// This method overrides the default Grasshopper behavior at the beginning of
        /// SolveInstance, but before any of the functions in the
        /// GetData and SetData classes are called. Both classes are instantiated inside
        /// SolveInstance so this is the absolute first thing that gets called when you
        /// press a "Play", ie when the component runs and before it requests input data.
        /// This function is commonly used to detect which component is run and to affect
        /// changes upstream before new data is requested by the runtime environment.
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            // This runs before SolveInstance reads any input, so the shared utilities already
            // point at this component during the query.
            Utilities.SetGH_ActiveObject(this);
        }

        /// <summary>
        /// This function is completely analogous to the BeforeSolveInstance function, except it 
        /// overrides the function that gets called right when the component finishes solving, and 
        /// after it has assigned its output. This is often used to clean up temporary variables, 
        /// affect changes downstream after the component has been run, or to notify the user that a 
        /// component has succeeded or failed    
        /// </summary>
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">
        /// The DA object is used to retrieve from inputs parameters and 
        /// to store in outputs parameters.
        /// </param>
        protected override void SolveInstance(Grasshopper.Kernel.IGH_DataAccess DA)
        {
            bool run = false;
            // If the Run input cannot be read, the node exits and sets no outputs.
            if (!DA.GetData(0, ref run))
                return;
            // Run defaults to false, so the model is only queried while the toggle is on.
            // Otherwise every upstream recompute would query it.
            if (!run)
                return;
            // With no attached model the node returns before any SetData call, so every output
            // stays empty rather than showing stale values.
            if (!Utilities.IsAttached())
                return;

            int NumberTables = 0;
            string[] TableKey = { };
            string[] TableName = { };
            int[] ImportType = { };
            bool[] IsEmpty = { };

            // The four arrays are parallel, so the same index in each describes one table. They
            // start empty so that each ref argument holds a real array before the call.
            int ret = Utilities.SapModel.DatabaseTables.GetAllTables(ref NumberTables, ref TableKey, ref TableName, ref ImportType, ref IsEmpty);
            // The return code is checked here but still written to Ret below, so a nonzero value
            // reaches the output and does not stop the remaining lists from being set.
            Utilities.CheckRet(ret);
            DA.SetData(0, (object)ret);
            DA.SetData(1, (object)NumberTables);
            DA.SetDataList(2, (System.Collections.IEnumerable)TableKey);
            DA.SetDataList(3, (System.Collections.IEnumerable)TableName);
            DA.SetDataList(4, (System.Collections.IEnumerable)ImportType);
            DA.SetDataList(5, (System.Collections.IEnumerable)IsEmpty);
            return;

        }

        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                var img = Kudu.Properties.Resources.DisplayShowTables;
                // MakeTransparent runs on every Icon read and changes the bitmap that the resource
                // accessor returns.
                img.MakeTransparent();
                return img;
            }
        }

        /// <summary>
        /// Each component must have a unique Guid to identify it. 
        /// It is vital this Guid doesn't change otherwise old ghx files 
        /// that use the old ID will partially fail during loading.
        /// </summary>
        public override Guid ComponentGuid
        {
            // This value must stay fixed. Saved definitions find the component by it, and changing
            // it breaks loading of existing files.
            get { return new Guid("265b231a-63b6-4c13-bdfd-3b2bb0450f65"); }
        }
    }
}
