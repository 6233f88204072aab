/*
 * Reads and writes string settings in the application's persistent Properties dictionary.
 */
using System;

using Xamarin.Forms;

namespace PriteTra.Utils
{
    public class GlobalFunction
    {
        public static void WriteAppSetting(string key, string value)
        {
            // The write is queued on the main thread and is not awaited. The caller returns before
            // the value is stored or saved, and any failure is swallowed.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // Removing the key first stops Add from throwing on an existing key, so a
                    // write replaces the old value.
                    if (Application.Current.Properties.ContainsKey(key))
                    {
                        Application.Current.Properties.Remove(key);
                    }
                    Application.Current.Properties.Add(key, value);
                    await Application.Current.SavePropertiesAsync();
                }
                catch (Exception)
                {

                }
            });
        }
        public static string ReadAppSetting(string key)
        {
            if (Application.Current.Properties.ContainsKey(key))
                return Application.Current.Properties[key] as string;

            // An absent key gives an empty string.
            return "";
        }
    }
}
