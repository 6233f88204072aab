/*
 * Shows a weekly sales comparison chart fed by WeekViewModel. The first load runs from the
 * constructor on iOS and from the first OnAppearing on Android. It awaits the view model's load,
 * copies its series and maximum into the chart, then enables pull-to-refresh. A refresh clears the
 * chart's series, reloads through the view model, rebuilds the chart and stops the refresh
 * indicator.
 */
using System;
using PriteTra.ViewModels.SaleComparison.Week;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;



namespace PriteTra.Views.SaleComparison.Week
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeekPage : ContentPage
    {
        WeekViewModel weekViewModel;
        private Command LoadCommand { get; set; }
        /// <summary>
        /// Set in the constructor and cleared on the first Android appearance, so OnAppearing
        /// starts the load only once per page instance.
        /// </summary>
        bool Load;


        public WeekPage()
        {
            InitializeComponent();
            BindingContext = weekViewModel = new WeekViewModel();
            Load = true;

            LoadCommand = new Command(async () => await ExecuteCommand());

            this.pullLayout.RefreshCommand = new Command(async () => await ExecuteRefreshCommand());
            // Stays off until ExecuteCommand has built the first chart, so a pull cannot start a
            // refresh before then.
            this.pullLayout.IsEnabled = false;

            if (Device.RuntimePlatform == Device.iOS)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    LoadCommand.Execute(null);
                });
            }

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (Device.RuntimePlatform == Device.Android && Load == true)
            {
                Load = false;
                Device.BeginInvokeOnMainThread(() =>
                {
                    LoadCommand.Execute(null);
                });
            }
        }

        async Task ExecuteCommand()
        {
            await weekViewModel.ExecuteLoadItemsCommand();

            CreateChart();

            this.pullLayout.IsEnabled = true;

        }

        async Task ExecuteRefreshCommand()
        {
            // CreateChart adds every series again, so without this clear each refresh would stack
            // duplicate series.
            chart.Series.Clear();

            await weekViewModel.ExecuteRefreshLoadItemsCommand();

            CreateChart();

            this.pullLayout.IsRefreshing = false;
        }

        void CreateChart()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                chart.ChartBehaviors.Clear();
            }

            numAxis.Maximum = Convert.ToDouble(weekViewModel.Maximum);

            for (int i = 0; i < weekViewModel.Series.Count; i++)
            {
                chart.Series.Add(weekViewModel.Series[i]);
            }

            if (App.ScreenHeight <= 700)
            {
                // On screens 700 units tall or less, the chart area is given a fixed height of
                // 700.
                this.chartStack.HeightRequest = 700;
            }
        }

    }
}
