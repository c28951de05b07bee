/*
 * Checks the Get components that read assignments, loads, groups and properties back from a model.
 * Each test builds the model from text rows on top of the shared Objects rows; fields in a row are
 * split by bars and lists by semicolons. It then runs a component by name, with a menu line
 * picking its mode and a Name list picking the objects. Outputs are flat lists in which the values
 * of each named object follow one another. Model values in N and mm come out converted to document
 * units. EachMode runs many modes in turn on one host and compares each result with its expected
 * list.
 */
using System.Linq;
using Grasshopper.Kernel.Parameters;
using Xunit;

namespace Kudu.Tests
{
    /// <summary>
    /// The jobs of the Get components for assignments, loads, groups and properties: what they
    /// read is what the model file or the Define components stored, in document units (mm: forces
    /// in kN, moments in kN*m, against the model's N and mm).
    /// </summary>
    public class GetAssignsTests
    {
        /// <summary>
        /// Points 1 to 3 give F1 a length of 3000 and F2 a length of 6000; both areas use the same
        /// three points, G1 holds both frames and G2 holds point 2.
        /// </summary>
        private const string Objects = "Point|1|0|0|0\nPoint|2|0|0|3000\nPoint|3|6000|0|3000\nFrame|F1|1|2\nFrame|F2|2|3\n"
            + "Area|A1|1;2;3\nArea|A2|1;2;3\nGroup|G1\nGroup|G2\nGroupMember|G1|Frame|F1\nGroupMember|G1|Frame|F2\nGroupMember|G2|Point|2\n";

        /// <summary>
        /// Boxes each double so the expected array compares element by element with the boxed
        /// values that host.Out returns.
        /// </summary>
        private static object[] D(params double[] values) => values.Cast<object>().ToArray();

        /// <summary>Runs each (menu, output) mode of the component on the names and checks the output, all branches in order (numbers to 9 places).</summary>
        private static void EachMode(string component, string names, string model, params (string Menu, string Output, object[] Expected)[] modes)
        {
            // One host and one model serve every mode, so an input set for one mode stays set for
            // the next unless the run below sets it again.
            var host = Host.Run("", Objects + model);
            foreach (var mode in modes)
            {
                host.Runner.Run(new[] { component, "  menu " + mode.Menu, "  Run? = true", "  Name = " + names });
                // Ret holds one value per name, and every caller here passes two names.
                Assert.Equal(new object[] { 0, 0 }, host.Out(component, "Ret"));
                // Doubles are rounded to 9 places so that unit conversions with tiny
                // floating-point errors still compare equal; other values pass through unchanged.
                var actual = host.Out(component, mode.Output).Select(o => o is double d ? System.Math.Round(d, 9) : o);
                // SequenceEqual compares boxed values with Equals, so an int 5 matches only an int
                // 5 and never a double; on failure the message shows the actual list.
                Assert.True(mode.Expected.SequenceEqual(actual), mode.Menu + " " + mode.Output + ": " + string.Join(", ", actual));
            }
        }

