/*
 * Does the same for tank data as the sale service. The assembly attribute registers it with
 * DependencyService, it resolves the HTTP provider when constructed, and it posts the caller's
 * criteria to the tank endpoint to get the tank items.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using PriteTra.Models.StationDetail.Sale;
using PriteTra.Models.StationDetail.Tank;
using PriteTra.Services.HttpClientProvider;

[assembly: Dependency(typeof(PriteTra.Services.StationDetail.Tank.TankService))]

namespace PriteTra.Services.StationDetail.Tank
{
    public class TankService : ITankService
    {
        private IHttpClientProvider httpClientProvider;

        public TankService()
        {
            httpClientProvider = DependencyService.Get<IHttpClientProvider>();
        }

        public async Task<IEnumerable<TankItem>> PostTaskAsync(dynamic obj)
        {
            // The dynamic argument makes this call runtime-bound, so the conversion to the tank
            // list is only checked at this assignment.
            IEnumerable<TankItem> tankItemList = await httpClientProvider.GetDataByCri<IEnumerable<TankItem>>("mobile/FuelStations/GetStationsforTank", obj);

            return tankItemList;
        }
    }
}
