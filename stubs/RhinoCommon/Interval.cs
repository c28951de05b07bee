// Part of a stand-in for RhinoCommon (Rhino's SDK), written for this project from how the code calls it.

using System;

namespace Rhino.Geometry
{
    /// <summary>A range of numbers from T0 to T1 (either may be the larger).</summary>
    public struct Interval : IEquatable<Interval>
    {
        /// <summary>The number that marks an end as not set.</summary>
        private const double UnsetValue = -1.23432101234321e+308;

        public Interval(double t0, double t1)
        {
            T0 = t0;
            T1 = t1;
        }

        /// <summary>An interval whose ends are both unset; it is not valid.</summary>
        public static Interval Unset => new Interval(UnsetValue, UnsetValue);

        public double T0 { get; set; }

        public double T1 { get; set; }

        public double Min => Math.Min(T0, T1);

        public double Max => Math.Max(T0, T1);

        /// <summary>Both ends are finite, set numbers.</summary>
        public bool IsValid => IsSetNumber(T0) && IsSetNumber(T1);

        /// <summary>Valid, with both ends equal.</summary>
        public bool IsSingleton => IsValid && T0 == T1;

        /// <summary>
        /// The part the two intervals share, from its smaller end to its larger one. Unset when
        /// either is not valid or they do not overlap; intervals that only touch give a singleton.
        /// </summary>
        public static Interval FromIntersection(Interval a, Interval b)
        {
            if (!a.IsValid || !b.IsValid)
            {
                return Unset;
            }

            double min = Math.Max(a.Min, b.Min);
            double max = Math.Min(a.Max, b.Max);
            return min <= max ? new Interval(min, max) : Unset;
        }

        /// <summary>Both intervals are valid and every number of the other lies in this one (ends included).</summary>
        public bool IncludesInterval(Interval interval) =>
            IsValid && interval.IsValid && Min <= interval.Min && interval.Max <= Max;

        public static bool operator ==(Interval a, Interval b) => a.Equals(b);

        public static bool operator !=(Interval a, Interval b) => !a.Equals(b);

        public bool Equals(Interval other) => T0 == other.T0 && T1 == other.T1;

        public override bool Equals(object obj) => obj is Interval other && Equals(other);

        public override int GetHashCode() => T0.GetHashCode() ^ (T1.GetHashCode() * 397);

        /// <summary>"t0 to t1".</summary>
        public override string ToString() => Point3d.Format(T0) + " to " + Point3d.Format(T1);

        private static bool IsSetNumber(double value) =>
            value != UnsetValue && !double.IsNaN(value) && !double.IsInfinity(value);
    }
}
