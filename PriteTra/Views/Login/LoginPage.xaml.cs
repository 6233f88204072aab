/*
 * Code-behind for a login page that takes its view model from the BindingContext set in XAML, runs
 * the view model's load command on construction and again on each appearance, and ticks the
 * remember box when Remember is set. A checkbox handler writes the box state back to Remember, a
 * tap toggles password masking with its eye icon, and a toolbar item swaps this page for a company
 * login page.
 */
using PriteTra.Controls;
using PriteTra.ViewModels.Login;
using System;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteTra.Views.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
	{
        #region アプリケーション変数宣言領域

        LoginViewModel loginViewModel;

        #endregion

        #region コンストラクタ

        public LoginPage()
        {
            InitializeComponent();
            // The cast yields null if BindingContext is not a LoginViewModel, and the next line
            // and every handler would then throw.
            loginViewModel = BindingContext as LoginViewModel;
            loginViewModel.LoadCheckCommand.Execute(null);
            DependencyService.Get<Services.IStatusBarStyleManager>().SetLightTheme();
        }

        #endregion

        protected override void OnAppearing()
        {
            base.OnAppearing();
            loginViewModel.LoadCheckCommand.Execute(null);
            // This only ever checks the box; a false Remember leaves the box as it was.
            if (loginViewModel.Remember)
            {
                checkedBox.IsChecked = true;
            }
        }

        #region イベントハンドラ定義

        /// <summary>
        /// Check and Uncheck check box events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IsCheckedChanged(object sender, Telerik.XamarinForms.Primitives.CheckBox.IsCheckedChangedEventArgs e)
        {
            // Convert.ToBoolean turns a null NewValue into false, so Remember is cleared in that
            // case.
            if (Convert.ToBoolean(e.NewValue))
            {
                loginViewModel.Remember = true;
            }
            else
            {
                loginViewModel.Remember = false;
            }
        }

        /// <summary>
        /// Pwd Eye  event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            if (pwdEntry.IsPassword)
            {
                imgButton.Source = "show_pass.png";
                imgButton.HeightRequest = 27;
                pwdEntry.IsPassword = false;
            }
            else
            {
                imgButton.Source = "hide_pass.png";
                imgButton.HeightRequest = 27;
                pwdEntry.IsPassword = true;
            }
        }

        private async void ToolbarItem_Activated(object sender, EventArgs e)
        {
            // Inserting the new page beneath this one and then popping leaves no back entry to
            // this login page.
            this.Navigation.InsertPageBefore(new CompanyLoginPage(), this);
            await Navigation.PopAsync();
        }


        #endregion

    }
}
