/*
 * Builds two system fonts from the platform's Large label size, scaled by 1.5 and by 1.2, set up
 * by the static field initializers.
 */
using Xamarin.Forms;

namespace PriteTra.Statics
{
    public static class Fonts
    {
        public static Font SystemFontAt150PercentOfLarge = Font.SystemFontOfSize(Device.GetNamedSize(NamedSize.Large, typeof(Label)) * 1.5);
        public static Font SystemFontAt120PercentOfLarge = Font.SystemFontOfSize(Device.GetNamedSize(NamedSize.Large, typeof(Label)) * 1.2);
    }
}
