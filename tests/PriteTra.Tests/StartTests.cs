/*
 * Checks where Start() lands for three stored states. With nothing saved, it opens the company
 * sign-in page with the light theme. A Logged flag leads to the user sign-in page. A saved Dark
 * theme with App.IsChangeTheme set opens HomePage directly, resets the flag, and applies the dark
 * theme and status bar style. Each state builds on the one before, so the step order matters.
 */
using PriteTra.Styles;
using PriteTra.Utils;
using PriteTra.Views;
using PriteTra.Views.Home;
using PriteTra.Views.Login;
using Host;
using Plugin.Settings;
using System.Linq;
using Xamarin.Forms;
using Xunit;

namespace PriteTra.Tests
{
    public class StartTests : JobTest
    {
        [Fact]
        public void StartRoutesByWhatTheDeviceHoldsAndAppliesTheSavedTheme()
        {
            var app = Phone.Start();
            Assert.IsType<CompanyLoginPage>(Current(app.MainPage));
            Assert.IsType<LightTheme>(app.Resources.MergedDictionaries.Single());

            GlobalFunction.WriteAppSetting("Logged", "True");
            app = Phone.Start();
            Assert.IsType<LoginPage>(Current(app.MainPage));

            CrossSettings.Current.AddOrUpdateValue("SelectedTheme", (int)ThemeManager.Themes.Dark);
            App.IsChangeTheme = true;
            app = Phone.Start();
            // Here HomePage is the main page itself, not wrapped in a navigation page.
            Assert.IsType<HomePage>(app.MainPage);
            Assert.False(App.IsChangeTheme);
            Assert.IsType<DarkTheme>(app.Resources.MergedDictionaries.Single());
            Assert.Equal(ThemeManager.Themes.Dark, Phone.StatusBar.Style);
        }
    }
}
