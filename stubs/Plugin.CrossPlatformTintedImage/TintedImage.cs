// Stand-in for Plugin.CrossPlatformTintedImage (not served by the registry): an Image that holds
// its tint colour and draws nothing.
using Xamarin.Forms;

namespace Plugin.CrossPlatformTintedImage.Abstractions
{
    public class TintedImage : Image
    {
        public static readonly BindableProperty TintColorProperty =
            BindableProperty.Create(nameof(TintColor), typeof(Color), typeof(TintedImage), Color.Transparent);

        public Color TintColor
        {
            get => (Color)GetValue(TintColorProperty);
            set => SetValue(TintColorProperty, value);
        }
    }
}
