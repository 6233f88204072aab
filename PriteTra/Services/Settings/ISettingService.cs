/*
 * Contract for string settings: three named properties, plus key-based reads with a fallback
 * default and asynchronous writes.
 */
using System.Threading.Tasks;
namespace PriteTra.Services.Settings
{
    interface ISettingService
    {
        string AuthAccessToken { get; set; }
        string LoginUserID { get; set; }
        string LoginDataObj { get; set; }

        string GetValueOrDefault(string key, string defaultValue);

        Task AddOrUpdateValue(string key, string value);
    }
}
