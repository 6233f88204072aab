// Stand-in for the two parts of Xamarin.Essentials the app calls; the served package's netstandard
// build throws for both. SecureStorage keeps its values in a file in the device's data folder
// (PRITETRA_DATA, else under local application data), where the phone would use its key store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        None,
        Internet
    }

    public static class Connectivity
    {
        /// <summary>
        /// Internet, unless the device's network is switched off (as airplane mode would), which
        /// only the host or a test does.
        /// </summary>
        public static NetworkAccess NetworkAccess { get; set; } = NetworkAccess.Internet;
    }

    public static class SecureStorage
    {
        static string FilePath => Path.Combine(Environment.GetEnvironmentVariable("PRITETRA_DATA")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PriteTra"), "securestorage.json");

        public static Task<string> GetAsync(string key)
        {
            return Task.FromResult(Read().TryGetValue(key, out var value) ? value : null);
        }

        public static Task SetAsync(string key, string value)
        {
            var values = Read();
            values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
            return Task.CompletedTask;
        }

        static Dictionary<string, string> Read()
        {
            return File.Exists(FilePath)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();
        }
    }
}
