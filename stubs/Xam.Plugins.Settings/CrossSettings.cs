// Stand-in for Xam.Plugins.Settings (not served by the registry): the settings live in a file in
// the device's data folder (PRITETRA_DATA, else under local application data), so they survive a
// restart as the phone's own preferences do.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        bool AddOrUpdateValue(string key, int value);

        int GetValueOrDefault(string key, int defaultValue);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current => new FileSettings();
    }

    class FileSettings : ISettings
    {
        readonly string path = Path.Combine(Environment.GetEnvironmentVariable("PRITETRA_DATA")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PriteTra"), "settings.json");

        public bool AddOrUpdateValue(string key, int value)
        {
            var values = Read();
            values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(values));
            return true;
        }

        public int GetValueOrDefault(string key, int defaultValue)
        {
            return Read().TryGetValue(key, out var value) ? value : defaultValue;
        }

        Dictionary<string, int> Read()
        {
            return File.Exists(path)
                ? JsonConvert.DeserializeObject<Dictionary<string, int>>(File.ReadAllText(path))
                : new Dictionary<string, int>();
        }
    }
}
