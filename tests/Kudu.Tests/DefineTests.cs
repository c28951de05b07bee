/*
 * Drives the Define components, Edit Grid Systems* and Interactive Database through Host.Run
 * scripts, each against a model seeded from records, and checks what lands in Host.Model, in
 * database tables or on outputs. The Grids seed holds one tower, three stories and empty grid
 * tables; Rows reads a table's rows as field arrays, and Near compares drawn lines after rounding.
 * Values given in document units are expected back in the model's units, and several tests place
 * components after a units line to show which document sets their defaults.
 */
using System.Linq;
using Rhino.Geometry;
using Xunit;

namespace Kudu.Tests
{
    /// <summary>
    /// The jobs of the Define components (sections, materials, loads, combinations, mass source,
    /// pier labels, shell uniform load sets) and of Edit Grid Systems and Interactive Database.
    /// </summary>
    public class DefineTests
    {
        /// <summary>
        /// Stories Base, L1 and L2 sit at 0, 3000 and 6000, so each grid line is drawn once per
        /// story; both grid tables hold only their field lists.
        /// </summary>
        private const string Grids = "Tower|T1\nStory|Base|0\nStory|L1|3000\nStory|L2|6000\n"
            + "Table|Grid Definitions - General|Tower;Name;Type;Ux;Uy;Rz;StoryRange;TopStory;BotStory;BubbleSize;GridColor;GUID\n"
            + "Table|Grid Definitions - Grid Lines|Name;LineType;ID;Ordinate;Angle;X1;Y1;X2;Y2;BubbleLoc;Visible\n";

        /// <summary>
        /// Every row of the named database table, each as its array of field values in stored
        /// order.
        /// </summary>
        private static string[][] Rows(string table) => Host.Model.Find("TableRow", table).Select(r => r.Values).ToArray();

        /// <summary>
        /// Compares all six coordinates after rounding the actual ones to six places, so rotated or
        /// cylindrical lines whose sines and cosines leave tiny residues still match whole-number
        /// expectations.
        /// </summary>
        private static void Near(Line expected, object actual)
        {
            var line = (Line)actual;
            Assert.Equal(new[] { expected.FromX, expected.FromY, expected.FromZ, expected.ToX, expected.ToY, expected.ToZ },
                new[] { line.FromX, line.FromY, line.FromZ, line.ToX, line.ToY, line.ToZ }.Select(v => System.Math.Round(v, 6)));
        }

