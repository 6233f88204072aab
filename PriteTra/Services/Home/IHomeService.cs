/*
 * Adds to the generic home menu service a parameterless fetch of home image items.
 */
using PriteTra.Models.Home;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace PriteTra.Services.Home
{
    interface IHomeService : IBaseService<HomeMenuItem>
    {
        Task<IEnumerable<HomeImageItem>> GetImageStringAsync();
    }
}
