/*
 * Holds the data behind a physical stock count: a list-control item, one inventory line with an
 * original count and two recounts, and a set of summary figures. The per-line methods read the
 * stored counts, AddIn, StockQty and StockValue, and write the variance and report properties.
 * Those inputs must be filled in before any Recalculate method is called, since each method reads
 * them directly. CyvetiaInventoryStats holds totals per count stage and computes nothing itself.
 */
using System;

namespace TalriRio
{
    /// <summary>
    /// Utility class for ComboBox items
    /// </summary>
    public class ComboItem
    {
        public string Text { get; set; }
        /// <summary>
        /// GuidValue and IntValue carry the item's key, while ToString returns only Text, so a
        /// control that shows items through ToString displays Text.
        /// </summary>
        public Guid GuidValue { get; set; }
        public int IntValue { get; set; }

        public override string ToString() => Text;
    }

    /// <summary>
    /// Model representing a Cyvetia Inventory record combining data from multiple tables
    /// </summary>
    public class CyvetiaInventory
    {
        // Primary Keys
        public Guid InventoryId { get; set; }
        public Guid PhysicalCountId { get; set; }

        // Fields from CyvetiaInventory
        public string PhysicalCountName { get; set; }
        public string Name { get; set; }
        public bool AddIn { get; set; }
        public bool Check1 { get; set; }
        public bool Check2 { get; set; }
        public Guid Checker1Id { get; set; }
        public Guid Checker2Id { get; set; }
        public Guid CountById { get; set; }
        public Guid ProductId { get; set; }
        public Guid UomId { get; set; }
        public Guid StockLocationId { get; set; }
        public bool CountEntered { get; set; }
        public bool CountEntered1 { get; set; }
        public bool CountEntered2 { get; set; }
        public decimal CountQty { get; set; }
        public decimal CountQty1 { get; set; }
        public decimal CountQty2 { get; set; }
        public string CountTs { get; set; }
        public string CountTs1 { get; set; }
        public string CountTs2 { get; set; }
        public decimal StockQty { get; set; }
        public int StockStatus { get; set; }
        public decimal StockValue { get; set; }
        public DateTime ModifiedOn { get; set; }
        public Guid ModifiedBy { get; set; }

        // Related data
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }
        public string UomCode { get; set; }
        public string LocationCode { get; set; }
        public string StockStatusName { get; set; }
        public string CountByName { get; set; }
        public string Checker1Name { get; set; }
        public string Checker2Name { get; set; }
        public string ModifiedByName { get; set; }

        // Calculated fields
        public decimal VarQty { get; set; }
        public decimal VarValue { get; set; }
        public decimal VarQty0 { get; set; }
        public decimal VarValue0 { get; set; }
        public decimal VarQty1 { get; set; }
        public decimal VarValue1 { get; set; }
        public decimal VarQty2 { get; set; }
        public decimal VarValue2 { get; set; }

        // Report fields
        public Guid ReportCountById { get; set; }
        public decimal ReportCountQty { get; set; }
        public string ReportCountEntered { get; set; }
        public string ReportCountByName { get; set; }
        public DateTime ReportCountTs { get; set; }
        public DateTime PhysicalCountDate { get; set; }
        public string ReportAddIn { get; set; }

        /// <summary>
        /// Picks one count by walking the levels: original, then recount 1, then recount 2, and
        /// writes VarQty and VarValue from it. A level counts as present when its quantity is
        /// nonzero or its entered flag is set, so a count of zero still takes part if it was
        /// flagged as entered. A recount only replaces countQty once an earlier level has set it.
        /// Example: CountQty 10 entered, CountQty1 0 not entered, CountQty2 12 gives countQty 12.
        /// If no original count exists, both recounts are ignored.
        /// </summary>
        public void RecalculateVariance()
        {
            // The value -1 marks that no level has supplied a count yet.
            decimal countQty = -1;
            if (CountQty != 0 || CountEntered) countQty = CountQty;
            if (countQty != -1 && (CountQty1 != 0 || CountEntered1)) countQty = CountQty1;
            if (countQty != -1 && (CountQty2 != 0 || CountEntered2)) countQty = CountQty2;

            if (countQty == -1)
            {
                // No count entered
                VarQty = 0;
                VarValue = 0;
                return;
            }

            // For an AddIn line, the whole count is the variance, and the value is StockValue
            // times the count, rounded to two places. Example: StockValue 2.50 and count 4 give
            // 10.00.
            if (AddIn)
            {
                // For AddIn items, variance is absolute count
                VarQty = countQty;
                VarValue = Math.Round(StockValue * countQty, 2);
            }
            else
            {
                // With zero stock, the line is handled like an AddIn line, which also keeps the
                // division below from running with a zero divisor.
                if (StockQty == 0)
                {
                    VarQty = countQty;
                    VarValue = Math.Round(StockValue * countQty, 2);
                }
                else
                {
                    // Normal case - variance is difference from stock
                    VarQty = countQty - StockQty;
                    // Example: StockQty 8, count 10 and StockValue 40 give VarQty 2 and VarValue
                    // 40 * 2 / 8 = 10.00.
                    VarValue = Math.Round(StockValue * (countQty - StockQty) / StockQty, 2);
                }
            }
        }

