// Part of a stand-in for RhinoCommon (Rhino's SDK), written for this project from how the code calls it.

using System;

namespace Rhino.Geometry
{
    /// <summary>
    /// A 4x4 matrix acting on points as column vectors (x, y, z, 1). A value type; the default
    /// value is the zero matrix.
    /// </summary>
    public struct Transform
    {
        private readonly double m00, m01, m02, m03;
        private readonly double m10, m11, m12, m13;
        private readonly double m20, m21, m22, m23;
        private readonly double m30, m31, m32, m33;

        private Transform(
            double m00, double m01, double m02, double m03,
            double m10, double m11, double m12, double m13,
            double m20, double m21, double m22, double m23,
            double m30, double m31, double m32, double m33)
        {
            this.m00 = m00; this.m01 = m01; this.m02 = m02; this.m03 = m03;
            this.m10 = m10; this.m11 = m11; this.m12 = m12; this.m13 = m13;
            this.m20 = m20; this.m21 = m21; this.m22 = m22; this.m23 = m23;
            this.m30 = m30; this.m31 = m31; this.m32 = m32; this.m33 = m33;
        }

        /// <summary>A uniform scale about a fixed point: p' = anchor + factor (p - anchor).</summary>
        public static Transform Scale(Point3d anchor, double scaleFactor)
        {
            double keep = 1.0 - scaleFactor;
            return new Transform(
                scaleFactor, 0.0, 0.0, anchor.X * keep,
                0.0, scaleFactor, 0.0, anchor.Y * keep,
                0.0, 0.0, scaleFactor, anchor.Z * keep,
                0.0, 0.0, 0.0, 1.0);
        }

        /// <summary>A move by (dx, dy, dz).</summary>
        public static Transform Translation(double dx, double dy, double dz)
        {
            return new Transform(
                1.0, 0.0, 0.0, dx,
                0.0, 1.0, 0.0, dy,
                0.0, 0.0, 1.0, dz,
                0.0, 0.0, 0.0, 1.0);
        }

        /// <summary>
        /// A rotation by the angle (radians, anticlockwise seen from +Z) about the axis parallel
        /// to world Z through the centre: p' = R (p - centre) + centre.
        /// </summary>
        public static Transform Rotation(double angleRadians, Point3d rotationCenter)
        {
            double cos = Math.Cos(angleRadians);
            double sin = Math.Sin(angleRadians);
            double cx = rotationCenter.X;
            double cy = rotationCenter.Y;
            return new Transform(
                cos, -sin, 0.0, cx - (cos * cx - sin * cy),
                sin, cos, 0.0, cy - (sin * cx + cos * cy),
                0.0, 0.0, 1.0, 0.0,
                0.0, 0.0, 0.0, 1.0);
        }

        /// <summary>The image of a point; x, y and z are divided by w unless w is 0.</summary>
        internal Point3d Apply(Point3d p)
        {
            double x = m00 * p.X + m01 * p.Y + m02 * p.Z + m03;
            double y = m10 * p.X + m11 * p.Y + m12 * p.Z + m13;
            double z = m20 * p.X + m21 * p.Y + m22 * p.Z + m23;
            double w = m30 * p.X + m31 * p.Y + m32 * p.Z + m33;
            return w == 0.0 || w == 1.0 ? new Point3d(x, y, z) : new Point3d(x / w, y / w, z / w);
        }
    }
}
