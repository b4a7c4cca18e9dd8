/*
 * Pins down the count and variance rules of an inventory line through xUnit facts and a theory.
 * Each test sets fields with an object initializer, calls a recalculation method and compares the
 * resulting fields as a tuple, so one assertion checks quantity and value together. The variance
 * tests expect the latest nonzero or entered count to win, measured against stock at the line's
 * unit value. The report tests expect the latest recount's checker, quantity and timestamp, with a
 * fallback to the original count.
 */
using System;
using Xunit;

namespace TalriRio.Tests
{
    public class CyvetiaInventoryTests
    {
        /// <summary>
        /// Picks the variance pair for one level, so the theory can check its own level and the
        /// other two with one helper. Any level other than 0 or 1 reads level 2.
        /// </summary>
        static (decimal Qty, decimal Value) Level(CyvetiaInventory line, int level) =>
            level == 0 ? (line.VarQty0, line.VarValue0)
            : level == 1 ? (line.VarQty1, line.VarValue1)
            : (line.VarQty2, line.VarValue2);

        [Fact]
        public void RecalculateVariance_UsesTheLatestCountAgainstStock()
        {
            // The unit value is 10 / 3. The first recount of 4 beats the original 5, giving 4 − 3
            // = 1 unit and a value of 3.33 after rounding to two places.
            var line = new CyvetiaInventory { StockQty = 3, StockValue = 10, CountQty = 5, CountQty1 = 4 };
            line.RecalculateVariance();
            Assert.Equal((1m, 3.33m), (line.VarQty, line.VarValue));

            // A second recount of 2 now wins, giving 2 − 3 = −1 unit and −3.33 value.
            line.CountQty2 = 2;
            line.RecalculateVariance();
            Assert.Equal((-1m, -3.33m), (line.VarQty, line.VarValue));
        }

