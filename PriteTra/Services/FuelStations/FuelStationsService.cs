/*
 * Fetches fuel station data through the IHttpClientProvider that the constructor resolves from
 * DependencyService. Both Post methods pass a caller-supplied criteria object and a route to
 * GetDataByCri and return the result as the requested sequence type.
 */
using PriteTra.Models.FuelStations;
using PriteTra.Services.HttpClientProvider;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

[assembly: Dependency(typeof(PriteTra.Services.FuelStations.FuelStationsService))]

namespace PriteTra.Services.FuelStations
{
    public class FuelStationsService : IFuelStationsService
    {
        IHttpClientProvider httpClientProvider;
        public FuelStationsService()
        {
            httpClientProvider = DependencyService.Get<IHttpClientProvider>();
        }


        /// <summary>
        /// Because obj is dynamic, this call is bound at run time, so a mismatch with GetDataByCri
        /// shows up as a runtime binder error rather than a compile error.
        /// </summary>
        public async Task<IEnumerable<FuelStationsDateItem>> PostLogDateTaskAsync(dynamic obj)
        {
            return await httpClientProvider.GetDataByCri<IEnumerable<FuelStationsDateItem>>("mobile/FuelStations/GetLogDate", obj);
        }

        public Task<IEnumerable<FuelStationsItem>> GetTaskAsync()
        {
            throw new NotImplementedException();
        }

        public async Task<IEnumerable<FuelStationsItem>> PostTaskAsync(dynamic obj)
        {
            return await httpClientProvider.GetDataByCri<IEnumerable<FuelStationsItem>>("mobile/FuelStations/GetFuelStations", obj);
        }
    }
}
