/*
 * Signs in against a served company and exercises the home tabs, the fuel station list and the
 * station detail page. The helpers chain together. Stations waits for the two served stations on
 * the first tab. OpenNorth selects the first station and returns the pushed detail page. Shown
 * waits on whichever view model the detail is showing (sale, cash or tank) and returns its list.
 * Expected values are those of the served company, with dates relative to today.
 */
using System;
using System.Collections;
using System.Linq;
using Host;
using PriteTra.Models.FuelStations;
using PriteTra.Models.StationDetail.Cash;
using PriteTra.Models.StationDetail.Sale;
using PriteTra.Models.StationDetail.Tank;
using PriteTra.ViewModels.FuelStations;
using PriteTra.ViewModels.Home;
using PriteTra.Views.FuelStations;
using PriteTra.Views.Home;
using PriteTra.Views.StationDetail;
using Telerik.XamarinForms.Chart;
using Telerik.XamarinForms.Input;
using Xamarin.Forms;
using Xunit;

namespace PriteTra.Tests
{
    public class StationTests : JobTest
    {
        [Fact]
        public void HomeKeepsTheTabsOfTheUsersMenusAndSettings()
        {
            var url = Serve(Company());
            var home = SignIn(url);
            // Three menus give three menu tabs, with the Settings tab added after them.
            Until(() => ((HomeViewModel)home.BindingContext).HomeMenuList.Count == 3);
            Assert.Equal(new[] { "Stations", "Sale", "ProfitAndLoss", "Settings" }, home.Children.Select(tab => tab.Title));

            // With the shown Stations tab gone, the Sale tab is shown and its chart loads.
            home = SignIn(url, "clerk");
            Until(() => home.Children.Count == 2);
            Assert.Equal(new[] { "Sale", "Settings" }, home.Children.Select(tab => tab.Title));
            // The Sale tab is itself a TabbedPage, and its current child holds the chart, which
            // fills to three series.
            var today = ((TabbedPage)Current(home.CurrentPage)).CurrentPage;
            Until(() => today.FindByName<RadCartesianChart>("chart").Series.Count == 3);
        }

        static (FuelStationsPage page, FuelStationsViewModel model, ListView list) Stations(Page home)
        {
            // The stations page is the first tab's current page, and the wait also needs IsBusy
            // cleared so later reads see a finished load.
            var page = (FuelStationsPage)Current(((TabbedPage)home).Children[0]);
            var model = (FuelStationsViewModel)page.BindingContext;
            Until(() => model.FuelStationsAllList.Count == 2 && !model.IsBusy);
            return (page, model, page.FindByName<ListView>("fuelListView"));
        }

        /// <summary>
        /// Reads the list's ItemsSource, so it gives the filtered result rather than
        /// FuelStationsAllList.
        /// </summary>
        static string[] Names(ListView list) => list.ItemsSource.Cast<FuelStationsItem>().Select(item => item.StationName).ToArray();

        [Fact]
        public void FuelStationsListTheStationsWithTheirLastLogAndSearchAndRefresh()
        {
            var (page, model, list) = Stations(SignIn(Serve(Company())));
            var north = model.FuelStationsAllList[0];
            // North's last log is today at 09:45 (9.75 hours), formatted with the current
            // culture's long date and short time, while South has no log and shows N/A.
            Assert.Equal(("North Station", DateTime.Today.ToLongDateString(), DateTime.Today.AddHours(9.75).ToShortTimeString()), (north.StationName, north.Date, north.Time));
            Assert.Equal(("South Station", "N/A", "N/A"), (model.FuelStationsAllList[1].StationName, model.FuelStationsAllList[1].Date, model.FuelStationsAllList[1].Time));

            var title = (StackLayout)NavigationPage.GetTitleView(page);
            // The title view holds a label at index 0 and the search icon at index 1, and tapping
            // the icon adds a SearchBar.
            var search = (Image)title.Children[1];
            ((TapGestureRecognizer)search.GestureRecognizers[0]).SendTapped(search);
            var searchBar = title.Children.OfType<SearchBar>().Single();
            // Matching ignores case: SOUTH finds South Station, and east matches none.
            searchBar.Text = "SOUTH";
            Assert.Equal(new[] { "South Station" }, Names(list));
            searchBar.Text = "east";
            Assert.Empty(Names(list));

            // Tapping the view at index 0 ends the search, which puts a Label back at index 0 and
            // restores the full list.
            var back = (View)title.Children[0];
            ((TapGestureRecognizer)back.GestureRecognizers[0]).SendTapped(back);
            Assert.IsType<Label>(title.Children[0]);
            Assert.Equal(new[] { "North Station", "South Station" }, Names(list));

            // A refresh reloads the list with new item objects, so the first item is a different
            // instance while the count stays 2.
            list.BeginRefresh();
            Until(() => !list.IsRefreshing);
            Assert.NotSame(north, model.FuelStationsAllList[0]);
            Assert.Equal(2, model.FuelStationsAllList.Count);
        }

