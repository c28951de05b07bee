/*
 * Runs the Assign components through Host.Run, which solves a script of components and their
 * inputs against a model seeded from newline-separated, pipe-fielded records, then reads back what
 * each mode stored in Host.Model or returned on its outputs. The Model constant seeds points,
 * frames, cables, areas and groups, and Held and Rows flatten stored records into the pipe-joined
 * text the assertions compare. Later runs on the same host through host.Runner.Run give only the
 * inputs they change, and the assertions rely on the component keeping its menu mode and its other
 * inputs from the earlier run. Expected values are in the model's units, so inputs given in
 * document units appear converted.
 */
using System.Linq;
using Xunit;

namespace Kudu.Tests
{
    /// <summary>
    /// The jobs of the Assign components: frame, cable, joint and shell assignments, their loads and
    /// group membership, read back from the model the stand-in keeps.
    /// </summary>
    public class AssignTests
    {
        /// <summary>
        /// Points 1 to 4 outline a frame 6000 wide and 3000 high in the XZ plane: frames 1 and 3
        /// are the columns, frame 2 is the beam from point 2 to point 3, and group G starts empty.
        /// Names are plain text, so point 1 and frame 1 share the name 1.
        /// </summary>
        private const string Model = "Point|1|0|0|0\nPoint|2|0|0|3000\nPoint|3|6000|0|3000\nPoint|4|6000|0|0\n"
            + "Frame|1|1|2\nFrame|2|2|3\nFrame|3|4|3\nCable|C1|1|3\nCable|C2|4|2\nArea|F1|1;2;3\nArea|F2|2;3;4\n"
            + "Group|Columns\nGroupMember|Columns|Frame|1\nGroupMember|Columns|Frame|3\nGroup|G\n";

        /// <summary>
        /// Database table keys that the auto-mesh modes write rows into; the tests seed each
        /// table's field list under the same key.
        /// </summary>
        private const string FrameMesh = "Frame Assignments - Frame Auto Mesh Options";
        private const string FloorMesh = "Area Assignments - Floor Auto Mesh Options";
        private const string WallMesh = "Area Assignments - Wall Auto Mesh Options";

        /// <summary>
        /// Every field of the single record of that kind and name, joined with '|' so a whole
        /// record compares as one string.
        /// </summary>
        private static string Held(string kind, string name) => string.Join("|", Host.Model.Get(kind, name).Values);

        /// <summary>
        /// All records of that kind and name, in stored order, each joined with '|'; used where one
        /// name holds several load or table rows.
        /// </summary>
        private static string[] Rows(string kind, string name) => Host.Model.Find(kind, name).Select(r => string.Join("|", r.Values)).ToArray();

        /// <summary>Runs each mode of the component on two objects and checks the record it stores on the second.</summary>
        private static void EachMode(string component, string names, (string Menu, string Inputs, string Kind, string Stored)[] modes)
        {
            // One host and one model serve every mode in turn; each mode stores its own record
            // kind, so earlier modes' records don't disturb later checks.
            var host = Host.Run("", Model);
            foreach (var mode in modes)
            {
                // The script puts the component on its first line and each input on an indented
                // line, with 'menu' picking the mode; a name list such as '1; 3' runs the
                // component once per name, and the shorter input lists reuse their last value for
                // the remaining names.
                host.Runner.Run((component + "\n  menu " + mode.Menu + "\n  Run? = true\n  Name = " + names + "\n  " + mode.Inputs).Split('\n'));
                // One zero per name: both items ran and reported success.
                Assert.Equal(new object[] { 0, 0 }, host.Out(component, "Ret"));
                // Checks the second name after trimming its leading space, whose record must hold
                // the single input values reused for it; for '1; 3' this is frame 3.
                Assert.Equal(mode.Stored, Held(mode.Kind, names.Split(';')[1].Trim()));
                // The first name needs a record of the same kind too; the menu text labels the
                // failure.
                Assert.True(Host.Model.Has(mode.Kind, names.Split(';')[0]), mode.Menu);
            }
        }

