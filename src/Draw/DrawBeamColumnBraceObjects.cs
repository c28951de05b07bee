/*
 * Adds one frame object to the attached SAP model from a Rhino line. BeforeSolveInstance registers
 * the component with Utilities and sets the conversion factors that SolveInstance then reads.
 * SolveInstance scales the line into model units, passes its end coordinates to
 * FrameObj.AddByCoord, and writes Ret, the assigned name and the line back in document units.
 * AfterSolveInstance then calls Utilities.SetSapModelTempPresentUnits.
 */
using CSiAPIv1;
using Grasshopper.Kernel;
using Rhino;
using Rhino.Geometry;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Kudu.Draw
{
    public class DrawBeamColumnBraceObjects : GH_Component
    {
        public DrawBeamColumnBraceObjects()
          : base("Draw Beam/ Column/ Brace Objects", "DrwBmClmnBrcObjcts", "CSiAPIv1.SapModel.FrameObj.AddByCoord(). Adds a new frame object whose end points are at the specified coordinates.", "Kudu", "&Draw")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Run defaults to false, so a newly placed component changes nothing in the model
            // until it is switched on.
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
            pManager.AddLineParameter("Line", "L", "Line", GH_ParamAccess.item);
            pManager.AddTextParameter("PropName", "PN", "This is Default, None, or the name of a defined frame section property. If it is Default, the program assigns a default section property to the frame object. If it is None, no section property is assigned to the frame object. If it is the name of a defined frame section property, that property is assigned to the frame object.", GH_ParamAccess.item, "Default");
            pManager.AddTextParameter("UserName", "UN", "This is an optional user specified name for the frame object. If a UserName is specified and that name is already used for another frame object, the program ignores the UserName.", GH_ParamAccess.item);
            pManager.AddTextParameter("CSys", "CS", "The name of the coordinate system in which the frame object end point coordinates are defined.", GH_ParamAccess.item, "Global");

            // When unconnected, PropName falls back to "Default" and CSys to "Global". UserName
            // has no default and stays null, which leaves naming to the program.
            pManager[2].Optional = true;
            pManager[3].Optional = true;
            pManager[4].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Ret", "R", "Returns zero if the frame object is successfully added, otherwise it returns a nonzero value.", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "This is the name that the program ultimately assigns for the frame object. If no userName is specified, the program assigns a default name to the frame object. If a userName is specified and that name is not used for another frame, cable or tendon object, the userName is assigned to the frame object, otherwise a default name is assigned to the frame object.", GH_ParamAccess.item);
            pManager.AddLineParameter("Line", "L", "Line", GH_ParamAccess.item);
        }

        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
            if (!Utilities.SetConversionFactors()) { return; }
        }

        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
            Utilities.SetSapModelTempPresentUnits();
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool Run = false;
            // Every solve with Run true calls AddByCoord again, so each recompute adds another
            // frame object. When Run is false or cannot be read, no output is set at all.
            if (!DA.GetData(0, ref Run)) { return; }
            if (!Run) { return; }

            Line Line = new Line();
            string Name = null;
            string PropName = null;
            string UserName = null;
            string CSys = null;

            // The line is the one required geometry input, and the method returns before touching
            // the model if it is missing.
            if (!DA.GetData(1, ref Line)) { return; }
            DA.GetData(2, ref PropName);
            DA.GetData(3, ref UserName);
            DA.GetData(4, ref CSys);

            // Line is a struct, so this scales only the local copy, about the origin, by the
            // absolute-distance factor. For example, a factor of 1000 turns end (1,2,3) into
            // (1000,2000,3000).
            Line.Transform(Transform.Scale(new Point3d(0, 0, 0), Utilities.GetConversionFactor(Utilities.Unit.AbsoluteDistance)));
            double X1 = Line.FromX;
            double Y1 = Line.FromY;
            double Z1 = Line.FromZ;
            double X2 = Line.ToX;
            double Y2 = Line.ToY;
            double Z2 = Line.ToZ;

            // Name is passed by ref and receives the name the model actually assigned, which can
            // differ from UserName.
            int Ret = Utilities.SapModel.FrameObj.AddByCoord(X1, Y1, Z1, X2, Y2, Z2, ref Name, PropName, UserName, CSys);
            Utilities.CheckRet(Ret);

            DA.SetData(0, Ret);
            DA.SetData(1, Name);
            // Clearing the line first leaves the Line output empty when Ret is nonzero, while Ret
            // and Name are still reported.
            DA.SetData(2, null);
            if (Ret == 0)
            {
                // Scaling by the reciprocal undoes the earlier scale, so (1000,2000,3000) returns
                // to (1,2,3) and the output matches the input line.
                Line.Transform(Transform.Scale(new Point3d(0, 0, 0), 1 / Utilities.GetConversionFactor(Utilities.Unit.AbsoluteDistance)));
                DA.SetData(2, Line);
            }
        }

        protected override Bitmap Icon
        {
            get
            {
                Bitmap Icon = Kudu.Properties.Resources.DrawBeamColumnBraceObjects;
                Icon.MakeTransparent();
                return Icon;
            }
        }
        
        /// <summary>
        /// Grasshopper finds this component in saved definitions by this fixed GUID, so changing it
        /// stops existing files from loading it.
        /// </summary>
        public override Guid ComponentGuid
          => new Guid("0830573f-8b63-4e75-8fd9-8d7ca6c0bc96");
    }
}