        [Fact]
        public void FrameSectionsEachMenuModeDefinesItsSection()
        {
            // Inputs shared by the steel shapes; T3 lists two depths, so the first name gets 500
            // and the second 600.
            const string shape = "MatProp = M\n  T3 = 500; 600\n  T2 = 300\n  Tf = 20\n  Tw = 10\n";
            // Each Shape starts with the record's first field, which also names the two sections,
            // for example Rectangle1 and Rectangle2; the rectangle's Color 0,0,1 is expected
            // stored as 65536.
            var modes = new (string Menu, string Inputs, string Shape)[]
            {
                ("Rectangular", "MatProp = M\n  T3 = 500; 600\n  T2 = 300\n  Color = 0,0,1\n", "Rectangle|M|600|300|65536"),
                ("Circular", "MatProp = M\n  T3 = 500; 600\n", "Circle|M|600|0"),
                ("Tee", shape, "Tee|M|600|300|20|10"),
                ("I Wide Flange", shape + "  T2b = 250\n  Tfb = 15\n", "ISection|M|600|300|20|10|250|15"),
                ("Channel", shape, "Channel|M|600|300|20|10"),
                ("Box Tube", shape, "Tube|M|600|300|20|10"),
                ("Pipe", "MatProp = M\n  T3 = 500; 600\n  TW = 10\n", "Pipe|M|600|10"),
                ("Nonprismatic", "NumberItems = 2\n  StartSec = A; B\n  EndSec = B; A\n  MyLength = 1; 2\n  EI33 = 1; 2\n  EI22 = 3; 1\n", "NonPrismatic|2|A;B|B;A|1;2|1|1;2|3;1"),
                ("Autoselect List", "SectName = A; B\n  AutoStartSection = Median; B\n", "AutoSelectSteel|2|A;B|B"),
                ("General", "MatProp = M\n  T3 = 500; 600\n  T2 = 300\n  A = 1\n  As2 = 2\n  As3 = 3\n  Torsion = 4\n  I22 = 5\n  I33 = 6\n  S22 = 7\n  S33 = 8\n  Z22 = 9\n  Z33 = 10\n  R22 = 11\n  R33 = 12\n",
                    "General|M|600|300|1|2|3|4|5|6|7|8|9|10|11|12"),
            };
            var host = Host.Run("");
            foreach (var mode in modes)
            {
                string name = mode.Shape.Split('|')[0];
                host.Runner.Run(("Define Frame Sections*\n  menu " + mode.Menu + "\n  Run? = true\n  Name = " + name + "1; " + name + "2\n  " + mode.Inputs).Split('\n'));
                Assert.Equal(new object[] { 0, 0 }, host.Out("Define Frame Sections*", "Ret"));
                // Compares only the record's leading fields, as many as the expected text holds,
                // on the second name so that list values must reach it.
                Assert.Equal(mode.Shape, string.Join("|", Host.Model.Get("PropFrame", name + "2").Values.Take(mode.Shape.Split('|').Length)));
                Assert.True(Host.Model.Has("PropFrame", name + "1"), name);
            }

            // Two names with two-value lists: Rectangle1 takes the second values, Pattern 1,
            // ConfineType 1, NCB 0, NR3B 4, NR2B 3, N2DTB 3 and N3DTB 4, and the single values for
            // the rest.
            host.Runner.Run(("Define Frame Sections*\n  menu Rebar Data Column\n  Run? = true\n  Name = Circle1; Rectangle1\n  MPL = L\n  MPC = C\n"
                + "  Pattern = 2; 1\n  ConfineType = 2; 1\n  Cover = 40\n  NCB = 8; 0\n  NR3B = 0; 4\n  NR2B = 0; 3\n  RebarSize = 25\n  TieSize = 10\n"
                + "  TSL = 150\n  N2DTB = 0; 3\n  N3DTB = 0; 4\n  ToBeDesigned = true").Split('\n'));
            Assert.Equal(new object[] { 0, 0 }, host.Out("Define Frame Sections*", "Ret"));
            // Cover and bar sizes pass unchanged in mm, and ToBeDesigned reads True.
            Assert.Equal("L|C|1|1|40|0|4|3|25|10|150|3|4|True", string.Join("|", Host.Model.Get("PropFrame.RebarColumn", "Rectangle1").Values));

            // Nothing is not a section of the model, so its item fails while Rectangle2 still gets
            // its beam data.
            host.Runner.Run(("Define Frame Sections*\n  menu Rebar Data Beam\n  Run? = true\n  Name = Rectangle2; Nothing\n  MPL = L\n  MPC = C\n"
                + "  CoverTop = 50\n  CoverBot = 60\n  TLA = 1\n  TRA = 2\n  BLA = 3\n  BRA = 4").Split('\n'));
            // The failed item returns 1 beside the successful 0.
            Assert.Equal(new object[] { 0, 1 }, host.Out("Define Frame Sections*", "Ret"));
            Assert.Equal("L|C|50|60|1|2|3|4", string.Join("|", Host.Model.Get("PropFrame.RebarBeam", "Rectangle2").Values));
        }