        [Fact]
        public void FrameModesStoreTheirAssignmentsInModelUnits()
        {
            // Traces of the expected conversions: release StartValue 10; 0; 0; 0; 5; 5 keeps the
            // translational 10 but stores each rotational 5 as 5000000 (kN·m to N·mm), with JJ and
            // the end values left all False and zero; the compression limit 120 becomes 120000 (kN
            // to N); and MassOverL 50 kg/m becomes 5E-05, that is 0.05 kg/mm in the model's mass
            // unit of 1000 kg.
            EachMode("Assign Frame*", "1; 3", new[]
            {
                ("Section Property", "PropName = W14", "Frame.Section", "W14|0|0"),
                ("Property Modifiers", "Value = 1; 1; 1; 0.1; 0.7; 0.7; 1; 1", "Frame.Modifiers", "1;1;1;0.1;0.7;0.7;1;1"),
                ("Releases Partial Fixity", "II = false; false; false; false; true; true\n  StartValue = 10; 0; 0; 0; 5; 5", "Frame.Releases",
                    "False;False;False;False;True;True|False;False;False;False;False;False|10;0;0;0;5000000;5000000|0;0;0;0;0;0"),
                ("End Length Offsets", "AutoOffset = false\n  Length1 = 250\n  Length2 = 300\n  RZ = 0.5", "Frame.EndLengthOffset", "False|250|300|0.5"),
                ("Insertion Point", "CardinalPoint = 8\n  Offset1 = 0; 0; -175", "Frame.InsertionPoint", "8|False|False|0;0;-175|0;0;0|Global"),
                ("Local Axes", "Ang = 90", "Frame.LocalAxes", "90"),
                ("Output Stations", "MyType = 2\n  MaxSegSize = 500\n  MinSections = 5", "Frame.OutputStations", "2|500|5|False|False"),
                ("Tension Compression Limits", "LimitCompressionExists = true\n  LimitCompression = 120", "Frame.TCLimits", "True|120000|False|0"),
                ("Line Springs", "SpringProp = LS1", "Frame.Spring", "LS1"),
                ("Additional Mass", "MassOverL = 50", "Frame.Mass", "4.9999999999999996E-05"),
                ("Pier Label", "PierName = P1", "Frame.Pier", "P1"),
                ("Spandrel Label", "SpandrelName = S1", "Frame.Spandrel", "S1"),
                ("Column Splice Overwrite", "SpliceOption = 3\n  Height = 1200", "Frame.ColumnSpliceOverwrite", "3|1200"),
                ("Material Overwrite", "PropName = A992", "Frame.MaterialOverwrite", "A992"),
            });

            // Left unwired, the modifiers are ones: the properties stay as they are.
            Host.Run("Assign Frame*\n  menu Property Modifiers\n  Run? = true\n  Name = 1\n", Model);
            Assert.Equal("1;1;1;1;1;1;1;1", Held("Frame.Modifiers", "1"));

            // AutoOffset (the default) ignores the lengths and RZ, and splice options 1 and 2 the height.
            Host.Run("Assign Frame*\n  menu End Length Offsets\n  Run? = true\n  Name = 1\n"
                + "Assign Frame*\n  menu Column Splice Overwrite\n  Run? = true\n  Name = 1\n  SpliceOption = 2\n", Model);
            Assert.Equal("True|0|0|0", Held("Frame.EndLengthOffset", "1"));
            Assert.Equal("2|0", Held("Frame.ColumnSpliceOverwrite", "1"));
        }

