/*
 * Holds session values in static fields shared across the app, loads the theme, then picks the
 * first page from the saved "Logged" setting and the IsChangeTheme flag. ExecuteIfConnected runs
 * async work only when internet access is available and shows an alert otherwise.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using PriteTra.Styles;
using PriteTra.Views.Login;
using PriteTra.Views.Home;
using Acr.UserDialogs;
using PriteTra.Utils;
using Xamarin.Essentials;
using PriteTra.Views;

namespace PriteTra
{
    public partial class App : Application
    {
        public static string Username = "";
        public static string UserID = "";
        public static string Logged = "";
        public static bool IsChangeTheme = false;
        public static string StationID = "";
        /// <summary>
        /// Formatted once, when the class is first used, in 12-hour time with AM/PM, and not
        /// refreshed afterward.
        /// </summary>
        public static string DailyTransactionDate = DateTime.Now.ToString("yyyy-MM-dd h:mm tt");

        public static int ScreenHeight { get; set; }
        public static int ScreenWidth { get; set; }
        public static string DetailTitle = "";
        public App()
        {
            InitializeComponent();

            // The theme is loaded before any page is built, so the first page uses it.
            ThemeManager.LoadTheme();

            Logged = GlobalFunction.ReadAppSetting("Logged");

            // Only the exact, case-sensitive string "True" counts as logged in.
            if(Logged.Equals("True") && !IsChangeTheme)
            {
                MainPage = new NavigationPage(new LoginPage());
            }
            else if(Logged.Equals("True") && IsChangeTheme)
            {
                // The theme-change path rebuilds HomePage with the stored UserID, then clears the
                // flag.
                MainPage = new HomePage(UserID);
                IsChangeTheme = false;
            }
            else
            {
                MainPage = new NavigationPage(new CompanyLoginPage());
            }
        }

        public static async Task ExecuteIfConnected(Func<Task> actionToExecuteIfConnected)
        {
            // Any state other than Internet, including local-only access, skips the action.
            if(Connectivity.NetworkAccess == NetworkAccess.Internet) // connected to internet
                await actionToExecuteIfConnected.Invoke();
            else
                await ShowNetworkConnectionAlert();
        }

        static async Task ShowNetworkConnectionAlert()
        {
             await UserDialogs.Instance.AlertAsync("No Internet Connection", "Error", "OK");
        }

        protected override void OnStart ()
        {
            // Handle when your app starts
        }

        protected override void OnSleep ()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume ()
        {
            // Handle when your app resumes
        }
    }
}
