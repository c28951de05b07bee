/*
 * Checks that the Get components which return geometry read the model back in document units. Each
 * test runs a definition through Host.Run against the Model records, which are in millimetres. It
 * then reruns the same component in other menu modes through host.Runner, which keeps the canvas
 * and its inputs between runs. Tree prints an output with its branch paths and Items flattens it,
 * both through DefinitionRunner.Format, so the assertions compare printed text. The last tests
 * check error returns for unknown names, Run? = false, and a detached program.
 */
using System.Linq;
using KuduHost;
using Rhino.Geometry;
using Xunit;

namespace Kudu.Tests
{
    /// <summary>
    /// The jobs of the Get components that read geometry back: joints, frames, shells, cables,
    /// tendons, grid systems, design strips, piers and spandrels.
    /// </summary>
    public class GetGeometryTests
    {
        // In mm: three stories, six joints, three frames and two areas.
        private const string Model = "Story|Base|0\nStory|L1|3000\nStory|L2|6000\n"
            + "Point|1|0|0|0\nPoint|2|0|0|3000\nPoint|3|6000|0|3000\nPoint|4|6000|0|0\nPoint|5|0|6000|3000\nPoint|12|0|0|6000\n"
            + "Frame|F1|1|2\nFrame|F2|2|3\nFrame|F4|2|12\nFrame.Section|F2|W14\nFrame.DesignOrientation|F2|1\n"
            + "Frame.InsertionPoint|F2|8|False|False|0;0;-150|0;0;-250|Local\n"
            + "Area|A1|2;3;5\nArea|W1|1;4;3;2\nArea.DesignOrientation|A1|2\nArea.DesignOrientation|W1|1\n";

        /// <summary>
        /// Splits only on '\n' with no trimming, so a definition ending in '\n' gives an empty last
        /// line.
        /// </summary>
        private static string[] Lines(string definition) => definition.Split('\n');

        /// <summary>An output's branches as the host prints them: "{path} item | item", joined by "; ".</summary>
        private static string Tree(Host host, string component, string output)
        {
            // First throws if no output has exactly this name, which fails the test; VolatileData
            // is the data tree with its branch paths.
            var data = host[component].Params.Output.First(p => p.Name == output).VolatileData;
            // For example, two branches {0} holding 1 and 2 and {1} holding 2 and 3 print as "{0}
            // 1 | 2; {1} 2 | 3".
            return string.Join("; ", data.Paths.Select(p => p + " " + string.Join(" | ", data.Branch(p).Select(DefinitionRunner.Format))));
        }

        /// <summary>
        /// Flattens every branch in order through host.Out, so branch boundaries are lost; use Tree
        /// where they matter.
        /// </summary>
        private static string Items(Host host, string component, string output)
        {
            return string.Join(" | ", host.Out(component, output).Select(DefinitionRunner.Format));
        }

        /// <summary>
        /// The theory runs once on the current joint reader and once on the _OBSOLETE one, and both
        /// must give the same outputs.
        /// </summary>
        [Theory]
        [InlineData("GetJoints")]
        [InlineData("GetJoints241022_OBSOLETE")]
        public void JointsOfEachModeComeInDocumentUnits(string component)
        {
            // With "units m" the millimetre model is read in metres, so joint 3 at 6000,0,3000
            // comes back as 6,0,3; with no menu line all six joints are read.
            var host = Host.Run("units m\n" + component + "\n  Run? = true\n", Model);
            Assert.Equal(new object[] { 6 }, host.Out(component, "NumberNames"));
            Assert.Equal("1 | 2 | 3 | 4 | 5 | 12", Items(host, component, "Name"));
            Assert.Equal("0,0,0 | 0,0,3 | 6,0,3 | 6,0,0 | 0,6,3 | 0,0,6", Items(host, component, "Point"));

            // Reruns the same component switched to ByName with one name; its Message shows the
            // active mode and the output holds just that joint.
            host.Runner.Run(Lines(component + "\n  menu ByName\n  Run? = true\n  Name = 12"));
            Assert.Equal("ByName", host[component].Message);
            Assert.Equal(new object[] { new Point3d(0, 0, 6) }, host.Out(component, "Point"));

            // L1 sits at 3000 mm, so only joints 2, 3 and 5, whose z is 3000, are selected.
            host.Runner.Run(Lines(component + "\n  menu OnStory\n  Run? = true\n  StoryName = L1"));
            Assert.Equal("2 | 3 | 5", Items(host, component, "Name"));
            Assert.Equal("0,0,3 | 6,0,3 | 0,6,3", Items(host, component, "Point"));
        }

