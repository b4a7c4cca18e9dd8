/*
 * Builds three inventory lines (a counted and recounted line, an add-in line and a line never
 * counted), recalculates each one and prints its figures, then prints a location item. The loop
 * fills the three per-level variances first, then the overall variance, then the report figures,
 * the same order the tests use.
 */
using System;

namespace TalriRio.Example
{
    /// <summary>
    /// Recalculates a few inventory lines and prints their variance and report figures
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var lines = new[]
            {
                new CyvetiaInventory { ProductCode = "NORMAL", StockQty = 10, StockValue = 50, CountByName = "Ana", CountQty = 8, CountTs = "2026-12-01 08:00:00",
                    Checker1Name = "Ben", CountQty1 = 9, CountEntered1 = true, CountTs1 = "2026-12-01 09:00:00" },
                new CyvetiaInventory { ProductCode = "ADD-IN", AddIn = true, StockValue = 2.5m, CountByName = "Ana", CountQty = 4, CountTs = "2026-12-01 08:30:00" },
                new CyvetiaInventory { ProductCode = "UNCOUNTED", StockQty = 6, StockValue = 30 },
            };

            foreach (var line in lines)
            {
                // Levels 0, 1 and 2 match the original count and the two recounts, and each call
                // fills only its own pair of level fields.
                for (var level = 0; level <= 2; level++) line.RecalculateVarianceLevel(level);
                line.RecalculateVariance();
                line.RecalculateReport();
                Console.WriteLine($"{line.ProductCode}: levels {line.VarQty0}/{line.VarValue0} {line.VarQty1}/{line.VarValue1} {line.VarQty2}/{line.VarValue2}, " +
                    $"variance {line.VarQty}/{line.VarValue}, report {line.ReportCountByName} {line.ReportCountQty} entered {line.ReportCountEntered} " +
                    $"at {line.ReportCountTs:yyyy-MM-dd HH:mm:ss}, add-in {line.ReportAddIn}");
            }

            var location = new ComboItem { Text = "Main store", GuidValue = Guid.NewGuid(), IntValue = 1 };
            // Interpolating the item calls its ToString, which the tests expect to return Text.
            Console.WriteLine($"Combo box shows: {location}");
        }
    }
}
