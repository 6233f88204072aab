/*
 * Loads the fuel stations for App.UserID and gives each one its last log date and time. The
 * command and ExecuteRefreshLoadItemsCommand each run LoadItemsAsync when connected, behind
 * separate busy flags, and swallow any exception. LoadItemsAsync sends the same userid payload for
 * stations and for log dates, joins the two results by StationID, then copies the stations into
 * FuelStationsAllList.
 */
using System;
using System.Collections.ObjectModel;

using Xamarin.Forms;
using Newtonsoft.Json.Linq;

using PriteTra.Models.FuelStations;
using PriteTra.Services.FuelStations;
using PriteTra.Statics;
using Telerik.XamarinForms.Chart;
using System.Threading.Tasks;

namespace PriteTra.ViewModels.FuelStations
{
    public class FuelStationsViewModel : BaseViewModel
    {
        private IFuelStationsService fuelStationsService;

        public ObservableCollection<FuelStationsItem> FuelStationsList { get; set; }
        public ObservableCollection<FuelStationsItem> FuelStationsAllList { get; set; }

        public Command LoadItemsCommand { get; set; }

        private bool isRefreshBusy;
        public bool IsRefreshBusy
        {
            get { return isRefreshBusy; }
            set
            {
                SetProperty(ref isRefreshBusy, value);
            }
        }

        public FuelStationsViewModel()
        {
            fuelStationsService = DependencyService.Get<IFuelStationsService>();

            FuelStationsList = new ObservableCollection<FuelStationsItem>();
            FuelStationsAllList = new ObservableCollection<FuelStationsItem>();

            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
        }

        async Task ExecuteLoadItemsCommand()
        {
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

                }
            });
            IsBusy = false;
        }

        public async Task ExecuteRefreshLoadItemsCommand()
        {
            // IsRefreshBusy is separate from IsBusy, so this guard blocks only another refresh,
            // not a load started by the command.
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

        private async Task LoadItemsAsync()
        {
            // Both lists are emptied before the requests, so a failed request leaves them empty or
            // partly filled.
            FuelStationsList.Clear();
            FuelStationsAllList.Clear();

            JObject _par = new JObject();
            _par.Add("userid", App.UserID);
            var items = await fuelStationsService.PostTaskAsync(_par);
            var dateItems = await fuelStationsService.PostLogDateTaskAsync(_par);

            foreach (var item in items)
            {
                FuelStationsList.Add(item);
            }

            // For each log entry, every station with the same StationID gets its Date and Time.
            // When two entries share a StationID, the later entry wins, and stations with no entry
            // keep their values. For example, 10 stations and 10 entries make 100 comparisons.
            foreach (var item in dateItems)
            {
                for (int i = 0; i < FuelStationsList.Count; i++)
                {
                    if (FuelStationsList[i].StationID == item.StationID)
                    {
                        FuelStationsList[i].Date = item.LogDatetime.ToLongDateString();
                        FuelStationsList[i].Time = item.LogDatetime.ToShortTimeString();
                    }
                }
            }

            // FuelStationsAllList receives the same item objects as FuelStationsList, so a later
            // change to an item shows in both.
            foreach (var item in FuelStationsList)
                FuelStationsAllList.Add(item);
        }
    }
}
