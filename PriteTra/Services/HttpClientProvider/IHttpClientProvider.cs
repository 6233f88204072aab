/*
 * Abstracts HTTP calls. Posts take a JObject body and return strings, the gets return TResult
 * values, and GetCheckAsync yields a boolean.
 */
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
namespace PriteTra.Services.HttpClientProvider
{
    interface IHttpClientProvider
    {
        Task<string> PostAuthAsync(string uri, JObject data);

        Task<TResult> GetAsync<TResult>(string uri);

        /// <summary>
        /// Takes a JObject criteria body yet returns a typed result, unlike PostAsync, which
        /// returns a string.
        /// </summary>
        Task<TResult> GetDataByCri<TResult>(string uri, JObject data, string header = "");

        Task<string> PostAsync(string uri, JObject data, string header = "");
        Task<bool> GetCheckAsync(string uri);
    }
}
