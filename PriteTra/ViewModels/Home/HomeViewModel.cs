/*
 * Backs the home screen with a menu loaded for the user, a banner image list and a choice between
 * light and dark themes. The constructor builds the two theme entries and marks the one matching
 * the saved setting. Assigning SelectedTheme marks that entry, applies it through ThemeManager and
 * sets App.IsChangeTheme. The menu and image loaders share IsBusy, so while one runs, the other
 * returns at once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Xamarin.Forms;
using Newtonsoft.Json.Linq;

using PriteTra.Models;
using PriteTra.Models.Home;
using PriteTra.Models.FuelStations;
using PriteTra.Services.FuelStations;
using PriteTra.Services.Home;
using PriteTra.Styles;
using System.Threading.Tasks;

namespace PriteTra.ViewModels.Home
{
    public class HomeViewModel : BaseViewModel
    {
        private IHomeService homeService;
        private IFuelStationsService fuelStationsService;

        public ObservableCollection<FuelStationsItem> FuelStationsList { get; set; }
        public ObservableCollection<HomeMenuItem> HomeMenuList { get; set; }
        public ObservableCollection<HomeImageItem> HomeImageList { get; set; }

        public Command LoadImageCommand { get; set; }

        private List<AppTheme> _themes;
        public List<AppTheme> Themes
        {
            get { return _themes; }
            set
            {
                SetProperty(ref _themes, value);
            }
        }

        private AppTheme _selectedTheme;
        public AppTheme SelectedTheme
        {
            get { return _selectedTheme; }
            set
            {
                // OnThemeSelected runs on every non-null assignment, even when the same theme is
                // set again, so that theme is reapplied.
                SetProperty(ref _selectedTheme, value);

                if (value != null)
                {
                    OnThemeSelected(value);
                }
            }
        }

        private ImageSource homeImage;
        public ImageSource HomeImage
        {
            get { return homeImage; }
            set
            {
                SetProperty(ref homeImage, value);
            }
        }

        private string user_id = "";
        public string UserID {
            get { return user_id; }
            set
            {
                SetProperty(ref user_id, value);
            }
        }

        private bool isToggled;
        public bool IsToggled
        {
            get { return isToggled; }
            set
            {
                SetProperty(ref isToggled, value);
            }
        }

        public HomeViewModel(string userid)
        {
            homeService = DependencyService.Get<IHomeService>();
            fuelStationsService = DependencyService.Get<IFuelStationsService>();

            FuelStationsList = new ObservableCollection<FuelStationsItem>();
            HomeMenuList = new ObservableCollection<HomeMenuItem>();
            HomeImageList = new ObservableCollection<HomeImageItem>();
            UserID = userid;
            LoadImageCommand = new Command(async () => await ExecuteLoadImageCommand());

            Themes = new List<AppTheme>
            { 
                new AppTheme() { ThemeId = ThemeManager.Themes.Light, Title = "Light Theme" },
                new AppTheme() { ThemeId = ThemeManager.Themes.Dark, Title = "Dark Theme" },
            };
            // CurrentTheme gives Light when nothing is stored, so the Light entry is marked on
            // first launch.
            Themes.FirstOrDefault(x => x.ThemeId == ThemeManager.CurrentTheme()).IsSelected = true;
        }

        public async Task ExecuteLoadItemsCommand()
        {
            if (IsBusy)
                return;
            IsBusy = true;

            await App.ExecuteIfConnected(async () =>
            {
                try
                {
                    // The menu list is emptied before the request. On failure it stays empty,
                    // because the exception is swallowed.
                    HomeMenuList.Clear();
                    JObject _par = new JObject();
                    // The request carries the UserID passed to the constructor, not App.UserID.
                    _par.Add("userid", UserID);

                    var menus = await homeService.PostTaskAsync(_par);

                    foreach (var menu in menus)
                    {
                        HomeMenuList.Add(menu);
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

            // IsBusy is cleared again after ExecuteIfConnected returns, so it is reset even if the
            // callback does not run.
            IsBusy = false;
        }

        async Task ExecuteLoadImageCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            await App.ExecuteIfConnected(async () =>
             {
                 try
                 {
                     // New images are appended to whatever HomeImageList already holds, and
                     // HomeImage is then taken from its first entry.
                     var images = await homeService.GetImageStringAsync();

                     foreach (var image in images)
                     {
                         HomeImageList.Add(image);
                     }
                     // If the list is still empty, this index throws. The catch swallows the
                     // exception, and HomeImage keeps its previous value.
                     HomeImage = HomeImageList[0].HomeImage;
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

        private void OnThemeSelected(AppTheme selectedTheme)
        {
            // Only the entry with the chosen ThemeId stays selected, and every other entry is
            // cleared.
            foreach (var themeItem in Themes)
                themeItem.IsSelected = themeItem.ThemeId == selectedTheme.ThemeId;

            ThemeManager.ChangeTheme(selectedTheme.ThemeId);
            App.IsChangeTheme = true;
        }
    }
}
