/*
 * Checks that what the editing and drawing components write into the model reads back through the
 * Get components. Tests compare either against the editor's own outputs still on the canvas, or
 * against literal points. Stories seeds tower T1 and three levels. Drawn attaches with Object = 1
 * and draws two tendons and two strips, so tests using it pass attach: false. LineNames reads the
 * grid line rows straight from Host.Model, and the last test saves, points CSIAPI_MODEL at the
 * saved file and attaches again.
 */
using System;
using System.IO;
using System.Linq;
using KuduHost;
using Xunit;

namespace Kudu.Tests
{
    /// <summary>
    /// What the table-writing components define reads back through the Get components: grid
    /// systems made by Edit Grid Systems*, tendons and design strips drawn by Draw Tendons and
    /// Draw Design Strips, also from the saved model.
    /// </summary>
    public class ReadBackTests
    {
        /// <summary>
        /// One tower plus three levels in mm.
        /// </summary>
        private const string Stories = "Tower|T1\nStory|Base|0\nStory|L1|3000\nStory|L2|6000\n";

        /// <summary>
        /// G1 has its origin at 1,0,0 in document units, X ordinates 0 and 6, Y ordinates 0 and 8,
        /// and one general line D1 from 0,0 to 6,8; its X and Y labels read back as A, B and 1, 2.
        /// </summary>
        private const string CartesianGrid = "Edit Grid Systems*\n  Run? = true\n  Name = G1\n  XoYoRZ = 1,0,0\n  OX = 0; 6\n  OY = 0; 8\n  GLIDG = D1\n  GenLine = 0,0,0 > 6,8,0\n";

        /// <summary>
        /// T1 and S1 have three points each, T2 and S2 two each.
        /// </summary>
        private const string Drawn = "Attach\n  Run? = true\n  Object = 1\n"
            + "Draw Tendons\n  Run? = true\n  Curve = 0,0,2.5 > 3,0,2 > 6,0,2.5; 0,6,2.5 > 6,6,2.5\n  Name = T1; T2\n"
            + "Draw Design Strips\n  Run? = true\n  Curve = 0,3,3 > 3,3,3 > 6,3,3; 3,0,3 > 3,6,3\n  Name = S1; S2\n";

        /// <summary>The output's items (all branches, from skip on, take of them) as the host prints them.</summary>
        private static string Items(Host host, string component, string output, int skip = 0, int take = int.MaxValue)
        {
            // Flattens all branches, then skips and takes; for example skip 6 and take 2 give the
            // seventh and eighth items.
            return string.Join(" | ", host.Out(component, output).Skip(skip).Take(take).Select(DefinitionRunner.Format));
        }

        /// <summary>
        /// Field 0 of each grid line table row is the name of the system that owns the line.
        /// </summary>
        private static string[] LineNames() => Host.Model.Find("TableRow", "Grid Definitions - Grid Lines").Select(r => r.S(0)).ToArray();

