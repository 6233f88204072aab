/*
 * Builds the data for a month-to-date chart that compares stations, with one stacked bar series
 * per fuel grade. LoadItemsAsync fetches the user's stations, this month's sale rows and the grade
 * list. It then files each row's amount under its grade for the chart and under its station for
 * totals, and finally sets Maximum to the largest station total. ExecuteLoadItemsCommand and
 * ExecuteRefreshLoadItemsCommand both run that same load: the first is guarded by IsBusy and sets
 * IsEnabled afterwards, and the second is guarded by IsRefreshBusy. Every load starts by clearing
 * all collections, so each call rebuilds them from scratch.
 */
using PriteTra.Models.FuelStations;
using PriteTra.Models.SaleComparison;
using PriteTra.Models.StationDetail.Cash;
using PriteTra.Services.FuelStations;
using PriteTra.Services.SaleComparison.Grade;
using PriteTra.Services.SaleComparison.Month;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Telerik.XamarinForms.Chart;
using Xamarin.Forms;

namespace PriteTra.ViewModels.SaleComparison.Month
{
    public class MonthViewModel: BaseViewModel
    {
        private IFuelStationsService fuelStationsService;
        private IMonthService monthService;
        private IGradeService gradeService;
        /// <summary>
        /// Starts as false and becomes true after the first load attempt, whether or not that
        /// attempt succeeded.
        /// </summary>
        private bool isEnabled;
        private bool isRefreshBusy;
        /// <summary>
        /// Holds the largest per-station sum of amounts from the most recent load.
        /// </summary>
        private decimal maximum;
        public ObservableCollection<SaleComparisonItem> MonthItems { get; set; }
        public ObservableCollection<FuelStationsItem> FuelStationsList { get; set; }
        public ObservableCollection<GradeItem> GradeItems { get; set; }
        /// <summary>
        /// Holds one collection per grade in GradeItems order, and Data[j] becomes the items source
        /// of Series[j].
        /// </summary>
        public List<ObservableCollection<DataItem>> Data { get; set; }
        /// <summary>
        /// Holds one list of amounts per station in FuelStationsList order; it is used only to
        /// build ValueList.
        /// </summary>
        public List<ObservableCollection<decimal>> DataOfStation { get; set; }
        public ObservableCollection<BarSeries> Series { get; set; }
        /// <summary>
        /// Holds the per-station totals, in the same order as FuelStationsList.
        /// </summary>
        public List<decimal> ValueList { get; set; }
        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                SetProperty(ref isEnabled, value);
            }
        }
        public bool IsRefreshBusy
        {
            get
            {
                return isRefreshBusy;
            }
            set
            {
                SetProperty(ref isRefreshBusy, value);
            }
        }
        public decimal Maximum
        {
            get
            {
                return maximum;
            }
            set
            {
                SetProperty(ref maximum, value);
            }
        }
        public MonthViewModel()
        {
            fuelStationsService = DependencyService.Get<IFuelStationsService>();
            monthService = DependencyService.Get<IMonthService>();
            gradeService = DependencyService.Get<IGradeService>();
            FuelStationsList = new ObservableCollection<FuelStationsItem>();
            MonthItems = new ObservableCollection<SaleComparisonItem>();
            GradeItems = new ObservableCollection<GradeItem>();
            Data = new List<ObservableCollection<DataItem>>();
            DataOfStation = new List<ObservableCollection<decimal>>();
            Series = new ObservableCollection<BarSeries>();
            ValueList = new List<decimal>();
        }
        public async Task ExecuteLoadItemsCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;
            // IsBusy is cleared and IsEnabled set again after ExecuteIfConnected so both also
            // happen when the connection check skips the body.
            await App.ExecuteIfConnected(async () =>
            {
                try
                {
                    await LoadItemsAsync();
                }
                catch (Exception)
                {
                }
                finally
                {
                    IsBusy = false;
                    IsEnabled = true;
                }
            });
            IsBusy = false;
            IsEnabled = true;
        }
        public async Task ExecuteRefreshLoadItemsCommand()
        {
            // This method has its own flag, separate from IsBusy, so a refresh is not blocked by
            // the initial load's flag.
            if (IsRefreshBusy)
                return;

            IsRefreshBusy = true;
            await App.ExecuteIfConnected(async () =>
            {
                try
                {
                    await LoadItemsAsync();
                }
                catch (Exception)
                {
                }
                finally
                {
                    IsRefreshBusy = false;
                }
            });
            // IsRefreshBusy is cleared again after the await, so the flag resets even when the
            // body does not run.
            IsRefreshBusy = false;
        }
        private async Task LoadItemsAsync()
        {
            FuelStationsList.Clear();
            MonthItems.Clear();
            GradeItems.Clear();
            Data.Clear();
            DataOfStation.Clear();
            Series.Clear();
            ValueList.Clear();
            // One request object is reused: the stations call sees only userid, and month is added
            // afterwards for the sale-row request.
            JObject _par = new JObject();
            _par.Add("userid", App.UserID);
            var fuelStations = await fuelStationsService.PostTaskAsync(_par);
            foreach (var item in fuelStations)
            {
                FuelStationsList.Add(item);
            }
            // The month is written as a four-digit year, a hyphen and a two-digit month.
            _par.Add("month", DateTime.Now.ToString("yyyy-MM"));
            var monthItems = await monthService.PostTaskAsync(_par);
            // The grades come from a call with no parameters, so they are not filtered by user or
            // month.
            var gradeItems = await gradeService.GetTaskAsync();
            foreach (var item in monthItems)
            {
                MonthItems.Add(item);
            }
            foreach (var item in gradeItems)
            {
                GradeItems.Add(item);
            }
            // The buckets are created before they are filled so that Data[j] lines up with
            // GradeItems[j], including grades that have no sales.
            for(int i = 0; i < GradeItems.Count; i++)
            {
                Data.Add(new ObservableCollection<DataItem>());
            }
            for(int i = 0; i < FuelStationsList.Count; i++)
            {
                DataOfStation.Add(new ObservableCollection<decimal>());
            }
            for (int i=0; i<MonthItems.Count; i++)
            {
                for(int j=0; j < GradeItems.Count; j++)
                {
                    // Rows are matched to grades by name. A row whose grade name is not in
                    // GradeItems adds nothing to the chart, and a name listed twice puts the row
                    // in both buckets. For example, a row for station A with grade X and amount
                    // 120 becomes a DataItem with Category A and Value 120 in X's bucket.
                    if (GradeItems[j].GradeName.Equals(MonthItems[i].GradeName))
                    {
                        Data[j].Add(new DataItem { Category = MonthItems[i].stationname, Value = MonthItems[i].Amount, Label = MonthItems[i].GradeName });
                    }
                }
            }

            for (int i = 0; i < MonthItems.Count; i++)
            {
                for (int j = 0; j < FuelStationsList.Count; j++)
                {
                    // Rows are matched to stations by id, and each matching station's bucket
                    // receives the row's amount.
                    if (FuelStationsList[j].StationID.Equals(MonthItems[i].stationid))
                    {
                        DataOfStation[j].Add(MonthItems[i].Amount);
                    }
                }
            }
            for (int i = 0; i < Data.Count; i++)
            {
                    // Each series binds DataItem.Category to the category axis and Value to the
                    // value axis, and is named after its grade.
                    Series.Add(new BarSeries
                    {
                        CategoryBinding = new PropertyNameDataPointBinding("Category"),
                        ValueBinding = new PropertyNameDataPointBinding("Value"),
                        DisplayName = GradeItems[i].GradeName
                    });
                Series[i].ItemsSource = Data[i];
                // Stack mode piles the grades on top of one another within each station's bar.
                Series[i].CombineMode = ChartSeriesCombineMode.Stack;
            }
            // For example, station A with amounts 120 and 80 and station B with 150 give a
            // ValueList of 200 and 150, so Maximum is 200. That equals the height of A's stacked
            // bar when each row falls into exactly one grade.
            decimal value = 0;
            for (int i = 0; i < DataOfStation.Count; i++)
            {
                for(int j = 0; j < DataOfStation[i].Count; j++)
                {
                    value += DataOfStation[i][j];
                }
                ValueList.Add(value);
                value = 0;
            }
            Maximum = ValueList.Max();
        }
    }
}
