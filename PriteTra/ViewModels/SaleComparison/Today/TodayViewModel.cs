/*
 * Builds the data for today's sales chart that compares stations, drawing one stacked bar series
 * per fuel grade. LoadItemsAsync requests the user's stations, today's sale rows and the grade
 * list. It sorts each row's amount into a grade bucket for the chart and a station bucket for
 * totals, then stores the largest station total in Maximum. ExecuteLoadItemsCommand and
 * ExecuteRefreshLoadItemsCommand call the same load behind separate flags, IsBusy and
 * IsRefreshBusy, and only the first sets IsEnabled. Every collection is cleared at the start of a
 * load, so repeated calls do not accumulate old data.
 */
using PriteTra.Models.FuelStations;
using PriteTra.Models.SaleComparison;
using PriteTra.Models.StationDetail.Cash;
using PriteTra.Services.FuelStations;
using PriteTra.Services.SaleComparison.Grade;
using PriteTra.Services.SaleComparison.Today;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Telerik.XamarinForms.Chart;
using Xamarin.Forms;

namespace PriteTra.ViewModels.SaleComparison.Today
{
    public class TodayViewModel : BaseViewModel
    {
        private IFuelStationsService fuelStationsService;
        private ITodayService todayService;
        private IGradeService gradeService;
        /// <summary>
        /// Stays false until the first load attempt finishes, whether or not that attempt
        /// succeeded, and then becomes true.
        /// </summary>
        private bool isEnabled;
        private bool isRefreshBusy;
        /// <summary>
        /// Largest sum of a single station's amounts from the most recent load.
        /// </summary>
        private decimal maximum;
        public ObservableCollection<SaleComparisonItem> TodayItems { get; set; }    
        public ObservableCollection<FuelStationsItem> FuelStationsList { get; set; }
        public ObservableCollection<GradeItem> GradeItems { get; set; }
        /// <summary>
        /// Contains a collection for each grade, indexed as GradeItems is; Series[i] takes Data[i]
        /// as its items source.
        /// </summary>
        public List<ObservableCollection<DataItem>> Data { get; set; }
        /// <summary>
        /// Contains the amounts for each station, indexed as FuelStationsList is, and is read only
        /// to fill ValueList.
        /// </summary>
        public List<ObservableCollection<decimal>> DataOfStation { get; set; }
        public ObservableCollection<BarSeries> Series { get; set; }
        /// <summary>
        /// Station totals, in the same order as FuelStationsList.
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
        public TodayViewModel()
        {
            fuelStationsService = DependencyService.Get<IFuelStationsService>();
            todayService = DependencyService.Get<ITodayService>();
            gradeService = DependencyService.Get<IGradeService>();
            FuelStationsList = new ObservableCollection<FuelStationsItem>();
            TodayItems = new ObservableCollection<SaleComparisonItem>();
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
            // The body runs only when App.ExecuteIfConnected lets it; IsBusy is cleared and
            // IsEnabled set again afterwards so both also happen when the body is skipped.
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
            // The refresh path checks IsRefreshBusy rather than IsBusy, so the two flags are
            // tracked separately.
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
            // Cleared once more after the await, so the refresh flag resets even when the
            // connected body is skipped.
            IsRefreshBusy = false;
        }
        private async Task LoadItemsAsync()
        {
            FuelStationsList.Clear();
            TodayItems.Clear();
            GradeItems.Clear();
            Data.Clear();
            DataOfStation.Clear();
            Series.Clear();
            ValueList.Clear();
            // The request object is shared: userid alone goes to the stations call, and today is
            // added afterwards for the sale-row request.
            JObject _par = new JObject();
            _par.Add("userid", App.UserID);
            var fuelStations = await fuelStationsService.PostTaskAsync(_par);
            foreach (var item in fuelStations)
            {
                FuelStationsList.Add(item);
            }
            // The date is today's date written as a four-digit year, a two-digit month and a
            // two-digit day, separated by hyphens.
            _par.Add("today", DateTime.Now.ToString("yyyy-MM-dd"));
            var todayItems = await todayService.PostTaskAsync(_par);
            // The grade list is requested with no parameters, so it is the same whatever the user
            // or date.
            var gradeItems = await gradeService.GetTaskAsync();
            foreach (var item in todayItems)
            {
                TodayItems.Add(item);
            }
            foreach (var item in gradeItems)
            {
                GradeItems.Add(item);
            }
            // Empty buckets are added first so that index j in Data always means GradeItems[j],
            // even for a grade with no sales today.
            for (int i = 0; i < GradeItems.Count; i++)
            {
                Data.Add(new ObservableCollection<DataItem>());
            }
            for (int i = 0; i < FuelStationsList.Count; i++)
            {
                DataOfStation.Add(new ObservableCollection<decimal>());
            }
            for (int i = 0; i < TodayItems.Count; i++)
            {
                for (int j = 0; j < GradeItems.Count; j++)
                {
                    // A row goes into a grade's bucket only when the grade names are equal. Rows
                    // with an unknown grade are left out of the chart, and a duplicated grade name
                    // receives the row once per copy. For example, station B selling 60 of grade Y
                    // yields a DataItem with Category B and Value 60 under Y.
                    if (GradeItems[j].GradeName.Equals(TodayItems[i].GradeName))
                    {
                        Data[j].Add(new DataItem { Category = TodayItems[i].stationname, Value = TodayItems[i].Amount, Label = TodayItems[i].GradeName });
                    }
                }
            }
            for (int i = 0; i < TodayItems.Count; i++)
            {
                for (int j = 0; j < FuelStationsList.Count; j++)
                {
                    // Rows are linked to stations through the station id, and every station whose
                    // id matches receives the amount.
                    if (FuelStationsList[j].StationID.Equals(TodayItems[i].stationid))
                    {
                        DataOfStation[j].Add(TodayItems[i].Amount);
                    }
                }
            }
            for (int i = 0; i < Data.Count; i++)
            {
                // Each series reads Category and Value from its DataItems by property name and is
                // labelled with the grade name.
                Series.Add(new BarSeries
                {
                    CategoryBinding = new PropertyNameDataPointBinding("Category"),
                    ValueBinding = new PropertyNameDataPointBinding("Value"),
                    DisplayName = GradeItems[i].GradeName
                });
                Series[i].ItemsSource = Data[i];
                // Stack mode places each grade's amount on top of the others within the same
                // station's bar.
                Series[i].CombineMode = ChartSeriesCombineMode.Stack;
            }
            // For example, station A selling 40 and 60 and station B selling 90 produce a
            // ValueList of 100 and 90, so Maximum becomes 100, the height of A's bar when every
            // row belongs to one grade.
            decimal value = 0;
            for (int i = 0; i < DataOfStation.Count; i++)
            {
                for (int j = 0; j < DataOfStation[i].Count; j++)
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
