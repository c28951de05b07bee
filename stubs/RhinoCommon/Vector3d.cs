// Part of a stand-in for RhinoCommon (Rhino's SDK), written for this project from how the code calls it.

using System;

namespace Rhino.Geometry
{
    /// <summary>A displacement in space: a value type, so copies are independent.</summary>
    public struct Vector3d : IEquatable<Vector3d>
    {
        public Vector3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>The vector that leads from one point to another.</summary>
        internal Vector3d(Point3d from, Point3d to)
            : this(to.X - from.X, to.Y - from.Y, to.Z - from.Z)
        {
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public static bool operator ==(Vector3d a, Vector3d b) => a.Equals(b);

        public static bool operator !=(Vector3d a, Vector3d b) => !a.Equals(b);

        public bool Equals(Vector3d other) => X == other.X && Y == other.Y && Z == other.Z;

        public override bool Equals(object obj) => obj is Vector3d other && Equals(other);

        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 1031);

        /// <summary>"x,y,z" in invariant culture.</summary>
        public override string ToString() => Point3d.Format(X) + "," + Point3d.Format(Y) + "," + Point3d.Format(Z);

        internal double Length => Math.Sqrt(Dot(this, this));

        internal static double Dot(Vector3d a, Vector3d b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

        internal static Vector3d Cross(Vector3d a, Vector3d b) =>
            new Vector3d(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
    }
}
