/*
 * Requests fuel-station sale items. The assembly attribute registers the class with
 * DependencyService, the constructor resolves the HTTP provider once, and PostTaskAsync forwards
 * the caller's criteria to the sale endpoint.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using PriteTra.Models.StationDetail.Sale;
using PriteTra.Services.HttpClientProvider;

[assembly: Dependency(typeof(PriteTra.Services.StationDetail.Sale.SaleService))]

namespace PriteTra.Services.StationDetail.Sale
{
    public class SaleService : ISaleService
    {
        private IHttpClientProvider httpClientProvider;
        
        public SaleService()
        {
            httpClientProvider = DependencyService.Get<IHttpClientProvider>();
        }

        public async Task<IEnumerable<SaleItem>> PostTaskAsync(dynamic obj)
        {
            // Because obj is dynamic, this call binds at runtime, so the awaited result is only
            // type-checked when it is assigned here.
            IEnumerable<SaleItem> saleItemList = await httpClientProvider.GetDataByCri<IEnumerable<SaleItem>>("mobile/FuelStations/GetStationsforSale", obj);

            return saleItemList;
        }
    }
}
