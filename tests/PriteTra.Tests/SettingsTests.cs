/*
 * Tests the Settings tab, the last tab of the home page, after a normal sign-in to the loopback
 * server. The tests check that the company logo arrives byte for byte from a server file, and that
 * the dark-mode switch restyles the app and is saved across a restart. They also check that Logout
 * waits for the alert's answer, and that Configuration returns to company sign-in and clears the
 * remembered user.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Host;
using Plugin.Settings;
using PriteTra.Models.Setting;
using PriteTra.Styles;
using PriteTra.Utils;
using PriteTra.Views;
using PriteTra.Views.Home;
using PriteTra.Views.Login;
using PriteTra.Views.Setting;
using Xamarin.Forms;
using Xunit;

namespace PriteTra.Tests
{
    public class SettingsTests : JobTest
    {
        /// <summary>
        /// The last home tab is a navigation page whose root is the settings page. Selecting it
        /// here stands in for the user opening that tab.
        /// </summary>
        static SettingPage Settings(HomePage home)
        {
            var tab = (NavigationPage)home.Children.Last();
            home.CurrentPage = tab;
            return (SettingPage)tab.CurrentPage;
        }

        /// <summary>
        /// Setting SelectedItem stands in for a tap on the row. Single throws if no row, or more
        /// than one row, has that name.
        /// </summary>
        static void Tap(SettingPage page, string row)
        {
            var list = page.FindByName<ListView>("settingListView");
            list.SelectedItem = ((List<SettingItem>)list.ItemsSource).Single(item => item.menuName == row);
        }

        [Fact]
        public void SettingsShowsTheCompanyLogo()
        {
            var logo = new byte[] { 137, 80, 78, 71, 1, 2, 3 };
            File.WriteAllBytes(Path.Combine(ServerFolder, "company.png"), logo);
            var data = Company();
            // The server data maps this key to the file just written in the server folder, so the
            // page's logo request is answered with those bytes.
            data.Files["TG9nby9wbmc="] = "company.png";
            var page = Settings(SignIn(Serve(data)));

            var image = Find<Image>(page);
            // The logo is fetched asynchronously, so the image has no source until the download
            // completes.
            Until(() => image.Source != null);
            var stream = ((StreamImageSource)image.Source).Stream(CancellationToken.None).Result;
            var shown = new MemoryStream();
            stream.CopyTo(shown);
            // An equal byte array shows that the image stream carries the file's bytes unchanged.
            Assert.Equal(logo, shown.ToArray());
        }

        static void ToggleDarkMode(SettingPage page, bool on)
        {
            // The list's template makes the row's cell, as the platform asks it to.
            var cell = (ViewCell)page.FindByName<ListView>("settingListView").TemplatedItems[0];
            // Row 0 is taken to be the dark-mode row. Toggling its switch is what applies the
            // theme.
            cell.View.Descendants().OfType<Switch>().Single().IsToggled = on;
        }

        [Fact]
        public void DarkModeSwitchesAndSavesTheTheme()
        {
            var page = Settings(SignIn(Serve(Company())));
            ToggleDarkMode(page, true);
            var app = Application.Current;
            // Single checks that the dark theme replaced the light one rather than being merged
            // alongside it.
            Assert.IsType<DarkTheme>(app.Resources.MergedDictionaries.Single());
            Assert.Equal(ThemeManager.Themes.Dark, Phone.StatusBar.Style);
            Assert.Equal(Color.White, ((Label)((StackLayout)NavigationPage.GetTitleView(page)).Children[0]).TextColor);
            // The theme is stored as its enum's integer under "SelectedTheme"; −1 would mean
            // nothing was saved.
            Assert.Equal((int)ThemeManager.Themes.Dark, CrossSettings.Current.GetValueOrDefault("SelectedTheme", -1));
            Assert.True(App.IsChangeTheme);

            // A restart goes straight to the home page and must read the saved theme back before
            // anything is shown.
            var home = (HomePage)Start().MainPage;
            Assert.IsType<DarkTheme>(Application.Current.Resources.MergedDictionaries.Single());
            page = Settings(home);
            ToggleDarkMode(page, false);
            Assert.IsType<LightTheme>(Application.Current.Resources.MergedDictionaries.Single());
            Assert.Equal(ThemeManager.Themes.Light, Phone.StatusBar.Style);
            Assert.Equal(Color.Black, ((Label)((StackLayout)NavigationPage.GetTitleView(page)).Children[0]).TextColor);
            // A second restart shows that the switch back to light was saved as well.
            Assert.IsType<HomePage>(Start().MainPage);
            Assert.IsType<LightTheme>(Application.Current.Resources.MergedDictionaries.Single());
        }

        [Fact]
        public void LogoutAfterOkOpensUserSignIn()
        {
            var home = SignIn(Serve(Company()));
            var page = Settings(home);
            // Answering the confirmation alert with cancel must leave the home page in place.
            Phone.NextAlertAnswer = false;
            Tap(page, "Logout");
            Assert.Same(home, Application.Current.MainPage);

            // The second tap, asserted without waiting, must switch to user sign-in at once.
            Tap(page, "Logout");
            Assert.IsType<LoginPage>(Current(Application.Current.MainPage));
        }

        [Fact]
        public void ConfigurationAfterOkOpensCompanySignInAndForgetsTheUser()
        {
            var url = Serve(Company());
            var app = Start();
            SignInCompany(app, url);
            UntilShown<LoginPage>(app);
            // Ticking this box makes sign-in remember the user name and password, which
            // Configuration must then clear.
            Current(app.MainPage).FindByName<Telerik.XamarinForms.Primitives.RadCheckBox>("checkedBox").IsChecked = true;
            SignInUser(Current(app.MainPage), "owner", "secret");
            UntilShown<HomePage>(app);

            Tap(Settings((HomePage)app.MainPage), "Configuration");
            Assert.IsType<CompanyLoginPage>(Current(app.MainPage));
            // The remembered flag and both credentials are reset in the stored app settings, not
            // just on screen.
            Assert.Equal(("false", "", ""), (GlobalFunction.ReadAppSetting("Remember"), GlobalFunction.ReadAppSetting("UserName"), GlobalFunction.ReadAppSetting("Password")));

            // After a restart, the sign-in page must come up with empty user name and password
            // entries.
            var login = Current(Start().MainPage);
            Assert.Equal("", login.FindByName<Entry>("pwdEntry").Text);
            Assert.Equal("", Find<Entry>(login, entry => entry.Placeholder == "Username").Text);
        }
    }
}
