// Stand-in for the phone platform: what the Android head's MainActivity and Xamarin.Forms' Android
// platform do for the app, with no drawing. It hands in the platform's services, creates and starts
// the app, and shows its main page (Appearing raised, the page printed) whenever the app sets one.
// As the platform does, it raises Disappearing and Appearing when a shown tab or navigation page
// changes the page it shows, and Disappearing on a main page that the app replaces.
// The tests start the app through it too.
using System;
using System.IO;
using System.Threading;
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

        static readonly MainThread mainThread = new MainThread();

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

            SynchronizationContext.SetSynchronizationContext(mainThread);
            var app = new App();
            app.PropertyChanging += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    app.MainPage.SendDisappearing();
            };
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
        /// Shows a page as the platform does, and prints it.
        /// </summary>
        public static void Show(Page page)
        {
            var shown = page is NavigationPage navigation ? navigation.CurrentPage : page;
            Console.WriteLine($"[page] {shown.GetType().Name} \"{shown.Title}\"");
            Appear(page);
        }

        /// <summary>
        /// The page and the pages it shows get their place on the screen (so their dialogs can
        /// show) and are followed as they change the page they show, and Appearing is raised on them.
        /// </summary>
        static void Appear(Page page)
        {
            for (var held = page; held != null; held = (held as IPageContainer<Page>)?.CurrentPage)
            {
                held.IsPlatformEnabled = true;
                held.PropertyChanging -= Leaving;
                held.PropertyChanging += Leaving;
                held.PropertyChanged -= Chosen;
                held.PropertyChanged += Chosen;
            }
            page.SendAppearing();
        }

        /// <summary>
        /// A tab or navigation page on the screen is about to show another page: the one it shows
        /// now disappears.
        /// </summary>
        static void Leaving(object sender, PropertyChangingEventArgs e)
        {
            if (e.PropertyName == nameof(NavigationPage.CurrentPage) && OnScreen((Page)sender))
                ((IPageContainer<Page>)sender).CurrentPage?.SendDisappearing();
        }

        /// <summary>
        /// A tab or navigation page on the screen shows another page: that page appears.
        /// </summary>
        static void Chosen(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(NavigationPage.CurrentPage) && OnScreen((Page)sender))
                Appear(((IPageContainer<Page>)sender).CurrentPage);
        }

        /// <summary>
        /// Whether the page is the main page or a page shown by one on the screen.
        /// </summary>
        static bool OnScreen(Page page)
        {
            for (var shown = Application.Current.MainPage; shown != null; shown = (shown as IPageContainer<Page>)?.CurrentPage)
                if (shown == page)
                    return true;
            return false;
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
