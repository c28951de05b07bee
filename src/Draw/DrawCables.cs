/*
 * Adds one cable object to the attached SAP model from a Rhino line. BeforeSolveInstance registers
 * the component with Utilities and sets conversion factors. SolveInstance checks Run and the model
 * attachment, then scales the line into model units and sends its end coordinates to
 * CableObj.AddByCoord. It then outputs Ret, the assigned name and, only on success, the line
 * restored to document units.
 */
using CSiAPIv1;
using Grasshopper.Kernel;
using Rhino.DocObjects;
using Rhino.Geometry;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Kudu.Draw
{
    public class DrawCables : GH_Component
    {
        public DrawCables()
          : base("Draw Cables", "DrwCbls", "CSiAPIv1.SapModel.CableObj.AddByCoord(). Adds a new cable object whose end points are at the specified coordinates.", "Kudu", "&Draw")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }

        /// <summary>
        /// Secondary exposure places this component in the second group of the Draw tab, below the
        /// frame component.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // With Run left at its false default, the component reads nothing else and adds no
            // cable.
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
            pManager.AddLineParameter("Line", "L", "Line", GH_ParamAccess.item);
            pManager.AddTextParameter("PropName", "PN", "This is Default, None, or the name of a defined cable section property. If it is Default, the program assigns a default section property to the cable object. If it is None, no section property is assigned to the cable object. If it is the name of a defined cable section property, that property is assigned to the cable object.", GH_ParamAccess.item, "Default");
            pManager.AddTextParameter("UserName", "UN", "This is an optional user specified name for the cable object. If a UserName is specified and that name is already used for another cable object, the program ignores the UserName.", GH_ParamAccess.item);
            pManager.AddTextParameter("CSys", "CS", "The name of the coordinate system in which the cable object end point coordinates are defined.", GH_ParamAccess.item, "Global");

            // An unconnected PropName becomes "Default" and an unconnected CSys becomes "Global".
            // An unconnected UserName remains null, so the program picks the name.
            pManager[2].Optional = true;
            pManager[3].Optional = true;
            pManager[4].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Ret", "R", "Returns zero if the cable object is successfully added, otherwise it returns a nonzero value.", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "This is the name that the program ultimately assigns for the cable object. If no userName is specified, the program assigns a default name to the cable object. If a userName is specified and that name is not used for another frame, cable or tendon object, the userName is assigned to the cable object, otherwise a default name is assigned to the cable object.", GH_ParamAccess.item);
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
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool Run = false;
            if (!DA.GetData(0, ref Run)) { return; }
            // Each solve with Run true adds a further cable, so recomputing the definition repeats
            // the call.
            if (!Run) { return; }

            // The method stops before reading geometry when Utilities.IsAttached reports false,
            // leaving every output unset.
            if (!Utilities.IsAttached()) { return; }

            Line Line = new Line();
            string Name = null;
            string PropName = null;
            string UserName = null;
            string CSys = null;

            if (!DA.GetData(1, ref Line)) { return; }
            DA.GetData(2, ref PropName);
            DA.GetData(3, ref UserName);
            DA.GetData(4, ref CSys);

            // The line is scaled about the origin into model units. With a factor of 0.001, end
            // (2000,0,0) becomes (2,0,0) before its coordinates are read.
            Line.Transform(Transform.Scale(new Point3d(0, 0, 0), Utilities.GetConversionFactor(Utilities.Unit.AbsoluteDistance)));
            double X1 = Line.FromX;
            double Y1 = Line.FromY;
            double Z1 = Line.FromZ;
            double X2 = Line.ToX;
            double Y2 = Line.ToY;
            double Z2 = Line.ToZ;

            // The assigned name comes back through the ref argument Name. The other arguments are
            // passed as read, including a null UserName.
            int Ret = Utilities.SapModel.CableObj.AddByCoord(X1, Y1, Z1, X2, Y2, Z2, ref Name, PropName, UserName, CSys);
            Utilities.CheckRet(Ret);

            DA.SetData(0, Ret);
            DA.SetData(1, Name);
            // The Line output is cleared first, so a failed add shows Ret and Name but no
            // geometry.
            DA.SetData(2, null);
            if (Ret == 0)
            {
                // Dividing by the same factor restores the original coordinates, so (2,0,0) goes
                // back to (2000,0,0).
                Line.Transform(Transform.Scale(new Point3d(0, 0, 0), 1 / Utilities.GetConversionFactor(Utilities.Unit.AbsoluteDistance)));
                DA.SetData(2, Line);
            }
        }

        protected override Bitmap Icon
        {
            get
            {
                Bitmap Icon = Kudu.Properties.Resources.DrawTendons;
                Icon.MakeTransparent();
                return Icon;
            }
        }

        /// <summary>
        /// This GUID is how saved Grasshopper definitions refer to this component, so it must stay
        /// fixed.
        /// </summary>
        public override Guid ComponentGuid
          => new Guid("0b04c7a0-8f87-49c7-a3fb-fbb04b7e9654");
    }
}