        [Fact]
        public void MaterialsAreAddedOrUpdatedInModelUnits()
        {
            // The existing material comes second: the name list read by the first item serves both.
            var host = Host.Run("Define Material*\n  Run? = true\n  Name = S355; A992\n  MyOption = 2; 1\n  Value = 7850; 76.9729\n  Fy = 355; 345\n"
                + "Define Material*\n  menu Concrete\n  Run? = true\n  Name = C40; C30\n  E = 30000; 25000\n  Fc = 40; 30\n",
                "PropMaterial|A992|1|User|User\nPropMaterial|C30|2|User|User\nPropMaterial.OConcrete|C30|20\n");
            Assert.Equal(new object[] { 0, 0 }, host.Out("Define Material*", "Ret"));
            // Updates add no duplicates: four materials, sorted for the comparison.
            Assert.Equal(new[] { "A992", "C30", "C40", "S355" }, Host.Model.Names("PropMaterial").OrderBy(n => n));
            // MyOption 1 takes Value 76.9729 kN/m3 as a weight: 76972.9 N over 1e9 mm3 gives
            // 7.69729E-05 N/mm3.
            Assert.Equal(new[] { "1", "7.6972899999999989E-05", "0" }, Host.Model.Get("PropMaterial.WeightAndMass", "A992").Values);
            // 7850 kg/m3 in N s2/mm4 (1 N s2/mm = 1000 kg).
            Assert.Equal(7.85, Host.Model.Get("PropMaterial.WeightAndMass", "S355").D(1) * 1e9, 9);
            // Fy 345 is stored on the existing steel.
            Assert.Equal("345", Host.Model.Get("PropMaterial.OSteel", "A992").S(0));
            // C30's isotropic record holds E 25000 N/mm2, followed by the default values.
            Assert.Equal(new[] { "25000", "0.2", "9.9E-06", "0" }, Host.Model.Get("PropMaterial.MPIsotropic", "C30").Values);
            // Fc 30 overwrites the seeded 20.
            Assert.Equal("30", Host.Model.Get("PropMaterial.OConcrete", "C30").S(0));

            // A new name at two temperatures is one material.
            Host.Run("Define Material*\n  Run? = true\n  Name = S1\n  Temp = 0; 20\n");
            // This Host.Run starts from an empty model, so S1 is the only material.
            Assert.Equal(new[] { "S1" }, Host.Model.Names("PropMaterial"));
            // The last field of S1's steel record holds the last temperature, 20.
            Assert.Equal("20", Host.Model.Get("PropMaterial.OSteel", "S1").Values.Last());
        }

        [Fact]
        public void MaterialDefaultsFollowTheDocumentTheComponentIsPlacedIn()
        {
            // A component solved in mm, then one placed in an inch document: its defaults are Imperial.
            var host = Host.Run("Define Material*\nunits in\nDefineMaterialProperties\n  Run? = true\n  Name = A36\n"
                + "DefineMaterialProperties\n  menu Concrete\n  Run? = true\n  Name = 4000Psi\n");
            Assert.Equal(new object[] { 0 }, host.Out("DefineMaterialProperties", "Ret"));
            // 490 lb/ft3 divided by 1728 in3 per ft3 gives the weight in lb/in3.
            Assert.Equal(490 / 1728.0, Host.Model.Get("PropMaterial.WeightAndMass", "A36").D(1), 12);
            // E 29000000 psi and, next line, Fy 50000 psi are the inch defaults for steel.
            Assert.Equal(new[] { "29000000", "0.3", "6.5E-06", "0" }, Host.Model.Get("PropMaterial.MPIsotropic", "A36").Values);
            Assert.Equal(50000, Host.Model.Get("PropMaterial.OSteel", "A36").D(0));
            // Concrete: 150 lb/ft3 over 1728, and f'c 4000 psi.
            Assert.Equal(150 / 1728.0, Host.Model.Get("PropMaterial.WeightAndMass", "4000Psi").D(1), 12);
            Assert.Equal(4000, Host.Model.Get("PropMaterial.OConcrete", "4000Psi").D(0));
        }