        [Fact]
        public void EditedGridSystemsReadBackWithTheirLinesAndLabelsAndDeleteRemovesThem()
        {
            var host = Host.Run("units m\n" + CartesianGrid + "Get Grid Systems*\n  Run? = true\n", Stories);
            // Each Get output must match the editor's output item for item.
            Assert.Equal(Items(host, "Edit Grid Systems*", "X Grid"), Items(host, "Get Grid Systems*", "XGrid"));
            Assert.Equal(Items(host, "Edit Grid Systems*", "G Grid"), Items(host, "Get Grid Systems*", "GenGrid"));
            // The labels are concatenated as X, then Y, then general.
            Assert.Equal("A | B | 1 | 2 | D1", Items(host, "Get Grid Systems*", "GridLineIDX") + " | " + Items(host, "Get Grid Systems*", "GridLineIDY")
                + " | " + Items(host, "Get Grid Systems*", "GridLineIDGen"));
            Assert.Equal("A1 | B1 | A2 | B2 | A D1 | B D1 | 1 D1 | 2 D1", Items(host, "Get Grid Systems*", "GridLineIDZ"));

            // Cylindrical over stories 1 to 2: R lines are read as X lines, T lines as Y lines.
            host.Runner.Run(new[] { "Edit Grid Systems*", "  menu Cylindrical", "  Name = C1", "  XoYoRZ = 20,0,0", "  StoryRange = 1 to 2",
                "  OR = 5; 10", "  OT = 0; 90", "Get Grid Systems*" });
            // After the cylindrical edit both systems read back, G1 first.
            Assert.Equal("G1 | C1", Items(host, "Get Grid Systems*", "Name"));
            Assert.Equal("0 to 2 | 1 to 2", Items(host, "Get Grid Systems*", "StoryRange"));
            // G1's two X lines at three stories fill the first six items, so from the seventh on
            // are C1's R lines, equal to the editor's R Grid.
            Assert.Equal(Items(host, "Edit Grid Systems*", "R Grid"), Items(host, "Get Grid Systems*", "XGrid", 6));
            // At story 1 (z 3), T at 0° runs from radius 5 to 10 along x from origin 20,0, giving
            // 25,0 > 30,0; T at 90° gives 20,5 > 20,10.
            Assert.Equal("25,0,3 > 30,0,3 | 20,5,3 > 20,10,3", Items(host, "Get Grid Systems*", "YGrid", 6, 2));
            // Skipping G1's two labels, C1's R and T lines are labelled A, B and 1, 2.
            Assert.Equal("A | B | 1 | 2", Items(host, "Get Grid Systems*", "GridLineIDX", 2) + " | " + Items(host, "Get Grid Systems*", "GridLineIDY", 2));
            // Skipping G1's eight vertical labels leaves C1's four.
            Assert.Equal("A1 | B1 | A2 | B2", Items(host, "Get Grid Systems*", "GridLineIDZ", 8));

            // Deleting G1 with ObjectType 0 returns 0. Only C1 then reads back, and every grid
            // line row left belongs to C1.
            host.Runner.Run(new[] { "Delete", "  Run? = true", "  Name = G1", "  ObjectType = 0", "Get Grid Systems*" });
            Assert.Equal(new object[] { 0 }, host.Out("Delete", "Ret"));
            Assert.Equal(new object[] { "C1" }, host.Out("Get Grid Systems*", "Name"));
            Assert.Equal(new[] { "C1" }, LineNames().Distinct());
        }

        /// <summary>
        /// With two towers the edit names the lines "T1-G1". The second edit only sets OX, keeping
        /// G1's other inputs on the canvas.
        /// </summary>
        [Fact]
        public void AGridDefinedAgainReadsBackOnceAndTowerNamedLinesAreItsOwn()
        {
            // With two towers the lines are named "T1-G1"; defined again, G1 has three X lines, not five.
            var host = Host.Run("units m\n" + CartesianGrid + "Edit Grid Systems*\n  OX = 0; 3; 9\nGet Grid Systems*\n  Run? = true\n", Stories + "Tower|T2\n");
            // Defining G1 again leaves one system, not two.
            Assert.Equal(new object[] { "G1" }, host.Out("Get Grid Systems*", "Name"));
            Assert.Equal("A | B | C", Items(host, "Get Grid Systems*", "GridLineIDX"));
            // Ordinates 0, 3 and 9 shifted by the origin of 1 give x 1, 4 and 10, each spanning y
            // 0 to 8.
            Assert.Equal("1,0,0 > 1,8,0 | 4,0,0 > 4,8,0 | 10,0,0 > 10,8,0", Items(host, "Get Grid Systems*", "XGrid", 0, 3));
            // Six rows: three X lines, two Y lines and one general line.
            Assert.Equal(Enumerable.Repeat("T1-G1", 6), LineNames());
        }

        /// <summary>
        /// The editor is run in cm and the reader in mm.
        /// </summary>
        [Fact]
        public void GridSystemsReadBackInTheDocumentsUnitsWithTheirColours()
        {
            // Edited in a cm document, read in a mm one: the factors are the mm document's.
            var host = Host.Run("units cm\nEdit Grid Systems*\n  Run? = true\n  Name = G1; G2\n  XoYoRZ = 120,240,0\n  OX = 0; 600\n  OY = 0; 800\n"
                + "  GridColor = 255,128,0; 0,0,255\nunits mm\nGet Grid Systems*\n  Run? = true\n", Stories);
            // One origin input serves both names, so 120,240 cm reads as 1200,2400 mm for each
            // system.
            Assert.Equal("1200,2400,0 | 1200,2400,0", Items(host, "Get Grid Systems*", "XoYoRZ"));
            // Each system keeps its own colour.
            Assert.Equal("255,128,0 | 0,0,255", Items(host, "Get Grid Systems*", "GridColor"));
        }

