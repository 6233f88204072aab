/*
 * Loads the sale rows for the station and transaction date held on App into SaleList. The
 * constructor fires the load immediately through LoadItemsCommand without waiting for it. The list
 * is cleared and refilled inside the connected action. Errors are swallowed and IsBusy is cleared
 * whether or not the action ran.
 */
using PriteTra.Models.StationDetail.Sale;
using PriteTra.Services.StationDetail.Sale;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace PriteTra.ViewModels.StationDetail.Sale
{
    public class SaleViewModel : BaseViewModel
    {
        ISaleService saleService;
        public ObservableCollection<SaleItem> SaleList { get; set; }
        public Command LoadItemsCommand { get; set; }

        public SaleViewModel()
        {
            saleService = DependencyService.Get<ISaleService>();
            SaleList = new ObservableCollection<SaleItem>();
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
                SaleList.Clear();

                JObject _par = new JObject();
                _par.Add("StationID", App.StationID);
                // Convert.ToDateTime parses with the current culture, and the service receives the
                // date as yyyy-MM-dd.
                _par.Add("DailyTransactionDate", Convert.ToDateTime(App.DailyTransactionDate).ToString("yyyy-MM-dd"));

                var items = await saleService.PostTaskAsync(_par);
                foreach (var item in items)
                {
                    SaleList.Add(item);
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
