/*
 * Login page that creates its own view model as the binding context. Each time it appears, it sets
 * a light status bar style and fills the entry with the stored "CompanyUrl" setting. An image
 * button clears that entry.
 */
using System;
using PriteTra.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using PriteTra.ViewModels.CompanyLogin;
using PriteTra.Services;
using PriteTra.Utils;

namespace PriteTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompanyLoginPage : ContentPage
    {
        CompanyLoginViewModel companyLoginViewModel;

        public CompanyLoginPage()
        {
            InitializeComponent();
            // The field and the binding context point to the same view model instance.
            BindingContext = companyLoginViewModel = new CompanyLoginViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            DependencyService.Get<IStatusBarStyleManager>().SetLightTheme();
            // This runs on every appearance, so any text typed earlier is replaced by the stored
            // value when the page is shown again.
            entry.Text = GlobalFunction.ReadAppSetting("CompanyUrl");
        }

        void ImageButton_Clicked(System.Object sender, System.EventArgs e)
        {
            entry.Text = String.Empty;
        }
    }
}
