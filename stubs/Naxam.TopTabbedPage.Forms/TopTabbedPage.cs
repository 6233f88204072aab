// Stand-in for Naxam.TopTabbedPage.Forms (not served by the registry): a TabbedPage that holds the
// colour of its tab indicator and draws nothing.
using Xamarin.Forms;

namespace Naxam.Controls.Forms
{
    public class TopTabbedPage : TabbedPage
    {
        public static readonly BindableProperty BarIndicatorColorProperty =
            BindableProperty.Create(nameof(BarIndicatorColor), typeof(Color), typeof(TopTabbedPage), Color.Default);

        public Color BarIndicatorColor
        {
            get => (Color)GetValue(BarIndicatorColorProperty);
            set => SetValue(BarIndicatorColorProperty, value);
        }
    }
}
