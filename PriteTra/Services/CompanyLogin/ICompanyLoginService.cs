/*
 * Contract for a single asynchronous check that completes with a boolean.
 */
using System.Threading.Tasks;
namespace PriteTra.Services.CompanyLogin
{
    interface ICompanyLoginService
    {
        Task<bool> GetCheckAsync();
    }
}
