// Part of a stand-in for RhinoCommon (Rhino's SDK), written for this project from how the code calls it.

using System;

namespace Rhino.Geometry.Intersect
{
    /// <summary>Intersections between pieces of geometry.</summary>
    public static class Intersection
    {
        /// <summary>
        /// Finds where two lines come closest: a and b are the parameters of those points on
        /// lineA and lineB (0 at From, 1 at To). With finiteSegments the points stay on the two
        /// segments; otherwise the lines run on without end. Parallel or zero-length lines give
        /// false. A positive tolerance is the largest distance between the two points that still
        /// counts as an intersection; with zero or less the closest points always count.
        /// </summary>
        public static bool LineLine(Line lineA, Line lineB, out double a, out double b, double tolerance, bool finiteSegments)
        {
            a = 0.0;
            b = 0.0;
            Vector3d d1 = lineA.Direction;
            Vector3d d2 = lineB.Direction;
            var r = new Vector3d(lineB.From, lineA.From);
            double aa = Vector3d.Dot(d1, d1);
            double ee = Vector3d.Dot(d2, d2);
            double bb = Vector3d.Dot(d1, d2);
            double c = Vector3d.Dot(d1, r);
            double f = Vector3d.Dot(d2, r);
            double denominator = aa * ee - bb * bb;

            // Parallel when the sine of the angle between them is below about 1e-8.
            if (aa == 0.0 || ee == 0.0 || denominator <= 1e-16 * aa * ee)
            {
                return false;
            }

            // Minimises |A.From + s d1 - B.From - t d2| over s and t.
            double s = (bb * f - c * ee) / denominator;
            double t = (bb * s + f) / ee;
            if (finiteSegments)
            {
                s = Clamp(s);
                t = (bb * s + f) / ee;
                if (t < 0.0)
                {
                    t = 0.0;
                    s = Clamp(-c / aa);
                }
                else if (t > 1.0)
                {
                    t = 1.0;
                    s = Clamp((bb - c) / aa);
                }
            }

            a = s;
            b = t;
            return tolerance <= 0.0 || lineA.PointAt(s).DistanceTo(lineB.PointAt(t)) <= tolerance;
        }

        private static double Clamp(double value) => Math.Max(0.0, Math.Min(1.0, value));
    }
}
