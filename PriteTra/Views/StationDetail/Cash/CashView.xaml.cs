/*
 * Code-behind for a Xamarin.Forms view whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteTra.Views.StationDetail.Cash
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class CashView : ContentView
  {
    public CashView()
    {
      // Creates the XAML-declared controls, which don't exist before this call.
      InitializeComponent();
    }
  }
}
