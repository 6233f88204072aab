/*
 * Adds to the generic login service a post that returns a plain string.
 */
using PriteTra.Models.Login;
using System.Threading.Tasks;
namespace PriteTra.Services.Login
{
    interface ILoginService : IBaseService<LoginItem>
    {
        Task<string> PostAuthTaskAsync(object obj);
    }
}
