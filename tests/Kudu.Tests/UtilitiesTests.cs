/*
 * Tests the static helpers of Kudu.Utilities against a model attached through Host.Run. Each unit
 * test goes through Attached, which sets the active Rhino document's unit system and makes the
 * Attach component the one that Utilities reports runtime messages to. The document units, the
 * program's present units and the active object are shared static state, and the host turns off
 * parallel test runs. The list tests need no attached model.
 */
using System;
using System.Collections.Generic;
using Rhino;
using Units = Rhino.UnitSystem;
using Xunit;
using static Kudu.Utilities;

namespace Kudu.Tests
{
    /// <summary>The rules of Utilities that every component rests on.</summary>
    public class UtilitiesTests
    {
        /// <summary>
        /// Runs an empty definition, so only the host's Attach step runs. It then returns that
        /// component so a test can read its runtime messages.
        /// </summary>
        private static Attach Attached(Units units)
        {
            var host = Host.Run("");
            // The unit is set after attaching, so the test controls the units the conversion
            // factors are read from.
            RhinoDoc.ActiveDoc.ModelUnitSystem = units;
            var attach = (Attach)host["Attach"];
            SetGH_ActiveObject(attach);
            return attach;
        }

        /// <summary>
        /// The distance factor follows the document unit (cm gives 10, m gives 1000, ft gives 12).
        /// Moment is 1e6 for metric units and 12000 for inches and feet.
        /// </summary>
        [Theory]
        [InlineData(Units.Millimeters, 1, 1e6)]
        [InlineData(Units.Centimeters, 10, 1e6)]
        [InlineData(Units.Meters, 1000, 1e6)]
        [InlineData(Units.Inches, 1, 12000)]
        [InlineData(Units.Feet, 12, 12000)]
        public void ConversionFactorsFollowTheDocumentUnits(Units units, double distance, double moment)
        {
            Attached(units);
            Assert.True(SetConversionFactors());
            Assert.Equal(distance, GetConversionFactor(Unit.AbsoluteDistance));
            Assert.Equal(moment, GetConversionFactor(Unit.Moment));
            Assert.Equal(units == Units.Inches || units == Units.Feet ? CSiAPIv1.eUnits.lb_in_F : CSiAPIv1.eUnits.N_mm_C, SapModel.GetPresentUnits());

            // Converting 2.5 to default units and back must return 2.5 to 12 decimal places.
            double value = 2.5;
            ConvertToDefaultUnits(ref value, Unit.AbsoluteDistance);
            ConvertFromDefaultUnits(ref value, Unit.AbsoluteDistance);
            Assert.Equal(2.5, value, 12);
        }

        [Fact]
        public void AnUnsupportedDocumentUnitWarnsAndSetsNothing()
        {
            var attach = Attached(Units.Kilometers);
            Assert.False(SetConversionFactors());
            Assert.Null(Utilities.UnitSystem);
            Assert.Contains(attach.RuntimeMessageList, m => m.Key == Grasshopper.Kernel.GH_RuntimeMessageLevel.Warning);
            // Puts the shared document back to millimetres for the tests that follow.
            RhinoDoc.ActiveDoc.ModelUnitSystem = Units.Millimeters;
        }

        [Fact]
        public void UnitsAreRestoredAfterASolution()
        {
            Attached(Units.Millimeters);
            // The program is left in lb_in_F. The first call sets N_mm_C for a mm document, and
            // the second restores lb_in_F.
            SapModel.SetPresentUnits(CSiAPIv1.eUnits.lb_in_F);
            SetSapModelPresentUnits();
            Assert.Equal(CSiAPIv1.eUnits.N_mm_C, SapModel.GetPresentUnits());
            SetSapModelTempPresentUnits();
            Assert.Equal(CSiAPIv1.eUnits.lb_in_F, SapModel.GetPresentUnits());
        }

        [Fact]
        public void CheckRetReportsSuccessAndFailureOnly()
        {
            var attach = Attached(Units.Millimeters);
            // Clears the messages from the attach run, so only the two failing returns are
            // counted.
            attach.ClearRuntimeMessages();
            Assert.True(CheckRet(0));
            Assert.False(CheckRet(1));
            Assert.False(CheckRet(2));
            Assert.Equal(2, attach.RuntimeMessageList.Count);
        }

        [Fact]
        public void GridIDsCountOnFromTheSeed()
        {
            var letters = new List<string> { "A" };
            SetGridIDs(ref letters, 4);
            Assert.Equal(new[] { "A", "B", "C", "D" }, letters);

            var numbered = new List<string> { "A1" };
            SetGridIDs(ref numbered, 3);
            Assert.Equal(new[] { "A1", "A2", "A3" }, numbered);

            var none = new List<string>();
            SetGridIDs(ref none, 3);
            // An empty seed gives empty IDs.
            Assert.Equal(new[] { "", "", "" }, none);

            var given = new List<string> { "X", "Y" };
            SetGridIDs(ref given, 4);
            // Given IDs are padded by repeating the last one.
            Assert.Equal(new[] { "X", "Y", "Y", "Y" }, given);
        }

        [Fact]
        public void RepeatHelpersGrowListsAsDocumented()
        {
            var data = new List<string> { "a", "b" };
            RepeatData(ref data, 2);
            Assert.Equal(new[] { "a", "b", "a", "b", "a", "b" }, data);

            var last = new List<int> { 7 };
            RepeatLast(ref last, 3);
            Assert.Equal(new[] { 7, 7, 7 }, last);

            var pattern = new List<int> { 1, 2, 3 };
            RepeatPattern(ref pattern, 7);
            Assert.Equal(12, pattern.Count);

            var empty = new List<int>();
            // An empty pattern throws instead of returning.
            Assert.Throws<DivideByZeroException>(() => RepeatPattern(ref empty, 2));
        }
    }
}