        [Fact]
        public void SlabAndDeckSectionsOfEachMode()
        {
            // Input blocks shared by the modes: the Ribbed and Waffle runs use slab, and the deck
            // runs combine deck with ribs, studs or both as their mode needs.
            const string slab = "  Run? = true\n  MatProp = C\n  Thickness = 100\n  OD = 400\n  SlabThickness = 90\n  SwT = 150\n  SwB = 120\n";
            const string deck = "  Run? = true\n  MatProp = C\n  Thickness = 1\n";
            const string ribs = "  RD = 50\n  RWT = 150\n  RWB = 120\n  RibSpacing = 300\n  ShearThickness = 1\n  UW = 2\n";
            const string studs = "  SD = 65\n  SSD = 19\n  SSH = 100\n  SSF = 450\n";
            // Two names per run; two-value lists give the second name its second value, so R2 gets
            // RS 800 and RPT 2, while W2 reuses RS1 900 and gets RS2 1200.
            var host = Host.Run("Define Slab Sections*\n  Run? = true\n  Name = S1; D1\n  SlabType = 0; 1\n  MatProp = C\n  Thickness = 200; 300\n"
                + "Define Slab Sections*\n  menu Ribbed\n" + slab + "  Name = R1; R2\n  SlabType = 3\n  RS = 600; 800\n  RPT = 1; 2\n"
                + "Define Slab Sections*\n  menu Waffle\n" + slab + "  Name = W1; W2\n  SlabType = 4\n  RS1 = 900\n  RS2 = 1000; 1200\n"
                + "Define Deck Sections*\n" + deck + ribs + studs + "  Name = F1; F2\n  DeckType = 0\n"
                + "Define Deck Sections*\n  menu Unfilled\n" + deck + ribs + "  Name = U1; U2\n  DeckType = 1\n"
                + "Define Deck Sections*\n  menu Solid Slab\n" + deck + studs + "  Name = SS1; SS2\n  DeckType = 2\n");
            Assert.Equal(new object[] { 0, 0 }, host.Out("Define Slab Sections*", "Ret"));
            Assert.Equal(new object[] { 0, 0 }, host.Out("Define Deck Sections*", "Ret"));
            // D1 has SlabType 1 and thickness 300, the second values of both lists.
            Assert.Equal(new[] { "Slab", "1", "1", "C", "300", "0", "", "" }, Host.Model.Get("PropArea", "D1").Values);
            Assert.Equal(new[] { "400", "90", "150", "120", "800", "2" }, Host.Model.Get("PropArea.SlabRibbed", "R2").Values);
            Assert.Equal(new[] { "400", "90", "150", "120", "900", "1200" }, Host.Model.Get("PropArea.SlabWaffle", "W2").Values);
            // SS2 is a deck record of DeckType 2 with thickness 1.
            Assert.Equal(new[] { "Deck", "2", "3", "C", "1", "0", "", "" }, Host.Model.Get("PropArea", "SS2").Values);
            // The unit weight is a force per area: 2 kN/m2 is stored as 0.002 N/mm2.
            Assert.Equal(new[] { "65", "50", "150", "120", "300", "1", "0.002", "19", "100", "450" }, Host.Model.Get("PropArea.DeckFilled", "F1").Values);
            // The unfilled deck drops SD and the stud fields.
            Assert.Equal(new[] { "50", "150", "120", "300", "1", "0.002" }, Host.Model.Get("PropArea.DeckUnfilled", "U2").Values);
            // The solid slab keeps only SD and the stud fields.
            Assert.Equal(new[] { "65", "19", "100", "450" }, Host.Model.Get("PropArea.DeckSolidSlab", "SS1").Values);
        }

