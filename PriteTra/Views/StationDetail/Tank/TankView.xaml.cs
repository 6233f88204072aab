/*
 * Code-behind for a XAML-compiled content view; its constructor just loads the markup-defined
 * layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PriteTra.ViewModels.StationDetail.Tank;

namespace PriteTra.Views.StationDetail.Tank
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TankView : ContentView
    {
        public TankView()
        {
            // Builds the XAML-declared controls; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
