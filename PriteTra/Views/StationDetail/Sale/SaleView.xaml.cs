/*
 * Code-behind for a Xamarin.Forms content view whose XAML layout is compiled at build time.
 */
using PriteTra.ViewModels.StationDetail.Sale;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteTra.Views.StationDetail.Sale
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SaleView : ContentView
    {
        public SaleView()
        {
            // Builds the controls declared in XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