        [Theory]
        [InlineData("GetJoints")]
        [InlineData("GetJoints241022_OBSOLETE")]
        public void AllJointsAsSap2000ReadsEachJointByName(string component)
        {
            // Attaches with Object = 0 before reading; the expected points match the default
            // attach.
            var host = Host.Run("units m\nAttach\n  Object = 0\n" + component + "\n  Run? = true\n", Model);
            Assert.Equal(new object[] { 6 }, host.Out(component, "NumberNames"));
            Assert.Equal("0,0,0 | 0,0,3 | 6,0,3 | 6,0,0 | 0,6,3 | 0,0,6", Items(host, component, "Point"));
        }

        [Theory]
        [InlineData("GetFrames")]
        [InlineData("GetFrames241022_OBSOLETE")]
        public void FramesOfEachModeGiveLinesSectionsPointsAndOffsets(string component)
        {
            // Only F2 has a Frame.Section record, so the other two frames print an empty PropName.
            // F1 rises 0 to 3000 and F4 rises 3000 to 6000, and they are expected on L1 and L2
            // respectively.
            var host = Host.Run("units m\n" + component + "\n  Run? = true\n", Model);
            Assert.Equal("F1 | F2 | F4", Items(host, component, "Name"));
            Assert.Equal(" | W14 | ", Items(host, component, "PropName"));
            Assert.Equal("L1 | L1 | L2", Items(host, component, "StoryName"));
            Assert.Equal("0,0,0 > 0,0,3 | 0,0,3 > 6,0,3 | 0,0,3 > 0,0,6", Items(host, component, "Line"));
            Assert.Equal("{0} 1 | 2; {1} 2 | 3; {2} 2 | 12", Tree(host, component, "PointNames"));
            Assert.Equal("{0} 0,0,0 | 0,0,3; {1} 0,0,3 | 6,0,3; {2} 0,0,3 | 0,0,6", Tree(host, component, "Points"));
            Assert.Equal("{0} 0,0,0 | 0,0,0; {1} 0,0,-0.15 | 0,0,-0.25; {2} 0,0,0 | 0,0,0", Tree(host, component, "Offsets"));

            // With a single name the outputs are flat lists. Design orientation code 1 prints as
            // "Beam", and the cardinal point 8 comes from F2's insertion record.
            host.Runner.Run(Lines(component + "\n  menu ByName\n  Run? = true\n  Name = F2"));
            Assert.Equal("2 | 3", Items(host, component, "PointNames"));
            Assert.Equal("0,0,3 | 6,0,3", Items(host, component, "Points"));
            Assert.Equal("0,0,-0.15 | 0,0,-0.25", Items(host, component, "Offsets"));
            Assert.Equal(new object[] { "Beam" }, host.Out(component, "DesignOrientation"));
            Assert.Equal(new object[] { 8 }, host.Out(component, "CardinalPoint"));

            // On two stories: a list output gets a branch a story, a point tree adds each story's to its branches.
            host.Runner.Run(Lines(component + "\n  menu OnStory\n  Run? = true\n  StoryName = L1; L2"));
            Assert.Equal("{0} F1 | F2; {1} F4", Tree(host, component, "Name"));
            // Branches are indexed by a frame's position within its story. L1's F1 (1,2) and F2
            // (2,3) fill {0} and {1}, then L2's F4 (2,12) is appended to {0}.
            Assert.Equal("{0} 1 | 2 | 2 | 12; {1} 2 | 3", Tree(host, component, "PointNames"));
        }