        /// <summary>
        /// Most modes give an object without a stored row its own place, filled with an empty name,
        /// zero or false, as F1's empty SpringProp and F2's zero Ang show; Property Modifiers lists
        /// only F2's eight values.
        /// </summary>
        [Fact]
        public void FrameAssignsEachModeReadsTheStoredAssignmentInDocumentUnits()
        {
            // F2's end-J rotational spring of 2000000 N*mm/rad reads as 2, while its 1000 N/mm
            // translational spring stays 1000. The tension limit of 200000 N reads as 200 kN. The
            // end offset 300 and the insertion offset 0;50;100 are lengths and stay. JJ is F1's
            // six false flags followed by F2's end-J flags.
            EachMode("Get Frame Assigns*", "F1; F2",
                "Frame.Section|F1|C500|0|0\nFrame.Section|F2|I1|0|0\nFrame.Modifiers|F2|1;1;1;1;0.35;0.35;1;1\n"
                + "Frame.Releases|F2|False;False;False;False;True;True|False;False;False;False;False;True|0;0;0;0;0;0|1000;0;0;0;2000000;0\n"
                + "Frame.EndLengthOffset|F2|False|250|300|0.5\nFrame.InsertionPoint|F2|8|True|False|0;0;100|0;50;100|Global\n"
                + "Frame.LocalAxes|F1|90|False\nFrame.OutputStations|F2|2|0|5|False|True\nFrame.TCLimits|F2|False|0|True|200000\n"
                + "Frame.Spring|F2|LS1\nFrame.Mass|F2|5E-05\nFrame.Pier|F1|P1\nFrame.Spandrel|F2|S1\nFrame.ColumnSpliceOverwrite|F1|3|1500\n"
                + "Frame.MaterialOverwrite|F2|S355\n",
                ("Section Property", "PropName", new object[] { "C500", "I1" }),
                ("Property Modifiers", "Value", D(1, 1, 1, 1, 0.35, 0.35, 1, 1)),
                ("Releases Partial Fixity", "JJ", new object[] { false, false, false, false, false, false, false, false, false, false, false, true }),
                // U springs in kN/m (N/mm), R springs in kN*m/rad.
                ("Releases Partial Fixity", "EndValue", D(0, 0, 0, 0, 0, 0, 1000, 0, 0, 0, 2, 0)),
                ("End Length Offsets", "Length2", D(0, 300)),
                ("Insertion Point", "Offset2", D(0, 0, 0, 0, 50, 100)),
                ("Local Axes", "Ang", D(90, 0)),
                ("Output Stations", "MinSections", new object[] { 0, 5 }),
                ("Tension Compression Limits", "LimitTension", D(0, 200)),
                ("Line Springs", "SpringProp", new object[] { "", "LS1" }),
                // Mass per length in kg/m: 5E-05 in the model's units is 50.
                ("Additional Mass", "MassOverL", D(0, 50)),
                ("Pier Label", "PierName", new object[] { "P1", "" }),
                ("Spandrel Label", "SpandrelName", new object[] { "", "S1" }),
                ("Column Splice Overwrite", "Height", D(1500, 0)),
                ("Material Overwrite", "PropName", new object[] { "", "S355" }));
        }

        /// <summary>
        /// Point 1 has no spring or mass rows, so its six K and six M values are zeros ahead of
        /// point 2's.
        /// </summary>
        [Fact]
        public void JointAssignsEachModeReadsTheStoredAssignmentInDocumentUnits()
        {
            // Each row holds eight fields after the point name; the second to eighth come out as
            // Thickness, K1, K2, LinkProp, Connectivity, LocalAxisFrom and LocalAxisAngle, with K1
            // of 3000000 N*mm/rad read as 3.
            const string panelZones = "Point.PanelZone|1|1|25|3000000|4000000|PZ1|2|1|30\nPoint.PanelZone|2|2|40|5000000|6000000|PZ2|1|0|45\n";
            // Point 2's masses 0.001, 0.002 and 0.003 in N*s2/mm read as 1, 2 and 3 kg; its
            // springs 10;20;30 N/mm stay, and 1000000 N*mm/rad reads as 1.
            EachMode("Get Joint Assigns*", "1; 2",
                "Point.Restraint|1|True;True;True;False;False;False\nPoint.Spring|2|10;20;30;1000000;2000000;3000000|True\n"
                + "Point.Diaphragm|1|3|D1\nPoint.Mass|2|0.001;0.002;0.003;0;0;0|False\n" + panelZones,
                ("Restraints", "Value", new object[] { true, true, true, false, false, false, false, false, false, false, false, false }),
                ("Springs", "K", D(0, 0, 0, 0, 0, 0, 10, 20, 30, 1, 2, 3)),
                ("Diaphragms", "DiaphragmOption", new object[] { 3, 0 }),
                ("Diaphragms", "DiaphragmName", new object[] { "D1", "" }),
                // Each panel zone value comes out under its own name; K1 and K2 in kN*m/rad.
                ("Panel Zone", "Thickness", D(25, 40)),
                ("Panel Zone", "K1", D(3, 5)),
                ("Panel Zone", "K2", D(4, 6)),
                ("Panel Zone", "LinkProp", new object[] { "PZ1", "PZ2" }),
                ("Panel Zone", "Connectivity", new object[] { 2, 1 }),
                ("Panel Zone", "LocalAxisFrom", new object[] { 1, 0 }),
                ("Panel Zone", "LocalAxisAngle", D(30, 45)),
                ("Additional Mass", "M", D(0, 0, 0, 0, 0, 0, 1, 2, 3, 0, 0, 0)));
        }

