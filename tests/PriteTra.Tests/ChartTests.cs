using System;
using System.Linq;
using PriteTra.Models.ProfitAndLoss;
using PriteTra.Models.StationDetail.Cash;
using PriteTra.ViewModels.ProfitAndLoss;
using PriteTra.Views.ProfitAndLoss;
using PriteTra.Views.SaleComparison;
using Refractored.XamForms.PullToRefresh;
using Server;
using Telerik.XamarinForms.Chart;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace PriteTra.Tests
{
    public class ChartTests : JobTest
    {
        /// <summary>
        /// Each series as its name and its points (station, amount).
        /// </summary>
        static string[] Bars(RadCartesianChart chart) => chart.Series
            .Select(series => series.DisplayName + ": " + string.Join(", ", series.ItemsSource.Cast<DataItem>().Select(point => $"{point.Category} {point.Value}")))
            .ToArray();

        /// <summary>
        /// Selects the given tab and returns its chart once the tab's pull layout is enabled. The
        /// test takes that as the sign that the tab's data has loaded.
        /// </summary>
        static RadCartesianChart Shown(SaleComparisonPage comparison, int tab)
        {
            var page = comparison.Children[tab];
            comparison.CurrentPage = page;
            var pull = page.FindByName<PullToRefreshLayout>("pullLayout");
            // Reading the chart before this could see no series yet, because the tab loads
            // asynchronously after it is selected.
            Until(() => pull.IsEnabled);
            return page.FindByName<RadCartesianChart>("chart");
        }

        [Fact]
        public void SaleComparisonStacksEachGradeOverTheStationsForTodayTheWeekAndTheMonth()
        {
            // The owner holds the menus M1, M2 and M3 in that order, so home tab 1 is Sale
            // Comparison and tab 2 is Profit and Loss.
            var home = SignIn(Serve(Company()));
            var tab = (NavigationPage)home.Children[1];
            home.CurrentPage = tab;
            var comparison = (SaleComparisonPage)tab.CurrentPage;

            var today = Shown(comparison, 0);
            // Today's North Station figures: Octane 92 has one sale of 200000, and Diesel has
            // 120000 + 30000 = 150000. Octane 95 was never sold, so its series exists but has no
            // points.
            Assert.Equal(new[] { "Octane 92: North Station 200000", "Diesel: North Station 150000", "Octane 95: " }, Bars(today));
            Assert.All(today.Series, series => Assert.Equal(ChartSeriesCombineMode.Stack, series.CombineMode));
            // Because the series are stacked, the axis reaches the whole bar: 200000 + 150000 =
            // 350000.
            Assert.Equal(350000, ((NumericalAxis)today.HorizontalAxis).Maximum);

            var week = Shown(comparison, 1);
            // The week adds the Octane 92 sale of 160000 from three days ago, giving 200000 +
            // 160000 = 360000 and an axis of 360000 + 150000 = 510000.
            Assert.Equal(new[] { "Octane 92: North Station 360000", "Diesel: North Station 150000", "Octane 95: " }, Bars(week));
            Assert.Equal(510000, ((NumericalAxis)week.HorizontalAxis).Maximum);

            // A pull rebuilds the chart without doubling it, also after a pull that found no network.
            var pull = comparison.Children[0].FindByName<PullToRefreshLayout>("pullLayout");
            // Kept so the test can check below that the pull built new series objects rather than
            // keeping or appending to the old ones.
            var first = today.Series[0];
            Connectivity.NetworkAccess = NetworkAccess.None;
            pull.RefreshCommand.Execute(null);
            Until(() => Alerts().Contains("No Internet Connection"));
            Connectivity.NetworkAccess = NetworkAccess.Internet;
            // Set by hand, as the platform would set it on a real pull. The wait below then ends
            // when the command clears it.
            pull.IsRefreshing = true;
            pull.RefreshCommand.Execute(null);
            Until(() => !pull.IsRefreshing);
            Assert.NotSame(first, today.Series[0]);
            // The same bars as before the pulls show that neither the failed pull nor the
            // successful one doubled the points.
            Assert.Equal(new[] { "Octane 92: North Station 200000", "Diesel: North Station 150000", "Octane 95: " }, Bars(today));

            // A tab first shown with no network can be pulled once the network is back.
            Connectivity.NetworkAccess = NetworkAccess.None;
            var month = Shown(comparison, 2);
            Assert.Empty(month.Series);
            Connectivity.NetworkAccess = NetworkAccess.Internet;
            var monthPull = comparison.Children[2].FindByName<PullToRefreshLayout>("pullLayout");
            Assert.True(monthPull.IsPullToRefreshEnabled);
            monthPull.IsRefreshing = true;
            monthPull.RefreshCommand.Execute(null);
            Until(() => !monthPull.IsRefreshing);
            // The record from three days ago falls in this month only after the 3rd. The record
            // dated Day + 3 days back always lands in the month before, so it is never counted.
            // For example, on the 10th this gives 360000, and on the 2nd it gives 200000.
            var octane = DateTime.Today.Day > 3 ? 360000 : 200000;
            Assert.Equal(new[] { $"Octane 92: North Station {octane}", "Diesel: North Station 150000", "Octane 95: " }, Bars(month));
            Assert.Equal(octane + 150000, ((NumericalAxis)month.HorizontalAxis).Maximum);
        }

        [Fact]
        public void ProfitAndLossShowsThePickedStationsMonthAgainstTheMonthBefore()
        {
            var data = Company();
            // West Station, which the owner is also given, has only an expense of 5000 today.
            // Income, cost and the month before are all empty for it.
            data.Stations.Add(new Station("S3", "West Station"));
            data.Users[0].Stations.Add("S3");
            data.Expenses.Add(new AmountRecord(0, "S3", 5000));
            var home = SignIn(Serve(data));
            var tab = (NavigationPage)home.Children[2];
            home.CurrentPage = tab;
            var page = (ProfitAndLossPage)tab.CurrentPage;
            var model = (ProfitAndLossViewModel)page.BindingContext;
            Until(() => model.PickerVisible);
            var picker = page.FindByName<Picker>("picker");
            Assert.Equal(new[] { "North Station", "South Station", "West Station" }, picker.Items);
            var chart = page.FindByName<RadCartesianChart>("chart");

            // North Station's profit this month is 350000 − 20000 − 280000 = 50000. Last month it
            // was 140000 − 10000 − 120000 = 10000. The asserted 400 matches a change of (50000 −
            // 10000) / 10000 × 100.
            picker.SelectedIndex = 0;
            Until(() => chart.Series.Count == 2);
            Assert.True(model.ListVisible);
            Assert.Equal(("350000", "20000", "280000", "50000", 400m), (model.Income, model.Expense, model.Cost, model.Profit, model.Percentage));
            Assert.Equal((Color.FromHex("#008000"), "profit_white.png"), (model.IsProfitColor, model.IconPath));
            // Each series holds one item, the month's total, bound by the property names checked
            // two lines below.
            Assert.Equal(350000m, chart.Series[0].ItemsSource.Cast<IncomeItem>().Single().income);
            Assert.Equal(20000m, chart.Series[1].ItemsSource.Cast<ExpenseItem>().Single().expense);
            Assert.Equal(new[] { "income", "expense" }, chart.Series.Select(series => series.ValueBinding.PropertyName));

            picker.SelectedIndex = 2;
            // A loss of −5000 with nothing the month before is expected to show −100, red and the
            // loss icon.
            Until(() => model.Percentage == -100);
            Assert.Equal((Color.FromHex("#FF0000"), "loss_white.png", "-5000"), (model.IsProfitColor, model.IconPath, model.Profit));

            // South Station has no records, so the list hides and the income series is left empty.
            picker.SelectedIndex = 1;
            Until(() => !model.ListVisible);
            Until(() => chart.Series.Count == 2);
            Assert.Empty(chart.Series[0].ItemsSource.Cast<IncomeItem>());
        }
    }
}
