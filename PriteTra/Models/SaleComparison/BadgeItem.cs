/*
 * Sale grade entry with an ID, a name and a Xamarin.Forms color, used for grade badges.
 */
using Xamarin.Forms;

namespace PriteTra.Models.SaleComparison
{
    public class BadgeItem
    {
        public int GradeID { get; set; }
        public string GradeName { get; set; }
        public Color GradeColor { get; set; }
    }
}