        [Fact]
        public void StripsDrawnAsSafeReadBackWithTheirPoints()
        {
            // SAFE's strip table has no CutByX field, so its point fields come a cell earlier.
            var host = Host.Run("units m\nAttach\n  Run? = true\n  Object = 2\nDraw Design Strips\n  Run? = true\n  Curve = 0,3,0 > 3,3,0 > 6,3,0; 3,0,0 > 3,6,0\n"
                + "  Name = S1; S2\nGet Design Strips\n  Run? = true\n",
                "Table|Strip Object Connectivity|Name;StartPoint;EndPoint;SWL;SWR;EWL;EWR;AutoWiden;Layer;CutY\n", attach: false);
            // Attaches with Object = 2 on a model holding only the strip table header; the strips
            // read back along the curves they were drawn with.
            Assert.Equal("0,3,0 > 3,3,0 > 6,3,0 | 3,0,0 > 3,6,0", Items(host, "Get Design Strips", "Curve"));
        }

        [Fact]
        public void DrawnTendonsAndStripsReadBackWithTheirPoints()
        {
            // The model is DisplayTests.ConnectivityTables, and Drawn does the only attach.
            var host = Host.Run("units m\n" + Drawn + "Get Tendons\n  Run? = true\nGet Design Strips\n  Run? = true\n", DisplayTests.ConnectivityTables, attach: false);
            Assert.Equal("T1 | T2", Items(host, "Get Tendons", "Name"));
            Assert.Equal("0,0,2.5 > 3,0,2 > 6,0,2.5 | 0,6,2.5 > 6,6,2.5", Items(host, "Get Tendons", "Curve"));
            Assert.Equal("S1 | S2", Items(host, "Get Design Strips", "Name"));
            Assert.Equal("0,3,3 > 3,3,3 > 6,3,3 | 3,0,3 > 3,6,3", Items(host, "Get Design Strips", "Curve"));

            // Drawn again, T1 and S1 read back along their new curves; a deleted tendon is gone.
            host.Runner.Run(new[] { "Draw Tendons", "  Curve = 0,0,2.6 > 6,0,2.6", "  Name = T1", "Draw Design Strips", "  Curve = 0,1,3 > 6,1,3", "  Name = S1",
                "Delete", "  Run? = true", "  Name = T2", "  ObjectType = 23", "Get Tendons", "Get Design Strips" });
            // T1 was redrawn along one straight span and T2 was deleted with ObjectType 23, so
            // only the new T1 remains.
            Assert.Equal("0,0,2.6 > 6,0,2.6", Items(host, "Get Tendons", "Curve"));
            // The redrawn S1 now reads back after S2, along its new curve.
            Assert.Equal("3,0,3 > 3,6,3 | 0,1,3 > 6,1,3", Items(host, "Get Design Strips", "Curve"));
        }

        [Fact]
        public void TheSavedModelOpensWithTheGridsTendonsAndStripsDefined()
        {
            // A fresh temporary path is the save target.
            string saved = Path.GetTempFileName();
            var host = Host.Run("units m\n" + Drawn + CartesianGrid + "Save\n  Run? = true\n  FileName = " + saved + "\n", Stories + DisplayTests.ConnectivityTables, attach: false);
            // Save returns 0 on success.
            Assert.Equal(new object[] { 0 }, host.Out("Save", "Ret"));

            // The next Attach opens the saved file instead of the model written by Host.Run.
            Environment.SetEnvironmentVariable("CSIAPI_MODEL", saved);
            host.Runner.Run(new[] { "Attach", "Get Grid Systems*", "  Run? = true", "Get Tendons", "  Run? = true", "Get Design Strips", "  Run? = true" });
            // The editor's X Grid output from the first run is still on the canvas to compare
            // against.
            Assert.Equal(Items(host, "Edit Grid Systems*", "X Grid"), Items(host, "Get Grid Systems*", "XGrid"));
            Assert.Equal("0,0,2.5 > 3,0,2 > 6,0,2.5 | 0,6,2.5 > 6,6,2.5", Items(host, "Get Tendons", "Curve"));
            Assert.Equal("0,3,3 > 3,3,3 > 6,3,3 | 3,0,3 > 3,6,3", Items(host, "Get Design Strips", "Curve"));
        }
    }
}
