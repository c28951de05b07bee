// Part of a stand-in for RhinoCommon (Rhino's SDK), written for this project from how the code calls it.
// Only planar breps bounded by one closed polyline exist here: a brep is its outline's corners.

using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry.Collections;

namespace Rhino.Geometry
{
    /// <summary>A boundary representation: here a flat face bounded by a closed polyline (or nothing).</summary>
    public class Brep
    {
        /// <summary>An empty brep, with no vertices.</summary>
        public Brep()
        {
            Vertices = new BrepVertexList(Enumerable.Empty<Point3d>());
        }

        private Brep(IEnumerable<Point3d> corners)
        {
            Vertices = new BrepVertexList(corners);
        }

        /// <summary>The corners of the outline, in the curve's order, each once.</summary>
        public BrepVertexList Vertices { get; }

        /// <summary>
        /// Fills the region a closed, planar curve bounds. Returns one brep, or null when the curve
        /// is not closed, has fewer than three distinct corners or is not flat, each within the
        /// tolerance.
        /// </summary>
        public static Brep[] CreatePlanarBreps(Curve inputLoop, double tolerance)
        {
            if (inputLoop == null)
            {
                return null;
            }

            double tol = tolerance > 1e-9 ? tolerance : 1e-9;
            IReadOnlyList<Point3d> points = inputLoop.Points;
            if (points.Count < 4 || points[0].DistanceTo(points[points.Count - 1]) > tol)
            {
                return null;
            }

            // The closing point repeats the first; corners closer than the tolerance merge.
            var corners = new List<Point3d>();
            for (int i = 0; i < points.Count - 1; i++)
            {
                if (corners.Count == 0 || corners[corners.Count - 1].DistanceTo(points[i]) > tol)
                {
                    corners.Add(points[i]);
                }
            }

            while (corners.Count > 1 && corners[corners.Count - 1].DistanceTo(corners[0]) <= tol)
            {
                corners.RemoveAt(corners.Count - 1);
            }

            return corners.Count >= 3 && IsPlanar(corners, tol) ? new[] { new Brep(corners) } : null;
        }

        /// <summary>Moves every vertex by the transformation. Always succeeds.</summary>
        public bool Transform(Transform xform)
        {
            foreach (BrepVertex vertex in Vertices)
            {
                vertex.Location = xform.Apply(vertex.Location);
            }

            return true;
        }

        /// <summary>"Brep: x,y,z > x,y,z > …" through the vertices.</summary>
        public override string ToString() => "Brep: " + string.Join(" > ", Vertices.Select(v => v.Location.ToString()));

        /// <summary>
        /// The corners enclose an area and lie within the tolerance of one plane (through their
        /// centroid, normal from Newell's method).
        /// </summary>
        private static bool IsPlanar(List<Point3d> corners, double tol)
        {
            double nx = 0.0, ny = 0.0, nz = 0.0, cx = 0.0, cy = 0.0, cz = 0.0;
            for (int i = 0; i < corners.Count; i++)
            {
                Point3d p = corners[i];
                Point3d q = corners[(i + 1) % corners.Count];
                nx += (p.Y - q.Y) * (p.Z + q.Z);
                ny += (p.Z - q.Z) * (p.X + q.X);
                nz += (p.X - q.X) * (p.Y + q.Y);
                cx += p.X;
                cy += p.Y;
                cz += p.Z;
            }

            // |n| is twice the enclosed area.
            double length = Math.Sqrt(nx * nx + ny * ny + nz * nz);
            if (length <= tol * tol)
            {
                return false;
            }

            var centroid = new Point3d(cx / corners.Count, cy / corners.Count, cz / corners.Count);
            var normal = new Vector3d(nx / length, ny / length, nz / length);
            return corners.All(p => Math.Abs(Vector3d.Dot(new Vector3d(centroid, p), normal)) <= tol);
        }
    }

    /// <summary>A corner of a brep.</summary>
    public class BrepVertex
    {
        internal BrepVertex(Point3d location)
        {
            Location = location;
        }

        public Point3d Location { get; internal set; }

        /// <summary>"x,y,z".</summary>
        public override string ToString() => Location.ToString();
    }
}

namespace Rhino.Geometry.Collections
{
    /// <summary>The vertices of a brep.</summary>
    public class BrepVertexList : IEnumerable<BrepVertex>
    {
        private readonly List<BrepVertex> vertices;

        internal BrepVertexList(IEnumerable<Point3d> locations)
        {
            vertices = locations.Select(p => new BrepVertex(p)).ToList();
        }

        public int Count => vertices.Count;

        public BrepVertex this[int index] => vertices[index];

        public IEnumerator<BrepVertex> GetEnumerator() => vertices.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