        [Theory]
        [InlineData("GetFrames")]
        [InlineData("GetFrames241022_OBSOLETE")]
        public void AllFramesAsSap2000ReadsEachFrameWithItsOffsetsInDocumentUnits(string component)
        {
            // Gives the same lines, point names and offsets as the default attach.
            var host = Host.Run("units m\nAttach\n  Object = 0\n" + component + "\n  Run? = true\n", Model);
            Assert.Equal("0,0,0 > 0,0,3 | 0,0,3 > 6,0,3 | 0,0,3 > 0,0,6", Items(host, component, "Line"));
            Assert.Equal("{0} 1 | 2; {1} 2 | 3; {2} 2 | 12", Tree(host, component, "PointNames"));
            Assert.Equal("{0} 0,0,0 | 0,0,0; {1} 0,0,-0.15 | 0,0,-0.25; {2} 0,0,0 | 0,0,0", Tree(host, component, "Offsets"));
            // On this attach the story output is left empty.
            Assert.Empty(host.Out(component, "StoryName"));
        }

        [Fact]
        public void ShellsOfEachModeGiveOutlinesAndPoints()
        {
            // Orientation codes 2 and 1 print as Floor and Wall. Each Brep prints as its outline
            // corners, and Points has one branch per shell.
            var host = Host.Run("units m\nGet Shells*\n  Run? = true\n", Model);
            Assert.Equal("A1 | W1", Items(host, "Get Shells*", "Name"));
            Assert.Equal("Floor | Wall", Items(host, "Get Shells*", "DesignOrientation"));
            Assert.Equal("Brep: 0,0,3 > 6,0,3 > 0,6,3 | Brep: 0,0,0 > 6,0,0 > 6,0,3 > 0,0,3", Items(host, "Get Shells*", "Brep"));
            Assert.Equal("{0} 0,0,3 | 6,0,3 | 0,6,3; {1} 0,0,0 | 6,0,0 | 6,0,3 | 0,0,3", Tree(host, "Get Shells*", "Points"));
            Assert.Equal("{0} 2 | 3 | 5; {1} 1 | 4 | 3 | 2", Tree(host, "Get Shells*", "PointNames"));

            // One name: the outline is closed, the points are not.
            host.Runner.Run(Lines("Get Shells*\n  menu ByName\n  Run? = true\n  Name = W1"));
            Assert.Equal("0,0,0 | 6,0,0 | 6,0,3 | 0,0,3", Items(host, "Get Shells*", "Points"));
            Assert.Equal("1 | 4 | 3 | 2", Items(host, "Get Shells*", "PointNames"));
            // One name gives exactly one Brep.
            Assert.Single(host.Out("Get Shells*", "Brep"));

            // W1 runs from z 0 to 3000, so only A1, whose joints all lie at 3000, is on L1; the
            // tree still uses branch {0}.
            host.Runner.Run(Lines("Get Shells*\n  menu OnStory\n  Run? = true\n  StoryName = L1"));
            Assert.Equal(new object[] { "A1" }, host.Out("Get Shells*", "Name"));
            Assert.Equal("{0} 0,0,3 | 6,0,3 | 0,6,3", Tree(host, "Get Shells*", "Points"));
        }

        [Fact]
        public void AllShellsAsSap2000ReadsEachShellWithOneRet()
        {
            // Ret holds a single 0 for the whole run rather than one per shell, while both Breps
            // are non-null.
            var host = Host.Run("units m\nAttach\n  Object = 0\nGet Shells*\n  Run? = true\n", Model);
            Assert.Equal(new object[] { 0 }, host.Out("Get Shells*", "Ret"));
            Assert.Equal("Floor | Wall", Items(host, "Get Shells*", "DesignOrientation"));
            Assert.Equal("{0} 0,0,3 | 6,0,3 | 0,6,3; {1} 0,0,0 | 6,0,0 | 6,0,3 | 0,0,3", Tree(host, "Get Shells*", "Points"));
            Assert.Equal(2, host.Out("Get Shells*", "Brep").Count(b => b != null));
        }