        [Fact]
        public void ShellAssignsEachModeReadsTheStoredAssignmentInDocumentUnits()
        {
            // A2's mass of 5E-09 N*s2/mm per mm2 reads as 5 kg/m2. Only A1 has modifiers, so its
            // ten values make up the whole list, while the other modes give the area without a row
            // an empty name, zero or false.
            EachMode("Get Shell Assigns*", "A1; A2",
                "Area.Property|A1|SLAB200\nArea.Opening|A2|True\nArea.Modifiers|A1|1;1;1;0.25;0.25;0.25;1;1;1;1\nArea.Diaphragm|A2|D1\n"
                + "Area.LocalAxes|A1|30|False\nArea.Spring|A1|AS1\nArea.Mass|A2|5E-09\nArea.Pier|A2|P1\nArea.Spandrel|A1|S1\n"
                + "Area.EdgeConstraint|A1|True\nArea.MaterialOverwrite|A2|C40\n",
                ("Section Property", "PropName", new object[] { "SLAB200", "" }),
                ("Openings", "IsOpening", new object[] { false, true }),
                ("Stiffness Modifiers", "Value", D(1, 1, 1, 0.25, 0.25, 0.25, 1, 1, 1, 1)),
                ("Diaphragms", "DiaphragmName", new object[] { "", "D1" }),
                ("Local Axes", "Ang", D(30, 0)),
                ("Area Springs", "SpringProp", new object[] { "AS1", "" }),
                // Mass per area in kg/m2.
                ("Additional Mass", "Mass", D(0, 5)),
                ("Pier Label", "PierName", new object[] { "", "P1" }),
                ("Spandrel Label", "SpandrelName", new object[] { "S1", "" }),
                ("Auto Edge Constraint", "ConstraintExists", new object[] { true, false }),
                ("Material Overwrite", "PropName", new object[] { "", "C40" }));
        }

        [Fact]
        public void FrameLoadAssignsEachModeReadsTheLoadsPerObjectAndPattern()
        {
            // F2 is 6000 long: a relative distance of 0.5 is 3000, an actual 1500 is 0.25.
            var host = Host.Run("Get Frame Load Assigns*\n  Run? = true\n  Name = F2\n", Objects
                + "Frame.LoadPoint|F2|DEAD|1|10|0.5|20000|Global|True\nFrame.LoadPoint|F2|LIVE|2|1|1500|3000000|Local|False\n"
                + "Frame.LoadDistributed|F1|LIVE|2|1|0|1500|2000|4000|Local|False\nFrame.LoadDistributed|F2|DEAD|1|10|0|1|5|5|Global|True\n"
                + "Frame.LoadTemperature|F1|DEAD|1|20|\nFrame.LoadTemperature|F2|LIVE|2|0.01|TPAT\n");
            // With no menu line the component reads F2's two point-load rows in stored order, the
            // force first and the moment second.
            const string c = "Get Frame Load Assigns*";
            Assert.Equal(new object[] { "DEAD", "LIVE" }, host.Out(c, "LoadPat"));
            // RelDist and Dist are both filled whichever way a row stores its distance, using F2's
            // length of 6000.
            Assert.Equal(D(0.5, 0.25), host.Out(c, "RelDist"));
            Assert.Equal(D(3000, 1500), host.Out(c, "Dist"));
            // A force in kN, a moment in kN*m.
            Assert.Equal(D(20, 3), host.Out(c, "Val"));

            // The frames of a group: F1 first.
            host.Runner.Run(new[] { c, "  menu Distributed", "  Run? = true", "  Name = G1", "  ItemType = 1" });
            // ItemType 1 turns G1 into its frames; F1's distributed row is type 2 and F2's is type
            // 1.
            Assert.Equal(new object[] { 2, 1 }, host.Out(c, "MyType"));
            // F1's end distance of 1500 is actual, and F2's relative end of 1 is the full 6000;
            // F1's 4000 N*mm/mm reads as 4 and F2's 5 N/mm as 5.
            Assert.Equal(D(1500, 6000), host.Out(c, "Dist2"));
            // A moment per length in kN*m/m, a force per length in kN/m (N/mm).
            Assert.Equal(D(4, 5), host.Out(c, "Val2"));

            // Two names again give two Ret values, one per frame.
            host.Runner.Run(new[] { c, "  menu Temperature", "  Run? = true", "  Name = F1; F2" });
            Assert.Equal(new object[] { 0, 0 }, host.Out(c, "Ret"));
            // A temperature change in C, a gradient in C/m.
            Assert.Equal(D(20, 10), host.Out(c, "Val"));
            // F1's change of 20 stays; F2's gradient of 0.01 per mm becomes 10 per m; F1's empty
            // last field reads as an empty pattern name.
            Assert.Equal(new object[] { "", "TPAT" }, host.Out(c, "PatternName"));
            // The PatternName output of this mode is a string parameter.
            Assert.IsType<Param_String>(host[c].Params.Output.Single(p => p.Name == "PatternName"));
        }