        [Fact]
        public void CableModesStoreTheirAssignmentsInModelUnits()
        {
            // Weight 0.1 and Value 300 store as given, while MassOverL 2 becomes 2E-06 by the same
            // kg/m step as for frames, 2 / 1000 / 1000.
            EachMode("Assign Cable*", "C1; C2", new[]
            {
                ("Cable Data", "CableType = 6\n  NumSegs = 8\n  Weight = 0.1\n  ProjectedLoad = 0\n  Value = 300", "Cable.CableData", "6|8|0.1|0|300|False|False"),
                ("Section Property", "PropName = Cab25", "Cable.Property", "Cab25"),
                ("Property Modifiers", "Value = 1; 1; 1; 1; 1; 1; 0.5; 0.5", "Cable.Modifiers", "1;1;1;1;1;1;0.5;0.5"),
                ("Output Stations", "MyType = 1\n  MaxSegSize = 600\n  MinSections = 3", "Cable.OutputStations", "1|600|3|False|False"),
                ("Additional Mass", "MassOverL = 2", "Cable.Mass", "2E-06"),
                ("Material Overwrite", "PropName = A992", "Cable.MaterialOverwrite", "A992"),
            });

            Host.Run("Assign Cable*\n  menu Property Modifiers\n  Run? = true\n  Name = C1\n", Model);
            Assert.Equal("1;1;1;1;1;1;1;1", Held("Cable.Modifiers", "C1"));

            // In a foot document: 0.024 kip/ft is 2 lb/in, and a tension of 50 kip is 50000 lb.
            Host.Run("units ft\nAssign Cable*\n  menu Cable Data\n  Run? = true\n  Name = C1\n  CableType = 3\n  NumSegs = 8\n"
                + "  Weight = 0.024\n  ProjectedLoad = 0.012\n  Value = 50\n", Model);
            // ProjectedLoad 0.012 kip/ft is 12 lb over 12 in and is stored as 1; CableType 3 and
            // NumSegs 8 pass unchanged, and the two trailing flags stay False.
            Assert.Equal("3|8|2|1|50000|False|False", Held("Cable.CableData", "C1"));
        }

        [Fact]
        public void ShellModesStoreTheirAssignmentsInModelUnits()
        {
            // Mass 150 kg/m2 becomes 1.5E-07: 150 / 1e6 for each mm2, then / 1000 for the model's
            // mass unit; the trailing digits are how the double result prints.
            EachMode("Assign Shell*", "F1; F2", new[]
            {
                ("Section Property", "PropName = Slab200", "Area.Property", "Slab200"),
                ("Openings", "IsOpening = true", "Area.Opening", "True"),
                ("Stiffness Modifiers", "Value = 1; 1; 1; 0.25; 0.25; 0.25; 1; 1; 1; 1", "Area.Modifiers", "1;1;1;0.25;0.25;0.25;1;1;1;1"),
                ("Diaphragms", "DiaphragmName = D1", "Area.Diaphragm", "D1"),
                ("Local Axes", "Ang = 30", "Area.LocalAxes", "30"),
                ("Area Springs", "SpringProp = AS1", "Area.Spring", "AS1"),
                ("Additional Mass", "Mass = 150\n  Replace = true", "Area.Mass", "1.5000000000000002E-07"),
                ("Pier Label", "PierName = P1", "Area.Pier", "P1"),
                ("Spandrel Label", "SpandrelName = S1", "Area.Spandrel", "S1"),
                ("Auto Edge Constraint", "ConstraintExists = true", "Area.EdgeConstraint", "True"),
                ("Material Overwrite", "PropName = C30", "Area.MaterialOverwrite", "C30"),
            });
        }

