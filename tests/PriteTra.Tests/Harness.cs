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
        WebApplication server;

        protected JobTest()
        {
            Environment.SetEnvironmentVariable("PRITETRA_DATA", Directory.CreateTempSubdirectory("pritetra-").FullName);
            Connectivity.NetworkAccess = NetworkAccess.Internet;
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
            var file = Path.Combine(Path.GetTempPath(), $"pritetra-{Guid.NewGuid():N}.json");
            File.WriteAllText(file, JsonSerializer.Serialize(data));
            server = CompanyServer.Create(new[] { "--urls", "http://127.0.0.1:0", "--data", file });
            server.StartAsync().Wait();
            return server.Urls.First();
        }

        /// <summary>
        /// A company with two stations, two grades and a day's records today, yesterday and last month
        /// for the first station; "owner" sees every menu.
        /// </summary>
        protected static CompanyData Company() => new CompanyData(
            new List<User>
            {
                new User("owner", "secret", "7", "Owner", 1, new List<string> { "M1", "M2", "M3" }, new List<string> { "S1", "S2" }),
            },
            new List<Menu> { new Menu("M1", "Fuel Stations"), new Menu("M2", "Sale Comparison"), new Menu("M3", "Profit and Loss") },
            new List<Station> { new Station("S1", "North Station"), new Station("S2", "South Station") },
            new List<Grade> { new Grade(1, "Octane 92", 92), new Grade(2, "Diesel", 1) },
            new List<Tank> { new Tank("T1", "S1", "Tank 92", 10000) },
            new Dictionary<string, string>(),
            new List<SaleRecord>(),
            new List<CashRecord>(),
            new List<TankRecord>(),
            new List<AmountRecord>(),
            new List<AmountRecord>(),
            new List<AmountRecord>());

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
