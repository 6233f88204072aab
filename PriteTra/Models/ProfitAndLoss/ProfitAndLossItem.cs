/*
 * Per-station profit and loss summary: sale, income, expense, cost-of-goods and profit figures are
 * strings for both the current and previous periods, and percentage alone is a decimal.
 */
namespace PriteTra.Models.ProfitAndLoss
{
    public class ProfitAndLossItem
    {
        public string StationName { get; set; }
        public string SaleAmount { get; set; }
        public string IncomeAmount { get; set; }
        public string ExpenseAmount { get; set; }
        public string CostofGoodAmount { get; set; }
        public string previousTotalSaleAmount { get; set; }
        public string previousIncomeAmount { get; set; }
        public string previousExpensesAmount { get; set; }
        public string previousCostofGoodAmount { get; set; }
        public string currentProfit { get; set; }
        public string previousProfit { get; set; }
        public decimal percentage { get; set; }
    }
}
