// The host's part: runs a definition file, component by component, and prints what a user would
// see on the canvas: each component's name, Message, runtime messages and outputs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Rhino;
using Rhino.Geometry;

namespace KuduHost
{
    public class DefinitionRunner
    {
        /// <summary>
        /// Used by every number parse and by Format, so decimals are read and printed with a '.'
        /// and no group separators, whatever the machine's culture.
        /// </summary>
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private readonly Library library;
        private readonly TextWriter output;
        /// <summary>
        /// Keyed by the whole header line, so a header that repeats gets the same component back:
        /// its inputs keep what earlier blocks set, and it is solved and printed again.
        /// </summary>
        private readonly Dictionary<string, GH_Component> canvas = new Dictionary<string, GH_Component>();

        public DefinitionRunner(Library library, TextWriter output)
        {
            this.library = library; this.output = output;
        }

        /// <summary>The components placed so far, by the name the definition gave them.</summary>
        public IReadOnlyDictionary<string, GH_Component> Canvas => canvas;

        /// <summary>
        /// A line starting with non-whitespace names a component, and the indented lines under it
        /// set inputs or click menu items. A component is solved only when the next header or the
        /// end of input arrives, so its printed outputs reflect all of its indented lines.
        /// </summary>
        public void Run(IEnumerable<string> lines)
        {
            GH_Component current = null;
            foreach (var raw in lines)
            {
                // Text after '#' is dropped, so a value can't contain '#'. Only the end is
                // trimmed, because the leading whitespace decides whether the line is a header.
                string line = raw.Split('#')[0].TrimEnd();
                if (line.Trim().Length == 0) continue;
                if (!char.IsWhiteSpace(line[0]))
                {
                    // Finishes the previous block. On the first header current is null, and Solve
                    // returns at once.
                    Solve(current);
                    current = null;
                    var words = line.Split(new[] { ' ' }, 2);
                    // A "units" line changes the active document's units and leaves current null,
                    // so an indented line right after it is rejected as having no component.
                    if (words[0] == "units") { RhinoDoc.ActiveDoc.ModelUnitSystem = ParseUnits(words[1].Trim()); continue; }
                    if (!canvas.TryGetValue(line, out current))
                    {
                        current = library.Create(line);
                        canvas.Add(line, current);
                    }
                }
                else if (current == null)
                {
                    throw new FormatException("an indented line with no component above it: " + line);
                }
                else if (line.Trim().StartsWith("menu ", StringComparison.Ordinal))
                {
                    // Substring(5) removes the "menu " prefix; the rest must equal a top-level
                    // menu item's text exactly.
                    ClickMenu(current, line.Trim().Substring(5).Trim());
                }
                else
                {
                    // The line is split at the first '=', so the value itself may contain '='.
                    int eq = line.IndexOf('=');
                    if (eq < 0) throw new FormatException("expected 'input = value': " + line);
                    SetInput(current, line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim());
                }
            }
            Solve(current);
        }

        private static UnitSystem ParseUnits(string units)
        {
            switch (units)
            {
                case "mm": return UnitSystem.Millimeters;
                case "cm": return UnitSystem.Centimeters;
                case "m": return UnitSystem.Meters;
                case "in": return UnitSystem.Inches;
                case "ft": return UnitSystem.Feet;
                default: throw new FormatException("unknown units " + units);
            }
        }

        private static void ClickMenu(GH_Component component, string text)
        {
            var item = component.CreateMenu().Items.OfType<ToolStripMenuItem>().FirstOrDefault(i => i.Text == text);
            if (item == null) throw new ArgumentException(component.Name + " has no menu item '" + text + "'");
            item.PerformClick();
        }

        private static void SetInput(GH_Component component, string name, string text)
        {
            // A match on Name wins over a match on NickName.
            var param = component.Params.Input.FirstOrDefault(p => p.Name == name)
                ?? component.Params.Input.FirstOrDefault(p => p.NickName == name);
            if (param == null) throw new ArgumentException(component.Name + " has no input '" + name + "'");
            // The input's old data is cleared first, so setting an input again replaces its values
            // instead of adding to them; "x =" with nothing after it leaves the input empty.
            param.VolatileData.Clear();
            if (text.Length == 0) return;
            // Values are separated by "; ". For example, "x = 1; 2; 3" on an int input adds three
            // items.
            foreach (var item in text.Split(new[] { "; " }, StringSplitOptions.None))
            {
                param.VolatileData.Add(Parse(param.Type, item.Trim()));
            }
        }

