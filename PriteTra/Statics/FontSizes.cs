/*
 * Exposes two label font sizes scaled from the platform's named sizes: Small times 1.2, and Large
 * times 1.5.
 */
using Xamarin.Forms;

namespace PriteTra.Statics
{
    public static class FontSizes
    { 
        public static readonly double _120PercentOfSmall = Device.GetNamedSize(NamedSize.Small, typeof(Label)) * 1.2;
        public static readonly double _150PercentOfLarge = Device.GetNamedSize(NamedSize.Large, typeof(Label)) * 1.5;
    }
}
