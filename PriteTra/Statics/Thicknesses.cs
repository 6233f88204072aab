/*
 * Supplies two margins, all-zero and 20 units of top padding, and each read returns a new
 * Thickness.
 */
using Xamarin.Forms;

namespace PriteTra.Statics
{
    public static class Thicknesses
    {
        public static Thickness Empty
        {
            get { return new Thickness(0, 0, 0, 0); }
        }
        public static Thickness IosStatusBar
        {
            get { return new Thickness(0, 20, 0, 0); }
        }
    }
}
