/*
 * Drives the Kudu components through a text script and checks the outputs, messages and model rows
 * they leave. In the script, a line names a component and the indented lines under it set its
 * inputs or a menu. Host.Run starts a run and returns a host. host.Runner.Run then adds lines to
 * that same host, and inputs set earlier stay in place, so a later run may change just one input.
 * Host.Model and Utilities.SapModel are static and are read after each run. The CSIAPI_MODEL
 * environment variable names a model file that Attach can open.
 */
using System;
using System.IO;
using System.Linq;
using CSiAPIv1;
using KuduHost;
using Rhino.Geometry;
using Xunit;

namespace Kudu.Tests
{
    /// <summary>The jobs of Attach, Save, Delete, Run Analysis, Lock/Unlock, Refresh View and the Draw components.</summary>
    public class FirstComponentsTests
    {
        [Fact]
        public void HostListsTheComponentsAndTheLibrary()
        {
            // The listing starts with the library's name and description, and each component
            // appears as category, subcategory, name and nickname separated by bars.
            var library = Library.Load(typeof(Kudu.Attach).Assembly.Location);
            var listing = new StringWriter();
            library.List(listing);
            Assert.StartsWith("Kudu: Kudu is a Grasshopper component library", listing.ToString());
            Assert.Contains("Kudu | !File | Attach | Attch", listing.ToString());
            Assert.Contains("Kudu | &Draw | Draw Section Cut | DrwSctnCt", listing.ToString());
        }

        [Fact]
        public void AttachFindsTheRunningProgramForEachObject()
        {
            // attach: false leaves attaching to the Attach component itself, so Utilities.SapModel
            // is set only by it; the four Object items give four Ret values, one per item.
            var host = Host.Run("Attach\n  Run? = true\n  Object = 0; 1; 2; 3\n", attach: false);
            Assert.Equal(new object[] { 0, 0, 0, 0 }, host.Out("Attach", "Ret"));
            Assert.NotNull(Utilities.SapModel);
        }

        [Fact]
        public void AttachFailsWithoutARunningProgramOrAnExistingProgramPath()
        {
            // The variable is cleared both before and after Host.Run, so Attach finds no model
            // file to open whatever the run left in it.
            Environment.SetEnvironmentVariable("CSIAPI_MODEL", null);
            var host = Host.Run("", attach: false);
            Environment.SetEnvironmentVariable("CSIAPI_MODEL", null);
            host.Runner.Run(new[] { "Attach", "  Run? = true", "  Object = 0" });
            Assert.Equal(new object[] { 1 }, host.Out("Attach", "Ret"));
            Assert.Contains("Error: No running instance of the program SAP2000 found or failed to attach.", host.Messages("Attach"));

            // Run? = true is still set from the last run; a ProgramPath with no file behind it
            // fails the same way, with Ret 1.
            host.Runner.Run(new[] { "Attach", "  ProgramPath = /no/such/program.exe" });
            Assert.Equal(new object[] { 1 }, host.Out("Attach", "Ret"));
        }

        [Fact]
        public void AttachStartsTheProgramAtAnExistingPathAndRunFalseClearsIt()
        {
            // The test assembly serves as a file that exists at the given path, and starting from
            // it gives an empty model with no points.
            var host = Host.Run("Attach\n  Run? = true\n  ProgramPath = " + typeof(Helper).Assembly.Location + "\n", attach: false);
            Assert.Equal(new object[] { 0 }, host.Out("Attach", "Ret"));
            Assert.Empty(Host.Model.All("Point"));

            // Turning Run? off drops the attached model.
            host.Runner.Run(new[] { "Attach", "  Run? = false" });
            Assert.Null(Utilities.SapModel);
        }

