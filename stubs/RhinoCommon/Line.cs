// Part of a stand-in for RhinoCommon (Rhino's SDK), written for this project from how the code calls it.

using System;

namespace Rhino.Geometry
{
    /// <summary>A straight segment between two points: a value type, so copies are independent.</summary>
    public struct Line : IEquatable<Line>
    {
        public Line(Point3d from, Point3d to)
        {
            From = from;
            To = to;
        }

        public Line(double x0, double y0, double z0, double x1, double y1, double z1)
            : this(new Point3d(x0, y0, z0), new Point3d(x1, y1, z1))
        {
        }

        public Point3d From { get; set; }

        public Point3d To { get; set; }

        public double FromX { get => From.X; set => From = new Point3d(value, From.Y, From.Z); }

        public double FromY { get => From.Y; set => From = new Point3d(From.X, value, From.Z); }

        public double FromZ { get => From.Z; set => From = new Point3d(From.X, From.Y, value); }

        public double ToX { get => To.X; set => To = new Point3d(value, To.Y, To.Z); }

        public double ToY { get => To.Y; set => To = new Point3d(To.X, value, To.Z); }

        public double ToZ { get => To.Z; set => To = new Point3d(To.X, To.Y, value); }

        /// <summary>The point at parameter t: From at 0, To at 1, beyond them outside [0, 1].</summary>
        public Point3d PointAt(double t) => From.Offset(Direction, t);

        /// <summary>Moves both end points by the transformation. Always succeeds.</summary>
        public bool Transform(Transform xform)
        {
            From = xform.Apply(From);
            To = xform.Apply(To);
            return true;
        }

        public static bool operator ==(Line a, Line b) => a.Equals(b);

        public static bool operator !=(Line a, Line b) => !a.Equals(b);

        public bool Equals(Line other) => From == other.From && To == other.To;

        public override bool Equals(object obj) => obj is Line other && Equals(other);

        public override int GetHashCode() => From.GetHashCode() ^ (To.GetHashCode() * 7919);

        /// <summary>"x,y,z > x,y,z".</summary>
        public override string ToString() => From + " > " + To;

        /// <summary>From To minus From.</summary>
        internal Vector3d Direction => new Vector3d(From, To);
    }
}