        /// <summary>
        /// Fills the Report properties from the highest level that has a count: recount 2, then
        /// recount 1, then the original. Unlike RecalculateVariance, a recount is chosen here even
        /// when the lower levels are empty. Booleans become "Yes" or "No" text for display.
        /// </summary>
        public void RecalculateReport()
        {
            ReportAddIn = AddIn ? "Yes" : "No";

            if (CountQty2 != 0 || CountEntered2)
            {
                ReportCountById = Checker2Id;
                ReportCountByName = Checker2Name;
                ReportCountQty = CountQty2;
                ReportCountEntered = CountEntered2 ? "Yes" : "No";
                // A null timestamp falls back to 1900-01-01. Any other string goes through
                // DateTime.Parse, which throws FormatException on text it cannot read, so a bad
                // CountTs value stops the whole call.
                ReportCountTs = CountTs2 != null ? DateTime.Parse(CountTs2) : DateTime.Parse("1900-01-01");
            }
            else if (CountQty1 != 0 || CountEntered1)
            {
                ReportCountById = Checker1Id;
                ReportCountByName = Checker1Name;
                ReportCountQty = CountQty1;
                ReportCountEntered = CountEntered1 ? "Yes" : "No";
                ReportCountTs = CountTs1 != null ? DateTime.Parse(CountTs1) : DateTime.Parse("1900-01-01");
            }
            else
            {
                ReportCountById = CountById;
                ReportCountByName = CountByName;
                ReportCountQty = CountQty;
                ReportCountEntered = CountEntered ? "Yes" : "No";
                ReportCountTs = CountTs != null ? DateTime.Parse(CountTs) : DateTime.Parse("1900-01-01");
            }
        }

        /// <summary>
        /// Computes the variance for a single level, 0, 1 or 2, using only that level's count and
        /// writing only that level's VarQtyN and VarValueN. The other levels and VarQty/VarValue
        /// are left unchanged. The formulas match RecalculateVariance. For any other level number,
        /// countQty stays -1, no branch matches, and nothing is written.
        /// </summary>
        public void RecalculateVarianceLevel(int level)
        {
            decimal countQty = -1;
            if (level == 0 && (CountQty != 0 || CountEntered)) countQty = CountQty;
            if (level == 1 && (CountQty1 != 0 || CountEntered1)) countQty = CountQty1;
            if (level == 2 && (CountQty2 != 0 || CountEntered2)) countQty = CountQty2;

            if (countQty == -1)
            {
                if (level == 0) { VarQty0 = 0; VarValue0 = 0; }
                else if (level == 1) { VarQty1 = 0; VarValue1 = 0; }
                else if (level == 2) { VarQty2 = 0; VarValue2 = 0; }
                return;
            }

            if (AddIn)
            {
                if (level == 0) { VarQty0 = countQty; VarValue0 = Math.Round(StockValue * countQty, 2); }
                else if (level == 1) { VarQty1 = countQty; VarValue1 = Math.Round(StockValue * countQty, 2); }
                else if (level == 2) { VarQty2 = countQty; VarValue2 = Math.Round(StockValue * countQty, 2); }
            }
            else
            {
                if (StockQty == 0)
                {
                    if (level == 0) { VarQty0 = countQty; VarValue0 = Math.Round(StockValue * countQty, 2); }
                    else if (level == 1) { VarQty1 = countQty; VarValue1 = Math.Round(StockValue * countQty, 2); }
                    else if (level == 2) { VarQty2 = countQty; VarValue2 = Math.Round(StockValue * countQty, 2); }
                }
                else
                {
                    // Example for level 1: StockQty 5, CountQty1 3 and StockValue 20 give VarQty1
                    // -2 and VarValue1 20 * -2 / 5 = -8.00.
                    if (level == 0) { VarQty0 = countQty - StockQty; VarValue0 = Math.Round(StockValue * (countQty - StockQty) / StockQty, 2); }
                    else if (level == 1) { VarQty1 = countQty - StockQty; VarValue1 = Math.Round(StockValue * (countQty - StockQty) / StockQty, 2); }
                    else if (level == 2) { VarQty2 = countQty - StockQty; VarValue2 = Math.Round(StockValue * (countQty - StockQty) / StockQty, 2); }
                }
            }
        }
    }

    /// <summary>
    /// Summary counters for one physical count. Separate groups track the original count, recount 1
    /// and recount 2. Every value is set by its caller, because this class has no logic of its own.
    /// </summary>
    public class CyvetiaInventoryStats
    {
        public int OriginalEntriesCount { get; set; }
        public int AddInCount { get; set; }
        public int TotalEntries { get; set; }

        // Original Count
        public int CountInProgress { get; set; }
        public int CountCompleted { get; set; }
        public int VarianceLines { get; set; }
        public decimal VarianceQty { get; set; }
        public decimal VarianceValue { get; set; }

        // Recount 1
        public int Recount1InProgress { get; set; }
        public int Recount1Completed { get; set; }
        public int Recount1VarianceLines { get; set; }
        public decimal Recount1VarianceQty { get; set; }
        public decimal Recount1VarianceValue { get; set; }

        // Recount 2
        public int Recount2InProgress { get; set; }
        public int Recount2Completed { get; set; }
        public int Recount2VarianceLines { get; set; }
        public decimal Recount2VarianceQty { get; set; }
        public decimal Recount2VarianceValue { get; set; }

        // Totals
        public decimal EffectiveVarianceQty { get; set; }
        public decimal EffectiveVarianceValue { get; set; }
    }
}