        [Fact]
        public void RecalculateVariance_CountRules()
        {
            // A recount without an original count is no count.
            var line = new CyvetiaInventory { StockQty = 10, StockValue = 50, CountQty1 = 4, CountQty2 = 7, VarQty = 9, VarValue = 9 };
            // VarQty and VarValue start at 9, so the assertion shows both are overwritten with
            // zero rather than left alone.
            line.RecalculateVariance();
            Assert.Equal((0m, 0m), (line.VarQty, line.VarValue));

            // A count entered as 0 counts.
            line = new CyvetiaInventory { StockQty = 10, StockValue = 50, CountEntered = true };
            // CountQty stays 0, so only CountEntered makes this a count: −10 units at 5 each gives
            // −50.
            line.RecalculateVariance();
            Assert.Equal((-10m, -50m), (line.VarQty, line.VarValue));

            // Add-in and stockless lines take the count itself.
            line = new CyvetiaInventory { AddIn = true, StockQty = 10, StockValue = 2.5m, CountQty = 3 };
            // StockValue acts as the unit value here, giving 3 × 2.5 = 7.5, and StockQty 10 is
            // ignored.
            line.RecalculateVariance();
            Assert.Equal((3m, 7.5m), (line.VarQty, line.VarValue));
            // With StockQty 0, the same rule applies without AddIn.
            line = new CyvetiaInventory { StockValue = 2.5m, CountQty = 3 };
            line.RecalculateVariance();
            Assert.Equal((3m, 7.5m), (line.VarQty, line.VarValue));
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        public void RecalculateVarianceLevel_FillsOnlyItsLevel(int level)
        {
            // Stock of 10 worth 50 gives a unit value of 5, so a count of 12 is +2 units and +10
            // value at every level.
            var line = new CyvetiaInventory { StockQty = 10, StockValue = 50, CountQty = 12, CountQty1 = 12, CountQty2 = 12 };
            line.RecalculateVarianceLevel(level);
            Assert.Equal((2m, 10m), Level(line, level));
            Assert.Equal((0m, 0m), Level(line, (level + 1) % 3));
            Assert.Equal((0m, 0m), Level(line, (level + 2) % 3));

            // Level 3 is outside 0 to 2, and the filled level is expected to keep its values.
            line.RecalculateVarianceLevel(3);
            Assert.Equal((2m, 10m), Level(line, level));

            line.AddIn = true;
            line.RecalculateVarianceLevel(level);
            // An add-in line multiplies the count by StockValue, giving 12 × 50 = 600.
            Assert.Equal((12m, 600m), Level(line, level));

            line.AddIn = false;
            line.StockQty = 0;
            line.RecalculateVarianceLevel(level);
            Assert.Equal((12m, 600m), Level(line, level));

            // With every count at 0 and none entered, the level counts as uncounted and drops to
            // zero.
            line.CountQty = line.CountQty1 = line.CountQty2 = 0;
            line.RecalculateVarianceLevel(level);
            Assert.Equal((0m, 0m), Level(line, level));

            // Marking the zero counts as entered makes them real counts of 0, so the level becomes
            // −10 units and −50 value.
            line.CountEntered = line.CountEntered1 = line.CountEntered2 = true;
            line.StockQty = 10;
            line.RecalculateVarianceLevel(level);
            Assert.Equal((-10m, -50m), Level(line, level));
        }

        [Fact]
        public void RecalculateReport_TakesTheLatestRecountEvenWithNoVariance()
        {
            // The second checker enters 10, which matches stock, so that level's variance is zero.
            // The report is still expected to name that recount.
            var line = new CyvetiaInventory
            {
                StockQty = 10, StockValue = 50,
                CountByName = "Ana", CountQty = 9, CountTs = "2026-12-01 08:00:00",
                Checker1Name = "Ben", CountQty1 = 10, CountTs1 = "2026-12-01 09:00:00",
                Checker2Name = "Cy", CountQty2 = 10, CountEntered2 = true, CountTs2 = "2026-12-01 10:00:00",
            };
            for (var level = 0; level <= 2; level++) line.RecalculateVarianceLevel(level);
            line.RecalculateReport();
            Assert.Equal(("Cy", 10m, "Yes", new DateTime(2026, 12, 1, 10, 0, 0), "No"),
                (line.ReportCountByName, line.ReportCountQty, line.ReportCountEntered, line.ReportCountTs, line.ReportAddIn));

            // Clearing the second recount and refilling level 2 makes the first recount the one
            // reported. That recount is also 10 and not entered.
            line.CountQty2 = 0;
            line.CountEntered2 = false;
            line.RecalculateVarianceLevel(2);
            line.RecalculateReport();
            Assert.Equal(("Ben", 10m, "No", new DateTime(2026, 12, 1, 9, 0, 0)),
                (line.ReportCountByName, line.ReportCountQty, line.ReportCountEntered, line.ReportCountTs));
        }

        [Fact]
        public void RecalculateReport_FallsBackToTheOriginalCount()
        {
            // There are no recounts and no level recalculation, so the report falls back to the
            // original count. It shows that count as not entered and uses a fixed default
            // timestamp because CountTs is unset.
            var line = new CyvetiaInventory { AddIn = true, CountByName = "Ana", CountQty = 9 };
            line.RecalculateReport();
            Assert.Equal(("Ana", 9m, "No", new DateTime(1900, 1, 1), "Yes"),
                (line.ReportCountByName, line.ReportCountQty, line.ReportCountEntered, line.ReportCountTs, line.ReportAddIn));
        }

        [Fact]
        public void ComboItem_ShowsItsText()
        {
            var items = new[] { new ComboItem { Text = "Bin A", IntValue = 1 }, new ComboItem { Text = "Bin B", IntValue = 2 } };
            // string.Join calls ToString on each item, so this expects ToString to return Text
            // alone.
            Assert.Equal("Bin A, Bin B", string.Join(", ", items));
        }
    }
}
