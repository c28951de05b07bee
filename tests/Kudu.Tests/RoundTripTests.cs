/*
 * Checks that values stored by the Assign and Define components come back through the matching Get
 * components as given, in document units. RoundTrip runs each menu mode of an assign component on
 * the names, expects a Ret of 0 per name, then runs the same mode of the get component and
 * compares each output listed in the mode's Read text. The canvas persists across runs, so units
 * lines and component inputs set earlier stay in force. The last test also checks group membership
 * and material, slab and deck definitions directly.
 */
using System.Linq;
using KuduHost;
using Xunit;

namespace Kudu.Tests
{
    /// <summary>
    /// Round trips: what the Assign and Define components store, the Get components read back as
    /// it was given, in document units.
    /// </summary>
    public class RoundTripTests
    {
        /// <summary>
        /// Points are in mm. B1, C1 and the two areas join those points, and G is an empty group.
        /// </summary>
        private const string Model = "Point|P1|0|0|0\nPoint|P2|0|0|3000\nPoint|P3|6000|0|3000\nPoint|P4|6000|0|0\n"
            + "Frame|B1|P2|P3\nCable|C1|P1|P3\nArea|F1|P1;P2;P3\nArea|W1|P1;P4;P3\nGroup|G\n";

        /// <summary>
        /// Runs each mode of the Assign component on the names, then that mode of the Get component
        /// on the same names, and checks each output named in Read ("Output v|v|…, …") holds the
        /// values for each name in turn.
        /// </summary>
        private static void RoundTrip(Host host, string assign, string get, string names, params (string Menu, string Inputs, string Read)[] modes)
        {
            // Modes run in the order given.
            foreach (var mode in modes)
            {
                // Each run sets the menu, Run? = true and the names; a mode's inputs can span
                // several input lines through embedded "\n  ".
                host.Runner.Run((assign + "\n  menu " + mode.Menu + "\n  Run? = true\n  Name = " + names + "\n  " + mode.Inputs).Split('\n'));
                // One Ret per name, so "1; 2" expects {0, 0}.
                Assert.Equal(names.Split(';').Select(_ => (object)0), host.Out(assign, "Ret"));
                host.Runner.Run(new[] { get, "  menu " + mode.Menu, "  Run? = true", "  Name = " + names });
                // "A 1|2, B x" splits on ", " into entries, then each entry on a space into output
                // name and value, so a value with a space would not parse.
                foreach (var read in mode.Read.Split(new[] { ", " }, System.StringSplitOptions.None).Select(r => r.Split(' ')))
                {
                    // The value is repeated per name. For names "1; 2" and "PropName W14" this
                    // expects "W14|W14"; for "Value 1|2|3" it expects "1|2|3|1|2|3", each name's
                    // items in turn.
                    string expected = string.Join("|", names.Split(';').Select(_ => read[1]));
                    // The mode and output name are prefixed to both sides, so a failure shows
                    // which mode and output differ.
                    Assert.Equal(mode.Menu + " " + read[0] + " " + expected, mode.Menu + " " + read[0] + " " + string.Join("|", host.Out(get, read[0]).Select(DefinitionRunner.Format)));
                }
            }
        }

