// Test harness: each test runs on a fresh device (its own data folder), with the server stand-in on
// loopback serving data the test writes; Until waits for the app's asynchronous work.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using Host;
using Microsoft.AspNetCore.Builder;
using PriteTra.ViewModels;
using PriteTra.Views;
using PriteTra.Views.Home;
using PriteTra.Views.Login;
using Server;
using Xamarin.Essentials;
using Xamarin.Forms;
using Menu = Server.Menu;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PriteTra.Tests
{
    public abstract class JobTest : IDisposable
    {
        readonly List<Page> appeared = new List<Page>();

        /// <summary>
        /// The server's folder: its data file, and the files the data names.
        /// </summary>
        protected readonly string ServerFolder = Directory.CreateTempSubdirectory("pritetra-server-").FullName;

        WebApplication server;

        protected JobTest()
        {
            Environment.SetEnvironmentVariable("PRITETRA_DATA", Directory.CreateTempSubdirectory("pritetra-").FullName);
            Connectivity.NetworkAccess = NetworkAccess.Internet;
            App.IsChangeTheme = false;
            lock (Phone.Dialogs.Shown)
                Phone.Dialogs.Shown.Clear();
        }

        public void Dispose()
        {
            server?.StopAsync().Wait();
        }

        /// <summary>
        /// Starts the server stand-in on a free loopback port with the given data; returns its URL.
        /// </summary>
        protected string Serve(CompanyData data)
        {
            var file = Path.Combine(ServerFolder, "data.json");
            File.WriteAllText(file, JsonSerializer.Serialize(data));
            server = CompanyServer.Create(new[] { "--urls", "http://127.0.0.1:0", "--data", file });
            server.StartAsync().Wait();
            return server.Urls.First();
        }

        /// <summary>
        /// A company with two stations and three grades, one of them never sold: "owner" sees every menu and both stations,
        /// "clerk" only Sale Comparison and North Station. North Station has records today, three days
        /// ago and in the month before; South Station has none.
        /// </summary>
        protected static CompanyData Company()
        {
            var lastMonth = DateTime.Today.Day + 3;
            return new CompanyData(
                new List<User>
                {
                    new User("owner", "secret", "7", "Owner", 1, new List<string> { "M1", "M2", "M3" }, new List<string> { "S1", "S2" }),
                    new User("clerk", "secret", "8", "Clerk", 2, new List<string> { "M2" }, new List<string> { "S1" }),
                },
                new List<Menu> { new Menu("M1", "Fuel Stations"), new Menu("M2", "Sale Comparison"), new Menu("M3", "Profit and Loss") },
                new List<Station> { new Station("S1", "North Station"), new Station("S2", "South Station") },
                new List<Grade> { new Grade(1, "Octane 92", 92), new Grade(2, "Diesel", 1), new Grade(3, "Octane 95", 95) },
                new List<Tank> { new Tank("T1", "S1", "Tank 92", 10000) },
                new Dictionary<string, string>(),
                new List<SaleRecord>
                {
                    new SaleRecord(0, "08:30", "S1", 1, 100, 200000),
                    new SaleRecord(0, "09:45", "S1", 2, 40, 120000),
                    new SaleRecord(0, "07:00", "S1", 2, 10, 30000),
                    new SaleRecord(3, "18:00", "S1", 1, 80, 160000),
                    new SaleRecord(lastMonth, "10:00", "S1", 1, 70, 140000),
                },
                new List<CashRecord> { new CashRecord(0, "S1", "Cash", 300000), new CashRecord(0, "S1", "KBZ Pay", 50000) },
                new List<TankRecord> { new TankRecord(0, "T1", 6000, 1000, 150, 0), new TankRecord(3, "T1", 1500, 0, 80, 0) },
                new List<AmountRecord> { new AmountRecord(0, "S1", 350000), new AmountRecord(lastMonth, "S1", 140000) },
                new List<AmountRecord> { new AmountRecord(0, "S1", 20000), new AmountRecord(lastMonth, "S1", 10000) },
                new List<AmountRecord> { new AmountRecord(0, "S1", 280000), new AmountRecord(lastMonth, "S1", 120000) });
        }

        /// <summary>
        /// Types the URL on the company sign-in page and taps LOGIN once the page is not busy.
        /// </summary>
        protected static void SignInCompany(Application app, string url)
        {
            var page = (CompanyLoginPage)Current(app.MainPage);
            Until(() => !((BaseViewModel)page.BindingContext).IsBusy);
            page.FindByName<Entry>("entry").Text = url;
            page.FindByName<Button>("loginButton").SendClicked();
        }

        protected static void SignInUser(Page page, string user, string password)
        {
            Until(() => !((BaseViewModel)page.BindingContext).IsBusy);
            Find<Entry>(page, entry => entry.Placeholder == "Username").Text = user;
            page.FindByName<Entry>("pwdEntry").Text = password;
            Find<Button>(page, button => button.Text == "LOGIN").SendClicked();
        }

        /// <summary>
        /// Starts the app, signs in to the company at url unless it is saved, then as the user;
        /// returns the home page.
        /// </summary>
        protected HomePage SignIn(string url, string user = "owner")
        {
            var app = Start();
            if (Current(app.MainPage) is CompanyLoginPage)
                SignInCompany(app, url);
            UntilShown<LoginPage>(app);
            SignInUser(Current(app.MainPage), user, "secret");
            UntilShown<HomePage>(app);
            return (HomePage)app.MainPage;
        }

        /// <summary>
        /// Starts the app as the phone does, noting its first page, which the start has shown, and
        /// each page the platform shows from then on.
        /// </summary>
        protected App Start()
        {
            var app = Phone.Start();
            lock (appeared)
                appeared.Add(Current(app.MainPage));
            app.PageAppearing += (sender, page) =>
            {
                lock (appeared)
                    appeared.Add(page);
            };
            return app;
        }

        /// <summary>
        /// Waits until the app's main page holds a T that the platform has shown.
        /// </summary>
        protected void UntilShown<T>(Application app) where T : Page
        {
            Until(() =>
            {
                lock (appeared)
                    return Current(app.MainPage) is T page && appeared.Contains(page);
            });
        }

        protected static List<string> Alerts()
        {
            lock (Phone.Dialogs.Shown)
                return Phone.Dialogs.Shown.ToList();
        }

        protected static T Find<T>(Element root, Func<T, bool> match = null) where T : Element
        {
            return root.Descendants().OfType<T>().First(element => match == null || match(element));
        }

        protected static Page Current(Page page)
        {
            return page is NavigationPage navigation ? navigation.CurrentPage : page;
        }

        protected static void Until(Func<bool> condition)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.Elapsed > TimeSpan.FromSeconds(15))
                    throw new TimeoutException("The app did not reach the expected state.");
                Thread.Sleep(20);
            }
        }
    }
}
