/*
 * Drives the profit-and-loss screen in two steps. First it fills FuelStationsList for the current
 * user so that a station picker can be shown. Then, for the station at SelectedIndex, it fetches
 * this month's income, expense and profit-and-loss rows and exposes the first row's totals as
 * display properties. ExecuteLoadAllItemsCommand, run through LoadItemsCommand, has to finish
 * before ExecuteLoadListItemsCommand, which indexes FuelStationsList. Both methods share IsBusy,
 * so a call made while the other is still running returns at once.
 */
using PriteTra.Models.FuelStations;
using PriteTra.Models.ProfitAndLoss;
using PriteTra.Services.FuelStations;
using PriteTra.Services.ProfitAndLoss;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace PriteTra.ViewModels.ProfitAndLoss
{
    public class ProfitAndLossViewModel : BaseViewModel
    {
        public ObservableCollection<ProfitAndLossItem> ProfitAndLossList { get; set; }
        private IProfitAndLossService profitAndLossService;
        private IFuelStationsService fuelStationsService;
        public ObservableCollection<FuelStationsItem> FuelStationsList { get; set; }
        public Command LoadItemsCommand { get; set; }
        /// <summary>
        /// IncomeData and ExpenseData hold the income and expense rows for the selected station and
        /// month, and both are emptied at the start of each list load.
        /// </summary>
        public ObservableCollection<IncomeItem> IncomeData { get; set; }
        public ObservableCollection<ExpenseItem> ExpenseData { get; set; }
        /// <summary>
        /// Set to true in a finally block after the station load, so the picker is shown even when
        /// that request throws or returns nothing.
        /// </summary>
        private bool pickerVisible;
        public bool PickerVisible
        {
            get
            {
                return pickerVisible;
            }
            set
            {
                SetProperty(ref pickerVisible, value);
            }
        }
        /// <summary>
        /// True only when the profit-and-loss service returned at least one row for the selected
        /// station.
        /// </summary>
        private bool listVisible;
        public bool ListVisible
        {
            get
            {
                return listVisible;
            }
            set
            {
                SetProperty(ref listVisible, value);
            }
        }
        /// <summary>
        /// Copied from the station at SelectedIndex at the start of each list load, then sent as
        /// the "StationID" request field.
        /// </summary>
        private string stationID = "";
        public string StationID
        {
            get
            {
                return stationID;
            }
            set
            {
                SetProperty(ref stationID, value);
            }
        }
        /// <summary>
        /// Index into FuelStationsList that ExecuteLoadListItemsCommand reads, so it has to point
        /// at a station that is already loaded.
        /// </summary>
        private int selectedIndex;
        public int SelectedIndex
        {
            get
            {
                return selectedIndex;
            }
            set
            {
                SetProperty(ref selectedIndex, value);
            }
        }
        /// <summary>
        /// Income, Expense, Cost and Profit keep the strings the service returns, and each shows
        /// "0" until a station has been loaded.
        /// </summary>
        private string income = "0";
        public string Income
        {
            get
            {
                return income;
            }
            set
            {
                SetProperty(ref income, value);
            }
        }
        private string expense = "0";
        public string Expense
        {
            get
            {
                return expense;
            }
            set
            {
                SetProperty(ref expense, value);
            }
        }
        private string cost = "0";
        public string Cost
        {
            get
            {
                return cost;
            }
            set
            {
                SetProperty(ref cost, value);
            }
        }
        private string profit = "0";
        public string Profit
        {
            get
            {
                return profit;
            }
            set
            {
                SetProperty(ref profit, value);
            }
        }
        /// <summary>
        /// Kept as a decimal so that it can be compared with zero when choosing the profit or loss
        /// styling.
        /// </summary>
        private decimal percentage;
        public decimal Percentage
        {
            get
            {
                return percentage;
            }
            set
            {
                SetProperty(ref percentage, value);
            }
        }
        /// <summary>
        /// Starts out white and is set to green or red after each list load.
        /// </summary>
        private Color isProfitColor = Color.FromHex("#FFFFFF");
        public Color IsProfitColor
        {
            get
            {
                return isProfitColor;
            }
            set
            {
                SetProperty(ref isProfitColor, value);
            }
        }
        private string iconPath = "";
        public string IconPath
        {
            get
            {
                return iconPath;
            }
            set
            {
                SetProperty(ref iconPath, value);
            }
        }
        private Color pickerColor = Color.FromHex("#FFFFFF");
        public Color PickerColor
        {
            get
            {
                return pickerColor;
            }
            set
            {
                SetProperty(ref pickerColor, value);
            }
        }
        public ProfitAndLossViewModel()
        {
            // Both services are looked up once from the DependencyService, so implementations must
            // be registered before construction.
            profitAndLossService = DependencyService.Get<IProfitAndLossService>();
            fuelStationsService = DependencyService.Get<IFuelStationsService>();            
            FuelStationsList = new ObservableCollection<FuelStationsItem>();
            ProfitAndLossList = new ObservableCollection<ProfitAndLossItem>();
            IncomeData = new ObservableCollection<IncomeItem>();
            ExpenseData = new ObservableCollection<ExpenseItem>();
            // LoadItemsCommand loads only the station list; the per-station figures come from
            // ExecuteLoadListItemsCommand.
            LoadItemsCommand = new Command(async () => await ExecuteLoadAllItemsCommand());
        }
        private async Task ExecuteLoadAllItemsCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;
            await App.ExecuteIfConnected(async () =>
            {
                try
                {
                    // The list is cleared before the request, so a reload replaces the stations
                    // instead of adding to them.
                    FuelStationsList.Clear();
                    JObject _par = new JObject();
                    // The request body carries only the user id, and App.UserID is read at the
                    // time of the call.
                    _par.Add("userid", App.UserID);
                    var items = await fuelStationsService.PostTaskAsync(_par);
                    foreach (var item in items)
                    {
                        FuelStationsList.Add(item);
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    IsBusy = false;
                    PickerVisible = true;
                }
            });
            // IsBusy is cleared again here, so it returns to false even when ExecuteIfConnected
            // skips the body.
            IsBusy = false;
        }
        public async Task ExecuteLoadListItemsCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;
            await App.ExecuteIfConnected(async () =>
            {
                try
                {
                    // This read happens inside the try, so an index outside FuelStationsList ends
                    // the load through the catch before any collection is touched.
                    StationID = FuelStationsList[SelectedIndex].StationID;
                    // All three collections are emptied before the requests so that rows from a
                    // previously selected station do not remain.
                    ProfitAndLossList.Clear();
                    IncomeData.Clear();
                    ExpenseData.Clear();
                    JObject _par = new JObject();
                    _par.Add("StationID", StationID);
                    // The month is the current month written as a four-digit year, a hyphen and a
                    // two-digit month. The same request object is sent to all three service calls.
                    _par.Add("month", DateTime.Now.ToString("yyyy-MM"));
                    // The three requests run one after another, and no collection is filled until
                    // all three have returned.
                    var incomeItems = await profitAndLossService.GetIncome(_par);
                    var expenseItems = await profitAndLossService.GetExpense(_par);
                    var items = await profitAndLossService.PostTaskAsync(_par);
                    foreach (var item in items)
                    {
                        ProfitAndLossList.Add(item);
                    }
                    foreach(var item in incomeItems)
                    {
                        IncomeData.Add(item);
                    }
                    foreach (var item in expenseItems)
                    {
                        ExpenseData.Add(item);
                    }
                    if (ProfitAndLossList.Count == 0)
                    {
                        ListVisible = false;
                    }
                    else
                    {
                        ListVisible = true;
                    }
                    // The summary totals come from the first row only; any further rows are kept
                    // only in ProfitAndLossList.
                    Income = ProfitAndLossList[0].IncomeAmount;
                    Expense = ProfitAndLossList[0].ExpenseAmount;
                    Cost = ProfitAndLossList[0].CostofGoodAmount;
                    Profit = ProfitAndLossList[0].currentProfit;
                    Percentage = ProfitAndLossList[0].percentage;
                    // Zero counts as a loss. For example, a Percentage of 0 gives red and
                    // loss_white.png, while 0.5 gives green and profit_white.png.
                    if (Percentage > 0)
                    {
                        IsProfitColor = Color.FromHex("#008000");
                        IconPath = "profit_white.png";
                    }
                    else
                    {
                        IsProfitColor = Color.FromHex("#FF0000");
                        IconPath = "loss_white.png";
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
            // IsBusy is cleared again here as well, so the flag resets whether or not the body
            // ran.
            IsBusy = false;
        }
    }
}