        [Fact]
        public void JointLoadAssignsEachModeReadsTheLoadsPerObjectAndPattern()
        {
            var host = Host.Run("Get Joint Load Assigns*\n  Run? = true\n  Name = 2; 3\n", Objects
                + "Point.LoadForce|2|DEAD|10000;0;-20000;0;0;5000000|Global\nPoint.LoadForce|2|LIVE|0;5000;0;1000000;0;0|Local\n"
                + "Point.LoadForce|3|DEAD|0;0;-30000;0;2000000;0|Global\nPoint.LoadDispl|1|SETTLE|0;0;-10;0;0.001;0|Global\n");
            const string c = "Get Joint Load Assigns*";
            // Point 2 has two force rows and point 3 one; NumberItems counts rows per point, and
            // the other lists hold all three rows.
            Assert.Equal(new object[] { 2, 1 }, host.Out(c, "NumberItems"));
            Assert.Equal(new object[] { "DEAD", "LIVE", "DEAD" }, host.Out(c, "LoadPat"));
            // -20000 N reads as -20 kN and -30000 as -30, and 5000000 N*mm reads as 5 kN*m.
            Assert.Equal(D(-20, 0, -30), host.Out(c, "F3"));
            Assert.Equal(D(5, 0, 0), host.Out(c, "M3"));

            // Ground displacement reads point 1's row: -10 mm stays -10, and the 0.001 rotation
            // stays 0.001.
            host.Runner.Run(new[] { c, "  menu Ground Displacement", "  Run? = true", "  Name = 1" });
            Assert.Equal(new object[] { "SETTLE" }, host.Out(c, "LoadPat"));
            Assert.Equal(D(-10), host.Out(c, "U3"));
            Assert.Equal(D(0.001), host.Out(c, "R2"));
        }

        [Fact]
        public void ShellLoadAssignsEachModeReadsTheLoadsPerObjectAndPattern()
        {
            var host = Host.Run("Get Shell Loads Assigns*\n  Run? = true\n  Name = A1; A2\n", Objects
                + "Area.LoadUniform|A1|DEAD|-0.005|10|Global\nArea.LoadUniform|A2|LIVE|-0.002|6|Local\n"
                + "Area.LoadUniformToFrame|A2|LIVE|-0.003|10|2|Global\nArea.LoadTemperature|A1|DEAD|1|15|\nArea.LoadTemperature|A2|LIVE|2|0.02|TPAT\n");
            const string c = "Get Shell Loads Assigns*";
            // Each area has one uniform row, A1's first and then A2's; -0.005 N/mm2 reads as -5
            // kN/m2.
            Assert.Equal(new object[] { "A1", "A2" }, host.Out(c, "AreaName"));
            Assert.Equal(new object[] { "DEAD", "LIVE" }, host.Out(c, "LoadPat"));
            Assert.Equal(new object[] { 10, 6 }, host.Out(c, "Dir"));
            // A force per area in kN/m2.
            Assert.Equal(D(-5, -2), host.Out(c, "Value"));

            host.Runner.Run(new[] { c, "  menu Uniform To Frame", "  Run? = true", "  Name = A1; A2" });
            // A1 has no uniform-to-frame row, so it counts 0 and adds nothing to Value or
            // DistType.
            Assert.Equal(new object[] { 0, 1 }, host.Out(c, "NumberItems"));
            Assert.Equal(D(-3), host.Out(c, "Value"));
            Assert.Equal(new object[] { 2 }, host.Out(c, "DistType"));

            host.Runner.Run(new[] { c, "  menu Temperature", "  Run? = true", "  Name = A1; A2" });
            // A1's change of 15 stays, and A2's gradient of 0.02 per mm becomes 20 per m.
            Assert.Equal(D(15, 20), host.Out(c, "Value"));
            Assert.Equal(new object[] { "", "TPAT" }, host.Out(c, "PatternName"));
        }

