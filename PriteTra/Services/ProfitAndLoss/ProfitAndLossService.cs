/*
 * Implements the profit-and-loss service and registers it with the Xamarin.Forms
 * DependencyService; each query method passes the caller's dynamic argument, with its own relative
 * route, to the resolved provider's GetDataByCri and returns the typed result.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using PriteTra.Services.Settings;
using System.Net.Http;
using Newtonsoft.Json;
using PriteTra.Models.ProfitAndLoss;
using PriteTra.Services.HttpClientProvider;

[assembly: Dependency(typeof(PriteTra.Services.ProfitAndLoss.ProfitAndLossService))]

namespace PriteTra.Services.ProfitAndLoss
{
    public class ProfitAndLossService : IProfitAndLossService, IBaseService<ProfitAndLossItem>
    {
        IHttpClientProvider httpClientProvider;
        public Command LoadItemsCommand { get; set; }
        public ProfitAndLossService()
        {
            // Resolved once when the service is constructed, so every query made through this
            // service instance uses the same provider.
            httpClientProvider = DependencyService.Get<IHttpClientProvider>();
        }

        public async Task<IEnumerable<ExpenseItem>> GetExpense(dynamic obj)
        {
            var content = await httpClientProvider.GetDataByCri<IEnumerable<ExpenseItem>>("mobile/ProfitAndLoss/GetExpenseForGraph", obj);
            return content;
        }

        public async Task<IEnumerable<IncomeItem>> GetIncome(dynamic obj)
        {
            var content = await httpClientProvider.GetDataByCri<IEnumerable<IncomeItem>>("mobile/ProfitAndLoss/GetIncomeForGraph", obj);
            return content;
        }

        /// <summary>
        /// The method is not async, so the exception is thrown when it is called, not stored in a
        /// returned Task.
        /// </summary>
        public Task<IEnumerable<ProfitAndLossItem>> GetTaskAsync()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Uses the same GetDataByCri call as the income and expense queries, but against the
        /// monthly profit-and-loss route.
        /// </summary>
        public async Task<IEnumerable<ProfitAndLossItem>> PostTaskAsync(dynamic obj)
        {
            var content = await httpClientProvider.GetDataByCri<IEnumerable<ProfitAndLossItem>>("mobile/ProfitAndLoss/GetProfitandLossMonthly", obj);
            return content;
        }

    }
}
