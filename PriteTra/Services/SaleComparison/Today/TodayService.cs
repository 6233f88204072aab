/*
 * Requests today's sale amounts, using criteria supplied by the caller. The Dependency attribute
 * registers the class with DependencyService, and the constructor resolves the shared HTTP client
 * provider once. PostTaskAsync forwards the criteria and the relative endpoint path to the
 * provider's GetDataByCri and returns its deserialized list.
 */
using PriteTra.Models.SaleComparison;
using PriteTra.Services.HttpClientProvider;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

[assembly: Dependency(typeof(PriteTra.Services.SaleComparison.Today.TodayService))]

namespace PriteTra.Services.SaleComparison.Today
{
    public class TodayService : ITodayService
    {
        IHttpClientProvider httpClientProvider;

        #region IBaseService Method
        public TodayService() => httpClientProvider = DependencyService.Get<IHttpClientProvider>(DependencyFetchTarget.GlobalInstance);

        public Task<IEnumerable<SaleComparisonItem>> GetTaskAsync()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// A dynamic argument makes the GetDataByCri call bind at run time, so any member mismatch
        /// shows up only when it executes.
        /// </summary>
        public async Task<IEnumerable<SaleComparisonItem>> PostTaskAsync(dynamic obj)
        {
            return await httpClientProvider.GetDataByCri<IEnumerable<SaleComparisonItem>>("mobile/SaleComparison/GetSaleAmountListByToday",obj);
        }
        #endregion
    }
}
