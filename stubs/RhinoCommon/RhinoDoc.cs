// Part of a stand-in for RhinoCommon (Rhino's SDK), written for this project from how the code calls it.
// Rhino itself cannot be had here; the host program sets the document's unit system.

namespace Rhino
{
    /// <summary>The length units a Rhino document can be modelled in.</summary>
    public enum UnitSystem
    {
        Millimeters,
        Centimeters,
        Meters,
        Kilometers,
        Inches,
        Feet,
    }

    /// <summary>
    /// The open Rhino document. There is only one, <see cref="ActiveDoc"/>; the host sets its
    /// unit system (metres unless set) and tolerance.
    /// </summary>
    public sealed class RhinoDoc
    {
        private RhinoDoc()
        {
        }

        /// <summary>The document the plug-in works in.</summary>
        public static RhinoDoc ActiveDoc { get; } = new RhinoDoc();

        /// <summary>The document's length unit.</summary>
        public UnitSystem ModelUnitSystem { get; set; } = UnitSystem.Meters;

        /// <summary>The largest distance at which two points still count as one, in model units.</summary>
        public double ModelAbsoluteTolerance { get; set; } = 0.001;

        /// <summary>
        /// Names the document's unit system. With <paramref name="abbreviate"/> the name is the
        /// lower-case abbreviation ("mm", "cm", "m", "km", "in", "ft") whatever the other flags;
        /// otherwise it is the English word, singular or plural, capitalised on request. The
        /// document has one unit system, so <paramref name="modelUnits"/> makes no difference.
        /// </summary>
        public string GetUnitSystemName(bool modelUnits, bool capitalize, bool singular, bool abbreviate)
        {
            string abbreviation;
            string word;
            switch (ModelUnitSystem)
            {
                case UnitSystem.Millimeters: abbreviation = "mm"; word = "millimeter"; break;
                case UnitSystem.Centimeters: abbreviation = "cm"; word = "centimeter"; break;
                case UnitSystem.Meters: abbreviation = "m"; word = "meter"; break;
                case UnitSystem.Kilometers: abbreviation = "km"; word = "kilometer"; break;
                case UnitSystem.Inches: abbreviation = "in"; word = "inch"; break;
                case UnitSystem.Feet: abbreviation = "ft"; word = "foot"; break;
                default: return string.Empty;
            }

            if (abbreviate)
            {
                return abbreviation;
            }

            if (!singular)
            {
                word = word == "inch" ? "inches" : word == "foot" ? "feet" : word + "s";
            }

            return capitalize ? char.ToUpperInvariant(word[0]) + word.Substring(1) : word;
        }
    }
}
