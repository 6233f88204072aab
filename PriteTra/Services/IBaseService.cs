/*
 * Generic contract: a parameterless fetch and a post with an untyped object, both yielding
 * sequences of T.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
namespace PriteTra.Services
{
    interface IBaseService<T>
    {
        Task<IEnumerable<T>> GetTaskAsync();

        Task<IEnumerable<T>> PostTaskAsync(object obj);
    }
}