        /// <summary>A value of the parameter's type, from its text.</summary>
        public static object Parse(Type type, string text)
        {
            if (type == typeof(bool)) return bool.Parse(text);
            if (type == typeof(int)) return int.Parse(text, Inv);
            if (type == typeof(double)) return double.Parse(text, Inv);
            if (type == typeof(Point3d)) return ParsePoint(text);
            if (type == typeof(Vector3d)) { var v = ParsePoint(text); return new Vector3d(v.X, v.Y, v.Z); }
            // Points are separated by '>' and coordinates by ','. For example, "0,0,0 > 10,0,0"
            // gives a line of length 10 along X.
            if (type == typeof(Line)) { var p = ParsePoints(text); return new Line(p[0], p[1]); }
            if (type == typeof(Curve)) return new Polyline(ParsePoints(text)).ToPolylineCurve();
            // The points are taken as a polyline, and the first planar Brep built from it at the
            // document's absolute tolerance is returned.
            if (type == typeof(Brep)) return Brep.CreatePlanarBreps(new Polyline(ParsePoints(text)).ToPolylineCurve(), RhinoDoc.ActiveDoc.ModelAbsoluteTolerance)[0];
            // "255,128,0" gives that RGB color; the numbers are parsed as doubles and then cast to
            // int.
            if (type == typeof(Color)) { var c = Numbers(text); return Color.FromArgb((int)c[0], (int)c[1], (int)c[2]); }
            if (type == typeof(Interval))
            {
                // An interval is written as "start to end", for example "0 to 10".
                var ends = text.Split(new[] { " to " }, StringSplitOptions.None);
                return new Interval(double.Parse(ends[0], Inv), double.Parse(ends[1], Inv));
            }
            // Any other parameter type receives the text unchanged.
            return text;
        }

        private static double[] Numbers(string text) => text.Split(',').Select(x => double.Parse(x.Trim(), Inv)).ToArray();

        private static Point3d ParsePoint(string text)
        {
            var c = Numbers(text);
            return new Point3d(c[0], c[1], c[2]);
        }

        private static List<Point3d> ParsePoints(string text) => text.Split('>').Select(p => ParsePoint(p.Trim())).ToList();

        private void Solve(GH_Component component)
        {
            if (component == null) return;
            component.ComputeData();
            // The component's Message, when it has one, follows its name in brackets.
            output.WriteLine(component.Name + (string.IsNullOrEmpty(component.Message) ? "" : " [" + component.Message + "]"));
            foreach (var m in component.RuntimeMessageList)
            {
                output.WriteLine("  " + m.Key + ": " + m.Value);
            }
            foreach (var p in component.Params.Output)
            {
                // An output with no branches prints " (none)". Otherwise each path prints on its
                // own line with its items joined by " | ".
                output.WriteLine("  " + p.Name + ":" + (p.VolatileData.BranchCount == 0 ? " (none)" : ""));
                foreach (var path in p.VolatileData.Paths)
                {
                    output.WriteLine("    " + path + " " + string.Join(" | ", p.VolatileData.Branch(path).Select(Format)));
                }
            }
        }

        public static string Format(object value)
        {
            switch (value)
            {
                case null: return "<null>";
                // G10 keeps at most ten significant digits, so 0.1 + 0.2 prints as 0.3.
                case double d: return d.ToString("G10", Inv);
                case Color c: return c.R + "," + c.G + "," + c.B;
                case string s: return s;
                // These cases must come before IEnumerable: a string would otherwise print as a
                // list of its characters, and a Polyline as a list of its points.
                case Polyline pl: return pl.ToString();
                // A nested list prints in brackets, with each item formatted by this same method.
                case IEnumerable items: return "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]";
                case IFormattable f: return f.ToString(null, Inv);
                default: return value.ToString();
            }
        }
    }
}
