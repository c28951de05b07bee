// Part of a stand-in for RhinoCommon (Rhino's SDK), written for this project from how the code calls it.

using System;
using System.Globalization;

namespace Rhino.Geometry
{
    /// <summary>A location in space: a value type, so copies are independent.</summary>
    public struct Point3d : IEquatable<Point3d>
    {
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Point3d(Point3d point)
        {
            X = point.X;
            Y = point.Y;
            Z = point.Z;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        /// <summary>Moves this point by the transformation (a projective one divides by w).</summary>
        public void Transform(Transform xform)
        {
            this = xform.Apply(this);
        }

        public static bool operator ==(Point3d a, Point3d b) => a.Equals(b);

        public static bool operator !=(Point3d a, Point3d b) => !a.Equals(b);

        public bool Equals(Point3d other) => X == other.X && Y == other.Y && Z == other.Z;

        public override bool Equals(object obj) => obj is Point3d other && Equals(other);

        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 1031);

        /// <summary>"x,y,z" in invariant culture.</summary>
        public override string ToString() => Format(X) + "," + Format(Y) + "," + Format(Z);

        internal double DistanceTo(Point3d other) => new Vector3d(this, other).Length;

        internal Point3d Offset(Vector3d v, double factor) =>
            new Point3d(X + v.X * factor, Y + v.Y * factor, Z + v.Z * factor);

        internal static string Format(double value) => value.ToString(CultureInfo.InvariantCulture);
    }
}