        [Fact]
        public void FrameAssignsReadBackInAMetreDocument()
        {
            // Draws two frames, named 1 and 2, in a metre document.
            var host = Host.Run("units m\nDraw Beam/ Column/ Brace Objects\n  Run? = true\n  Line = 0,0,0 > 0,0,3; 0,0,3 > 6,0,3\n");
            RoundTrip(host, "Assign Frame*", "Get Frame Assigns*", "1; 2",
                ("Section Property", "PropName = W14", "PropName W14"),
                ("Property Modifiers", "Value = 1; 2; 3; 0.1; 0.7; 0.6; 1.5; 1.2", "Value 1|2|3|0.1|0.7|0.6|1.5|1.2"),
                ("Releases Partial Fixity", "II = false; false; false; false; true; true\n  JJ = false; false; false; true; false; true\n"
                    + "  StartValue = 10; 20; 30; 4; 5; 6\n  EndValue = 1; 2; 3; 7; 8; 9",
                    "II False|False|False|False|True|True, JJ False|False|False|True|False|True, StartValue 10|20|30|4|5|6, EndValue 1|2|3|7|8|9"),
                ("End Length Offsets", "AutoOffset = false\n  Length1 = 250\n  Length2 = 300\n  RZ = 0.5", "AutoOffset False, Length1 250, Length2 300, RZ 0.5"),
                ("Insertion Point", "CardinalPoint = 8\n  Mirror2 = true\n  StiffTransform = true\n  Offset1 = 0; 10; -175\n  Offset2 = 5; 0; -175\n  CSys = Local",
                    "CardinalPoint 8, Mirror2 True, StiffTransform True, Offset1 0|10|-175, Offset2 5|0|-175, CSys Local"),
                ("Local Axes", "Ang = 90", "Ang 90"),
                ("Output Stations", "MyType = 2\n  MaxSegSize = 500\n  MinSections = 5\n  NoOutputAndDesignAtPointLoads = true",
                    "MyType 2, MaxSegSize 500, MinSections 5, NoOutputAndDesignAtPointLoads True"),
                ("Tension Compression Limits", "LimitCompressionExists = true\n  LimitCompression = 120\n  LimitTensionExists = true\n  LimitTension = 80",
                    "LimitCompressionExists True, LimitCompression 120, LimitTension 80"),
                ("Line Springs", "SpringProp = LS1", "SpringProp LS1"),
                ("Additional Mass", "MassOverL = 50", "MassOverL 50"),
                ("Pier Label", "PierName = P1", "PierName P1"),
                ("Spandrel Label", "SpandrelName = S1", "SpandrelName S1"),
                ("Column Splice Overwrite", "SpliceOption = 3\n  Height = 1200", "SpliceOption 3, Height 1200"),
                ("Material Overwrite", "PropName = A992", "PropName A992"));
        }

        [Fact]
        public void JointAndShellAssignsReadBackInMillimetreAndInchDocuments()
        {
            // SI and US units tell apart different quantities (rotational and translational stiffness, mass).
            var host = Host.Run("", Model);
            // Every joint round trip runs once in mm and once in inches.
            foreach (var units in new[] { "mm", "in" })
            {
                host.Runner.Run(new[] { "units " + units });
                RoundTrip(host, "Assign Joint*", "Get Joint Assigns*", "P1; P2",
                    ("Restraints", "Value = true; true; true; false; false; true", "Value True|True|True|False|False|True"),
                    ("Springs", "K = 10; 20; 30; 1; 2; 3", "K 10|20|30|1|2|3"),
                    ("Diaphragms", "DiaphragmOption = 3\n  DiaphragmName = D1", "DiaphragmOption 3, DiaphragmName D1"),
                    ("Panel Zone", "PropType = 1\n  Thickness = 12\n  K1 = 3\n  K2 = 4\n  LinkProp = PZ1\n  Connectivity = 2\n  LocalAxisFrom = 1\n  LocalAxisAngle = 30",
                        "Thickness 12, K1 3, K2 4, LinkProp PZ1, Connectivity 2, LocalAxisFrom 1, LocalAxisAngle 30"),
                    ("Additional Mass", "M = 100; 90; 80; 1; 2; 20", "M 100|90|80|1|2|20"));
            }
            // Shell assigns run with the units left at inches after the loop.
            RoundTrip(host, "Assign Shell*", "Get Shell Assigns*", "F1; W1",
                ("Section Property", "PropName = Slab200", "PropName Slab200"),
                ("Openings", "IsOpening = true", "IsOpening True"),
                ("Stiffness Modifiers", "Value = 1; 2; 3; 0.25; 0.35; 0.45; 1.1; 1.2; 1.3; 1.4", "Value 1|2|3|0.25|0.35|0.45|1.1|1.2|1.3|1.4"),
                ("Diaphragms", "DiaphragmName = D1", "DiaphragmName D1"),
                ("Local Axes", "Ang = 30", "Ang 30"),
                ("Area Springs", "SpringProp = AS1", "SpringProp AS1"),
                ("Additional Mass", "Mass = 150", "Mass 150"),
                ("Pier Label", "PierName = P1", "PierName P1"),
                ("Spandrel Label", "SpandrelName = S1", "SpandrelName S1"),
                ("Auto Edge Constraint", "ConstraintExists = true", "ConstraintExists True"),
                ("Material Overwrite", "PropName = C30", "PropName C30"));
        }