        [Fact]
        public void RunAnalysisLockAndRefreshMarkTheModel()
        {
            // The three components run in script order, and the model's Status rows record the
            // analysis and the lock.
            var host = Host.Run("Run Analysis\n  Run? = true\nLock/ Unlock Model\n  Run? = true\n  Lockit = true\nRefresh View\n  Run? = true\n");
            Assert.Equal(new object[] { 0 }, host.Out("Run Analysis", "Ret"));
            Assert.Equal(new object[] { 0 }, host.Out("Lock/ Unlock Model", "Ret"));
            Assert.Equal(new object[] { 0 }, host.Out("Refresh View", "Ret"));
            Assert.True(Host.Model.Get("Status", "Analyzed").B(0));
            Assert.True(Host.Model.Get("Status", "Locked").B(0));

            // Only Lockit changes here; Run? = true carries over from the earlier run, so the
            // model unlocks.
            host.Runner.Run(new[] { "Lock/ Unlock Model", "  Lockit = false" });
            Assert.False(Host.Model.Get("Status", "Locked").B(0));
        }

        [Fact]
        public void DrawnFramesAndCablesGoToTheModelInModelUnits()
        {
            var host = Host.Run("Draw Beam/ Column/ Brace Objects\n  Run? = true\n  Line = 0,0,0 > 0,0,3; 0,0,3 > 6,0,3\n  PropName = W14\n"
                + "Draw Cables\n  Run? = true\n  Line = 0,0,0 > 6,0,3\n  UserName = C1\n", attach: false);
            // A metre document: drawn in m, stored in mm.
            host.Runner.Run(new[] { "units m", "Attach", "  Run? = true", "Draw Beam/ Column/ Brace Objects", "Draw Cables" });
            // The two lines share the end 0,0,3, which becomes one point, so frame 2 runs from
            // point 2 to the new point 3.
            Assert.Equal(new object[] { "1", "2" }, host.Out("Draw Beam/ Column/ Brace Objects", "Name"));
            // The Line output stays in document units, here metres.
            Assert.Equal(new Line(0, 0, 3, 6, 0, 3), host.Out("Draw Beam/ Column/ Brace Objects", "Line")[1]);
            Assert.Equal(new[] { "2", "3" }, Host.Model.Get("Frame", "2").Values);
            // 6 m is stored as 6000 mm: each coordinate is multiplied by 1000.
            Assert.Equal(new[] { "6000", "0", "3000" }, Host.Model.Get("Point", "3").Values);
            Assert.Equal("W14", Host.Model.Get("Frame.Section", "1").S(0));
            Assert.Equal(new object[] { "C1" }, host.Out("Draw Cables", "Name"));
            // The cable's ends 0,0,0 and 6,0,3 match the existing points 1 and 3, so it reuses
            // them.
            Assert.Equal(new[] { "1", "3" }, Host.Model.Get("Cable", "C1").Values);

            // An inch document stores inches.
            host.Runner.Run(new[] { "units in", "Draw Cables", "  Line = 0,0,0 > 10,0,0", "  UserName = C2" });
            // The cable's second point name leads to its stored coordinates, where 10 is left as
            // 10.
            Assert.Equal(new[] { "10", "0", "0" }, Host.Model.Get("Point", Host.Model.Get("Cable", "C2").S(1)).Values);
        }

        [Fact]
        public void DrawSectionCutAddsTheQuad()
        {
            // The five corners close the loop by repeating the first one; the cut keeps four
            // corners, and their x values come back as stored.
            var host = Host.Run("Draw Section Cut\n  Run? = true\n  Name = Cut1\n  Area = 0,0,1000 > 6000,0,1000 > 6000,10,1000 > 0,10,1000 > 0,0,1000\n");
            Assert.Equal(new object[] { 0 }, host.Out("Draw Section Cut", "Ret"));
            Assert.Equal(new[] { 0.0, 6000, 6000, 0 }, Host.Model.Get("SectCut", "Cut1").Ds(0));
        }

