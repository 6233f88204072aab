/*
 * Fetches weekly sale-comparison items by posting caller-supplied criteria to a fixed server route
 * through the shared HTTP provider. The Dependency attribute registers the class so
 * DependencyService can resolve it.
 */
using PriteTra.Services.HttpClientProvider;
using System.Threading.Tasks;
using Xamarin.Forms;
using PriteTra.Models.SaleComparison;
using System.Collections.Generic;

[assembly: Dependency(typeof(PriteTra.Services.SaleComparison.Week.WeekService))]

namespace PriteTra.Services.SaleComparison.Week
{
    public class WeekService : IWeekService
    {
        IHttpClientProvider httpClientProvider;

        public WeekService()
        {
            httpClientProvider = DependencyService.Get<IHttpClientProvider>();
        }

        public Task<IEnumerable<SaleComparisonItem>> GetTaskAsync()
        {
            throw new System.NotImplementedException();
        }

        public async Task<IEnumerable<SaleComparisonItem>> PostTaskAsync(dynamic obj)
        {
            // The criteria object is passed through unchanged, and the provider deserializes the
            // response into the item sequence.
            var sales = await httpClientProvider.GetDataByCri<IEnumerable<SaleComparisonItem>>("mobile/SaleComparison/GetSaleAmountListByWeek", obj);

            return sales;
        }
    }
}
