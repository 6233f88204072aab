/*
 * Sale grade with its ID, name and an integer grade number.
 */
namespace PriteTra.Models.SaleComparison
{
    public class GradeItem
    {
        public int GradeID { get; set; }
        public string GradeName { get; set; }
        public int GradeNumber { get; set; }
    }
}
