/*
 * Expense amount as a decimal, recorded against a date string.
 */
namespace PriteTra.Models.ProfitAndLoss
{
    public class ExpenseItem
    {
        public string Date { get; set; }
        public decimal expense { get; set; }
    }
}