        [Fact]
        public void CablesAndTendonsComeAsPolylines()
        {
            // The extra records add two cables between existing joints, points 7 and 8, and two
            // tendons through three and two points.
            var host = Host.Run("units m\nGet Cables\n  Run? = true\nGet Tendons\n  Run? = true\n",
                Model + "Cable|C1|1|3\nCable|C2|4|5\nPoint|7|0|3000|2900\nPoint|8|3000|3000|2800\nTendon|T1|7;8;1\nTendon|T2|4;8\n");
            // Unlike shells, Get Cables gives one Ret per cable, so two zeros here.
            Assert.Equal(new object[] { 0, 0 }, host.Out("Get Cables", "Ret"));
            Assert.Equal("C1 | C2", Items(host, "Get Cables", "Name"));
            Assert.Equal("0,0,0 > 6,0,3 | 6,0,0 > 0,6,3", Items(host, "Get Cables", "Curve"));
            Assert.Equal("T1 | T2", Items(host, "Get Tendons", "Name"));
            // T1 passes through joints 7, 8 and 1, so 0,3000,2900 mm prints as 0,3,2.9, followed
            // by 3,3,2.8 and 0,0,0.
            Assert.Equal("0,3,2.9 > 3,3,2.8 > 0,0,0 | 6,0,0 > 3,3,2.8", Items(host, "Get Tendons", "Curve"));
        }

        /// <summary>
        /// Get Cables runs first in metres so its conversion factors are already in place. G1 is
        /// Cartesian with its origin at 1000,0,0 mm, and G2 is cylindrical with its origin at 20000
        /// mm.
        /// </summary>
        [Fact]
        public void GridSystemsGiveLinesAndLabelsPerSystemAndStory()
        {
            // Get Grid Systems sets no conversion factors itself: it uses those the last component set.
            var host = Host.Run("units m\nGet Cables\n  Run? = true\nGet Grid Systems*\n  Run? = true\n", "Story|Base|0\nStory|L1|3000\nStory|L2|6000\n"
                + "TableRow|Grid Definitions - General||G1|Cartesian|1000|0|0|Default|||1250|255|\nTableRow|Grid Definitions - General||G2|Cylindrical|20000|0|0|User|L2|L1|1250|0|\n"
                + string.Concat(new[] { "G1|X (Cartesian)|A|0||||||End|Yes", "G1|X (Cartesian)|B|6000||||||End|Yes", "G1|Y (Cartesian)|1|0||||||End|Yes",
                    "G1|Y (Cartesian)|2|4000||||||End|Yes", "G1|General (Cartesian)|D|||0|0|6000|4000|End|Yes", "G2|R (Cylindrical)|R1|3000||||||End|Yes",
                    "G2|T (Cylindrical)|T1||0|||||End|Yes", "G2|T (Cylindrical)|T2||90|||||End|Yes" }.Select(l => "TableRow|Grid Definitions - Grid Lines|" + l + "\n")));
            // The origins of 1000 and 20000 mm print as 1 and 20 m.
            Assert.Equal("G1 | G2", Items(host, "Get Grid Systems*", "Name"));
            Assert.Equal("1,0,0 | 20,0,0", Items(host, "Get Grid Systems*", "XoYoRZ"));
            // G1 spans every story, Base to L2, while G2 covers only stories 1 to 2.
            Assert.Equal("0 to 2 | 1 to 2", Items(host, "Get Grid Systems*", "StoryRange"));
            // Paths are {system;story}. G1's X lines at 0 and 6000 shift by the 1 m origin to x 1
            // and 7, span the Y lines from 0 to 4, and repeat at z 0, 3 and 6. G2's R1 at radius 3
            // runs from its 0° point 23,0 to its 90° point 20,3, on stories 1 and 2 only.
            Assert.Equal("{0;0} 1,0,0 > 1,4,0 | 7,0,0 > 7,4,0; {0;1} 1,0,3 > 1,4,3 | 7,0,3 > 7,4,3; {0;2} 1,0,6 > 1,4,6 | 7,0,6 > 7,4,6; "
                + "{1;1} 23,0,3 > 20,3,3; {1;2} 23,0,6 > 20,3,6", Tree(host, "Get Grid Systems*", "XGrid"));
            // Labels have one branch per system, not per story.
            Assert.Equal("{0} A | B; {1} R1", Tree(host, "Get Grid Systems*", "GridLineIDX"));
            // Only the tail is checked: G1's Y lines at level 6, then G2's two points per story,
            // at 23,0 and 20,3.
            Assert.EndsWith("{0;2} 1,0,6 > 7,0,6 | 1,4,6 > 7,4,6; {1;1} 23,0,3 | 20,3,3; {1;2} 23,0,6 | 20,3,6", Tree(host, "Get Grid Systems*", "YGrid"));
            // The general line D runs from 0,0 to 6000,4000 mm, shifted by G1's origin to 1,0 >
            // 7,4 at each story.
            Assert.Equal("{0;0} 1,0,0 > 7,4,0; {0;1} 1,0,3 > 7,4,3; {0;2} 1,0,6 > 7,4,6", Tree(host, "Get Grid Systems*", "GenGrid"));
            // The cylindrical system has no general lines of its own.
            Assert.Equal("{0} D", Tree(host, "Get Grid Systems*", "GridLineIDGen"));
            // Vertical line labels pair each X label with each Y label (A1, B1, A2, B2), then each
            // X and Y label with the general line ("A D"). For G2, R1 is paired with each T label.
            Assert.Equal("{0} A1 | B1 | A2 | B2 | A D | B D | 1 D | 2 D; {1} R1T1 | R1T2", Tree(host, "Get Grid Systems*", "GridLineIDZ"));
            // The first vertical line stands at A/1, 1,0, through all three story levels.
            Assert.Equal("1,0,0 > 1,0,3 > 1,0,6", DefinitionRunner.Format(host.Out("Get Grid Systems*", "ZGrid")[0]));
            // The last is G2's R1T2 at 20,3, rising only through stories 1 and 2.
            Assert.Equal("20,3,3 > 20,3,6", DefinitionRunner.Format(host.Out("Get Grid Systems*", "ZGrid").Last()));
        }

