/*
 * Builds a tabbed home screen for one user and trims it to the menus that user is given. The
 * constructor creates a HomeViewModel, makes it the binding context and queues a command that
 * loads the menu list. Each of three fixed tabs whose menu name is not in that list is then
 * removed. OnAppearing separately sets the status bar style from the theme read when the page was
 * created.
 */
using PriteTra.Models.Home;
using PriteTra.Styles;
using PriteTra.ViewModels.Home;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static PriteTra.Styles.ThemeManager;
using static Xamarin.Forms.PlatformConfiguration.AndroidSpecific.TabbedPage;

namespace PriteTra.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : TabbedPage
    {
        List<HomeMenuItem> fullmenuList { get; set; }

        private HomeViewModel homeViewModel;

        private Command LoadCommand { get; set; }

        private Themes theme = ThemeManager.CurrentTheme();

        private bool Load;

        /// <summary>
        /// Each remove flag starts true, so a tab is dropped unless a matching menu entry clears
        /// its flag.
        /// </summary>
        private bool stationsRemove = true;

        private bool saleComparisonRemove = true;

        private bool profitAndlossRemove = true;

        public HomePage(string userid)
        {
            InitializeComponent();

            BindingContext = homeViewModel = new HomeViewModel(userid);

            Load = true;

            LoadCommand = new Command(async () => await ExecuteCommand());

            // Queued on the main thread, so loading starts after the constructor returns rather
            // than inside it.
            Device.BeginInvokeOnMainThread(() =>
            {
                LoadCommand.Execute(null);
            });
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();

            Acr.UserDialogs.UserDialogs.Instance.ShowLoading();

            //change the status bar text color based on current theme
            var statusBarStyleManager = DependencyService.Get<Services.IStatusBarStyleManager>();
            // Any theme other than Light or Dark leaves the status bar style unchanged.
            switch (theme)
            {
                case Themes.Light:
                    statusBarStyleManager.SetLightTheme();
                    break;
                case Themes.Dark:
                    statusBarStyleManager.SetDarkTheme();
                    break;
            }

            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
        }


        private async Task ExecuteCommand()
        {
            await homeViewModel.ExecuteLoadItemsCommand();

            foreach (var homemenu in homeViewModel.HomeMenuList)
            {
                // Names are matched exactly and case-sensitively; for a list holding only "Fuel
                // Stations", the sale and profit-and-loss tabs are removed below.
                switch (homemenu.menuName)
                {
                    case "Fuel Stations":
                        stationsRemove = false;
                        break;
                    case "Sale Comparison":
                        saleComparisonRemove = false;
                        break;
                    case "Profit and Loss":
                        profitAndlossRemove = false;
                        break;
                }
            }

            // Removal happens only after the awaited load, so all three tabs stay visible until
            // the menu list arrives.
            if (stationsRemove)
            {
                Children.Remove(stationsPage);
            }

            if (saleComparisonRemove)
            {
                Children.Remove(salePage);
            }

            if (profitAndlossRemove)
            {
                Children.Remove(profitAndLossPage);
            }
        }
    }
}
