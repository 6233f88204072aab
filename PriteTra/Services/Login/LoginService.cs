/*
 * Resolves the HTTP provider through DependencyService and forwards login requests to it; only
 * PostAuthTaskAsync is implemented.
 */
using System;
using System.Collections.Generic;
using PriteTra.Models.Login;
using PriteTra.Services.HttpClientProvider;
using System.Threading.Tasks;
using Xamarin.Forms;
using PriteTra.Utils;

[assembly: Dependency(typeof(PriteTra.Services.Login.LoginService))]

namespace PriteTra.Services.Login
{
    public class LoginService : ILoginService
    {
        IHttpClientProvider httpClientProvider;
        public LoginService()
        {
            httpClientProvider = DependencyService.Get<IHttpClientProvider>();
        }

        public Task<IEnumerable<LoginItem>> GetTaskAsync()
        {
            throw new NotImplementedException();
        }
        public async Task<string> PostAuthTaskAsync(dynamic obj) 
        {
            // obj must bind to a JObject at runtime; the result is "true", an error body or
            // "false", as PostAuthAsync decides.
            return await httpClientProvider.PostAuthAsync("api/token", obj);
        }

        public Task<IEnumerable<LoginItem>> PostTaskAsync(dynamic obj)
        {
            throw new NotImplementedException();
        }
    }
}