        [Fact]
        public void LoadsReadBackPerPatternInAMetreDocument()
        {
            // Two loads on one object: each Get solves twice and reads both rows each time.
            var host = Host.Run("units m\n", Model);
            // P2 is named twice, so both patterns are assigned to one joint. "LoadPat DEAD|LIVE"
            // then expects DEAD|LIVE|DEAD|LIVE, since each of the two reads returns both rows.
            RoundTrip(host, "Assign Joint Loads*", "Get Joint Load Assigns*", "P2; P2",
                ("Force", "LoadPat = DEAD; LIVE\n  Value = 1; 2; -10; 3; 5; 6\n  CSys = Local",
                    "LoadPat DEAD|LIVE, CSys Local|Local, F1 1|1, F3 -10|-10, M2 5|5, M3 6|6"),
                ("Ground Displacement", "LoadPat = DEAD; LIVE\n  Value = 1; 2; -3; 0.01; 0.02; 0.03", "U3 -3|-3, R3 0.03|0.03"));
            // Distances relative: an actual distance is given in document units but read back in the model's.
            RoundTrip(host, "Assign Frame Loads*", "Get Frame Load Assigns*", "B1; B1",
                ("Point", "LoadPat = DEAD; LIVE\n  MyType = 1; 2\n  Dir = 10; 2\n  Dist = 0.5; 0.25\n  Val = 20; 7",
                    "MyType 1|2, Dir 10|2, RelDist 0.5|0.25, Val 20|7"),
                ("Distributed", "LoadPat = DEAD; LIVE\n  MyType = 1; 2\n  Dir = 10; 2\n  Dist1 = 0; 0.2\n  Dist2 = 1; 0.8\n  Val1 = 5; 3\n  Val2 = 2; 4",
                    "RelDist1 0|0.2, RelDist2 1|0.8, Val1 5|3, Val2 2|4"),
                ("Temperature", "LoadPat = DEAD; LIVE\n  MyType = 1; 2\n  Val = 15; 0.5\n  PatternName = J1",
                    "MyType 1|2, Val 15|0.5, PatternName J1|J1"));
            // F1 is named twice for the same reason, once per pattern.
            RoundTrip(host, "Assign Shell Loads*", "Get Shell Loads Assigns*", "F1; F1",
                ("Uniform", "LoadPat = DEAD; LIVE\n  Value = 2.5; 3\n  Dir = 10; 3", "LoadPat DEAD|LIVE, Dir 10|3, Value 2.5|3"),
                ("Uniform To Frame", "LoadPat = DEAD; LIVE\n  Value = 3; 4\n  DistType = 2", "Value 3|4, DistType 2|2"),
                ("Temperature", "LoadPat = DEAD; LIVE\n  MyType = 1; 2\n  Value = 10; 0.5\n  PatternName = J1", "MyType 1|2, Value 10|0.5, PatternName J1|J1"));
        }

