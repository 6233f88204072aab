/*
 * Loads the cash breakdown for the station and transaction date held on App and turns it into
 * chart points. The constructor starts the load at once through LoadItemsCommand. The load posts
 * StationID and the date to the cash service, copies the results into CashItemList and then maps
 * every entry of that list into CashList. IsShow flips to true once the load attempt finishes.
 */
using PriteTra.Models.StationDetail.Cash;
using PriteTra.Services.StationDetail.Cash;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace PriteTra.ViewModels.StationDetail.Cash
{
    public class CashViewModel : BaseViewModel
    {
        ICashService cashService;
        public ObservableCollection<CashItem> CashItemList { get; set; }
        public Command LoadItemsCommand { get; set; }
        public ObservableCollection<DataItem> CashList { get; set; }
        CultureInfo culture;
        bool isShow = false;
        public bool IsShow
        {
            get { return isShow; }
            set { SetProperty(ref isShow, value); }
        }

        public CashViewModel()
        {
            cashService = DependencyService.Get<ICashService>();
            CashItemList = new ObservableCollection<CashItem>();
            CashList = new ObservableCollection<DataItem>();
            culture = CultureInfo.CreateSpecificCulture("en-US");
            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
			// Execute runs the async lambda without awaiting it, so the constructor returns before
			// any data arrives.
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
                CashList.Clear();

                JObject _par = new JObject();
                _par.Add("StationID", App.StationID);
                // The stored date string is parsed with the current culture and sent as
                // yyyy-MM-dd.
                _par.Add("DailyTransactionDate", Convert.ToDateTime(App.DailyTransactionDate).ToString("yyyy-MM-dd"));

                var items = await cashService.PostTaskAsync(_par);
                foreach (var item in items)
                {
                    CashItemList.Add(item);
                }

                for (int i = 0; i < CashItemList.Count; i++)
                {
                    // For example, Type "Card" and Amount 1500 give Category "Card", Value 1500
                    // and Label "Card - 1500 Ks".
                    CashList.Add(new DataItem { Category = CashItemList[i].Type, Value = Convert.ToDecimal(CashItemList[i].Amount),
                        Label= CashItemList[i].Type + " - " + CashItemList[i].Amount + " Ks"
                    });
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                IsBusy = false;
                // IsShow becomes true only if the action ran, while IsBusy is also reset after the
                // call below.
                IsShow = true;
            }
			});

			IsBusy = false;
		}
    }
}
