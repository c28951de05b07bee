using System.Linq;
using Rhino.Geometry;
using Xunit;

namespace Kudu.Tests
{
    /// <summary>
    /// The jobs of Override Frame Design Procedure and the design components: concrete frame, steel frame,
    /// composite beam, concrete slab and shear wall. The model holds the summaries a design left.
    /// </summary>
    public class DesignTests
    {
        private const string Frames = "Frame|C1|1|2\nFrame|B1|2|3\nFrame|B2|3|4\n"
            + "Frame.Section|C1|W14|0|0\nFrame.Section|B1|W18|0|0\nFrame.Section|B2|W18|0|0\n"
            + "Group|Beams\nGroupMember|Beams|Frame|B1\nGroupMember|Beams|Frame|B2\nRespCombo|S1|0\nRespCombo|D1|0\n";

        private static void Mode(Host host, string component, string menu, string inputs = "")
        {
            host.Runner.Run((component + "\n  menu " + menu + "\n  Run? = true\n" + inputs).Split('\n'));
        }

        private static string Values(string kind, string name) => string.Join("|", Host.Model.Get(kind, name).Values);

        [Fact]
        public void OverrideFrameDesignProcedureSetsAFrameAndAGroupsFrames()
        {
            var host = Host.Run("Override Frame Design Procedure\n  Run? = true\n  Name = C1\n  MyType = 1\n"
                + "Override Frame Design Procedure\n  Name = Beams\n  MyType = 3\n  ItemType = 1\n", Frames);
            Assert.Equal(new object[] { 0 }, host.Out("Override Frame Design Procedure", "Ret"));
            Assert.Equal(new[] { "1", "3", "3" }, new[] { "C1", "B1", "B2" }.Select(f => Values("Frame.DesignProcedure", f)));
        }

        [Fact]
        public void ConcreteFrameDesignEachMode()
        {
            var host = Host.Run("", Frames
                + "Design.Concrete.SummaryResultsBeam|B1|300|T|850|850|500|942|B|420|420|500|628|V|0.5|0.5|0.4|0.6|TL|0|TT|0|E|W\n"
                + "Design.Concrete.SummaryResultsBeam|B2|600|T|900|900|500|942|B|430|430|500|628|V|0.6|0.6|0.4|0.6|TL|0|TT|0|E|W\n"
                + "Design.Concrete.SummaryResultsColumn|C1|2|1500|P|0|0.7|VM|0.3|Vm|0.2|E|W\n");
            const string C = "Concrete Frame Design*";
            Mode(host, C, "View/Revise Preferences", "  CodeName = ACI 318-14");
            Assert.Equal("ACI 318-14", Values("Design.Concrete", "Code"));
            Mode(host, C, "Start Design/Check");
            Assert.True(Host.Model.Get("Status", "ConcreteDesigned").B(0));

            Mode(host, C, "Display Beam Design", "  Name = Beams\n  ItemType = 1");
            Assert.Equal(new object[] { 2 }, host.Out(C, "NumberItems"));
            Assert.Equal(new object[] { "B1", "B2" }, host.Out(C, "FrameName"));
            Assert.Equal(new object[] { 300.0, 600.0 }, host.Out(C, "Location"));
            Assert.Equal(new object[] { 900.0 }, host.Out(C, "TopAreaReq").Skip(1));
            Assert.Equal(new object[] { "W", "W" }, host.Out(C, "WarningSummary"));

            // The column summary: MyOption comes before Location.
            Mode(host, C, "Display Design Info", "  Name = C1");
            Assert.Equal(new object[] { "C1" }, host.Out(C, "FrameName"));
            Assert.Equal(new object[] { 2 }, host.Out(C, "MyOption"));
            Assert.Equal(new object[] { 1500.0 }, host.Out(C, "Location"));
            Assert.Equal(new object[] { 0.7 }, host.Out(C, "PMMRatio"));
            Assert.Equal(new object[] { 0.2 }, host.Out(C, "AVMinor"));

            Mode(host, C, "Change Design Section", "  Name = Beams\n  PropName = R400\n  LastAnalysis = false\n  ItemType = 1");
            Assert.Equal(new object[] { 0 }, host.Out(C, "Ret"));
            Assert.Equal("R400|False", Values("Design.Concrete.Section", "B2"));
        }

