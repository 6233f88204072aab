using PriteTra.Models.StationDetail.Tank;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace PriteTra.Services.StationDetail.Tank
{
    interface ITankService
    {
        /// <summary>
        /// A station's tanks for the day that the criteria name.
        /// </summary>
        Task<IEnumerable<TankItem>> PostTaskAsync(object obj);
    }
}