        [Fact]
        public void JointModesReadBackThroughTheirGetMembers()
        {
            // The first block has no menu line, so it runs the default mode, which sets the
            // restraints of points 1 and 4; the later blocks set springs, diaphragm, panel zone
            // and mass on points 2 and 3.
            var host = Host.Run("Assign Joint*\n  Run? = true\n  Name = 1; 4\n  Value = true; true; true; false; false; false\n"
                + "Assign Joint*\n  menu Springs\n  Run? = true\n  Name = 2; 3\n  K = 10; 10; 100; 1; 1; 2\n"
                + "Assign Joint*\n  menu Diaphragms\n  Run? = true\n  Name = 2; 3\n  DiaphragmOption = 3\n  DiaphragmName = D1\n"
                + "Assign Joint*\n  menu Panel Zone\n  Run? = true\n  Name = 2; 3\n  PropType = 2\n  Thickness = 12\n  K1 = 0\n  K2 = 0\n  LinkProp = None\n"
                + "  Connectivity = 1\n  LocalAxisFrom = 1\n  LocalAxisAngle = 15\n"
                + "Assign Joint*\n  menu Additional Mass\n  Run? = true\n  Name = 2; 3\n  M = 100; 100; 0; 0; 0; 20\n", Model);
            Assert.Equal(new object[] { 0, 0 }, host.Out("Assign Joint*", "Ret"));
            // The values are read back through the point object's Get members rather than from raw
            // records, so what was stored must survive that interface.
            var point = Utilities.SapModel.PointObj;
            bool[] restraint = null;
            point.GetRestraint("4", ref restraint);
            Assert.Equal(new[] { true, true, true, false, false, false }, restraint);
            double[] k = null, mass = null;
            point.GetSpring("3", ref k);
            // Translations 10, 10, 100 come back as given, while the rotational 1, 1, 2 come back
            // multiplied by 1e6, the kN·m to N·mm step.
            Assert.Equal(new[] { 10.0, 10, 100, 1e6, 1e6, 2e6 }, k);
            // Starts from Disconnect, so the assertion shows that the call overwrote it with the
            // stored option 3.
            var option = CSiAPIv1.eDiaphragmOption.Disconnect;
            string diaphragm = null;
            point.GetDiaphragm("3", ref option, ref diaphragm);
            Assert.Equal((CSiAPIv1.eDiaphragmOption.DefinedDiaphragm, "D1"), (option, diaphragm));
            // A Diaphragms run on point 1 that gives no DiaphragmOption; point 1 then reads
            // Disconnect.
            host.Runner.Run("Assign Joint*\n  menu Diaphragms\n  Run? = true\n  Name = 1".Split('\n'));
            point.GetDiaphragm("1", ref option, ref diaphragm);
            Assert.Equal(CSiAPIv1.eDiaphragmOption.Disconnect, option);
            int propType = 0, connectivity = 0, from = 0;
            double thickness = 0, k1 = 0, k2 = 0, angle = 0;
            string link = null;
            // The tuple compares only the fields the inputs set; Thickness 12 is in mm and passes
            // unchanged.
            point.GetPanelZone("3", ref propType, ref thickness, ref k1, ref k2, ref link, ref connectivity, ref from, ref angle);
            Assert.Equal((2, 12.0, "None", 1, 1, 15.0), (propType, thickness, link, connectivity, from, angle));
            point.GetMass("3", ref mass);
            // M 100 kg becomes 0.1 in the model's mass unit, while the rotational 20 passes
            // unchanged.
            Assert.Equal(new[] { 0.1, 0.1, 0, 0, 0, 20 }, mass);
            // Point 2's raw record appends True after the masses, a flag the run left at its
            // default.
            Assert.Equal("0.1;0.1;0;0;0;20|True", Held("Point.Mass", "2"));
        }

        [Fact]
        public void JointMassReadsReplaceIsLocalCSysAndItemTypeFromTheirOwnInputs()
        {
            // Seeds G with points 2 and 3; the first run gives only point 2 masses of 100 kg,
            // stored as 0.1, 0.1.
            var host = Host.Run("Assign Joint*\n  menu Additional Mass\n  Run? = true\n  Name = 2\n  M = 100; 100; 0; 0; 0; 0\n",
                Model + "GroupMember|G|Point|2\nGroupMember|G|Point|3\n");
            // A second run with no menu or Run? line keeps the Additional Mass mode, and ItemType
            // 1 makes the name G stand for a group.
            host.Runner.Run(new[] { "Assign Joint*", "  Name = G", "  M = 5; 5; 5; 0; 0; 0", "  ItemType = 1", "  IsLocalCSys = false", "  Replace = false" });
            Assert.Equal(new object[] { 0 }, host.Out("Assign Joint*", "Ret"));
            // Replace false adds to what is there: 0.1 + 0.005 (5 kg) gives 0.105, printed with
            // its double rounding error, and the trailing flag now reads False.
            Assert.Equal("0.10500000000000001;0.10500000000000001;0.005;0;0;0|False", Held("Point.Mass", "2"));
            // Point 3 had no mass, so it holds only the added 0.005 values.
            Assert.Equal("0.005;0.005;0.005;0;0;0|False", Held("Point.Mass", "3"));
        }

