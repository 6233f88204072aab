using PriteTra.Models.StationDetail.Sale;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace PriteTra.Services.StationDetail.Sale
{
    interface ISaleService
    {
        /// <summary>
        /// A station's sale per grade for the day that the criteria name.
        /// </summary>
        Task<IEnumerable<SaleItem>> PostTaskAsync(object obj);
    }
}
