/*
 * Fetches the list of grade items from the server for sale comparison. The Dependency attribute
 * registers the class with DependencyService, and the constructor resolves the HTTP client
 * provider that GetTaskAsync later gives the relative endpoint path to, for it to fetch and
 * deserialize.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PriteTra.Services.HttpClientProvider;
using Xamarin.Forms;
using PriteTra.Models.SaleComparison;

[assembly: Dependency(typeof(PriteTra.Services.SaleComparison.Grade.GradeService))]

namespace PriteTra.Services.SaleComparison.Grade
{
    public class GradeService : IGradeService
    {
        IHttpClientProvider httpClientProvider;

        #region IBaseService Method
        /// <summary>
        /// GlobalInstance asks DependencyService for its single shared provider instead of creating
        /// a new one.
        /// </summary>
        public GradeService() => httpClientProvider = DependencyService.Get<IHttpClientProvider>(DependencyFetchTarget.GlobalInstance);

        public async Task<IEnumerable<GradeItem>> GetTaskAsync()
        {
            return await httpClientProvider.GetAsync<IEnumerable<GradeItem>>("mobile/SaleComparison/GetGrade");
        }

        public Task<IEnumerable<GradeItem>> PostTaskAsync(object obj)
        {
            throw new System.NotImplementedException();
        }

        #endregion

    }
}