        [Fact]
        public void LoadPatternsCombinationsMassSourceAndPierLabels()
        {
            // DEAD exists as type 3 with multiplier 0, WIND has a seeded load case, and P1 is
            // already a pier label.
            var host = Host.Run("Define Load Patterns\n  Run? = true\n  Name = DEAD; WIND\n  MyType = 1; 6\n  SelfWtMultiplier = 1; 0\n  AAC = true; false\n"
                + "Define Load Combinations\n  Run? = true\n  Name = ULS; ULS; ENV\n  CNameType = 0; 0; 1\n  CName = DEAD; WIND; ULS\n  SF = 1.2; 1.5; 1\n"
                + "Define Mass Source\n  Run? = true\n  IE = false\n  LP = DEAD; WIND\n  SF = 1; 0.5\n"
                + "Define Pier Labels\n  Run? = true\n  Name = P1; P2\n",
                "LoadPattern|DEAD|3|0\nLoadCase|DEAD|LinearStatic|DEAD\nLoadCase|WIND|LinearStatic|WIND\nPierLabel|P1\n");
            Assert.Equal(new object[] { 0, 0 }, host.Out("Define Load Patterns", "Ret"));
            // DEAD is updated in place to type 1, multiplier 1.
            Assert.Equal(new[] { "1", "1" }, Host.Model.Get("LoadPattern", "DEAD").Values);
            Assert.Equal(new[] { "6", "0" }, Host.Model.Get("LoadPattern", "WIND").Values);
            // AAC true keeps a case named DEAD; AAC false leaves no WIND case even though one was
            // seeded.
            Assert.True(Host.Model.Has("LoadCase", "DEAD"));
            Assert.False(Host.Model.Has("LoadCase", "WIND"));
            // The second ULS item finds the combination there already: its case is still added.
            Assert.Equal(new object[] { 0, 0, 0 }, host.Out("Define Load Combinations", "Ret"));
            // Two rows for ULS, both type 0, for load patterns, with their factors 1.2 and 1.5.
            Assert.Equal(new[] { "0|DEAD|1.2", "0|WIND|1.5" }, Host.Model.Find("RespCombo.Case", "ULS").Select(r => string.Join("|", r.Values)));
            // ENV takes ULS as type 1, a combination.
            Assert.Equal(new[] { "1", "ULS", "1" }, Host.Model.Get("RespCombo.Case", "ENV").Values);
            // The mass source is stored under the empty name: IE false, two True flags, then the
            // patterns and the factors, each joined by ';'.
            Assert.Equal(new[] { "False", "True", "True", "DEAD;WIND", "1;0.5" }, Host.Model.Get("PropMaterial.MassSource", "").Values);
            Assert.Equal(new object[] { 0, 0 }, host.Out("Define Pier Labels", "Ret"));
            // P1 is not doubled, and both items still return 0.
            Assert.Equal(new[] { "P1", "P2" }, Host.Model.Names("PierLabel"));
        }

        [Fact]
        public void ShellUniformLoadSetsReplaceTheRowsOfTheirNames()
        {
            // The table starts with two SLS1 rows and one SLS9 row; the run replaces SLS1's rows
            // with one row appended after SLS9.
            var host = Host.Run("Define Shell Uniform Load Sets\n  Run? = true\n  Name = SLS1; SLS2\n  LoadPattern = LIVE; DEAD\n  LoadValue = 2; 5\n",
                "Table|Shell Uniform Load Sets|Name;LoadPattern;LoadValue;GUID\nTableRow|Shell Uniform Load Sets|SLS1|DEAD|0.001|\n"
                + "TableRow|Shell Uniform Load Sets|SLS1|LIVE|0.001|\nTableRow|Shell Uniform Load Sets|SLS9|LIVE|0.003|\n");
            // kN/m2 are stored as N/mm2.
            Assert.Equal(new[] { "SLS9|LIVE|0.003|", "SLS1|LIVE|0.002|", "SLS2|DEAD|0.005|" }, Rows("Shell Uniform Load Sets").Select(r => string.Join("|", r)));
            Assert.Equal(new object[] { 0, 0 }, host.Out("Define Shell Uniform Load Sets", "Ret"));

            // A set named as a load pattern replaces no other set's row.
            host.Runner.Run(new[] { "Define Shell Uniform Load Sets", "  Name = LIVE", "  LoadPattern = LIVE", "  LoadValue = 1" });
            // LoadValue 1 stores as 0.001, and the row is appended last.
            Assert.Equal(new[] { "SLS9|LIVE|0.003|", "SLS1|LIVE|0.002|", "SLS2|DEAD|0.005|", "LIVE|LIVE|0.001|" }, Rows("Shell Uniform Load Sets").Select(r => string.Join("|", r)));
        }

