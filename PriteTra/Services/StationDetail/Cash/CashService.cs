/*
 * Fetches cash items for fuel stations by posting criteria to one server route through the HTTP
 * provider resolved from DependencyService. Only the POST path returns data, while GetTaskAsync
 * throws.
 */
using PriteTra.Models.StationDetail.Cash;
using PriteTra.Services.HttpClientProvider;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

[assembly: Dependency(typeof(PriteTra.Services.StationDetail.Cash.CashService))]

namespace PriteTra.Services.StationDetail.Cash
{
    public class CashService : ICashService
    {
        IHttpClientProvider httpClientProvider;

        public CashService()
        {
            // The provider is resolved once at construction, so it must be registered before this
            // service is first requested.
            httpClientProvider = DependencyService.Get<IHttpClientProvider>();
        }

        public Task<IEnumerable<CashItem>> GetTaskAsync()
        {
            throw new System.NotImplementedException();
        }

        public async Task<IEnumerable<CashItem>> PostTaskAsync(dynamic obj )
        {
            var overalls = await httpClientProvider.GetDataByCri<IEnumerable<CashItem>>("mobile/FuelStations/GetStationsforCash", obj);

            return overalls;
        }
    }
}
