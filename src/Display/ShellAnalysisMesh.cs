/*
 * Builds a Rhino mesh of the analysis elements that SAP generates for one area object.
 * SolveInstance creates the analysis model on the first solve of a pass and gets the element names
 * for the given area. It then reads each element's corner point names and looks up each point's
 * global coordinates once, converting them to document units. A name-to-index dictionary maps
 * shared points to a single vertex, and elements with three or four corners become faces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;

namespace Kudu.Display
{
  public class ShellAnalysisMesh : GH_Component
  {
    /// <summary>
    /// Counts the solves since BeforeSolveInstance last reset it, so the analysis model is created
    /// only on the first solve of each pass.
    /// </summary>
    int i;

    public ShellAnalysisMesh() : base("Shell Analysis Mesh", "ShllAnlyssMsh", "CSiAPIv1.SapModel.AreaObj.GetElm().", "Kudu", ":Display") { Utilities.GetRhinoDocUnitSystemName(); }

    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
      pManager.AddTextParameter("Name", "N", "", GH_ParamAccess.item);
    }

    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
      pManager.AddIntegerParameter("Ret", "R", "", GH_ParamAccess.item);
      pManager.AddTextParameter("Name", "N", "", GH_ParamAccess.item);
      pManager.AddTextParameter("NElm", "NE", "", GH_ParamAccess.item);
      pManager.AddTextParameter("Elm", "E", "", GH_ParamAccess.item);
      pManager.AddMeshParameter("Mesh", "M", "", GH_ParamAccess.item);
    }

    /// <summary>
    /// Resets the counter once per pass, so the first solve after it rebuilds the analysis model.
    /// </summary>
    protected override void BeforeSolveInstance()
    {
      base.BeforeSolveInstance();
      Utilities.SetGH_ActiveObject(this);
      if (!Utilities.SetConversionFactors()) return;
      i = 0;
    }

    protected override void AfterSolveInstance()
    {
      base.AfterSolveInstance();
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      //Input
      bool Run = false;
      if (!DA.GetData(0, ref Run)) return;
      if (!Run) return;
      if (!Utilities.SetConversionFactors()) return;

      // 1. Declare and initialize output variables.
      int Ret = 0;

      // 2. Set any inputs
      string Name_in = null;
      DA.GetData(1, ref Name_in);

      // 3. Declare any additional variables that is unique to parameter 4.
      int NumberElems = 0;
      string[] Elem = new string[0];
      List<Point3d> points = new List<Point3d>();
      List<int[]> elems = new List<int[]>();

      double tol = Grasshopper.Kernel.GH_Component.DocumentTolerance();

      // 4. Compute
      if (i == 0) Utilities.SapModel.Analyze.CreateAnalysisModel();
      // Element names come from the analysis model, which the call just above builds only when i
      // is 0.
      Ret = Utilities.SapModel.AreaObj.GetElm(Name_in, ref NumberElems, ref Elem);
      Utilities.CheckRet(Ret);

      // Maps each point-element name to its vertex index so shared corners are added once. For
      // example, if element one has P1,P2,P3,P4 and element two has P2,P5,P6,P3, vertices 0 to 3
      // come from the first element, P5 and P6 become 4 and 5, and the second face is 1,4,5,2.
      Dictionary<string, int> dict = new Dictionary<string, int>();
      int index = 0;
      for (int j = 0; j < NumberElems; j++)
      {
        //Get points
        int PointCount_1 = 0;
        string[] Point = new string[0];
        Ret = Utilities.SapModel.AreaElm.GetPoints(Elem[j], ref PointCount_1, ref Point);
        Utilities.CheckRet(Ret);
        
        double x0 = 0.0;
        double y0 = 0.0;
        double z0 = 0.0;
        // Coordinates are requested in the Global system and then each one is converted from the
        // model's default length unit.
        string ObjectCSys = "Global";

        List<int> p = new List<int>();
        for (int k = 0; k < PointCount_1; k++)
        {
          string name = Point[k];
          if (!dict.TryGetValue(name, out int ind))
          {
            Utilities.SapModel.PointElm.GetCoordCartesian(name, ref x0, ref y0, ref z0, ObjectCSys);
            Utilities.ConvertFromDefaultUnits(ref x0, Utilities.Unit.AbsoluteDistance);
            Utilities.ConvertFromDefaultUnits(ref y0, Utilities.Unit.AbsoluteDistance);
            Utilities.ConvertFromDefaultUnits(ref z0, Utilities.Unit.AbsoluteDistance);
            Point3d pt = new Point3d(x0, y0, z0);

            points.Add(pt);
            ind = index;
            dict[name] = index;
            index++;
          }
          p.Add(ind);
        }

        // Elements with any other corner count get no face, but their points stay in the vertex
        // list.
        if (p.Count == 3 || p.Count == 4) elems.Add(p.ToArray());
      }

      Mesh mesh = new Mesh();
      mesh.Vertices.AddVertices(points);
      foreach (int [] j in elems)
      {
        if (j.Length == 3) mesh.Faces.AddFace(j[0], j[1], j[2]);
        else if (j.Length == 4) mesh.Faces.AddFace(j[0], j[1], j[2], j[3]);
      }

      // 5. Set outputs
      DA.SetData(0, Ret);
      // Output 0 just above holds the code of the last GetPoints call, or of GetElm when the area
      // has no elements.
      DA.SetData(1, Name_in);
      DA.SetData(2, NumberElems);
      DA.SetDataList(3, Elem.ToList());
      DA.SetData(4, mesh);
      // Later solves in this pass see a nonzero count and skip rebuilding the analysis model.
      i += 1;
    }

    /// <summary>
    /// Reuses the DrawFloorWallObjects bitmap and applies its transparent color on every access.
    /// </summary>
    protected override System.Drawing.Bitmap Icon { get { var Icon = Kudu.Properties.Resources.DrawFloorWallObjects; Icon.MakeTransparent(); return (Icon); } }
    /// <summary>
    /// Fixed identifier Grasshopper uses to recognize this component in saved files, so it must
    /// stay the same.
    /// </summary>
    public override Guid ComponentGuid { get { return new Guid("0bc90c45-546d-4d3c-bbd5-3e0ea990044b"); } }
  }
}