        [Fact]
        public void FrameAutoMeshWritesOneRowOfEightFieldsInEachBranch()
        {
            // The seeded table carries the eight field names shown; frames 1 and 2 each get a row
            // keyed by UniqueName.
            var host = Host.Run("Assign Frame*\n  menu Frame Auto Mesh Options\n  Run? = true\n  Name = 1; 2\n  MinNumber = true\n  NumberSegments = 4\n  MaxLength = false\n",
                Model + "Table|" + FrameMesh + "|UniqueName;Auto Mesh;At Intermediate Joints;At Intersections;Min Number?;Number Segments;MaxLength?;Segment Length ft|" + FrameMesh + "|2|1\n");
            Assert.Equal(new object[] { 0, 0 }, host.Out("Assign Frame*", "Ret"));
            // AutoMesh and both 'At' options default to Yes, and MaxLength false leaves the
            // segment length field empty.
            Assert.Equal("2|Yes|Yes|Yes|Yes|4|No|", Rows("TableRow", FrameMesh).Last());

            // Frame 3 only: MinNumber false empties Number Segments, while MaxLength true fills
            // the length with 500.
            host.Runner.Run(new[] { "Assign Frame*", "  Name = 3", "  AtIntersections = false", "  MinNumber = false", "  MaxLength = true", "  SegmentLength = 500" });
            Assert.Equal("3|Yes|Yes|No|No||Yes|500", Rows("TableRow", FrameMesh).Last());
            // Only MaxLength changes, so the other fields keep the values of the run before and
            // only the length empties.
            host.Runner.Run(new[] { "Assign Frame*", "  MaxLength = false" });
            Assert.Equal("3|Yes|Yes|No|No||No|", Rows("TableRow", FrameMesh).Last());
            // AutoMesh false empties every field after it, whatever the other inputs hold.
            host.Runner.Run(new[] { "Assign Frame*", "  AutoMesh = false" });
            Assert.Equal("3|No||||||", Rows("TableRow", FrameMesh).Last());
            // The table's own field list still has eight names after all the runs.
            Assert.Equal(8, Host.Model.Get("Table", FrameMesh).Ss(0).Length);
            // Each frame's row replaces its own; the other frames' rows stay.
            Assert.Equal(new[] { "1|Yes|Yes|Yes|Yes|4|No|", "2|Yes|Yes|Yes|Yes|4|No|", "3|No||||||" }, Rows("TableRow", FrameMesh));
        }