        [Fact]
        public void SavedModelOpensAgainWithWhatWasDrawn()
        {
            // A temporary file receives the saved model, and pointing CSIAPI_MODEL at it lets
            // Attach open it again.
            string saved = Path.GetTempFileName();
            var host = Host.Run("Draw Beam/ Column/ Brace Objects\n  Run? = true\n  Line = 0,0,0 > 0,0,3000\nSave\n  Run? = true\n  FileName = " + saved + "\n");
            Assert.Equal(new object[] { 0 }, host.Out("Save", "Ret"));

            Environment.SetEnvironmentVariable("CSIAPI_MODEL", saved);
            host.Runner.Run(new[] { "Attach", "  Run? = true" });
            // Frame 1 joins points 1 and 2, the second at 0,0,3000 as drawn.
            Assert.Equal(new[] { "1", "2" }, Host.Model.Get("Frame", "1").Values);
            Assert.Equal(new[] { "0", "0", "3000" }, Host.Model.Get("Point", "2").Values);

            // With no file name, the model is saved to the file it was opened from.
            host = Host.Run("Draw Beam/ Column/ Brace Objects\n  Run? = true\n  Line = 0,0,0 > 6000,0,0\nSave\n  Run? = true\n");
            Assert.Equal(new object[] { 0 }, host.Out("Save", "Ret"));
            // The saved file is read as lines of tab-separated fields, here frame 1 from point 1
            // to point 2.
            Assert.Contains("Frame\t1\t1\t2", System.IO.File.ReadAllLines(Environment.GetEnvironmentVariable("CSIAPI_MODEL")));
        }

        [Fact]
        public void DeleteRemovesTheNamedItemOfEachObjectType()
        {
            // The position of each kind in this array is its ObjectType code, from 0 for GridSys
            // to 26 for PropCable.
            string[] kinds = { "GridSys", "PropMaterial", "LoadPattern", "RespCombo", "LoadCase", "Func", "PropFrame", "PropLink",
                "PropArea", "PropTendon", "PropPointSpring", "PropLineSpring", "PropAreaSpring", "Diaphragm", "PierLabel",
                "SpandrelLabel", "GDispl", "ConstraintDef", "Point", "Frame", "Link", "Area", "Cable", "Tendon", "DesignStrip",
                "Group", "PropCable" };
            // A grid system is a row of the grid tables.
            var host = Host.Run("", string.Concat(kinds.Select(k => k == "GridSys" ? "TableRow|Grid Definitions - General||X\n" : k + "|X\n")));
            // Each code deletes the item X of its own kind from a model that holds one X of every
            // kind, and that item must be gone afterwards.
            for (int code = 0; code < kinds.Length; code++)
            {
                host.Runner.Run(new[] { "Delete", "  Run? = true", "  Name = X", "  ObjectType = " + code });
                Assert.Equal(new object[] { 0 }, host.Out("Delete", "Ret"));
                Assert.False(Host.Model.Has(kinds[code], "X"), kinds[code]);
            }

            // Code 19 is Frame, and Name is still X from the loop; that frame is already gone, so
            // Delete reports Ret 1 and the failure message.
            host.Runner.Run(new[] { "Delete", "  ObjectType = 19" });
            Assert.Equal(new object[] { 1 }, host.Out("Delete", "Ret"));
            Assert.Contains("Error: API script FAILED to complete.", host.Messages("Delete"));
        }

        [Fact]
        public void DeletingAGroupsFramesLeavesTheOthers()
        {
            // ItemType 1 with group G and code 19 deletes the frames that are members of G, so
            // frame 2, which is not a member, stays.
            var host = Host.Run("Delete\n  Run? = true\n  Name = G\n  ItemType = 1\n  ObjectType = 19\n",
                "Group|G\nGroupMember|G|Frame|1\nFrame|1|a|b\nFrame|2|a|b\n");
            Assert.Equal(new object[] { 0 }, host.Out("Delete", "Ret"));
            Assert.False(Host.Model.Has("Frame", "1"));
            Assert.True(Host.Model.Has("Frame", "2"));
        }
    }
}
