/*
 * Loads the tank rows for the station and transaction date held on App into TankList. The
 * constructor fires the load immediately through LoadItemsCommand without waiting for it. The list
 * is cleared and refilled inside the connected action. Errors are swallowed and IsBusy is cleared
 * whether or not the action ran.
 */
using PriteTra.Models.StationDetail.Tank;
using PriteTra.Services.StationDetail.Tank;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace PriteTra.ViewModels.StationDetail.Tank
{
    public class TankViewModel : BaseViewModel
    {
        ITankService tankService;
        public ObservableCollection<TankItem> TankList { get; set; }
        public Command LoadItemsCommand { get; set; }

        public TankViewModel()
        {
            tankService = DependencyService.Get<ITankService>();
            TankList = new ObservableCollection<TankItem>();
            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
			LoadItemsCommand.Execute(null);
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
                TankList.Clear();

                JObject _par = new JObject();
                _par.Add("StationID", App.StationID);
                // Convert.ToDateTime parses with the current culture, and the service receives the
                // date as yyyy-MM-dd.
                _par.Add("DailyTransactionDate", Convert.ToDateTime(App.DailyTransactionDate).ToString("yyyy-MM-dd"));

                var items = await tankService.PostTaskAsync(_par);
                foreach (var item in items)
                {
                    TankList.Add(item);
                }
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
    }
}