        [Fact]
        public void GroupsOfAnObjectObjectsOfAGroupAndTheGroupsDefined()
        {
            var host = Host.Run("Get Object Group Assigns\n  Run? = true\n  Name = F2; 2\n  ObjectType = 2; 1\n"
                + "Get Objects In Group\n  Run? = true\n  Name = G1; G2\nGet Group Definitions\n  Run? = true\n", Objects + "Group|G3\nGroupMember|G3|Frame|F2\n");
            // ObjectType 2 makes F2 a frame and 1 makes 2 a point: F2 belongs to G1 and G3, point
            // 2 to G2, and the group names follow in that order.
            Assert.Equal(new object[] { 2, 1 }, host.Out("Get Object Group Assigns", "NumberGroups"));
            Assert.Equal(new object[] { "G1", "G3", "G2" }, host.Out("Get Object Group Assigns", "GroupName"));
            Assert.Equal(new object[] { 2, 1 }, host.Out("Get Objects In Group", "NumberItems"));
            // Type 2 marks the two frames of G1 and type 1 the point of G2.
            Assert.Equal(new object[] { 2, 2, 1 }, host.Out("Get Objects In Group", "ObjectType"));
            Assert.Equal(new object[] { "F1", "F2", "2" }, host.Out("Get Objects In Group", "ObjectName"));
            Assert.Equal(new object[] { 3 }, host.Out("Get Group Definitions", "NumberNames"));
            // G3, added in the model text, makes three groups.
            Assert.Equal(new object[] { "G1", "G2", "G3" }, host.Out("Get Group Definitions", "MyName"));
        }

        [Fact]
        public void ObjectGroupAssignsAsksTheObjectsOfTheChosenType()
        {
            // Each kind's ObjectType code is its position plus one, from 1 for Point to 7 for
            // Link, and each kind holds an X that is a member of G.
            string[] kinds = { "Point", "Frame", "Cable", "Tendon", "Area", "Solid", "Link" };
            var host = Host.Run("", "Group|G\n" + string.Concat(kinds.Select(k => k + "|X\nGroupMember|G|" + k + "|X\n")));
            host.Runner.Run(new[] { "Get Object Group Assigns", "  Run? = true", "  Name = X", "  ObjectType = 1; 2; 3; 4; 5; 6; 7" });
            Assert.Equal(new object[] { 0, 0, 0, 0, 0, 0, 0 }, host.Out("Get Object Group Assigns", "Ret"));
            Assert.Equal(new object[] { 1, 1, 1, 1, 1, 1, 1 }, host.Out("Get Object Group Assigns", "NumberGroups"));

            // No type chosen: no call, Ret -1.
            host.Runner.Run(new[] { "Get Object Group Assigns", "  ObjectType = 0" });
            Assert.Equal(new object[] { -1 }, host.Out("Get Object Group Assigns", "Ret"));
        }

        [Fact]
        public void MaterialPropertiesReadWhatWasStoredForEachType()
        {
            // The model's rebar and tendon rows come before the two materials defined in the
            // script, which follow in script order; the first Define Material uses its starting
            // menu, which reads back as Steel.
            var host = Host.Run("Define Material*\n  Run? = true\n  Name = S355\n  MyOption = 1\n  Value = 76.9729\n  E = 210000\n  U = 0.3\n  Fy = 355\n  Fu = 490\n"
                + "Define Material*\n  menu Concrete\n  Run? = true\n  Name = C40\n  MyOption = 2\n  Value = 2400\n  E = 30000\n  Fc = 40\n  IsLightweight = true\n"
                + "Get Material Properties\n  Run? = true\n",
                "PropMaterial|B500|6\nPropMaterial.ORebar|B500|500|550\nPropMaterial|Y1860|7\nPropMaterial.OTendon|Y1860|1670|1860\n");
            const string c = "Get Material Properties";
            Assert.Equal(new object[] { "B500", "Y1860", "S355", "C40" }, host.Out(c, "Name"));
            Assert.Equal(new object[] { "Rebar", "Tendon", "Steel", "Concrete" }, host.Out(c, "MatType"));
            // Weight in kN/m3 and mass in kg/m3, as given to Define Material.
            Assert.Equal(76.9729, (double)host.Out(c, "Weight")[2], 9);
            Assert.Equal(2400, (double)host.Out(c, "Mass")[3], 9);
            // Values with no stored source read as 0, such as E for the rebar and tendon rows and
            // Fy for the concrete.
            Assert.Equal(D(0, 0, 210000, 30000), host.Out(c, "E"));
            Assert.Equal(D(500, 1670, 355, 0), host.Out(c, "Fy"));
            Assert.Equal(D(550, 1860, 490, 0), host.Out(c, "Fu"));
            Assert.Equal(D(0, 0, 0, 40), host.Out(c, "Fc"));
            Assert.Equal(new object[] { false, false, false, true }, host.Out(c, "IsLightweight"));
        }