        [Fact]
        public void DesignStripsPiersAndSpandrelsComeWithTheirGeometry()
        {
            // Strip records give point names, then x, y and z lists in mm. Each pier section ends
            // with the two ends of its centre line, and Get Piers reads both P1 and P2.
            var host = Host.Run("units m\nGet Design Strips\n  Run? = true\nGet Piers\n  Run? = true\n  Name = P1; P2\nGet Spandrels\n  Run? = true\n  Name = S1\n",
                "DesignStrip|DS1|1;2|0;6000|1500;1500|3000;3000\nDesignStrip|DS2|1;2;3|0;3000;6000|4500;4500;4500|3000;3000;3000\n"
                + "PierLabel|P1\nPierLabel.Section|P1|L1|0|1|0|6000|200|6000|200|C30|0|0|0|6000|0|0\nPierLabel.Section|P1|L2|0|1|0|6000|200|6000|200|C30|0|0|3000|6000|0|3000\n"
                + "PierLabel|P2\nPierLabel.Section|P2|L1|90|1|0|4000|250|4000|250|C30|0|2000|0|0|6000|0\n"
                + "SpandrelLabel|S1\nSpandrelLabel.Section|S1|L1|1|0|6000|800|200|800|200|C30|0|0|2200|6000|0|2200\n");
            Assert.Equal("DS1 | DS2", Items(host, "Get Design Strips", "Name"));
            // DS1's lists 0;6000, 1500;1500 and 3000;3000 give 0,1.5,3 > 6,1.5,3.
            Assert.Equal("0,1.5,3 > 6,1.5,3 | 0,4.5,3 > 3,4.5,3 > 6,4.5,3", Items(host, "Get Design Strips", "Curve"));
            // P1 has sections on L1 and L2 and P2 only on L1, so the counts are 2 and 1, and each
            // per-section output has one branch per pier.
            Assert.Equal(new object[] { 2, 1 }, host.Out("Get Piers", "NumberStories"));
            Assert.Equal("{0} L1 | L2; {1} L1", Tree(host, "Get Piers", "StoryName"));
            // P2's end fields 0,2000,0 and 0,6000,0 mm read as 0,2,0 > 0,6,0.
            Assert.Equal("{0} 0,0,0 > 6,0,0 | 0,0,3 > 6,0,3; {1} 0,2,0 > 0,6,0", Tree(host, "Get Piers", "CG"));
            // Widths of 6000 and 4000 mm read as 6 and 4 m; thicknesses of 200 and 250 mm read as
            // 0.2 and 0.25 m.
            Assert.Equal("{0} 6 | 6; {1} 4", Tree(host, "Get Piers", "WidthBot"));
            Assert.Equal("{0} 0.2 | 0.2; {1} 0.25", Tree(host, "Get Piers", "ThicknessTop"));
            Assert.Equal(new object[] { "L1" }, host.Out("Get Spandrels", "StoryName"));
            // S1's end fields give a centre line at z 2200 mm, read as 2.2 m.
            Assert.Equal(new object[] { new Line(0, 0, 2.2, 6, 0, 2.2) }, host.Out("Get Spandrels", "CG"));
            // Length 6000, left depth 800 and right thickness 200 mm are compared together in
            // metres.
            Assert.Equal("6 | 0.8 | 0.2", Items(host, "Get Spandrels", "Length") + " | " + Items(host, "Get Spandrels", "DepthLeft") + " | " + Items(host, "Get Spandrels", "ThickRight"));
        }

