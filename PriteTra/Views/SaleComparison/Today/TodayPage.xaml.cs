/*
 * Shows the view model's series in a chart with pull-to-refresh. The first load is queued on the
 * main thread, from the constructor on iOS and from the first OnAppearing on Android. That load
 * awaits the view model, builds the chart and only then enables pulling. A refresh clears the
 * chart's series before reloading, so CreateChart can re-add every series without duplicating
 * them.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using PriteTra.ViewModels.SaleComparison.Today;

namespace PriteTra.Views.SaleComparison.Today
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TodayPage : ContentPage
    {
        private Command LoadCommand { get; set; }

        private TodayViewModel todayViewModel;

        /// <summary>
        /// Set true in the constructor and cleared on the first Android appearance, so later
        /// appearances don't load again.
        /// </summary>
        private bool Load;

        public TodayPage()
        {
            InitializeComponent();
            BindingContext = todayViewModel = new TodayViewModel();
            Load = true;
            LoadCommand = new Command(async () => await ExecuteCommand());
            pullLayout.RefreshCommand = new Command(async () => await ExecuteRefreshCommand());
            // Stays disabled until ExecuteCommand finishes, so a pull can't start before the first
            // chart is built.
            pullLayout.IsEnabled = false;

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
            if (Device.RuntimePlatform == Device.Android && Load)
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
            await todayViewModel.ExecuteLoadItemsCommand();
            CreateChart();
            pullLayout.IsEnabled = true;
        }

        async Task ExecuteRefreshCommand()
        {
            chart.Series.Clear();
            if (Device.RuntimePlatform == Device.iOS)
                chart.ChartBehaviors.Clear();
            await todayViewModel.ExecuteRefreshLoadItemsCommand();
            CreateChart();
            // Hides the pull indicator only after the chart has been rebuilt.
            pullLayout.IsRefreshing = false;
        }

        void CreateChart()
        {
            if (Device.RuntimePlatform == Device.iOS)
                chart.ChartBehaviors.Clear();
            numAxis.Maximum = Convert.ToDouble(todayViewModel.Maximum);
            for (int i = 0; i < todayViewModel.Series.Count; i++)
            {
                chart.Series.Add(todayViewModel.Series[i]);
            }
            // On screens up to 700 high, the chart area gets a fixed height of 700.
            if (App.ScreenHeight <= 700)
            {
                chartStack.HeightRequest = 700;
            }
        }
    }
}
