/*
 * Shows a month sales comparison chart. The page binds a view model and loads its data once: from
 * the constructor on iOS, or from the first OnAppearing on Android. It then copies the model's
 * series and maximum into the chart. Pull-to-refresh stays disabled until that first load
 * finishes; after that, each refresh clears the chart, reloads through the view model and rebuilds
 * it.
 */
using System;
using PriteTra.ViewModels.SaleComparison.Month;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;

namespace PriteTra.Views.SaleComparison.Month
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MonthPage : ContentPage
    {
        private MonthViewModel monthViewModel;
        /// <summary>
        /// Cleared on first appearance, so on Android the load runs only once, not each time the
        /// page reappears.
        /// </summary>
        private bool Load;
        public MonthPage()
        {
            InitializeComponent();
            BindingContext = monthViewModel = new MonthViewModel();
            Load = true;
            LoadCommand = new Command(async () => await ExecuteCommand());

            pullLayout.RefreshCommand = new Command(async () => await ExecuteRefreshCommand());
            // Blocks refresh until the first load has added series; ExecuteCommand turns it back
            // on.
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
            if (Device.RuntimePlatform == Device.Android)
            {
                if (Load)
                {
                    Load = false;
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        LoadCommand.Execute(null);
                    });
                }
            }
        }

        private Command LoadCommand { get; set; }
        private async Task ExecuteCommand()
        {
            await monthViewModel.ExecuteLoadItemsCommand();
            CreateChart();
            pullLayout.IsEnabled = true;
        }
        private async Task ExecuteRefreshCommand()
        {
            // CreateChart only appends series, so clearing them first keeps a refresh from showing
            // each series twice.
            chart.Series.Clear();
            await monthViewModel.ExecuteRefreshLoadItemsCommand();
            CreateChart();
            pullLayout.IsRefreshing = false;
        }

        private void CreateChart()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                chart.ChartBehaviors.Clear();
            }
            numAxis.Maximum = Convert.ToDouble(monthViewModel.Maximum);
            for (int i = 0; i < monthViewModel.Series.Count; i++)
            {
                chart.Series.Add(monthViewModel.Series[i]);
            }
            // On screens 700 units tall or less, the chart area is set to 700 units high.
            if(App.ScreenHeight <= 700) chartStack.HeightRequest = 700;
        }
    }
}
