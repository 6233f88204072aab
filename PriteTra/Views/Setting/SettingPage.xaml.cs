/*
 * Shows a settings list whose Dark Mode switch tracks the current theme, and handles logout and
 * reconfiguration through confirmation dialogs. The constructor binds a HomeViewModel for
 * App.UserID and fills the list. The toggle handler changes the view model's selected theme.
 * OnAppearing runs the image load command once and recolours the title. On Android only, the
 * constructor also builds a custom title view, a horizontal stack holding a label. The toggle
 * handler and OnAppearing touch that label only behind the same Android check.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using PriteTra.Views.Setting;
using PriteTra.Models.Setting;

using PriteTra.ViewModels.Home;

using PriteTra.Utils;
using PriteTra.Views.Login;
using PriteTra.Services;
using PriteTra.Styles;
using PriteTra.Statics;

namespace PriteTra.Views.Setting
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SettingPage : ContentPage
	{
        HomeViewModel homeViewModel;
		/// <summary>
		/// True from the constructor until the first OnAppearing, so LoadImageCommand runs on the
		/// first appearance only, not each time the page is shown again.
		/// </summary>
		bool Load;

        StackLayout stack;
        /// <summary>
        /// Created only through AddLayout, which the constructor calls on Android alone; every read
        /// of this field is wrapped in an Android platform check.
        /// </summary>
        Label titleLabel;

        public SettingPage()
		{
			InitializeComponent();

            BindingContext = homeViewModel = new HomeViewModel(App.UserID);

            List<SettingItem> settingList = new List<SettingItem>()
            {
                new SettingItem{ menuName = "Dark Mode", menuIcon = "moon_blue.png",isVisible = true },
                new SettingItem{ menuName = "Configuration", menuIcon = "setting_blue_new.png",isVisible = false},
                new SettingItem{ menuName = "Logout", menuIcon = "logout_blue.png",isVisible = false},
            };
            // Any theme other than Light counts as dark here, so the Dark Mode switch starts on
            // for it.
            if (ThemeManager.CurrentTheme() == ThemeManager.Themes.Light)
            {
                settingList[0].isToggled = false;
            }
            else
            {
                settingList[0].isToggled = true;
            }

            settingListView.ItemsSource = settingList;
            Load = true;

            if (Device.RuntimePlatform == Device.Android)
            {
                AddLayout();
            }
        }
        /// <summary>
        /// Actions are chosen by matching menuName text, so renaming an entry in the constructor's
        /// list silently drops its action. Dark Mode has no case because its switch drives it.
        /// </summary>
        private async void settingListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as SettingItem;
            if (item == null)
                return;

            switch (item.menuName)
            {
                case "Logout":
                    var logout = await DisplayAlert("Logout", "Do you want to Logout?", "OK", "CANCEL");
                    if (logout.Equals(true))
                    {
                        Application.Current.MainPage = new NavigationPage(new LoginPage());
                    }
                    break;
                case "Configuration":
                    var config = await DisplayAlert("Configuration", "Are you sure to Configure?", "OK", "CANCEL");
                    if (config.Equals(true))
                    {
                        Application.Current.MainPage = new NavigationPage(new CompanyLoginPage());
                        // The stored Remember flag is set to false and the stored UserName and
                        // Password are blanked only when the user confirms.
                        GlobalFunction.WriteAppSetting("Remember", "false");
                        GlobalFunction.WriteAppSetting("UserName", string.Empty);
                        GlobalFunction.WriteAppSetting("Password", string.Empty);
                    }
                    break;
            }
            // Clearing the selection lets the same row be tapped again. This raises the handler
            // once more with a null item, which the null check above returns from.
            settingListView.SelectedItem = null;
        }

        private void SwitchMode_Toggled(object sender, ToggledEventArgs e)
        {
            // A change is applied only when the requested mode differs from the active theme, so a
            // toggle that already matches the theme does nothing.
            if (e.Value == true)
            {
                if (ThemeManager.CurrentTheme() != ThemeManager.Themes.Dark)
                {
                    // Index 1 of the view model's Themes list is used as the dark theme and index
                    // 0 as the light one.
                    homeViewModel.SelectedTheme = homeViewModel.Themes[1];
                    if (Device.RuntimePlatform == Device.Android)
                        titleLabel.TextColor = Color.White;
                    homeViewModel.IsToggled = true;
                }
            }
            else
            {
                if (ThemeManager.CurrentTheme() != ThemeManager.Themes.Light)
                {
                    homeViewModel.SelectedTheme = homeViewModel.Themes[0];
                    if (Device.RuntimePlatform == Device.Android)
                        titleLabel.TextColor = Color.Black;
                    homeViewModel.IsToggled = false;
                }
            }
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (Load)
            {
                // Passes null as the parameter, and clearing Load afterwards stops a repeat when
                // the page reappears.
                homeViewModel.LoadImageCommand.Execute(null);
                Load = false;
            }

            if (Device.RuntimePlatform == Device.Android)
            {
                if (ThemeManager.CurrentTheme() == ThemeManager.Themes.Light)
                    titleLabel.TextColor = Color.Black;
                else
                    titleLabel.TextColor = Color.White;
            }
        }

        /// <summary>
        /// The stack and label must exist before they are joined, so CreateAllLayout runs first.
        /// SetTitleView then puts the stack in the navigation bar in place of the plain title.
        /// </summary>
        void AddLayout()
        {
            CreateAllLayout();

            stack.HorizontalOptions = LayoutOptions.FillAndExpand;
            stack.Children.Add(titleLabel);
            NavigationPage.SetTitleView(this, stack);
        }

        void CreateAllLayout()
        {
            CreateStackLayout();
            CreateTitleLabel();
        }
        void CreateStackLayout()
        {
            stack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            if (Device.RuntimePlatform == Device.iOS)
            {
                stack.Padding = Thicknesses.Empty;
                stack.BackgroundColor = Color.Transparent;
            }
            else if (Device.RuntimePlatform == Device.Android)
            {
                stack.Padding = 10;
            }
        }
        void CreateTitleLabel()
        {
            // Title is copied once at creation, so a later change to the page's Title does not
            // update this label.
            titleLabel = new Label
            {
                Text = Title,
            };
            if (Device.RuntimePlatform == Device.iOS)
            {
                titleLabel.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
                titleLabel.Margin = new Thickness(90, 2, 0, 0);
                titleLabel.FontFamily = "Poppins_Bold.ttf#Poppins_Bold";
                titleLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
                titleLabel.HorizontalTextAlignment = TextAlignment.Center;
                titleLabel.VerticalOptions = LayoutOptions.Center;
            }
            else
            {
                titleLabel.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
                titleLabel.Margin = new Thickness(4, 0, 0, 0);
                titleLabel.FontFamily = "Poppins_Bold.ttf#Poppins_Bold";
                titleLabel.HorizontalOptions = LayoutOptions.Start;
            }
            // The initial colour follows the same rule as OnAppearing: black for Light, white for
            // any other theme.
            if (ThemeManager.CurrentTheme() == ThemeManager.Themes.Light)
                titleLabel.TextColor = Color.Black;
            else
                titleLabel.TextColor = Color.White;
        }
    }
}