        [Fact]
        public void CartesianGridsWriteTheTablesAndLinesPerStory()
        {
            // G2 sits at origin 1000,0, rotated 90°; both grids take OX 0; 6000 and OY 0; 8000,
            // and both get the general line D1.
            var host = Host.Run("Edit Grid Systems*\n  Run? = true\n  Name = G1; G2\n  XoYoRZ = 0,0,0; 1000,0,90\n  OX = 0; 6000\n  OY = 0; 8000\n"
                + "  GLIDG = D1\n  GenLine = 0,0,0 > 6000,8000,0\n", Grids);
            var x = host.Out("Edit Grid Systems*", "X Grid");
            // Two grids, two X lines each, three stories: 12 lines, ordered by story within each
            // grid.
            Assert.Equal(12, x.Length);
            // Index 3 is G1's line B at story L1, z 3000, spanning the Y ordinates 0 to 8000.
            Assert.Equal(new Line(6000, 0, 3000, 6000, 8000, 3000), x[3]);
            // Index 7 is G2's line B at Base: the local line (6000, 0..8000) turned 90° becomes
            // (0..-8000, 6000), and shifting x by 1000 makes it run from (1000, 6000) to (-7000,
            // 6000).
            Near(new Line(1000, 6000, 0, -7000, 6000, 0), x[7]);
            // Z lines stand at each X-Y intersection from Base to L2; index 3 is G1's corner at
            // 6000, 8000.
            Assert.Equal(new Line(6000, 8000, 0, 6000, 8000, 6000), host.Out("Edit Grid Systems*", "Z Grid")[3]);
            Assert.Equal(new object[] { "G1", "G2" }, host.Out("Edit Grid Systems*", "Name"));
            Assert.Equal(new object[] { 0, 0 }, host.Out("Edit Grid Systems*", "Ret"));
            // Origin and rotation go into the general table, and the Default story range leaves
            // the top and bottom stories empty.
            Assert.Equal(new[] { "T1|G1|Cartesian|0|0|0|Default|||1250|10526880|", "T1|G2|Cartesian|1000|0|90|Default|||1250|10526880|" },
                Rows("Grid Definitions - General").Select(r => string.Join("|", r)));
            // X lines are lettered A, B with bubbles at End, Y lines are numbered 1, 2 with
            // bubbles at Start, and the general line keeps its two end points.
            Assert.Equal(new[] { "G1|X (Cartesian)|A|0||||||End|Yes", "G1|X (Cartesian)|B|6000||||||End|Yes", "G1|Y (Cartesian)|1|0||||||Start|Yes",
                "G1|Y (Cartesian)|2|8000||||||Start|Yes", "G1|General (Cartesian)|D1|||0|0|6000|8000|End|Yes" },
                Rows("Grid Definitions - Grid Lines").Take(5).Select(r => string.Join("|", r)));
            // Five lines per grid, ten in all.
            Assert.Equal(10, Rows("Grid Definitions - Grid Lines").Length);
        }

        [Fact]
        public void GridIdsAndPatternsRepeatAndDistancesConvert()
        {
            // A metre document: ordinates go to the tables in mm, stories come back in m.
            var host = Host.Run("units m\nEdit Grid Systems*\n  Run? = true\n  Name = G1\n  GLIDX = X1\n  OX = 0; 6; 12\n  GLIDY = N; S\n  OY = 0; 4; 8\n"
                + "  Visible = false; true\n  BubbleLoc = 2; -1\n", Grids);
            // Index 3 is X1 at L1, drawn back in metres: z 3, Y from 0 to 8.
            Assert.Equal(new Line(0, 0, 3, 0, 8, 3), host.Out("Edit Grid Systems*", "X Grid")[3]);
            // IDs count on from X1 and repeat the last given; the patterns go X, Y, X, Y, … over the families X, Y, General.
            Assert.Equal(new[] { "X1|0|Both|No", "X2|6000|None|Yes", "X3|12000|Both|No", "N|0|None|Yes", "S|4000|Both|No", "S|8000|None|Yes" },
                Rows("Grid Definitions - Grid Lines").Select(r => r[2] + "|" + r[3] + "|" + r[9] + "|" + r[10]));
        }

