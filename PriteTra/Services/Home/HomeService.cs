/*
 * Fetches home-screen data over HTTP through a provider shared app-wide via Xamarin.Forms
 * DependencyService, where the assembly attribute also registers this class. Image items come from
 * a fixed download path, and menu items from a criteria request sent with the caller's object.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using PriteTra.Models.Home;
using PriteTra.Services.HttpClientProvider;

[assembly: Dependency(typeof(PriteTra.Services.Home.HomeService))]

namespace PriteTra.Services.Home
{
    public class HomeService : IHomeService, IBaseService<HomeMenuItem>
    {
        private IHttpClientProvider httpClientProvider;

        public HomeService()
        {
            // GlobalInstance makes every resolve return the same provider instance, so this
            // service shares one client with others.
            httpClientProvider = DependencyService.Get<IHttpClientProvider>(DependencyFetchTarget.GlobalInstance);
        }

        #region GeneralInfo

        public async Task<IEnumerable<HomeImageItem>>
            GetImageStringAsync()
        {
            var item = await
                httpClientProvider.GetAsync<IEnumerable<HomeImageItem>>("mobile/fileservice/Download/DownLoadFile/TG9nby9wbmc=");

            return item;
        }

        #endregion GeneralInfo

        public Task<IEnumerable<HomeMenuItem>> GetTaskAsync()
        {
            throw new NotImplementedException();
        }

        public async Task<IEnumerable<HomeMenuItem>> PostTaskAsync(dynamic obj)
        {
            // Because obj is dynamic, this call is bound at runtime, and the deserialized list is
            // returned unchanged.
            var item = await (httpClientProvider.GetDataByCri<IEnumerable<HomeMenuItem>>("mobile/Login/GetMenuName",
                obj));

            return item;
        }
    }
}
