// Stand-in for the phone platform: what the Android head's MainActivity and Xamarin.Forms' Android
// platform do for the app, with no drawing. It hands in the platform's services, creates and starts
// the app, and shows its main page (Appearing raised, the page printed) whenever the app sets one.
// The tests start the app through it too.
using System;
using System.IO;
using System.Linq;
using Acr.UserDialogs;
using PriteTra;
using PriteTra.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
    public static class Phone
    {
        static bool initialised;

        /// <summary>
        /// The device's data folder: PRITETRA_DATA, else PriteTra under local application data.
        /// </summary>
        public static string DataFolder => Environment.GetEnvironmentVariable("PRITETRA_DATA")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PriteTra");

        public static ConsoleUserDialogs Dialogs { get; } = new ConsoleUserDialogs();

        public static StatusBarStyleManager StatusBar { get; } = new StatusBarStyleManager();

        /// <summary>
        /// The user's answer to the next DisplayAlert; unset, the user taps the accept button.
        /// </summary>
        public static bool? NextAlertAnswer { get; set; }

        public static App Start()
        {
            if (!initialised)
            {
                Device.PlatformServices = new PlatformServices();
                DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
                DependencyService.Register<IDeserializer, PropertyStore>();
                DependencyService.RegisterSingleton<IStatusBarStyleManager>(StatusBar);
                MessagingCenter.Subscribe<Page, AlertArguments>(Dialogs, Page.AlertSignalName, Answer);
                UserDialogs.Instance = Dialogs;
                App.ScreenWidth = 411;
                App.ScreenHeight = 731;
                initialised = true;
            }

            var app = new App();
            app.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    Show(app.MainPage);
            };
            app.SendStart();
            Show(app.MainPage);
            return app;
        }

        /// <summary>
        /// Shows a page as the platform does: the page and the pages it holds get their place on
        /// the screen (so their dialogs can show), and Appearing is raised on it and the page it shows.
        /// </summary>
        public static void Show(Page page)
        {
            var shown = page is NavigationPage navigation ? navigation.CurrentPage : page;
            Console.WriteLine($"[page] {shown.GetType().Name} \"{shown.Title}\"");
            foreach (var held in new[] { page }.Concat(page.Descendants().OfType<Page>()))
                held.IsPlatformEnabled = true;
            page.SendAppearing();
        }

        static void Answer(Page page, AlertArguments alert)
        {
            var answer = NextAlertAnswer ?? true;
            NextAlertAnswer = null;
            Console.WriteLine($"[dialog] {alert.Title}: {alert.Message} [{(answer ? alert.Accept : alert.Cancel)}]");
            alert.SetResult(answer);
        }
    }
}
