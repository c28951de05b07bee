// Part of a stand-in for RhinoCommon (Rhino's SDK), written for this project from how the code calls it.

using System.Collections.Generic;
using System.Linq;

namespace Rhino.Geometry
{
    /// <summary>An ordered list of points joined by straight segments.</summary>
    public class Polyline : List<Point3d>
    {
        public Polyline()
        {
        }

        public Polyline(IEnumerable<Point3d> points)
            : base(points)
        {
        }

        /// <summary>Appends the point (x, y, z).</summary>
        public void Add(double x, double y, double z)
        {
            Add(new Point3d(x, y, z));
        }

        /// <summary>A curve through a copy of these points; later changes to the polyline do not reach it.</summary>
        public PolylineCurve ToPolylineCurve() => new PolylineCurve(this);

        /// <summary>The points as "x,y,z > x,y,z > …".</summary>
        public override string ToString() => string.Join(" > ", this.Select(p => p.ToString()));
    }
}