        [Fact]
        public void SteelFrameDesignEachMode()
        {
            var host = Host.Run("", Frames + "Design.Steel.Overwrite|B1|Fy|345\n"
                + "Design.Steel.SummaryResults|C1|Column|W14|OK|S1|0.8|0.4|0.3|0.1|S1|0.1|S1|0\n"
                + "Design.Steel.SummaryResults|B1|Beam|W21|OK|S1|1.2|0|1.2|0|S1|0.3|S1|0\n"
                + "Design.Steel.SummaryResults|B2|Beam|W18|OK|S1|0.5|0|0.5|0|S1|0.2|S1|0\n");
            const string S = "Steel Frame Design*";
            Mode(host, S, "View/Revise Preferences", "  CodeName = AISC 360-10");
            Assert.Equal("AISC 360-10", Values("Design.Steel", "Code"));
            Mode(host, S, "Lateral Bracing", "  Name = Beams\n  ItemType = 1");
            Assert.Equal("2|3|0|1|True", Values("Frame.LateralBracing", "B2"));
            Mode(host, S, "Select Design Groups", "  Name = Beams");
            Assert.True(Host.Model.Has("Design.Steel.Group", "Beams"));
            Mode(host, S, "Select Design Combinations", "  Name = S1");
            Assert.True(Host.Model.Has("Design.Steel.ComboStrength", "S1"));
            Mode(host, S, "Start Design/Check");
            Assert.True(Host.Model.Get("Status", "SteelDesigned").B(0));

            Mode(host, S, "Display Design Info", "  Name = Beams\n  ItemType = 1");
            Assert.Equal(new object[] { "Beams" }, host.Out(S, "Name"));
            Assert.Equal(new object[] { 2 }, host.Out(S, "NumberItems"));
            Assert.Equal(new object[] { "W21", "W18" }, host.Out(S, "DesignSect"));
            Assert.Equal(new object[] { 1.2, 0.5 }, host.Out(S, "PMMRatio"));
            Assert.Equal(new object[] { 0.3, 0.2 }, host.Out(S, "VMajRatio"));

            Mode(host, S, "Make Auto Select Section Null", "  Name = B2");
            Assert.True(Host.Model.Has("Design.Steel.AutoSelectNull", "B2"));
            Mode(host, S, "Change Design Section", "  Name = B2\n  PropName = W24\n  LastAnalysis = false");
            Assert.Equal("W24|False", Values("Design.Steel.Section", "B2"));

            // B1's summary and B2's set section differ from their analysis sections; B1 fails, B2 has no check of its own.
            Mode(host, S, "Verify Analysis vs Design Section");
            Assert.Equal(new object[] { 2 }, host.Out(S, "NumberItems"));
            Assert.Equal(new object[] { "B1", "B2" }, host.Out(S, "FrameName"));
            Host.Model.Remove("Design.Steel.SummaryResults", "B2");
            Mode(host, S, "Verify All Members Passed");
            Assert.Equal(new object[] { 1, 1 }, host.Out(S, "N1").Concat(host.Out(S, "N2")));
            Assert.Equal(new object[] { "B1", "B2" }, host.Out(S, "FrameName"));

            Mode(host, S, "Reset All Overwrites");
            Assert.False(Host.Model.Has("Design.Steel.Overwrite", "B1"));
            Mode(host, S, "Delete Design Results");
            Assert.Empty(Host.Model.All("Design.Steel.SummaryResults"));
            Assert.Equal(new object[] { 0 }, host.Out(S, "Ret"));
        }

