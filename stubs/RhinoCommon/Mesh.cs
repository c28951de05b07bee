// Part of a stand-in for RhinoCommon (Rhino's SDK), written for this project from how the code calls it.

using System.Collections.Generic;
using Rhino.Geometry.Collections;

namespace Rhino.Geometry
{
    /// <summary>A polygon mesh: a list of vertices and triangle or quad faces that index into it.</summary>
    public class Mesh
    {
        public Mesh()
        {
            Vertices = new MeshVertexList();
            Faces = new MeshFaceList();
        }

        public MeshVertexList Vertices { get; }

        public MeshFaceList Faces { get; }

        /// <summary>"Mesh: V vertices, F faces".</summary>
        public override string ToString() => "Mesh: " + Vertices.Count + " vertices, " + Faces.Count + " faces";
    }

    /// <summary>
    /// A face of a mesh: the indices of its corners. A triangle repeats its third corner as the
    /// fourth (D == C).
    /// </summary>
    public struct MeshFace
    {
        public MeshFace(int a, int b, int c)
            : this(a, b, c, c)
        {
        }

        public MeshFace(int a, int b, int c, int d)
        {
            A = a;
            B = b;
            C = c;
            D = d;
        }

        public int A { get; }

        public int B { get; }

        public int C { get; }

        public int D { get; }

        public bool IsTriangle => C == D;

        public bool IsQuad => C != D;

        /// <summary>"A,B,C" for a triangle, "A,B,C,D" for a quad.</summary>
        public override string ToString() => IsTriangle ? A + "," + B + "," + C : A + "," + B + "," + C + "," + D;
    }
}

namespace Rhino.Geometry.Collections
{
    /// <summary>The vertices of a mesh, in the order they were added.</summary>
    public class MeshVertexList
    {
        private readonly List<Point3d> vertices = new List<Point3d>();

        internal MeshVertexList()
        {
        }

        public int Count => vertices.Count;

        public Point3d this[int index] => vertices[index];

        /// <summary>Appends the points as vertices, in order.</summary>
        public void AddVertices(IEnumerable<Point3d> vertices)
        {
            this.vertices.AddRange(vertices);
        }
    }

    /// <summary>The faces of a mesh, in the order they were added.</summary>
    public class MeshFaceList
    {
        private readonly List<MeshFace> faces = new List<MeshFace>();

        internal MeshFaceList()
        {
        }

        public int Count => faces.Count;

        public MeshFace this[int index] => faces[index];

        /// <summary>Appends a triangle and returns its index.</summary>
        public int AddFace(int vertex1, int vertex2, int vertex3) => Add(new MeshFace(vertex1, vertex2, vertex3));

        /// <summary>Appends a quad and returns its index.</summary>
        public int AddFace(int vertex1, int vertex2, int vertex3, int vertex4) =>
            Add(new MeshFace(vertex1, vertex2, vertex3, vertex4));

        private int Add(MeshFace face)
        {
            faces.Add(face);
            return faces.Count - 1;
        }
    }
}