        [Fact]
        public void ShellAutoMeshMergesRowsIntoTheTableTheModelHolds()
        {
            // The floor table starts with rows for F0 and F1 and the wall table starts empty; Nv
            // and Nh fill NumObjects1 and NumObjects2.
            var host = Host.Run("Assign Shell*\n  menu Floor Auto Mesh Options\n  Run? = true\n  Name = F1; F2\n  MeshOption = 2\n  Nv = 4\n  Nh = 6\n",
                Model + "Table|" + FloorMesh + "|UniqueName;MeshOption;NumObjects1;NumObjects2;AtBeams;AtWalls;AtGrids;AddRestraints;SubmeshSize;Submesh\n"
                + "TableRow|" + FloorMesh + "|F0|Default||||||||No\nTableRow|" + FloorMesh + "|F1|Default||||||||No\n"
                + "Table|" + WallMesh + "|UniqueName;MeshOption;NumObjects1;NumObjects2;AddRestraints\n");
            Assert.Equal(new object[] { 0, 0 }, host.Out("Assign Shell*", "Ret"));
            // F0 stays as seeded, F1's row is replaced in place and F2's is appended; MeshOption 2
            // is written as its label, and Submesh reads Yes by default.
            Assert.Equal(new[] { "F0|Default||||||||No", "F1|Mesh N1 x N2|4|6||||||Yes", "F2|Mesh N1 x N2|4|6||||||Yes" }, Rows("TableRow", FloorMesh));

            // Option 3 on F2 alone empties the counts and fills the At and restraint fields;
            // SubMeshSize 300 is kept even though SubMesh is false.
            host.Runner.Run(new[] { "Assign Shell*", "  Name = F2", "  MeshOption = 3", "  AtWalls = false", "  SubMesh = false", "  SubMeshSize = 300" });
            Assert.Equal("F2|Auto Cookie Cut|||Yes|No|Yes|Yes|300|No", Rows("TableRow", FloorMesh)[2]);

            // Switching the menu to the wall table writes its five fields for both names.
            host.Runner.Run(new[] { "Assign Shell*", "  menu Wall Auto Mesh Options", "  Run? = true", "  Name = F1; F2", "  MeshOption = 1", "  Nv = 3", "  Nh = 2", "  AddRestraints = false" });
            Assert.Equal(new[] { "F1|Mesh Nv x Nh|3|2|No", "F2|Mesh Nv x Nh|3|2|No" }, Rows("TableRow", WallMesh));
        }

        [Fact]
        public void JointLoadsAddAPatternRowPerPointInModelUnits()
        {
            // Point loads on points 2 and 3 under DEAD and ground displacements on points 1 and 4
            // under LIVE, each a vector of six values.
            var host = Host.Run("Assign Joint Loads*\n  Run? = true\n  Name = 2; 3\n  LoadPat = DEAD\n  Value = 0; 0; -10; 0; 5; 0\n"
                + "Assign Joint Loads*\n  menu Ground Displacement\n  Run? = true\n  Name = 1; 4\n  LoadPat = LIVE\n  Value = 0; 0; -2; 0; 0.01; 0\n", Model);
            Assert.Equal(new object[] { 0, 0 }, host.Out("Assign Joint Loads*", "Ret"));
            // The force of -10 kN stores -10000 and the moment of 5 kN·m stores 5000000; the
            // coordinate system defaults to Global.
            Assert.Equal(new[] { "DEAD|0;0;-10000;0;5000000;0|Global" }, Rows("Point.LoadForce", "3"));
            // Displacements store as given: -2 mm and the rotation 0.01 need no conversion.
            Assert.Equal(new[] { "LIVE|0;0;-2;0;0.01;0|Global" }, Rows("Point.LoadDispl", "4"));

            // Replace false adds a second row of the pattern.
            host.Runner.Run(new[] { "Assign Joint Loads*", "  Name = 4", "  LoadPat = LIVE", "  Replace = false", "  CSys = Local" });
            Assert.Equal(2, Rows("Point.LoadDispl", "4").Length);
            // The added row carries the CSys input Local.
            Assert.EndsWith("|Local", Rows("Point.LoadDispl", "4")[1]);
        }

