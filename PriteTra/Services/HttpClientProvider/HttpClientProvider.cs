/*
 * Sends requests to the backend whose base address comes from the GlobalUrl app setting. Each
 * public method builds a fresh HttpClient through CreateHttpClient and passes the response to
 * HandleResponse. HandleResponse turns 400, 401 and 403 into ServiceException and other failure
 * statuses into HttpRequestExceptionEx, and on success stores any rotated token. The access token
 * is shared through the setting service: PostAuthAsync writes it after login, HandleResponse may
 * replace it, and the other calls read it for the bearer header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using PriteTra.Exceptions;
using Xamarin.Forms;
using Newtonsoft.Json;
using PriteTra.Services.Settings;
using PriteTra.Utils;
using Newtonsoft.Json.Serialization;
using System.Net;
using Newtonsoft.Json.Linq;
using PriteTra.Models;
using System.Text;

[assembly: Dependency(typeof(PriteTra.Services.HttpClientProvider.HttpClientProvider))]

namespace PriteTra.Services.HttpClientProvider
{
    class HttpClientProvider : IHttpClientProvider
    {
        /// <summary>
        /// Used to deserialize the "data" part of responses: camelCase names, UTC dates, null JSON
        /// values skipped and enums read as strings.
        /// </summary>
        private readonly JsonSerializerSettings _serializerSettings;
        private ISettingService _settingService;

        public HttpClientProvider()
        {
            _settingService = DependencyService.Get<ISettingService>();

            _serializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                NullValueHandling = NullValueHandling.Ignore
            };

            _serializerSettings.Converters.Add(new Newtonsoft.Json.Converters.StringEnumConverter());
        }

        /// <summary>
        /// Returns the raw body; for 400, 401 or 403 the error body is returned instead of thrown,
        /// while other failure statuses still throw from HandleResponse.
        /// </summary>
        public async Task<string> PostAsync(string uri, JObject data, string header = "")
        {
            string returnString = "";
            string token = _settingService.AuthAccessToken;

            var httpClient = CreateHttpClient(token);
            if (!string.IsNullOrEmpty(header))
            {
                // The header gets a new GUID as its value, so the header argument is the header's
                // name, not its value.
                AddHeaderParameter(httpClient, header);
            }

            var content = new StringContent(data.ToString(), Encoding.UTF8, "application/json");
            var response = await httpClient.PostAsync(uri, content).ConfigureAwait(false);
            try
            {
                await HandleResponse(response);
                returnString = await response.Content.ReadAsStringAsync();
            }
            catch (ServiceException)
            {
                returnString = await response.Content.ReadAsStringAsync();
            }
            return returnString;
        }

        /// <summary>
        /// Expects a JSON object body with a top-level "data" property; only that property is
        /// deserialized, so a body of {"data": {...}} yields the inner object as TResult.
        /// </summary>
        public async Task<TResult> GetAsync<TResult>(string uri)
        {
            string token = _settingService.AuthAccessToken;
            var httpClient = CreateHttpClient(token);
            var response = await httpClient.GetAsync(uri);
            await HandleResponse(response);
            var serialized = await response.Content.ReadAsStringAsync();
            JObject result_json = JObject.Parse(serialized);
            return await Task.Run(() => JsonConvert.DeserializeObject<TResult>(result_json["data"].ToString(), _serializerSettings));
        }

        public async Task<TResult> GetDataByCri<TResult>(string uri, JObject data, string header = "")
        {
            string token = _settingService.AuthAccessToken;

            var httpClient = CreateHttpClient(token);
            // 20000 ms gives this criteria query a 20-second limit instead of the client default.
            httpClient.Timeout = TimeSpan.FromMilliseconds(20000);

            if (!string.IsNullOrEmpty(header))
            {
                AddHeaderParameter(httpClient, header);
            }

            var content = new StringContent(data.ToString(), Encoding.UTF8, "application/json");
            var response = await httpClient.PostAsync(uri, content).ConfigureAwait(false);
            // HandleResponse throws for a failure status, so only a success body is parsed here.
            await HandleResponse(response);
            var serialized = await response.Content.ReadAsStringAsync();
            JObject result_json = JObject.Parse(serialized);
            return await Task.Run(() => JsonConvert.DeserializeObject<TResult>(result_json["data"].ToString(), _serializerSettings));
        }

        /// <summary>
        /// Returns true only when the status is a success and the body contains "Success API
        /// Version"; 400, 401, 403 and HttpRequestException give false.
        /// </summary>
        public async Task<bool> GetCheckAsync(string uri)
        {
            bool result = false;
            string token = _settingService.AuthAccessToken;
            var httpClient = CreateHttpClient(token);
            try
            {
                var response = await httpClient.GetAsync(uri);
                var serialized = await response.Content.ReadAsStringAsync();
                try
                {
                    await HandleResponse(response);
                    if (serialized.Contains("Success API Version"))
                    {
                        result = true;
                    }
                }
                catch (ServiceException)
                {
                    result = false;
                }
            }
            catch (HttpRequestException)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Logs in without a bearer token; on success stores the access token, user ID and the
        /// whole token model as JSON in settings, copies the user ID to App.UserID, and returns
        /// "true". A 400, 401 or 403 returns the server's error body and an HttpRequestException
        /// returns "false", so callers must compare the string.
        /// </summary>
        public async Task<string> PostAuthAsync(string uri, JObject data)
        {
            string returnmsg = "";
            var httpClient = CreateHttpClient(string.Empty);
            var content = new StringContent(data.ToString());

            var response = await httpClient.PostAsync(uri, content).ConfigureAwait(false);
            try
            {
                await HandleResponse(response);
                var serialized = await response.Content.ReadAsStringAsync();
                JObject result_json = JObject.Parse(serialized);

                UserTokenModel result = await Task.Run(() => JsonConvert.DeserializeObject<UserTokenModel>(result_json["data"].ToString(), _serializerSettings));

                _settingService.AuthAccessToken = result.access_token;
                _settingService.LoginUserID = result.UserID.ToString();
                App.UserID = _settingService.LoginUserID;
                _settingService.LoginDataObj = JsonConvert.SerializeObject(result);
                returnmsg = "true";

            }
            catch (ServiceException)
            {
                returnmsg = await response.Content.ReadAsStringAsync();
            }
            catch (HttpRequestException)
            {
                returnmsg = "false";
            }
            return returnmsg;
        }

        /// <summary>
        /// Relative request URIs resolve against the GlobalUrl setting; Authorization is set only
        /// when the token is non-empty.
        /// </summary>
        private HttpClient CreateHttpClient(string token = "")
        {
            var httpClient = new HttpClient();
            string url = GlobalFunction.ReadAppSetting("GlobalUrl");
            httpClient.BaseAddress = new Uri(url);
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            if (!string.IsNullOrEmpty(token))
            {
                httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
            }
            return httpClient;
        }
        private void AddHeaderParameter(HttpClient httpClient, string parameter)
        {
            if (httpClient == null) return;
            if (string.IsNullOrEmpty(parameter)) return;

            httpClient.DefaultRequestHeaders.Add(parameter, Guid.NewGuid().ToString());
        }

        private async Task HandleResponse(HttpResponseMessage response)
        {
            if (!response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();

                // These three statuses become ServiceException, which PostAsync, GetCheckAsync and
                // PostAuthAsync catch to return a result.
                if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.BadRequest)
                {
                    throw new ServiceException(content);
                }
                throw new HttpRequestExceptionEx(response.StatusCode, content);
            }
            //NEW TOKEN REGENERATE
            IEnumerable<string> headerValues;
            string token_response = "";
            // A rotated token is stored so the next CreateHttpClient call sends it; an empty value
            // keeps the old token.
            if (response.Headers.TryGetValues("newtoken", out headerValues))
            {
                token_response = headerValues.First();

                if (token_response != "")
                {
                    _settingService.AuthAccessToken = token_response;
                }

            }
        }
    }
}
