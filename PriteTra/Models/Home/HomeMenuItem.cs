/*
 * Home screen menu entry holding an ID and a name.
 */
namespace PriteTra.Models.Home
{
    public class HomeMenuItem
    {
        public string menuID { get; set; }
        public string menuName { get; set; }
    }
}
