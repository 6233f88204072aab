/*
 * Extends the generic fuel-station service with a post that takes an untyped payload and yields
 * date items.
 */
using PriteTra.Models.FuelStations;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace PriteTra.Services.FuelStations
{
    interface IFuelStationsService : IBaseService<FuelStationsItem>
    {
        Task<IEnumerable<FuelStationsDateItem>> PostLogDateTaskAsync(object obj);
    }
}
