/*
 * Requests sale amounts listed by month, using criteria supplied by the caller. The Dependency
 * attribute registers the class with DependencyService, and the constructor takes the shared HTTP
 * client provider. PostTaskAsync passes its argument unchanged to the provider's GetDataByCri,
 * along with the relative endpoint path.
 */
using PriteTra.Models.SaleComparison;
using PriteTra.Services.HttpClientProvider;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

[assembly: Dependency(typeof(PriteTra.Services.SaleComparison.Month.MonthService))]

namespace PriteTra.Services.SaleComparison.Month
{
    public class MonthService : IMonthService
    {
        IHttpClientProvider httpClientProvider;

        #region IBaseService Method
        public MonthService() => httpClientProvider = DependencyService.Get<IHttpClientProvider>(DependencyFetchTarget.GlobalInstance);

        public Task<IEnumerable<SaleComparisonItem>> GetTaskAsync()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Because obj is dynamic, the compiler does not check its shape, and the call to
        /// GetDataByCri is bound at run time.
        /// </summary>
        public async Task<IEnumerable<SaleComparisonItem>> PostTaskAsync(dynamic obj)
        {
            return await httpClientProvider.GetDataByCri<IEnumerable<SaleComparisonItem>>("mobile/SaleComparison/GetSaleAmountListByMonth", obj);
        }
        #endregion
    }
}
