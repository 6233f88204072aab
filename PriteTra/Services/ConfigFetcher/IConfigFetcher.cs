using System.Threading.Tasks;
namespace PriteTra.Services.ConfigFetcher
{
    /// <summary>
    /// Reads config values by element name.
    /// </summary>
    public interface IConfigFetcher
    {
        /// <summary>
        /// Flag defaults to false, so the sensitive config is read only when asked.
        /// </summary>
        Task<string> GetAsync(string configElementName, bool readFromSensitiveConfig = false);
    }
}
