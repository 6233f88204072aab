/*
 * One decimal sale amount for a single grade at one station, identified by station ID and name.
 */
namespace PriteTra.Models.SaleComparison
{
    public class SaleComparisonItem
    {
        public string stationid { get; set; }
        public string stationname { get; set; }
        public int GradeID { get; set; }
        public string GradeName { get; set; }
        public decimal Amount { get; set; }
    }
}
