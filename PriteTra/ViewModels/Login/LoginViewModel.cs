/*
 * Backs the login screen: it holds the user name, password and remember flag, sends the
 * credentials through the login service and replaces the main page when the login succeeds.
 * LoginCommand runs ExecuteLoginCommand, which first records the remember choice and then checks
 * the fields and authenticates. LoadCheckCommand runs CheckCommand, which refills the fields from
 * what an earlier remembered login saved. The remember flag and user name are kept as app
 * settings, while the password is kept in SecureStorage under "Password".
 * LoadRememberedPasswordAsync moves any password still held in the plain "Password" app setting
 * into SecureStorage and then empties that setting.
 */
using Acr.UserDialogs;
using PriteTra.Services.Login;
using PriteTra.Styles;
using PriteTra.Utils;
using PriteTra.Views.Home;
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace PriteTra.ViewModels.Login
{
    public class LoginViewModel : BaseViewModel
    {
        private ThemeManager.Themes theme = ThemeManager.CurrentTheme();
        public Command LoginCommand { get; set; }
        public Command LoadCheckCommand { get; set; }
        private string userName = "";
        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                SetProperty(ref userName, value);
            }
        }
        private string password = "";
        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                SetProperty(ref password, value);
            }
        }
        private bool remember;
        public bool Remember {
            get
            {
                return remember;
            }
            set
            {
                SetProperty(ref remember, value);
            }
        }
        private ILoginService loginService;
        public LoginViewModel()
        {
            // The service is looked up once from the Xamarin.Forms DependencyService, so an
            // implementation must be registered before this constructor runs.
            loginService = DependencyService.Get<ILoginService>();
            LoginCommand = new Command(async () => await ExecuteLoginCommand());
            // CheckCommand is synchronous: it starts the password load and returns without waiting
            // for it.
            LoadCheckCommand = new Command(CheckCommand);
        }
        private async Task ExecuteLoginCommand()
        {
            var returnMsg = "false";
            // This guard stops a second tap from starting another login while one is still
            // pending.
            if (IsBusy)
                return;

            IsBusy = true;
            // IsBusy is also cleared after this await, so it goes back to false whether or not the
            // body runs.
            await App.ExecuteIfConnected(async () =>
            {
                try
                {
                    var _par = new JObject();
                    // The remember choice is stored before the fields are checked, so it is saved
                    // even when a field is empty or the login fails. bool.ToString writes "True"
                    // or "False", which is the exact text CheckCommand compares against.
                    if (Remember)
                    {
                        GlobalFunction.WriteAppSetting("Remember", Remember.ToString());
                        GlobalFunction.WriteAppSetting("UserName", UserName);
                        // The password goes to SecureStorage, and the plain "Password" app setting
                        // is then emptied so that no plain-text copy stays in app settings.
                        await SaveRememberedPasswordAsync(Password);
                        GlobalFunction.WriteAppSetting("Password", "");
                    }
                    else
                    {
                        GlobalFunction.WriteAppSetting("Remember", Remember.ToString());
                    }
                    // A request is sent only when both fields are non-empty, with null counting as
                    // empty. The three branches below each report which field is missing.
                    if (!string.IsNullOrEmpty(UserName) && !string.IsNullOrEmpty(Password))
                    {
                        _par.Add("username", UserName);
                        _par.Add("password", Password);
                        _par.Add("LoginType", 1);
                        // The service replies with a string. Only the exact text "true" counts as
                        // success; any other reply shows the incorrect-credentials alert.
                        returnMsg = await loginService.PostAuthTaskAsync(_par);
                        if (returnMsg.Equals("true"))
                        {
                            // Replacing MainPage removes the login page from navigation. HomePage
                            // is given App.UserID as it stands after the service call.
                            Application.Current.MainPage = new HomePage(App.UserID);
                            App.Username = UserName;
                        }
                        else
                        {
                            UserDialogs.Instance.Alert("Username Or Password is incorrect!", "LOGIN ALERT!", "OK");
                        }
                    }
                    else if (string.IsNullOrEmpty(UserName) && !string.IsNullOrEmpty(Password))
                    {
                        UserDialogs.Instance.Alert("Please Fill Username", "LOGIN ALERT!", "OK");
                    }
                    else if (!string.IsNullOrEmpty(UserName) && string.IsNullOrEmpty(Password))
                    {
                        UserDialogs.Instance.Alert("Please Fill Password", "LOGIN ALERT!", "OK");
                    }
                    else
                    {
                        UserDialogs.Instance.Alert("Please Fill Username And Password", "LOGIN ALERT!", "OK");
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
        private void CheckCommand()
        {
            // For example, if an earlier remembered login wrote "True", the name is restored and
            // the password load starts. Any other value, including a missing setting, clears all
            // three fields.
            var check = GlobalFunction.ReadAppSetting("Remember");
            if (check == "True")
            {
                UserName = GlobalFunction.ReadAppSetting("UserName");
                // Because the load is started without being awaited, Password is filled in later,
                // after this method has already returned.
                _ = LoadRememberedPasswordAsync();
                // This branch is only reached when the setting is exactly "True", so
                // Convert.ToBoolean always yields true here.
                Remember = Convert.ToBoolean(check);
            }
            else
            {
                UserName = "";
                Password = "";
                Remember = false;
            }
        }
        /// <summary>
        /// Returns false instead of throwing when SecureStorage fails; LoadRememberedPasswordAsync
        /// uses that result to decide whether to empty the app setting. A null value is stored as
        /// an empty string.
        /// </summary>
        private static async Task<bool> SaveRememberedPasswordAsync(string value)
        {
            try
            {
                await Xamarin.Essentials.SecureStorage.SetAsync("Password", value ?? "");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        private async Task LoadRememberedPasswordAsync()
        {
            string stored = null;
            try
            {
                // An error from SecureStorage leaves stored as null, which sends the method to the
                // app-setting fallback below.
                stored = await Xamarin.Essentials.SecureStorage.GetAsync("Password");
            }
            catch (Exception)
            {
            }
            // A null result means SecureStorage has no value. In that case the plain app setting
            // is tried, and if it holds a password that saves to SecureStorage, the setting is
            // emptied so that only the secure copy remains. If the save fails, the setting is kept
            // and its value is still used.
            if (stored == null)
            {
                stored = GlobalFunction.ReadAppSetting("Password");
                if (!string.IsNullOrEmpty(stored) && await SaveRememberedPasswordAsync(stored))
                {
                    GlobalFunction.WriteAppSetting("Password", "");
                }
            }
            // If neither source has a value, an empty string is assigned.
            Password = stored ?? "";
        }
    }
}
