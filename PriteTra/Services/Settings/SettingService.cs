/*
 * Persists login-related strings in the Xamarin.Forms application properties dictionary, which
 * SavePropertiesAsync writes to storage. Each public property maps to one fixed key and goes
 * through the generic helpers. Reads fall back to a default when the key is absent or holds null,
 * and writing null deletes the key instead of storing it. Failures while saving or removing are
 * logged to the console rather than thrown.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

[assembly: Dependency(typeof(PriteTra.Services.Settings.SettingService))]

namespace PriteTra.Services.Settings
{
    internal class SettingService : ISettingService
    {
        /// <summary>
        /// These defaults are returned when a key is missing: an empty token, user ID "0" and empty
        /// login data.
        /// </summary>
        private readonly string AccessTokenDefault = string.Empty;
        private readonly string UserIDDefault = "0";
        private readonly string LoginDataDefault = string.Empty;
        #region Setting Constants

        private const string AccessToken = "access_token";
        private const string UserID = "0";
        private const string LoginData = "";

        #endregion
        public string AuthAccessToken
        {
            get => GetValueOrDefault(AccessToken, AccessTokenDefault);
            // The setter discards the returned Task, so the assignment returns before the save has
            // finished.
            set => AddOrUpdateValue(AccessToken, value);
        }

        public string LoginUserID
        {
            get => GetValueOrDefault(UserID, UserIDDefault);
            set => AddOrUpdateValue(UserID, value);
        }

        public string LoginDataObj
        {
            get => GetValueOrDefault(LoginData, LoginDataDefault);
            set => AddOrUpdateValue(LoginData, value);
        }

        public string GetValueOrDefault(string key, string defaultValue)
        {
            return GetValueOrDefaultInternal<string>(key, defaultValue);
        }

        public Task AddOrUpdateValue(string key, string value)
        {
            return AddOrUpdateValueInternal<string>(key, value);
        }
        private async Task AddOrUpdateValueInternal<T>(string key, T value)
        {

            // A null value removes the key, so a later read yields the default.
            if (value == null)
            {
                await Remove(key);
                return;
            }

            Application.Current.Properties[key] = value;
            try
            {
                await Application.Current.SavePropertiesAsync();

            }
            catch (Exception ex)
            {
                Console.WriteLine("Unable to save: " + key + " Message: " + ex.Message);
            }
        }
        private T GetValueOrDefaultInternal<T>(string key, T defaultValue = default(T))
        {
            object value = null;
            if (Application.Current.Properties.ContainsKey(key))
            {
                value = Application.Current.Properties[key];
            }

            if (value == null)
            {
                return defaultValue;
            }

            // Throws InvalidCastException if the stored object is not a T.
            return (T)value;
        }

        private async Task Remove(string key)
        {
            try
            {
                // The indexer throws when the key is absent, and the catch below logs that case.
                if (Application.Current.Properties[key] != null)
                {
                    Application.Current.Properties.Remove(key);
                    await Application.Current.SavePropertiesAsync();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unable to remove: " + key + " Message: " + ex.Message);
            }
        }
    }
}