        [Fact]
        public void FrameLoadsOfEachModeConvertByTypeAndDistanceKind()
        {
            // Name 2; 2 gives frame 2 two point loads, DEAD and LIVE, reusing Dist 0.5 and Val 20
            // for both; the temperature block names group Columns, with ItemType 1.
            var host = Host.Run("Assign Frame Loads*\n  Run? = true\n  Name = 2; 2\n  LoadPat = DEAD; LIVE\n  MyType = 1; 2\n  Dir = 10; 2\n  Dist = 0.5\n  Val = 20\n"
                + "Assign Frame Loads*\n  menu Distributed\n  Run? = true\n  Name = 2; 1\n  LoadPat = LIVE\n  Dir = 10\n  Val1 = 5\n  Val2 = 2\n"
                + "Assign Frame Loads*\n  menu Temperature\n  Run? = true\n  Name = Columns\n  LoadPat = DEAD\n  MyType = 1\n  Val = 15\n  ItemType = 1\n", Model);
            // Type 1 is a force, so 20 kN becomes 20000; type 2 is a moment, so 20 kN·m becomes
            // 20000000. Direction 10 is stored with Global and direction 2 with Local, and the
            // trailing True marks a relative distance.
            Assert.Equal(new[] { "DEAD|1|10|0.5|20000|Global|True", "LIVE|2|2|0.5|20000000|Local|True" }, Rows("Frame.LoadPoint", "2"));
            // Frame 1 gets Val1 5 and Val2 2 over relative distances 0 to 1, unchanged because
            // kN/m equals N/mm.
            Assert.Equal(new[] { "LIVE|1|10|0|1|5|2|Global|True" }, Rows("Frame.LoadDistributed", "1"));
            // Columns holds frames 1 and 3, so frame 3 gets the temperature row and frame 2, the
            // beam, gets none.
            Assert.Equal(new[] { "DEAD|1|15|" }, Rows("Frame.LoadTemperature", "3"));
            Assert.Empty(Rows("Frame.LoadTemperature", "2"));

            // An actual distance is in document units (m here); the model reads it back as relative too.
            host.Runner.Run(new[] { "units m", "Assign Frame Loads*", "  menu Point", "  Run? = true", "  Name = 2", "  LoadPat = LIVE", "  Dir = 10", "  Dist = 1.5", "  Val = 7", "  RelDist = false" });
            // 1.5 m becomes 1500 mm, Val 7 kN becomes 7000, and False marks an actual distance;
            // the row sits at index 1, in place of the earlier LIVE row.
            Assert.Equal("LIVE|1|10|1500|7000|Global|False", Rows("Frame.LoadPoint", "2")[1]);
            int n = 0;
            string[] frames = null, patterns = null, csys = null;
            int[] types = null, dirs = null;
            double[] dist = null, rel = null, val = null;
            // GetLoadPoint returns the relative distance of each point-load row of frame 2.
            Utilities.SapModel.FrameObj.GetLoadPoint("2", ref n, ref frames, ref patterns, ref types, ref csys, ref dirs, ref dist, ref rel, ref val);
            // Frame 2 runs from point 2 at x 0 to point 3 at x 6000, so 1500 / 6000 gives 0.25;
            // the DEAD row keeps its 0.5.
            Assert.Equal(new[] { 0.5, 0.25 }, rel);
        }

        [Fact]
        public void ShellLoadsOfEachModeKeepTheRowsOfOtherPatterns()
        {
            // Names F1; F1; F2 with two patterns: F1 gets DEAD and then LIVE, and F2 reuses the
            // last pattern, value and direction.
            var host = Host.Run("Assign Shell Loads*\n  Run? = true\n  Name = F1; F1; F2\n  LoadPat = DEAD; LIVE\n  Value = 2.5; 3\n  Dir = 10; 3\n"
                + "Assign Shell Loads*\n  menu Uniform To Frame\n  Run? = true\n  Name = F1; F2\n  LoadPat = LIVE\n  Value = 3\n  DistType = 2\n"
                + "Assign Shell Loads*\n  menu Temperature\n  Run? = true\n  Name = F1; F2\n  LoadPat = DEAD\n  MyType = 1\n  Value = 10\n", Model);
            Assert.Equal(new object[] { 0, 0 }, host.Out("Assign Shell Loads*", "Ret"));
            // 2.5 kN/m2 stores as 0.0025 N/mm2; direction 10 comes with Global and direction 3
            // with Local.
            Assert.Equal(new[] { "DEAD|0.0025|10|Global", "LIVE|0.003|3|Local" }, Rows("Area.LoadUniform", "F1"));
            Assert.Equal(new[] { "LIVE|0.003|3|Local" }, Rows("Area.LoadUniform", "F2"));
            // The direction defaults to 10 here and is followed by DistType 2.
            Assert.Equal(new[] { "LIVE|0.003|10|2|Global" }, Rows("Area.LoadUniformToFrame", "F2"));
            // The temperature of 10 stores unchanged, with an empty last field.
            Assert.Equal(new[] { "DEAD|1|10|" }, Rows("Area.LoadTemperature", "F2"));
        }

