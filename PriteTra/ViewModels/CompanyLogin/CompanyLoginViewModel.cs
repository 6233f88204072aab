/*
 * Checks a company address typed by the user, and when the login service accepts it, moves the app
 * to the login page. The command builds GlobalUrl from CompanyUrl, stores it, waits half a second
 * and asks ICompanyLoginService to check it. On success it saves the URL, the address and the
 * logged flag and replaces MainPage. A false result or any exception shows an alert instead.
 */
using System;
using Xamarin.Forms;
using PriteTra.Utils;
using PriteTra.Services.CompanyLogin;
using PriteTra.Views.Login;
using Acr.UserDialogs;
using System.Threading.Tasks;

namespace PriteTra.ViewModels.CompanyLogin
{
    public class CompanyLoginViewModel : BaseViewModel
    {
        private string globalUrl = string.Empty;
        private string companyUrl = string.Empty;
        private bool check = false;
        private bool logged;
        private ICompanyLoginService companyLoginService;

        public Command LoginCompanyNameCommand { get; set; }

        public string GlobalUrl
        {
            get { return globalUrl; }
            set { SetProperty(ref globalUrl, value); }
        }

        public string CompanyUrl
        {
            get { return companyUrl; }
            set { SetProperty(ref companyUrl, value); }
        }

        public bool Check
        {
            get { return check; }
            set { SetProperty(ref check, value); }
        }

        public bool Logged
        {
            get { return logged; }
            set { SetProperty(ref logged, value); }
        }

        public CompanyLoginViewModel()
        {
            companyLoginService = DependencyService.Get<ICompanyLoginService>();

            LoginCompanyNameCommand = new Command(async () => await ExecuteLoginCompanyNameCommand());
        }

        async Task ExecuteLoginCompanyNameCommand()
        {
            // Re-entry guard: a call made while IsBusy is set returns at once.
            if (IsBusy)
                return;
            IsBusy = true;

            await App.ExecuteIfConnected(async () =>
            {
                try
                {
                    if (Device.RuntimePlatform == Device.Android)
                    {
                        bool hasScheme = CompanyUrl.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
                            || CompanyUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase);
                        GlobalUrl = hasScheme ? CompanyUrl + "/" : "https://" + CompanyUrl + "/";
                        GlobalFunction.WriteAppSetting("GlobalUrl", GlobalUrl);

                        // WriteAppSetting only queues the save and returns, so the check starts
                        // after this pause rather than right after the call.
                        await Task.Delay(500);
                        Check = await companyLoginService.GetCheckAsync();


                        if (Check == true)
                        {
                            Logged = true;
                            // After a passing check, GlobalUrl is written again along with the
                            // address and Logged, which is stored as the text of a bool.
                            GlobalFunction.WriteAppSetting("GlobalUrl", GlobalUrl);
                            GlobalFunction.WriteAppSetting("CompanyUrl", CompanyUrl);
                            GlobalFunction.WriteAppSetting("Logged", Logged.ToString());

                            Application.Current.MainPage = new NavigationPage(new LoginPage());
                        }
                        else
                        {
                            UserDialogs.Instance.Alert("URL is incorrect! Please Try Again", "LOGIN ALERT!", "OK");
                        }
                    }
                    else //ios platform
                    {
                        // On iOS, the address is used as typed, and only the trailing slash is
                        // added.
                        GlobalUrl = CompanyUrl + "/";
                        GlobalFunction.WriteAppSetting("GlobalUrl", GlobalUrl);

                        await Task.Delay(500);

                        Check = await companyLoginService.GetCheckAsync();


                        if (Check == true)
                        {
                            Logged = true;
                            GlobalFunction.WriteAppSetting("GlobalUrl", GlobalUrl);
                            GlobalFunction.WriteAppSetting("CompanyUrl", CompanyUrl);
                            GlobalFunction.WriteAppSetting("Logged", Logged.ToString());

                            Application.Current.MainPage = new NavigationPage(new LoginPage());
                        }
                        else
                        {
                            UserDialogs.Instance.Alert("URL is incorrect! Please Try Again", "LOGIN ALERT!", "OK");
                        }
                    }
                }
                catch (Exception)
                {
                    // Exceptions from building the URL or from the service show the same alert as
                    // a rejected address.
                    UserDialogs.Instance.Alert("URL is incorrect! Please Try Again", "LOGIN ALERT!", "OK");
                }
                finally
                {
                    IsBusy = false;
                }

            });

            // IsBusy is also cleared outside the callback, so it is reset even if
            // ExecuteIfConnected does not run that callback.
            IsBusy = false;
        }
    }
}
