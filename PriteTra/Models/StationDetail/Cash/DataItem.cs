/*
 * Data point made of a decimal value with a category and a label.
 */
namespace PriteTra.Models.StationDetail.Cash
{
    public class DataItem
    {
        public decimal Value { get; set; }
        public string Category { get; set; }
        public string Label { get; set; }
    }


}