        [Fact]
        public void CompositeBeamDesignEachMode()
        {
            var host = Host.Run("", Frames + "Design.CompositeBeam.Overwrite|B1|StudDia|19\n"
                + "Design.CompositeBeam.SummaryResults|B1|W16|345|19|24|False|20|Passed|61|62|0|91|0.6|0.8|0.7|0.8|0.8|0.3|0.2|0.4|0.5|0.6|0.7|0.9|0.2\n"
                + "Design.CompositeBeam.SummaryResults|B2|W18|345|19|20|True|0|Failed|70|71|0|105|0.5|1.1|0.9|1.1|0.7|0.5|0.4|0.6|0.7|0.8|0.9|0.9|0.3\n");
            const string B = "Composite Beam Design*";
            Mode(host, B, "View/Revise Preferences", "  CodeName = AISC 360-10");
            Assert.Equal("AISC 360-10", Values("Design.CompositeBeam", "Code"));
            Mode(host, B, "Select Design Groups", "  Name = Beams");
            Assert.True(Host.Model.Has("Design.CompositeBeam.Group", "Beams"));
            Mode(host, B, "Select Design Combinations", "  Name = D1\n  Type = 1");
            Assert.True(Host.Model.Has("Design.CompositeBeam.ComboDeflection", "D1"));
            Mode(host, B, "Start Design/Check");
            Assert.True(Host.Model.Get("Status", "CompositeBeamDesigned").B(0));

            Mode(host, B, "Display Design Info", "  Name = Beams\n  ItemType = 1");
            Assert.Equal(new object[] { 2 }, host.Out(B, "NumberItems"));
            Assert.Equal(new object[] { "W16", "W18" }, host.Out(B, "DesignSect"));
            Assert.Equal(new object[] { false, true }, host.Out(B, "BeamShored"));
            Assert.Equal(new object[] { 62.0, 71.0 }, host.Out(B, "ReacRt"));
            Assert.Equal(new object[] { 0.8, 1.1 }, host.Out(B, "OverallRatio"));
            Assert.Equal(new object[] { 0.2, 0.3 }, host.Out(B, "MDampRat"));

            Mode(host, B, "Make Auto Select Section Null", "  Name = Beams\n  ItemType = 1");
            Assert.True(Host.Model.Has("Design.CompositeBeam.AutoSelectNull", "B1"));
            Mode(host, B, "Change Design Section", "  Name = C1\n  PropName = W14\n  LastAnalysis = true");
            Assert.Equal("W14|True", Values("Design.CompositeBeam.Section", "C1"));

            // The verify modes have Run? as their only input and list the frames by name.
            Mode(host, B, "Verify Analysis vs Design Section");
            Assert.Equal(new object[] { 1 }, host.Out(B, "NumberItems"));
            Assert.Equal(new object[] { "B1" }, host.Out(B, "FrameName"));
            Mode(host, B, "Verify All Members Passed");
            Assert.Equal(new object[] { 2, 1, 1 }, host.Out(B, "NumberItems").Concat(host.Out(B, "N1")).Concat(host.Out(B, "N2")));
            Assert.Equal(new object[] { "B2", "C1" }, host.Out(B, "FrameName"));

            Mode(host, B, "Reset All Overwrites");
            Assert.False(Host.Model.Has("Design.CompositeBeam.Overwrite", "B1"));
            Mode(host, B, "Delete Design Results");
            Assert.Empty(Host.Model.All("Design.CompositeBeam.SummaryResults"));
            Assert.False(Host.Model.Has("Status", "CompositeBeamDesigned"));
        }

