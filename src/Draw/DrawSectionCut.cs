/*
 * Adds a quadrilateral section cut to the attached SAP model from the first four vertices of a
 * Brep. After the Run and attachment checks, SolveInstance scales the Brep into model units and
 * gathers its vertex coordinates into three parallel arrays. It then calls SectCut.AddQuad with
 * the given name and returns Ret, the name and, on success, the Brep scaled back.
 */
using CSiAPIv1;
using Grasshopper.Kernel;
using Rhino.Geometry;
using System;
using System.Drawing;
using System.Linq;

namespace Kudu.Draw
{
    public class DrawSectionCut : GH_Component
    {
        public DrawSectionCut()
          : base("Draw Section Cut", "DrwSctnCt", "CSiAPIv1.SapModel.SectCut.AddQuad(). Adds a new section cut object.", "Kudu", "&Draw")
        {
            Utilities.GetRhinoDocUnitSystemName();
        }

        /// <summary>
        /// Quinary exposure places this component in the fifth group of the Draw tab.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.quinary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
            // Name has no default and is not optional, so the section cut always needs an explicit
            // name.
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddBrepParameter("Area", "A", "Area", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Ret", "R", "Returns zero if the section cut object is successfully added, otherwise it returns a nonzero value.", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddBrepParameter("Area", "A", "Area", GH_ParamAccess.item);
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
            if (!Run) { return; }
            if (!Utilities.IsAttached()) { return; }

            string Name = null;
            Brep Area = new Brep();
            if (!DA.GetData(1, ref Name)) { return; }
            if (!DA.GetData(2, ref Area)) { return; }
            // Scales the Brep about the origin into model units, so the vertex coordinates read
            // below are already converted.
            Area.Transform(Transform.Scale(new Point3d(0, 0, 0), Utilities.GetConversionFactor(Utilities.Unit.AbsoluteDistance)));
            double[] X = new double[0];
            double[] Y = new double[0];
            double[] Z = new double[0];
            // Only the first four vertices in the Brep's own numbering are used as the quad
            // corners, in that order. The Brep needs at least four vertices, and any extra ones
            // are ignored.
            for (int i = 0; i < 4; i++)
            {
                // Append followed by ToArray rebuilds each array on every pass. After the loop, X,
                // Y and Z each hold four values, with index i being corner i.
                X = X.Append(Area.Vertices[i].Location.X).ToArray();
                Y = Y.Append(Area.Vertices[i].Location.Y).ToArray();
                Z = Z.Append(Area.Vertices[i].Location.Z).ToArray();
            }
            // Name is passed by value, so the Name output simply echoes the input.
            int Ret = Utilities.SapModel.SectCut.AddQuad(Name, ref X, ref Y, ref Z);
            Utilities.CheckRet(Ret);

            DA.SetData(0, Ret);
            DA.SetData(1, Name);
            DA.SetData(2, null);
            if (Ret == 0)
            {
                // The reciprocal scale reverses the earlier conversion, so the output Brep is back
                // in document units.
                Area.Transform(Transform.Scale(new Point3d(0, 0, 0), 1 / Utilities.GetConversionFactor(Utilities.Unit.AbsoluteDistance)));
                DA.SetData(2, Area);
            }
        }

        protected override Bitmap Icon
        {
            get
            {
                Bitmap Icon = Kudu.Properties.Resources.DrawFloorWallObjects;
                Icon.MakeTransparent();
                return Icon;
            }
        }

        /// <summary>
        /// Saved definitions locate this component by this GUID, so it must not change.
        /// </summary>
        public override Guid ComponentGuid
          => new Guid("baa3346b-78f9-4983-8dd5-9da16d802f62");
    }
}