        [Fact]
        public void UnknownNamesFailWithTheProgramsCode()
        {
            // No units line is given, so the document stays in mm. Joint 99, pier X and spandrel X
            // do not exist in the model.
            var host = Host.Run("Get Joints*\n  menu ByName\n  Run? = true\n  Name = 99\nGet Piers\n  Run? = true\n  Name = X\n"
                + "Get Spandrels\n  Run? = true\n  Name = X\n", Model);
            // A failed read returns 1 and adds the script-failed error message.
            Assert.Equal(new object[] { 1 }, host.Out("Get Joints*", "Ret"));
            Assert.Contains("Error: API script FAILED to complete.", host.Messages("Get Joints*"));
            Assert.Equal(new object[] { 1 }, host.Out("Get Piers", "Ret"));
            // A failed pier or spandrel read leaves CG empty.
            Assert.Empty(host.Out("Get Piers", "CG"));
            Assert.Equal(new object[] { 1 }, host.Out("Get Spandrels", "Ret"));
            Assert.Empty(host.Out("Get Spandrels", "CG"));
        }

        [Fact]
        public void RunFalseReadsNothingAndNothingAttachedGivesTheComponentsMessage()
        {
            // These are the components this file reads from, current and _OBSOLETE variants alike.
            string[] components = { "GetJoints", "GetJoints241022_OBSOLETE", "GetFrames", "GetFrames241022_OBSOLETE", "Get Shells*",
                "Get Cables", "Get Tendons", "Get Grid Systems*", "Get Design Strips", "Get Piers", "Get Spandrels" };
            var host = Host.Run("", Model);
            foreach (var component in components)
            {
                // Piers and Spandrels are also given a Name input.
                string name = component == "Get Piers" || component == "Get Spandrels" ? "\n  Name = P1" : "";
                // The program is attached, but with Run? = false no output receives any item.
                host.Runner.Run(Lines("Attach\n  Run? = true\n" + component + "\n  Run? = false" + name));
                Assert.All(host[component].Params.Output, p => Assert.Empty(p.VolatileData.AllData()));

                // With Attach not run, the component reports that the model is null and still
                // outputs nothing.
                host.Runner.Run(Lines("Attach\n  Run? = false\n" + component + "\n  Run? = true"));
                Assert.Contains("Error: SAPObject.SapModel == null.", host.Messages(component));
                Assert.All(host[component].Params.Output, p => Assert.Empty(p.VolatileData.AllData()));
            }
        }
    }
}
