/*
 * Builds the data for a weekly sales chart with one stacked bar series per fuel grade. A load
 * clears every collection, fetches the user's stations, fetches week sale rows up to today, and
 * fetches the grade list. It then buckets each row by grade into Data for the series and by
 * station into DataOfStation. The per-station sums set Maximum. The two public commands share
 * LoadItemsAsync but keep separate busy flags, so a first load and a pull-to-refresh are each
 * guarded against re-entry.
 */
using PriteTra.Models.FuelStations;
using PriteTra.Models.SaleComparison;
using PriteTra.Models.StationDetail.Cash;
using PriteTra.Services.FuelStations;
using PriteTra.Services.SaleComparison.Grade;
using PriteTra.Services.SaleComparison.Week;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Telerik.XamarinForms.Chart;
using Xamarin.Forms;

namespace PriteTra.ViewModels.SaleComparison.Week
{
    public class WeekViewModel : BaseViewModel
    {
        IFuelStationsService fuelStationsService;
        IWeekService weekService;
        IGradeService gradeService;
        public ObservableCollection<FuelStationsItem> FuelStationsList { get; set; }
        public ObservableCollection<SaleComparisonItem> WeekItems { get; set; }
        public ObservableCollection<GradeItem> GradeItems { get; set; }
        /// <summary>
        /// Holds one list per grade, in the same order as GradeItems, so Data[i] feeds Series[i].
        /// </summary>
        public List<ObservableCollection<DataItem>> Data { get; set; }
        /// <summary>
        /// Holds one list of amounts per station, in FuelStationsList order; it is summed into
        /// ValueList.
        /// </summary>
        public List<ObservableCollection<decimal>> DataOfStation { get; set; }
        public ObservableCollection<BarSeries> Series { get; set; }
        public List<decimal> ValueList { get; set; }

        bool isEnabled = false;
        public bool IsEnabled
        {
            get { return isEnabled; }
            set { SetProperty(ref isEnabled, value); }
        }

        bool isRefreshBusy = false;
        public bool IsRefreshBusy
        {
            get { return isRefreshBusy; }
            set { SetProperty(ref isRefreshBusy, value); }
        }

        decimal maximum = 0;
        public decimal Maximum
        {
            get { return maximum; }
            set { SetProperty(ref maximum, value); }
        }

        public WeekViewModel()
        {
            fuelStationsService = DependencyService.Get<IFuelStationsService>();
            weekService = DependencyService.Get<IWeekService>();
            gradeService = DependencyService.Get<IGradeService>();
            FuelStationsList = new ObservableCollection<FuelStationsItem>();
            WeekItems = new ObservableCollection<SaleComparisonItem>();
            GradeItems = new ObservableCollection<GradeItem>();
            Data = new List<ObservableCollection<DataItem>>();
            DataOfStation = new List<ObservableCollection<decimal>>();
            Series = new ObservableCollection<BarSeries>();
            ValueList = new List<decimal>();
        }

        /// <summary>
        /// Used for the first load; enables the page once it finishes, even on failure or with no
        /// connection.
        /// </summary>
        public async Task ExecuteLoadItemsCommand()
        {
            // Drops a second call while a load is still running; the flag is cleared on every path
            // below.
            if (IsBusy)
                return;

            IsBusy = true;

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

            // These are set again because the finally block runs only if ExecuteIfConnected
            // actually invokes the action.
            IsBusy = false;
            IsEnabled = true;
        }

        /// <summary>
        /// This is a pull-to-refresh load; it uses IsRefreshBusy so it does not disturb IsBusy or
        /// IsEnabled.
        /// </summary>
        public async Task ExecuteRefreshLoadItemsCommand()
        {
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

            IsRefreshBusy = false;
        }

        async Task LoadItemsAsync()
        {
            // Everything is rebuilt from scratch, so the index alignment between the grade and
            // station lists below starts fresh on each load.
            FuelStationsList.Clear();
            WeekItems.Clear();
            GradeItems.Clear();
            Data.Clear();
            DataOfStation.Clear();
            Series.Clear();
            ValueList.Clear();

            JObject _par = new JObject();
            _par.Add("userid", App.UserID);

            var stations = await fuelStationsService.PostTaskAsync(_par);
            foreach (var item in stations)
            {
                FuelStationsList.Add(item);
            }

            // The same JObject is reused, so the week request sends both userid and ToDate.
            _par.Add("ToDate", DateTime.Now.ToString("yyyy-MM-dd"));
            var weekItems = await weekService.PostTaskAsync(_par);
            var grades = await gradeService.GetTaskAsync();
            foreach (var week in weekItems)
            {
                WeekItems.Add(week);
            }
            foreach (var grade in grades)
            {
                GradeItems.Add(grade);
            }

            for (int i = 0; i < GradeItems.Count; i++)
            {
                Data.Add(new ObservableCollection<DataItem>());
            }
            for (int i = 0; i < FuelStationsList.Count; i++)
            {
                DataOfStation.Add(new ObservableCollection<decimal>());
            }

            // The comparison is exact and case-sensitive. A row whose grade matches no grade item
            // is dropped, and a row matching two grade entries with the same name is added to
            // both.
            for (int i = 0; i < WeekItems.Count; i++)
            {
                for (int j = 0; j < GradeItems.Count; j++)
                {
                    if (GradeItems[j].GradeName.Equals(WeekItems[i].GradeName))
                    {
                        Data[j].Add(new DataItem { Category = WeekItems[i].stationname, Value = WeekItems[i].Amount, Label = WeekItems[i].GradeName });
                    }
                }
            }

            // Rows are grouped by station id, not by name. With stations A and B, a row for B with
            // amount 50 lands in DataOfStation[1].
            for (int i = 0; i < WeekItems.Count; i++)
            {
                for (int j = 0; j < FuelStationsList.Count; j++)
                {
                    if (FuelStationsList[j].StationID.Equals(WeekItems[i].stationid))
                    {
                        DataOfStation[j].Add(WeekItems[i].Amount);
                    }
                }
            }

            for (int i = 0; i < Data.Count; i++)
            {
                Series.Add(new BarSeries
                {
                    CategoryBinding = new PropertyNameDataPointBinding(nameof(DataItem.Category)),
                    ValueBinding = new PropertyNameDataPointBinding(nameof(DataItem.Value)),
                    DisplayName = GradeItems[i].GradeName
                });
                // Series was cleared at the start, so index i is the series just added for grade
                // i.
                Series[i].ItemsSource = Data[i];
                Series[i].CombineMode = ChartSeriesCombineMode.Stack;
            }

            // For example, a station with rows of 120 and 80 adds 200 to ValueList, and value is
            // reset before the next station.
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

            // With no stations, ValueList is empty and Max throws InvalidOperationException, which
            // the commands' empty catch swallows, leaving Maximum at its previous value.
            Maximum = ValueList.Max();
        }
    }
}
