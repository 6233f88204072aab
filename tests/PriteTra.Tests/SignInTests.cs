/*
 * Drives the sign-in screens end to end. Each test starts the app, usually points it at the URL
 * returned by Serve(Company()), then fills and taps the company and user sign-in pages. It checks
 * the saved app settings, secure storage, the recorded alert texts and which page is current.
 * Steps follow the screens' order: the user page appears only after a company sign-in succeeds,
 * and a later Start() builds its pages from what an earlier run stored. Until and UntilShown wait
 * for work that completes after a tap returns.
 */
using System.Linq;
using Host;
using PriteTra.Controls;
using PriteTra.Utils;
using PriteTra.ViewModels.FuelStations;
using PriteTra.Views;
using PriteTra.Views.Config;
using PriteTra.Views.Home;
using PriteTra.Views.Login;
using Telerik.XamarinForms.Primitives;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace PriteTra.Tests
{
    public class SignInTests : JobTest
    {
        [Fact]
        public void CompanySignInSavesTheCompanyAndOpensUserSignIn()
        {
            var url = Serve(Company());
            var app = Start();
            SignInCompany(app, url);
            UntilShown<LoginPage>(app);

            // GlobalUrl is the typed url with "/" appended, while CompanyUrl keeps it exactly as
            // typed.
            Assert.Equal(url + "/", GlobalFunction.ReadAppSetting("GlobalUrl"));
            Assert.Equal(url, GlobalFunction.ReadAppSetting("CompanyUrl"));
            Assert.Equal("True", GlobalFunction.ReadAppSetting("Logged"));
            Assert.Empty(Alerts());
        }

        [Fact]
        public void CompanySignInRejectsAWrongOrEmptyUrlAndWantsTheNetwork()
        {
            var url = Serve(Company());
            var app = Start();
            var page = Current(app.MainPage);
            // With network access off, the tap gives the connectivity alert and saves nothing, so
            // GlobalUrl reads back empty.
            Connectivity.NetworkAccess = NetworkAccess.None;
            SignInCompany(app, url);
            Until(() => Alerts().Count > 0);
            Assert.Equal(new[] { "No Internet Connection" }, Alerts());
            Assert.Equal("", GlobalFunction.ReadAppSetting("GlobalUrl"));

            Connectivity.NetworkAccess = NetworkAccess.Internet;
            // A loopback URL that this test serves nothing on and an empty field both give the
            // same alert, and the company page stays current.
            foreach (var wrong in new[] { "http://127.0.0.1:9", "" })
            {
                // Clearing the recorded dialogs each round keeps the earlier alert out of the
                // exact comparison below.
                Phone.Dialogs.Shown.Clear();
                SignInCompany(app, wrong);
                Until(() => Alerts().Count > 0);
                Assert.Equal(new[] { "URL is incorrect! Please Try Again" }, Alerts());
                Assert.Same(page, Current(app.MainPage));
            }
            // After every failed attempt the Logged flag is still unset and reads back as an empty
            // string.
            Assert.Equal("", GlobalFunction.ReadAppSetting("Logged"));
        }

        [Fact]
        public void CompanyPageFillsTheSavedUrlAndClearsIt()
        {
            // Start() runs once before the setting is written, and the second Start() builds the
            // company page that must show it.
            Start();
            GlobalFunction.WriteAppSetting("CompanyUrl", "http://company.example");
            var app = Start();
            var page = (CompanyLoginPage)Current(app.MainPage);
            var entry = page.FindByName<Entry>("entry");
            Assert.Equal("http://company.example", entry.Text);

            // The page's image button empties the entry.
            Find<ImageButton>(page).SendClicked();
            Assert.Equal("", entry.Text);
        }

        [Fact]
        public void UserSignInStoresTheTokenAndOpensHome()
        {
            var url = Serve(Company());
            var app = Start();
            SignInCompany(app, url);
            UntilShown<LoginPage>(app);

            SignInUser(Current(app.MainPage), "owner", "secret");
            UntilShown<HomePage>(app);

            Assert.Equal("7", App.UserID);
            // The token is checked only by its length of 32 characters, not by its value; the
            // profile JSON sits under the empty-string property key.
            Assert.Equal(32, ((string)app.Properties["access_token"]).Length);
            Assert.Contains("\"displayName\":\"Owner\"", (string)app.Properties[""]);
            // The stations come back only for a request that carries the token.
            var stations = (FuelStationsViewModel)Current(((HomePage)app.MainPage).Children[0]).BindingContext;
            Until(() => stations.FuelStationsAllList.Count == 2);
        }

        [Fact]
        public void UserSignInAlertsForWrongOrMissingCredentials()
        {
            var url = Serve(Company());
            var app = Start();
            SignInCompany(app, url);
            UntilShown<LoginPage>(app);
            var page = Current(app.MainPage);

            // Each row is tried in turn on the same page: a wrong password and each combination of
            // blank fields give their own alert, and the page stays current throughout.
            foreach (var (user, password, alert) in new[]
            {
                ("owner", "wrong", "Username Or Password is incorrect!"),
                ("", "secret", "Please Fill Username"),
                ("owner", "", "Please Fill Password"),
                ("", "", "Please Fill Username And Password"),
            })
            {
                SignInUser(page, user, password);
                Until(() => Alerts().Count > 0);
                Assert.Equal(new[] { alert }, Alerts());
                Phone.Dialogs.Shown.Clear();
            }
            Assert.Same(page, Current(app.MainPage));
        }

        [Fact]
        public void RememberMeFillsTheNextSignIn()
        {
            var url = Serve(Company());
            var app = Start();
            SignInCompany(app, url);
            UntilShown<LoginPage>(app);
            var page = Current(app.MainPage);
            // Remember-me checked before sign-in sends the password to SecureStorage instead of
            // the plain app settings, as the two asserts below show.
            page.FindByName<RadCheckBox>("checkedBox").IsChecked = true;
            SignInUser(page, "owner", "secret");
            UntilShown<HomePage>(app);
            Assert.Equal("", GlobalFunction.ReadAppSetting("Password"));
            Assert.Equal("secret", SecureStorage.GetAsync("Password").Result);

            // With the company already saved, a fresh Start() opens the user sign-in page, and the
            // password entry is filled later, hence the wait.
            app = Start();
            page = Current(app.MainPage);
            var password = page.FindByName<Entry>("pwdEntry");
            Until(() => password.Text == "secret");
            // The username entry is located by its placeholder text.
            Assert.Equal("owner", Find<Entry>(page, entry => entry.Placeholder == "Username").Text);
            Assert.True(page.FindByName<RadCheckBox>("checkedBox").IsChecked);

            // Unchecked, the next sign-in page is empty.
            page.FindByName<RadCheckBox>("checkedBox").IsChecked = false;
            SignInUser(page, "owner", "secret");
            UntilShown<HomePage>(app);
            // Start() runs again so the page is rebuilt from what the unchecked sign-in left
            // stored.
            page = Current(Start().MainPage);
            Assert.Equal("", page.FindByName<Entry>("pwdEntry").Text);
            Assert.False(page.FindByName<RadCheckBox>("checkedBox").IsChecked);
        }

        [Fact]
        public void EyeShowsAndHidesThePasswordAndTheGearGoesBackToTheCompany()
        {
            Start();
            // With Logged set, Start() opens the user sign-in page, which holds the eye image and
            // the gear button.
            GlobalFunction.WriteAppSetting("Logged", "True");
            GlobalFunction.WriteAppSetting("CompanyUrl", "http://company.example");
            var app = Start();
            var page = Current(app.MainPage);
            var password = page.FindByName<Entry>("pwdEntry");
            var eye = page.FindByName<Image>("imgButton");
            // The eye image carries exactly one tap recognizer, and each tap toggles IsPassword.
            var tap = (TapGestureRecognizer)eye.GestureRecognizers.Single();

            tap.SendTapped(eye);
            Assert.False(password.IsPassword);
            tap.SendTapped(eye);
            Assert.True(password.IsPassword);

            Find<ImageButton>(page).SendClicked();
            Until(() => Current(app.MainPage) is CompanyLoginPage);
            // The stack then holds only the company page, and its entry is prefilled with the
            // saved URL.
            Assert.Single(((NavigationPage)app.MainPage).Navigation.NavigationStack);
            Assert.Equal("http://company.example", Current(app.MainPage).FindByName<Entry>("entry").Text);
        }

        [Fact]
        public void ConfigPageShowsAndSavesTheCompanyUrl()
        {
            Start();
            GlobalFunction.WriteAppSetting("CompanyUrl", "http://old.example");
            // ConfigPage is built and shown directly rather than reached through app navigation.
            var page = new ConfigPage();
            Phone.Show(page);
            var entry = page.FindByName<CustomEntry>("entry");
            Assert.Equal("http://old.example", entry.Text);

            entry.Text = "http://new.example";
            ((IMenuItemController)page.ToolbarItems.Single()).Activate();
            Assert.Equal("http://new.example", GlobalFunction.ReadAppSetting("CompanyUrl"));
        }
    }
}