        static StationDetailPage OpenNorth(HomePage home)
        {
            var (page, model, list) = Stations(home);
            // Selecting an item pushes the detail page, and the selection is cleared afterwards.
            list.SelectedItem = model.FuelStationsAllList[0];
            Until(() => page.Navigation.NavigationStack.Last() is StationDetailPage);
            Assert.Null(list.SelectedItem);
            return (StationDetailPage)page.Navigation.NavigationStack.Last();
        }

        static IList Shown(StationDetailPage detail)
        {
            // The content stack holds a single child, and its BindingContext tells which tab is
            // shown.
            var content = detail.FindByName<StackLayout>("contentStack").Children.Single();
            switch (content.BindingContext)
            {
                case ViewModels.StationDetail.Sale.SaleViewModel sale:
                    // Each case waits on its own readiness flag: IsBusy for sale and tank, IsShow
                    // for cash.
                    Until(() => !sale.IsBusy);
                    return sale.SaleList;
                case ViewModels.StationDetail.Cash.CashViewModel cash:
                    Until(() => cash.IsShow);
                    // The donut's points are what the chart was bound to.
                    return (IList)content.Descendants().OfType<RadPieChart>().Single().Series.Single().ItemsSource;
                default:
                    // Any other context is cast to the tank view model, and that cast throws if it
                    // is something else.
                    var tank = (ViewModels.StationDetail.Tank.TankViewModel)content.BindingContext;
                    Until(() => !tank.IsBusy);
                    return tank.TankList;
            }
        }

        [Fact]
        public void TappingAStationOpensItsDetailWithTheDaysSaleCashAndTanksForThePickedDate()
        {
            var detail = OpenNorth(SignIn(Serve(Company())));
            // Opening the station sets App.StationID and titles the page with the station name.
            Assert.Equal(("S1", "North Station"), (App.StationID, detail.Title));
            var sale = Shown(detail).Cast<SaleItem>().ToList();
            Assert.Equal(new[] { ("Octane 92", "100", "200000"), ("Diesel", "50", "150000") }, sale.Select(s => (s.GradeName, s.SaleLitor, s.Amount)));

            var segments = detail.FindByName<RadSegmentedControl>("segmentControl");
            // Segment 0 shows sale, 1 shows cash and 2 shows tank.
            segments.SelectedIndex = 1;
            var cash = Shown(detail).Cast<DataItem>().ToList();
            // Each cash label joins the payment name and amount with a Ks suffix, and the point
            // values are decimals.
            Assert.Equal(new[] { "Cash - 300000 Ks", "KBZ Pay - 50000 Ks" }, cash.Select(point => point.Label));
            Assert.Equal(new[] { 300000m, 50000m }, cash.Select(point => point.Value));

            segments.SelectedIndex = 2;
            var tank = Shown(detail).Cast<TankItem>().Single();
            Assert.Equal(("1000", "150", "6850", "Tank level is good"), (tank.Receive, tank.Sale, tank.Balance, tank.TanklevelMgs));

            var picker = detail.FindByName<DatePicker>("datePicker");
            // Three days back gives a different tank row, with no receipt and a low-level message.
            picker.Date = DateTime.Today.AddDays(-3);
            tank = Shown(detail).Cast<TankItem>().Single();
            Assert.Equal(("0", "80", "1420", "Tank level is low, refill soon"), (tank.Receive, tank.Sale, tank.Balance, tank.TanklevelMgs));

            // Yesterday has no data, and the picked date carries over to the sale segment, which
            // is empty as well.
            picker.Date = DateTime.Today.AddDays(-1);
            Assert.Empty(Shown(detail));
            segments.SelectedIndex = 0;
            Assert.Empty(Shown(detail));
        }
    }
}
