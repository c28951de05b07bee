// Part of a stand-in for RhinoCommon (Rhino's SDK), written for this project from how the code calls it.
// The only curves here are polylines (PolylineCurve).

using System.Collections.Generic;
using System.Linq;

namespace Rhino.Geometry
{
    /// <summary>A curve in space.</summary>
    public abstract class Curve
    {
        internal Curve()
        {
        }

        /// <summary>Where the curve begins.</summary>
        public abstract Point3d PointAtStart { get; }

        /// <summary>Where the curve ends.</summary>
        public abstract Point3d PointAtEnd { get; }

        /// <summary>The length along the curve.</summary>
        public abstract double GetLength();

        /// <summary>One curve per segment, from start to end.</summary>
        public abstract Curve[] DuplicateSegments();

        /// <summary>The curve's points in order, start to end.</summary>
        internal abstract IReadOnlyList<Point3d> Points { get; }
    }

    /// <summary>A curve made of straight segments through a list of points.</summary>
    public class PolylineCurve : Curve
    {
        private readonly List<Point3d> points;

        internal PolylineCurve(IEnumerable<Point3d> points)
        {
            this.points = new List<Point3d>(points);
        }

        /// <summary>The first point (the origin when there are none).</summary>
        public override Point3d PointAtStart => points.Count > 0 ? points[0] : default;

        /// <summary>The last point (the origin when there are none).</summary>
        public override Point3d PointAtEnd => points.Count > 0 ? points[points.Count - 1] : default;

        /// <summary>The sum of the segment lengths.</summary>
        public override double GetLength()
        {
            double length = 0.0;
            for (int i = 1; i < points.Count; i++)
            {
                length += points[i - 1].DistanceTo(points[i]);
            }

            return length;
        }

        /// <summary>A two-point curve for each pair of consecutive points.</summary>
        public override Curve[] DuplicateSegments()
        {
            var segments = new Curve[System.Math.Max(points.Count - 1, 0)];
            for (int i = 0; i < segments.Length; i++)
            {
                segments[i] = new PolylineCurve(new[] { points[i], points[i + 1] });
            }

            return segments;
        }

        /// <summary>The points as "x,y,z > x,y,z > …".</summary>
        public override string ToString() => string.Join(" > ", points.Select(p => p.ToString()));

        internal override IReadOnlyList<Point3d> Points => points;
    }
}