        [Fact]
        public void SlabAndDeckPropertiesListOnlyTheirOwnSections()
        {
            // SlabType 0 and 1 read as Slab and Drop, and ShellType 1 and 2 as ShellThin and
            // ShellThick; the wall W1 and the deck F1 stay out of the slab list, and only F1
            // appears among decks.
            var host = Host.Run("Define Slab Sections*\n  Run? = true\n  Name = S1; D1\n  SlabType = 0; 1\n  ShellType = 1; 2\n  MatProp = C40\n  Thickness = 200; 300\n"
                + "Define Deck Sections*\n  Run? = true\n  Name = F1\n  DeckType = 0\n  MatProp = C30\n  Thickness = 100\n  SD = 65\n  RD = 50\n  RWT = 150\n"
                + "  RWB = 120\n  RibSpacing = 300\n  ShearThickness = 1\n  UW = 2\n  SSD = 19\n  SSH = 100\n  SSF = 450\n"
                + "Get Slab Section Properties\n  Run? = true\nGet Deck Section Properties\n  Run? = true\n", "PropArea|W1|Wall\n");
            const string slab = "Get Slab Section Properties", deck = "Get Deck Section Properties";
            Assert.Equal(new object[] { 0, 0 }, host.Out(slab, "Ret"));
            Assert.Equal(new object[] { "S1", "D1" }, host.Out(slab, "Name"));
            Assert.Equal(new object[] { "Slab", "Drop" }, host.Out(slab, "SlabType"));
            Assert.Equal(new object[] { "ShellThin", "ShellThick" }, host.Out(slab, "ShellType"));
            Assert.Equal(D(200, 300), host.Out(slab, "Thickness"));
            Assert.Equal(new object[] { "F1" }, host.Out(deck, "Name"));
            Assert.Equal(new object[] { "Filled" }, host.Out(deck, "DeckType"));
            Assert.Equal(new object[] { "C30" }, host.Out(deck, "MatProp"));
        }

        [Fact]
        public void UnknownNamesReturnOneWithTheErrorMessage()
        {
            // Each case pairs a component with the line that picks the mode under test; for Get
            // Object Group Assigns it is ObjectType 2, so a call is made instead of taking the Ret
            // -1 path, and components listed more than once check several modes.
            var cases = new (string Component, string Line)[]
            {
                ("Get Frame Assigns*", "menu Section Property"), ("Get Joint Assigns*", "menu Restraints"), ("Get Shell Assigns*", "menu Section Property"),
                ("Get Frame Load Assigns*", "menu Point"), ("Get Joint Load Assigns*", "menu Ground Displacement"),
                ("Get Shell Loads Assigns*", "menu Temperature"), ("Get Objects In Group", "Run? = true"), ("Get Object Group Assigns", "ObjectType = 2"),
                ("Get Frame Assigns*", "menu Releases Partial Fixity"), ("Get Joint Assigns*", "menu Springs"), ("Get Joint Assigns*", "menu Additional Mass"),
            };
            var host = Host.Run("", Objects);
            foreach (var (component, line) in cases)
            {
                // Later runs on the same host keep earlier inputs, and each run sets its own line
                // again before naming NOSUCH.
                host.Runner.Run(new[] { component, "  " + line, "  Run? = true", "  Name = NOSUCH" });
                // One name gives one Ret value, which is 1 for the failure.
                Assert.Equal(new object[] { 1 }, host.Out(component, "Ret"));
                Assert.Contains("Error: API script FAILED to complete.", host.Messages(component));
            }
        }
    }
}