        [Fact]
        public void SlabAndShearWallSummariesGiveTheirPointsAndLinesInDocumentUnits()
        {
            // A metre document; the model holds mm.
            var host = Host.Run("units m\nAttach\n  Run? = true\nConcrete Slab Design*\n  Run? = true\nShear Wall Design*\n  Run? = true\n",
                "Design.ConcreteSlab.FlexureAndShear|CSA1|L1|0|1500|T|-42|610|300|B|0|0|300|0|V|61|0|OK|0|3000|g1\n"
                + "Design.ConcreteSlab.FlexureAndShear|CSB1|L1|3000|1200|T|0|0|300|B|30|430|300|0|V|1|0|OK|3000|6000|g2\n"
                + "Design.ShearWall.PierSummaryResults|P1|L1|Bottom|Design|Uniform|16d|20d|250|0.0025|0.003|0.45|Leg 1|0|0|3000|0|0|0|0|0|0.5|6|5|12|12|310|450|300|450|0|0|0|0|0|0|0|0|W1|E1\n"
                + "Design.ShearWall.PierSummaryResults|P2|L1|Bottom|Design|Uniform|16d|20d|200|0.003|0.004|0.61|Leg 1|6000|0|6000|2500|0|0|0|0|0.6|7|7|12|12|380|450|360|450|0|0|0|0|0|0|0|0|W2|E2\n"
                + "Design.ShearWall.SpandrelSummaryResults|S1|L1|Left|420|0.0028|D1|95|400|0.0027|D1|90|0.5|0.6|D2|180|0|D2|0|W|E\n"
                + "Design.ShearWall.SpandrelSummaryResults|S2|L2|Right|300|0.002|D1|60|280|0.0019|D1|55|0.4|0.5|D2|120|0|D2|0|W|E\n", attach: false);
            const string Slab = "Concrete Slab Design*", Wall = "Shear Wall Design*";
            Assert.Equal(new object[] { "CSA1", "CSB1" }, host.Out(Slab, "DesignStripName"));
            Assert.Equal(new object[] { new Point3d(0, 3, 0), new Point3d(3, 6, 0) }, host.Out(Slab, "GlobalXY"));
            Assert.Equal(new object[] { 0.0, 3000.0 }, host.Out(Slab, "Station"));
            Assert.Equal(new object[] { "g1", "g2" }, host.Out(Slab, "Layer"));

            Assert.Equal(new object[] { "P1", "P2" }, host.Out(Wall, "PierLabel"));
            Assert.Equal(new object[] { new Line(0, 0, 0, 3, 0, 0), new Line(6, 0, 0, 6, 2.5, 0) }, host.Out(Wall, "LegCG"));
            Assert.Equal(new object[] { 0.45, 0.61 }, host.Out(Wall, "DCRatio"));
            Assert.Equal(new object[] { 310.0, 380.0 }, host.Out(Wall, "CDepthLeft"));
            Assert.Equal(new object[] { "E1", "E2" }, host.Out(Wall, "ErrMsg"));

            Mode(host, Wall, "Display Spandrel Design Info");
            Assert.Equal(new object[] { "S1", "S2" }, host.Out(Wall, "Spandrel"));
            Assert.Equal(new object[] { "L1", "L2" }, host.Out(Wall, "Story"));
            Assert.Equal(new object[] { 95.0, 60.0 }, host.Out(Wall, "MuTop"));
            Assert.Equal(new object[] { 180.0, 120.0 }, host.Out(Wall, "Vu"));
            Assert.Equal(new object[] { "E", "E" }, host.Out(Wall, "ErrMsg"));
        }

        [Fact]
        public void CombinationTypeSelectsStrengthOrDeflectionOrNeither()
        {
            var host = Host.Run("", Frames);
            foreach (var component in new[] { "Steel Frame Design*", "Composite Beam Design*" })
            {
                string kind = component.StartsWith("Steel") ? "Design.Steel." : "Design.CompositeBeam.";
                Mode(host, component, "Select Design Combinations", "  Name = S1\n  Type = 0");
                host.Runner.Run(new[] { component, "  Name = D1", "  Type = 1" });
                Assert.Equal(new[] { "S1" }, Host.Model.Names(kind + "ComboStrength"));
                Assert.Equal(new[] { "D1" }, Host.Model.Names(kind + "ComboDeflection"));

                // Another type calls neither; an unselected combination is dropped.
                host.Runner.Run(new[] { component, "  Name = D1", "  Type = 2", "  Selected = false" });
                Assert.Equal(new object[] { 0 }, host.Out(component, "Ret"));
                Assert.True(Host.Model.Has(kind + "ComboDeflection", "D1"));
                host.Runner.Run(new[] { component, "  Type = 1" });
                Assert.False(Host.Model.Has(kind + "ComboDeflection", "D1"));
            }
        }

        [Fact]
        public void UnknownFramesAndGroupsGiveRetOneAndAnError()
        {
            var host = Host.Run("Override Frame Design Procedure\n  Run? = true\n  Name = X\n", Frames);
            Mode(host, "Steel Frame Design*", "Display Design Info", "  Name = X");
            Mode(host, "Composite Beam Design*", "Display Design Info", "  Name = X\n  ItemType = 1");
            Mode(host, "Concrete Frame Design*", "Change Design Section", "  Name = X\n  PropName = R400");
            foreach (var component in new[] { "Override Frame Design Procedure", "Steel Frame Design*", "Composite Beam Design*", "Concrete Frame Design*" })
            {
                Assert.Equal(new object[] { 1 }, host.Out(component, "Ret"));
                Assert.Contains("Error: API script FAILED to complete.", host.Messages(component));
            }
            Assert.Empty(host.Out("Steel Frame Design*", "DesignSect"));
        }
    }
}
