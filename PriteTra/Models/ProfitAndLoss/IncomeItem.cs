/*
 * Income amount as a decimal, recorded against a date string.
 */
namespace PriteTra.Models.ProfitAndLoss
{
    public class IncomeItem
    {
        public string Date { get; set; }
        public decimal income { get; set; }
    }
}
