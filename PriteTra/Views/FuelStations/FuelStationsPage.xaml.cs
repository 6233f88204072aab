/*
 * Lists fuel stations from FuelStationsViewModel, filters them by station name as the user types,
 * and opens a StationDetailPage when one is tapped. The constructor builds every view once; the
 * navigation bar's title view is a single horizontal stack whose children are swapped between a
 * title-and-search-icon pair and a back-icon-and-search-bar pair. OnAppearing loads items only on
 * the first appearance, and recolors the title and search bar on every appearance according to
 * platform and theme. Pull-to-refresh runs a command that awaits the view model's refresh and then
 * ends the list's refreshing state.
 */
using Xamarin.Forms;
using PriteTra.Views.StationDetail;
using PriteTra.ViewModels.FuelStations;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using System.Linq;
using PriteTra.Models.FuelStations;
using System;
using Plugin.CrossPlatformTintedImage.Abstractions;
using PriteTra.Styles;
using System.Threading.Tasks;
using PriteTra.Statics;

namespace PriteTra.Views.FuelStations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FuelStationsPage : ContentPage
    {

        #region Private Class Properties

        /// <summary>
        /// Serves as the page's BindingContext and as the source list that GetList filters.
        /// </summary>
        FuelStationsViewModel fuelStationsViewModel;

        /// <summary>
        /// One StackLayout reused as the title view for both modes; only its children change.
        /// </summary>
        private StackLayout stack;
        private Controls.CustomSearchBar searchBar;
        private Image searchIcon;
        private TintedImage backIcon;
        private Label titleLabel;

        /// <summary>
        /// True after construction; OnAppearing clears it so items load once and are not reloaded
        /// when returning from the detail page.
        /// </summary>
        bool IsLoad;

        private Command LoadRefreshItemsCommand { get; set; }

        #endregion

        #region Public Constructor

        public FuelStationsPage()
        {
            InitializeComponent();
            BindingContext = fuelStationsViewModel = new FuelStationsViewModel();

            // Command.Execute does not await this lambda, so callers of Execute return before the
            // refresh finishes.
            LoadRefreshItemsCommand = new Command(async () => await ExecuteRefreshLoadItemsCommand());

            CreateAllLayout();

            this.IsLoad = true;
        }

        #endregion

        #region Private Custom Methods

        /// <summary>
        /// Function to create all layouts
        /// </summary>
        private void CreateAllLayout()
        {
            // Order matters: the stack must exist before CreateSearchToolbar adds to it, and the
            // title label and search icon must exist before they are added; the back icon and
            // search bar are built now but shown only in search mode.
            CreateStackLayout();
            CreateSearchBar();

            CreateTitleLabel();
            CreateSearchIcon();
            CreateBackIcon();

            CreateSearchToolbar();
        }

        /// <summary>
        /// Function to create Stack layout
        /// </summary>
        private void CreateStackLayout()
        {
            this.stack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };

            stack.BackgroundColor = Color.Transparent;
        }

        /// <summary>
        /// Function to create backIcon
        /// </summary>
        private void CreateBackIcon()
        {
            backIcon = new TintedImage();
            backIcon.Source = "back.png";
            backIcon.TintColor = Color.FromHex("#3b82d3");
            var backTap = new TapGestureRecognizer();
            // Tapping the back icon leaves search mode through RemoveItem_Clicked.
            backTap.Tapped += RemoveItem_Clicked;
            backIcon.GestureRecognizers.Add(backTap);
            backIcon.BackgroundColor = Color.Transparent;

            backIcon.Margin = new Thickness(5, 0, 5, 0);
            backIcon.WidthRequest = 15;
            backIcon.HeightRequest = 15;

            backIcon.HorizontalOptions = LayoutOptions.Start;
        }

        /// <summary>
        /// Function to create search icon
        /// </summary>
        private void CreateSearchIcon()
        {
            searchIcon = new Image();
            searchIcon.Source = "search_new.png";
            searchIcon.BackgroundColor = Color.Transparent;
            searchIcon.WidthRequest = 25;
            searchIcon.HeightRequest = 25;
            searchIcon.Margin = new Thickness(5, 0, 15, 0);
            var searchTap = new TapGestureRecognizer();
            // Tapping the search icon switches the title view into search mode.
            searchTap.Tapped += ToolbarItem_Clicked;
            searchIcon.GestureRecognizers.Add(searchTap);

            searchIcon.HorizontalOptions = LayoutOptions.End;
        }

        /// <summary>
        /// Function to create search bar
        /// </summary>
        private void CreateSearchBar()
        {
            this.searchBar = new Controls.CustomSearchBar
            {
                Placeholder = "Search...",
                PlaceholderColor = Color.FromHex("#9c9c9c"),
            };

            searchBar.Margin = Thicknesses.Empty;

            // Seven eighths of the screen width minus 20; with a ScreenWidth of 400 this gives 300
            // + 50 - 20 = 330.
            var width = ((App.ScreenWidth / 4) * 3) + ((App.ScreenWidth / 4) / 2) - 20;
            searchBar.WidthRequest = width;
            searchBar.HorizontalOptions = LayoutOptions.Fill;
            if (Device.RuntimePlatform == Device.iOS)
            {
                searchBar.HeightRequest = 30;
            }
            else
            {
                // On every platform except iOS the bar is taller and its cancel button is tinted
                // to match the back icon.
                searchBar.HeightRequest = 40;
                searchBar.CancelButtonColor = Color.FromHex("#3b82d3");
            }

            searchBar.TextChanged += SearchBar_TextChanged;

        }

        /// <summary>
        /// Function to create title label
        /// </summary>
        private void CreateTitleLabel()
        {
            titleLabel = new Label
            {
                Text = "Fuel Stations",
            };

            if (Device.RuntimePlatform == Device.iOS)
            {
                titleLabel.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));

                titleLabel.FontFamily = "Poppins_Bold.ttf#Poppins_Bold";
                titleLabel.FontAttributes = FontAttributes.Bold;
                titleLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
                titleLabel.Margin = new Thickness(14, 0 , 0, 0);
                titleLabel.HorizontalTextAlignment = TextAlignment.Center;
                titleLabel.VerticalOptions = LayoutOptions.Center;
            }
            else
            {
                titleLabel.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
                titleLabel.Margin = new Thickness(4, 0, 0, 0);
                titleLabel.FontFamily = "Poppins_Bold.ttf#Poppins_Bold";
                titleLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
            }

        }

        /// <summary>
        /// Function to create search toolbar to navigation bar
        /// </summary>
        private void CreateSearchToolbar()
        {
            // Initial title view: title label first, search icon after it.
            this.stack.Children.Add(titleLabel);
            this.stack.Children.Add(searchIcon);
            this.Title = "Fuel Stations";

            NavigationPage.SetTitleView(this, stack);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Handle list item event when user taps on it.
        /// </summary>
        async void Handle_ItemTapped(object sender, SelectedItemChangedEventArgs e)
		{
			// The type check skips null selections, including the one raised when the selection is
			// cleared below.
			if (e.SelectedItem is FuelStationsItem item)
			{
				// The chosen station is handed over through static App properties rather than
				// through the page constructor.
				App.StationID = item.StationID;
                App.DetailTitle = item.StationName;
                
                await Navigation.PushAsync(new StationDetailPage());

				// Clearing the selection lets the same station be tapped again after navigating
				// back.
				fuelListView.SelectedItem = null;
			}
		}

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Overwritten with the current local time on every appearance, not only the first.
            App.DailyTransactionDate = System.DateTime.Now.ToString();


            // Runs the initial load only on the first appearance; the flag is cleared first.
            if (this.IsLoad)
            {
                this.IsLoad = false;
                fuelStationsViewModel.LoadItemsCommand.Execute(null);
            }

            // Colors are reapplied on each appearance so a theme change shows when the page
            // returns; only the light search bar background differs by platform, light grey on
            // Android and white elsewhere.
            if (Device.RuntimePlatform == Device.Android)
            {
                if (ThemeManager.CurrentTheme() == ThemeManager.Themes.Light)
                {
                    titleLabel.TextColor = Color.Black;
                    searchBar.BackgroundColor = Color.FromHex("#f2f3f5");
                    searchBar.TextColor = Color.Black;
                }
                else
                {
                    titleLabel.TextColor = Color.White;
                    searchBar.BackgroundColor = Color.Transparent;
                    searchBar.TextColor = Color.White;
                }
            }
            else
            {
                if (ThemeManager.CurrentTheme() == ThemeManager.Themes.Light)
                {
                    titleLabel.TextColor = Color.Black;
                    searchBar.BackgroundColor = Color.White;
                    searchBar.TextColor = Color.Black;
                }
                else
                {
                    titleLabel.TextColor = Color.White;
                    searchBar.BackgroundColor = Color.Transparent;
                    searchBar.TextColor = Color.White;
                }
            }
        }

        /// <summary>
        /// Function to handle toolbar search icon clicked event
        /// </summary>
        void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            // Replaces the title and search icon with the back icon and search bar in the same
            // stack.
            stack.Children.Clear();

            this.stack.Children.Add(backIcon);
            this.stack.Children.Add(searchBar);

            // Re-sets the title view so the navigation bar shows the swapped children.
            NavigationPage.SetTitleView(this, this.stack);
        }

        /// <summary>
        /// Function to handle toolbar backspace close icon clicked event event
        /// </summary>
        void RemoveItem_Clicked(object sender, EventArgs e)
        {
            stack.Children.Clear();
            this.stack.Children.Add(titleLabel);
            this.stack.Children.Add(searchIcon);

            // If the bar held text, clearing it raises TextChanged with an empty value, which
            // restores the full list through GetList.
            this.searchBar.Text = string.Empty;

            this.Title = "Fuel Stations";

            NavigationPage.SetTitleView(this, stack);
        }

        /// <summary>
        /// Function to handle search bar text changed event
        /// </summary>
        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Lowercased here and compared with lowercased station names in GetList, making the
            // match case-insensitive.
            var newTextValue = e.NewTextValue.ToLower();

            fuelListView.ItemsSource = GetList(newTextValue);
        }

        /// <summary>
        /// Get filter items from the list based on search filter text.
        /// </summary>
        /// <param name="searchText">Search text.</param>
        private List<FuelStationsItem> GetList(string searchText = null)
        {
            // Starts from the view model's full list on every call, so each search filters all
            // stations rather than the previous result.
            var list = fuelStationsViewModel.FuelStationsList.ToList();

            // Null or empty search text returns every station unfiltered.
            if (string.IsNullOrEmpty(searchText))
                return list;

            // Substring match anywhere in the name: the text "road" keeps a station named "North
            // Road Station".
            return list.Where(item => item.StationName.ToLower().Contains(searchText)).ToList();
        }

        /// <summary>
        /// Function to refresh the list data.
        /// </summary>
        private async Task ExecuteRefreshLoadItemsCommand()
        {
           // Awaited so the refresh indicator stops only after the view model has finished
           // reloading.
           await fuelStationsViewModel.ExecuteRefreshLoadItemsCommand();
            fuelListView.EndRefresh();
        }



        void fuelListView_Refreshing(object sender, System.EventArgs e)
        {
            // Pull-to-refresh handler; starts the refresh command, which ends the list's
            // refreshing state when done.
            LoadRefreshItemsCommand.Execute(null);
        }
        #endregion
    }
}
