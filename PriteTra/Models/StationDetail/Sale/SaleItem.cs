/*
 * Dated sale record for one grade, with SaleLitor and Amount held as strings.
 */
using System;

namespace PriteTra.Models.StationDetail.Sale
{
    public class SaleItem
    {
        public int GradeID { get; set; }
        public string GradeName { get; set; }
        public DateTime Date { get; set; }
        public string SaleLitor { get; set; }
        public string Amount { get; set; }
    }
}