        [Fact]
        public void ObjectsOfEachKindGoIntoAndOutOfAGroup()
        {
            // Name 1 matches both point 1 and frame 1, so three names put four objects in G.
            var host = Host.Run("Assign Objects To Group\n  Run? = true\n  Name = 1; C1; F1\n  GroupName = G\n", Model);
            Assert.Equal(new object[] { 0, 0, 0 }, host.Out("Assign Objects To Group", "Ret"));
            // GroupName is passed out once for each name.
            Assert.Equal(new object[] { "G", "G", "G" }, host.Out("Assign Objects To Group", "GroupName"));
            Assert.Equal(new[] { "Point|1", "Frame|1", "Cable|C1", "Area|F1" }, Rows("GroupMember", "G"));

            // Remove true takes out every object the names match, which leaves only area F1.
            host.Runner.Run(new[] { "Assign Objects To Group", "  Name = 1; C1", "  Remove = true" });
            Assert.Equal(new[] { "Area|F1" }, Rows("GroupMember", "G"));
            // ItemType 1 reads Columns as a group, so its frames 1 and 3 join G after F1.
            host.Runner.Run(new[] { "Assign Objects To Group", "  Name = Columns", "  Remove = false", "  ItemType = 1" });
            int n = 0;
            int[] types = null;
            string[] names = null;
            Utilities.SapModel.GroupDef.GetAssignments("G", ref n, ref types, ref names);
            // The item type codes read back: 5 for the area and 2 for each frame.
            Assert.Equal(new[] { 5, 2, 2 }, types);
            Assert.Equal(new[] { "F1", "1", "3" }, names);
        }

        [Fact]
        public void UnknownObjectsAndGroupsFailWithAnErrorWhereTheModeChecksRet()
        {
            // One failing block per component; each names an object or group the model lacks, in a
            // mode that checks Ret.
            var blocks = new (string Component, string Block)[]
            {
                ("Assign Frame*", "  Name = 9\n  PropName = W14"),
                ("Assign Cable*", "  menu Material Overwrite\n  Run? = true\n  Name = C9\n  PropName = A992"),
                ("Assign Joint*", "  menu Additional Mass\n  Run? = true\n  Name = 9\n  M = 1; 1; 1; 0; 0; 0"),
                ("Assign Shell*", "  menu Material Overwrite\n  Run? = true\n  Name = X9\n  PropName = C30"),
                ("Assign Joint Loads*", "  menu Ground Displacement\n  Run? = true\n  Name = 9\n  LoadPat = DEAD\n  Value = 0; 0; 1; 0; 0; 0"),
                ("Assign Frame Loads*", "  menu Temperature\n  Run? = true\n  Name = 9\n  LoadPat = DEAD\n  Val = 1"),
                ("Assign Shell Loads*", "  menu Temperature\n  Run? = true\n  Name = X9\n  LoadPat = DEAD\n  Value = 1"),
                ("Assign Objects To Group", "  Name = 1\n  GroupName = Nothing"),
            };
            // One host runs every block in turn on the seeded model.
            var host = Host.Run("", Model);
            foreach (var b in blocks)
            {
                // Every block gets Run? = true ahead of its own lines.
                host.Runner.Run((b.Component + "\n  Run? = true\n" + b.Block).Split('\n'));
                // One name, so a single 1.
                Assert.Equal(new object[] { 1 }, host.Out(b.Component, "Ret"));
                // The failure is also reported as a message on that component.
                Assert.Contains("Error: API script FAILED to complete.", host.Messages(b.Component));
            }

            // Modes that don't check Ret only pass it on.
            host.Runner.Run(new[] { "Assign Joint*", "  menu Restraints", "  Run? = true", "  Name = 9" });
            // Restraints on the missing point 9 still return 1, but no message is raised.
            Assert.Equal(new object[] { 1 }, host.Out("Assign Joint*", "Ret"));
            Assert.Empty(host.Messages("Assign Joint*"));
        }
    }
}
