/*
 * Registered with the Xamarin.Forms DependencyService through the assembly attribute; the
 * constructor resolves an IHttpClientProvider, and GetCheckAsync passes the mobile check route to
 * it and returns its boolean result.
 */
using PriteTra.Services.HttpClientProvider;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

[assembly: Dependency(typeof(PriteTra.Services.CompanyLogin.CompanyLoginService))]

namespace PriteTra.Services.CompanyLogin
{
    public class CompanyLoginService : ICompanyLoginService
    {
        IHttpClientProvider httpClientProvider;
        public CompanyLoginService()
        {
            httpClientProvider = DependencyService.Get<IHttpClientProvider>();
        }

        public async Task<bool> GetCheckAsync()
        {
            return await httpClientProvider.GetCheckAsync("mobile/mobiletestapi/mobilecheck");
        }
    }
}