        [Fact]
        public void CylindricalGridsKeepToTheStoryRange()
        {
            // Origin 100,0,0 and StoryRange '1 to 2' select L1 and L2; the radii are 5000 and
            // 10000 and the angles 0 and 90.
            var host = Host.Run("Edit Grid Systems*\n  menu Cylindrical\n  Run? = true\n  Name = C1\n  XoYoRZ = 100,0,0\n  StoryRange = 1 to 2\n"
                + "  OR = 5000; 10000\n  OT = 0; 90\n", Grids);
            // R line A at L1 joins its points at 0° and 90°: (100 + 5000, 0) to (100, 5000).
            Near(new Line(5100, 0, 3000, 100, 5000, 3000), host.Out("Edit Grid Systems*", "R Grid")[0]);
            // Two T lines per story, so index 3 is the 90° line at L2, from the centre out to
            // radius 10000.
            Near(new Line(100, 0, 6000, 100, 10000, 6000), host.Out("Edit Grid Systems*", "T Grid")[3]);
            // Index 1 stands at radius 10000, angle 0, from z 0 to 6000.
            Near(new Line(10100, 0, 0, 10100, 0, 6000), host.Out("Edit Grid Systems*", "Z Grid")[1]);
            // The story range is written as User, with L2 on top and L1 below.
            Assert.Equal("T1|C1|Cylindrical|100|0|0|User|L2|L1|1250|10526880|", string.Join("|", Rows("Grid Definitions - General")[0]));
            // R lines carry an ordinate, and T lines carry an angle in the next field.
            Assert.Equal(new[] { "A|5000|", "B|10000|", "1||0", "2||90" }, Rows("Grid Definitions - Grid Lines").Select(r => r[2] + "|" + r[3] + "|" + r[4]));
        }

        [Fact]
        public void GridsOfOneFamilyOfOrdinatesDrawIt()
        {
            // Only X ordinates: each line is drawn with zero length at y 0.
            var host = Host.Run("Edit Grid Systems*\n  Run? = true\n  Name = G1\n  OX = 0; 6000\n", Grids);
            Assert.Equal(new Line(6000, 0, 3000, 6000, 0, 3000), host.Out("Edit Grid Systems*", "X Grid")[3]);
            // Only angles: the T lines shrink to the origin.
            host.Runner.Run(new[] { "Edit Grid Systems*", "  menu Cylindrical", "  Run? = true", "  Name = C1", "  OT = 0; 90" });
            // Index 2 is the first T line at L1.
            Assert.Equal(new Line(0, 0, 3000, 0, 0, 3000), host.Out("Edit Grid Systems*", "T Grid")[2]);
            // Drawing a single family raises no error.
            Assert.Empty(host.Messages("Edit Grid Systems*").Where(m => m.StartsWith("Error")));
            Assert.Equal(new[] { "X (Cartesian)|A", "X (Cartesian)|B", "T (Cylindrical)|1", "T (Cylindrical)|2" }, Rows("Grid Definitions - Grid Lines").Select(r => r[1] + "|" + r[2]));
        }