        [Fact]
        public void GroupsAndPropertiesReadBackWhatWasAssignedAndDefined()
        {
            // The definition runs in mm. The group is read both by group name and per object, with
            // the object types given in the same order as the names.
            var host = Host.Run("Assign Objects To Group\n  Run? = true\n  Name = B1; P1; C1; F1\n  GroupName = G\n"
                + "Get Objects In Group\n  Run? = true\n  Name = G\n"
                + "Get Object Group Assigns\n  Run? = true\n  Name = B1; P1; C1; F1\n  ObjectType = 2; 1; 3; 5\n", Model);
            // Types 2, 1, 3 and 5 are expected in the order the objects were assigned.
            Assert.Equal(new object[] { 2, 1, 3, 5 }, host.Out("Get Objects In Group", "ObjectType"));
            Assert.Equal(new object[] { "B1", "P1", "C1", "F1" }, host.Out("Get Objects In Group", "ObjectName"));
            Assert.Equal(new object[] { "G", "G", "G", "G" }, host.Out("Get Object Group Assigns", "GroupName"));
            // Run? stays true from the earlier run. Removing P1 and C1 leaves B1 and F1 in one
            // group each.
            host.Runner.Run(new[] { "Assign Objects To Group", "  Name = P1; C1", "  Remove = true", "Get Object Group Assigns", "  Name = B1; P1; C1; F1" });
            Assert.Equal(new object[] { 1, 0, 0, 1 }, host.Out("Get Object Group Assigns", "NumberGroups"));

            // An inch document defines a material, ribbed and waffle slabs, and unfilled and solid
            // slab decks, then reads each kind back.
            host.Runner.Run(("units in\nDefine Material*\n  Run? = true\n  Name = S355\n  MyOption = 1\n  Value = 0.49\n  E = 29000\n  U = 0.3\n  A = 0.0000065\n"
                + "  Fy = 50\n  Fu = 65\n  EFy = 55\n  EFu = 71.5\nGet Material Properties\n  Run? = true\n"
                + "Define Slab Sections*\n  menu Ribbed\n  Run? = true\n  Name = R1\n  SlabType = 3\n  ShellType = 2\n  MatProp = C30\n  Thickness = 10\n  Notes = n\n  GUID = g\n"
                + "  OverallDepth = 16\n  SlabThickness = 4\n  StemwidthTop = 6\n  StemwidthBot = 5\n  RibSpacing = 24\n  RibsParallelTo = 1\n"
                + "Define Slab Sections*\n  menu Waffle\n  Run? = true\n  Name = R2\n  SlabType = 4\n  ShellType = 1\n  MatProp = C30\n  Thickness = 12\n"
                + "  OverallDepth = 16\n  SlabThickness = 4\n  StemwidthTop = 6\n  StemwidthBot = 5\n  RibSpacing1 = 24\n  RibSpacing2 = 30\n"
                + "Get Slab Section Properties\n  Run? = true\n"
                + "Define Deck Sections*\n  menu Unfilled\n  Run? = true\n  Name = D2\n  DeckType = 1\n  MatProp = A992\n  Thickness = 3\n  RibDepth = 2\n"
                + "  RibWidthTop = 6\n  RibWidthBot = 5\n  RibSpacing = 12\n  ShearThickness = 0.05\n  UnitWeight = 2\n"
                + "Define Deck Sections*\n  menu Solid Slab\n  Run? = true\n  Name = D3\n  DeckType = 2\n  MatProp = C30\n  Thickness = 5\n  SlabDepth = 5\n"
                + "  ShearStudDia = 0.75\n  ShearStudHt = 4\n  ShearStudFu = 65\nGet Deck Section Properties\n  Run? = true").Split('\n'));
            const string m = "Get Material Properties", slab = "Get Slab Section Properties", deck = "Get Deck Section Properties";
            // Values are rounded to 12 decimals before comparison so conversion noise does not
            // fail the test, and they must match the inch values given.
            Assert.Equal(new object[] { 0.49, 29000.0, 0.3, 0.0000065, 50.0, 65.0, 55.0, 71.5 },
                new[] { "Weight", "E", "U", "A", "Fy", "Fu", "EFy", "EFu" }.Select(o => System.Math.Round((double)host.Out(m, o).Single(), 12)).Cast<object>().ToArray());
            // Type codes 3 and 4 read back as names, as do shell types 2 and 1.
            Assert.Equal(new object[] { "Ribbed", "Waffle" }, host.Out(slab, "SlabType"));
            Assert.Equal(new object[] { "ShellThick", "ShellThin" }, host.Out(slab, "ShellType"));
            Assert.Equal(new object[] { 10.0, 12.0 }, host.Out(slab, "Thickness"));
            // R2 was defined without Notes and reads back an empty string.
            Assert.Equal(new object[] { "n", "" }, host.Out(slab, "notes"));
            // Deck types 1 and 2 read back as Unfilled and SolidSlab.
            Assert.Equal(new object[] { "Unfilled", "SolidSlab" }, host.Out(deck, "DeckType"));
            Assert.Equal(new object[] { "A992", "C30" }, host.Out(deck, "MatProp"));
            Assert.Equal(new object[] { 3.0, 5.0 }, host.Out(deck, "Thickness"));
        }
    }
}