        [Fact]
        public void GridsWithoutOrdinatesOrTowerWriteNothing()
        {
            // No ordinates at all: the Cartesian mode reports its error and writes nothing.
            var host = Host.Run("Edit Grid Systems*\n  Run? = true\n  Name = G1\n", Grids);
            Assert.Contains("Error: Input parameters OX, OY, & GL failed to collect data.", host.Messages("Edit Grid Systems*"));
            // The same holds for the cylindrical mode without OR and OT.
            host.Runner.Run(new[] { "Edit Grid Systems*", "  menu Cylindrical", "  Run? = true" });
            Assert.Contains("Error: Input parameters OR & OT failed to collect data.", host.Messages("Edit Grid Systems*"));
            // With OR given, the unknown tower T9 raises no error message in this run, yet no grid
            // reaches the general table.
            host.Runner.Run(new[] { "Edit Grid Systems*", "  TowerName = T9", "  OR = 5000" });
            Assert.Empty(host.Messages("Edit Grid Systems*").Where(m => m.StartsWith("Error")));
            Assert.Empty(Rows("Grid Definitions - General"));
        }

        [Fact]
        public void GridsOfSeveralTowersNameTheirLinesByTowerAndBubblesFollowTheDocument()
        {
            // Placed in an inch document after a component of a mm one: the bubble size is 60 in.
            Host.Run("Define Frame Sections*\nunits in\nEdit Grid Systems*\n  Run? = true\n  TowerName = T2\n  Name = G1\n  OX = 0; 6000\n  OY = 0\n", Grids + "Tower|T2\n");
            Assert.Equal("T2|G1|Cartesian|0|0|0|Default|||60|10526880|", string.Join("|", Rows("Grid Definitions - General")[0]));
            // With a second tower, each line's name takes the tower as a prefix: two X lines and
            // one Y line, all T2-G1.
            Assert.Equal(new[] { "T2-G1", "T2-G1", "T2-G1" }, Rows("Grid Definitions - Grid Lines").Select(r => r[0]));
            // Tower settings are stored under the empty name.
            Assert.Equal(new[] { "True", "", "True" }, Host.Model.Get("Tower.AllowMultiple", "").Values);
            // T2 becomes the active tower.
            Assert.Equal("T2", Host.Model.Get("Tower.Active", "").S(0));
        }

        [Fact]
        public void InteractiveDatabaseAppendsRowsWithAndWithoutFieldKeys()
        {
            // No field keys: the six values fill two rows in the table's own field order, Name,
            // Color, Steel.
            var host = Host.Run("Interactive Database\n  Run? = true\n  TableKey = Group Definitions\n  TableData = G1; Red; Yes; G2; Blue; No\n",
                "Table|Group Definitions|Name;Color;Steel\nTableRow|Group Definitions|All|Yellow|Yes\n");
            Assert.Equal(new object[] { 0 }, host.Out("Interactive Database", "Ret"));
            // The seeded All row stays first, and the new rows are appended.
            Assert.Equal(new[] { "All|Yellow|Yes", "G1|Red|Yes", "G2|Blue|No" }, Rows("Group Definitions").Select(r => string.Join("|", r)));

            // With field keys, the rows hold those fields in the order given.
            host.Runner.Run(new[] { "Interactive Database", "  FieldKeysIncluded = Color; Name", "  TableData = Green; G3" });
            Assert.Equal(new object[] { 0 }, host.Out("Interactive Database", "Ret"));
            // The values map to the keys in turn, Green to Color and G3 to Name; afterwards the
            // Steel field, which is not among the keys, is empty in every row.
            Assert.Equal(new[] { "All|Yellow|", "G1|Red|", "G2|Blue|", "G3|Green|" }, Rows("Group Definitions").Select(r => string.Join("|", r)));

            // A field key the table lacks, or a table the model lacks, writes nothing.
            host.Runner.Run(new[] { "Interactive Database", "  FieldKeysIncluded = Colour; Name", "  TableData = Pink; G4" });
            Assert.Contains("Error: A field key in FieldKeysIncluded is not in the table Group Definitions.", host.Messages("Interactive Database"));
            host.Runner.Run(new[] { "Interactive Database", "  TableKey = Groups", "  FieldKeysIncluded = Name", "  TableData = G4" });
            Assert.Contains("Error: The table Groups could not be read.", host.Messages("Interactive Database"));
            // Neither failed run added a row.
            Assert.Equal(4, Rows("Group Definitions").Length);
        }
    }
}
