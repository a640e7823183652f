/*
 * Abstract base for web-service clients. Each verb helper first checks connectivity, then builds
 * the URL, then delegates to the shared WebClient. Every helper catches exceptions and returns
 * them inside a WSResponseEntity rather than throwing. Subclasses supply authorization, JSON
 * validation and required query parameters through virtual hooks. The class also keeps a
 * per-instance name-to-host table. As the token callback, it stores refreshed tokens both in
 * preferences and on the shared client. GetConnectionResponse reduces a response to a coarse
 * outcome.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvtaNix.Http;
using EvtaNix.Http.Models;
using EvtaNix.Libs.Core;
using static EvtaNix.Utils.Enums;

namespace EvtaNix.Libs.DataLayer
{
    public abstract class WebClientManager : IWSTokenResponseCallback
    {
        /// <summary>
        /// A value type, so an entry taken from the list is a copy; changes must be written back.
        /// </summary>
        public struct HostKey
        {
            public string Name { get; set; }
            public string Host { get; set; }
        }

        protected const string grant_type = "password";
        /// <summary>
        /// Ends with a space, so a token can be appended directly to form the header value.
        /// </summary>
        protected const string token_bearer = "Bearer ";

        public static string OS { get; set; }
        /// <summary>
        /// Static, so Init on any instance replaces it for all instances. CheckConnection throws
        /// NullReferenceException until Init has been called.
        /// </summary>
        static IReachability Reachability;

        /// <summary>
        /// Holds unique names as long as entries are only added through AddOrReplaceHost.
        /// </summary>
        List<HostKey> HostList;

        public WebClientManager()
        {
			HostList = new List<HostKey>();
        }

        public virtual void Init(IReachability reachability)
        {
            Reachability = reachability;
        }

        /// <summary>
        /// Searches linearly by name and replaces the host of the first match. If no entry matches,
        /// a new one is appended.
        /// </summary>
        public void AddOrReplaceHost(string name, string host)
        {
            for (int i = 0; i < HostList.Count; i++)
            {
                var key = HostList[i];
                if (key.Name == name)
                {
                    // Edits the copy only; the next line stores it back, and without it the list
                    // would stay unchanged.
                    key.Host = host;
                    HostList[i] = key;
                    return;
                }
            }

            var newKey = new HostKey()
            {
                Host = host,
                Name = name
            };

            HostList.Add(newKey);

        }

        /// <summary>
        /// Returns the host of the first entry with this name, or "" when none matches.
        /// </summary>
        public string GetHost(string name)
        {
            foreach (var key in HostList)
            {
                if (key.Name == name) return key.Host;
            }

            return "";
        }

        /// <summary>
        /// Persists the new token in preferences and applies it to the shared client, so later
        /// requests and restarts use the same value.
        /// </summary>
        public void WSTokenUpdateCallback(string token)
        {
            ApplicationManager.Token = token;
            WebClient.SharedInstance.Auth.Token = token;
        }

        protected async Task<WSResponseEntity<T>> GetAsync<T>(string url, string queryString = null, bool useToken = false)
            where T : IWSInfoEntity, new()
        {
            WSResponseEntity<T> response = null;

            if (!CheckConnection(url))
            {
                response = new WSResponseEntity<T>() { NoConnection = true };
                return response;
            }

            url += GetRequiredParams();

            if (!string.IsNullOrEmpty(queryString))
            {
                url = url + "&" + queryString;
            }

            try
            {
                response = await WebClient.SharedInstance.RequestAsync<T>(url, WebClient.HttpMethod.Get, this, useToken);
            }
            catch (Exception e)
            {
                // Caught exceptions become a response with e set, which GetConnectionResponse maps
                // to Exception.
                response = new WSResponseEntity<T>() { e = e };
            }

            return response;
        }

        /// <summary>
        /// Unlike GET, no required parameters are appended. The JSON is validated before the
        /// request and its serialized form is sent as the body.
        /// </summary>
        protected async Task<WSResponseEntity<T>> PostAsync<T>(string url, IWSJsonModel json, bool useToken = false)
            where T : IWSInfoEntity, new()
        {
            WSResponseEntity<T> response = null;

            if (!CheckConnection(url))
            {
                response = new WSResponseEntity<T>() { NoConnection = true };
                return response;
            }

            // Called outside the try block, so an exception thrown by a ValidateJson override
            // reaches the caller.
            ValidateJson(json);

            try
            {
                response = await WebClient.SharedInstance.RequestAsync<T>(url, WebClient.HttpMethod.Post, this, useToken, json.Serialized);
            }
            catch (Exception e)
            {
                response = new WSResponseEntity<T>() { e = e };
            }

            return response;
        }

        /// <summary>
        /// Body-less POST; the URL is used exactly as given.
        /// </summary>
        protected async Task<WSResponseEntity<T>> PostAsync<T>(string url, bool useToken = false)
            where T : IWSInfoEntity, new()
        {
            WSResponseEntity<T> response = null;

            if (!CheckConnection(url))
            {
                response = new WSResponseEntity<T>() { NoConnection = true };
                return response;
            }

            try
            {
                response = await WebClient.SharedInstance.RequestAsync<T>(url, WebClient.HttpMethod.Post, this, useToken);
            }
            catch (Exception e)
            {
                response = new WSResponseEntity<T>() { e = e };
            }

            return response;
        }

        /// <summary>
        /// Same flow as the JSON PostAsync, but it sends a PUT.
        /// </summary>
        protected async Task<WSResponseEntity<T>> PutAsync<T>(string url, IWSJsonModel json, bool useToken = false)
            where T : IWSInfoEntity, new()
        {
            WSResponseEntity<T> response = null;

            if (!CheckConnection(url))
            {
                response = new WSResponseEntity<T>() { NoConnection = true };
                return response;
            }

            ValidateJson(json);

            try
            {
                response = await WebClient.SharedInstance.RequestAsync<T>(url, WebClient.HttpMethod.Put, this, useToken, json.Serialized);
            }
            catch (Exception e)
            {
                response = new WSResponseEntity<T>() { e = e };
            }

            return response;
        }

        /// <summary>
        /// Builds the URL the same way as GetAsync before sending a DELETE.
        /// </summary>
        protected async Task<WSResponseEntity<T>> DeleteAsync<T>(string url, string queryString = null, bool useToken = false)
            where T : IWSInfoEntity, new()
        {
            WSResponseEntity<T> response = null;

            if (!CheckConnection(url))
            {
                response = new WSResponseEntity<T>() { NoConnection = true };
                return response;
            }

            url += GetRequiredParams();

            if (!string.IsNullOrEmpty(queryString))
            {
                url = url + "&" + queryString;
            }

            try
            {
                response = await WebClient.SharedInstance.RequestAsync<T>(url, WebClient.HttpMethod.Delete, this, useToken);
            }
            catch (Exception e)
            {
                response = new WSResponseEntity<T>() { e = e };
            }

            return response;
        }

        /// <summary>
        /// The handler is attached to the shared client's ProgressChanged for the request's
        /// duration only.
        /// </summary>
        protected async Task<WSResponseEntity<T>> GetStramAsync<T>(string url, WebClient.ProgressChangedHandler progressChanged, bool useToken = false)
            where T : IWSInfoEntity, new()
        {
            WSResponseEntity<T> response = null;

            if (!CheckConnection(url))
            {
                response = new WSResponseEntity<T>() { NoConnection = true };
                return response;
            }

            try
            {
                // The event belongs to the shared instance, so handlers from overlapping stream
                // calls are attached at the same time.
                WebClient.SharedInstance.ProgressChanged += progressChanged;
                response = await WebClient.SharedInstance.RequestAsync<T>(url, WebClient.HttpMethod.GetStream, this, useToken);
            }
            catch (Exception e)
            {
                response = new WSResponseEntity<T>() { e = e };
            }

            // Runs after the try/catch, so the handler is detached whether the request succeeded
            // or its exception was caught.
            WebClient.SharedInstance.ProgressChanged -= progressChanged;
            return response;
        }

        /// <summary>
        /// Installs the result of GetAuth on the shared client first, so the connectivity check and
        /// the refresh both use that authorization's data.
        /// </summary>
        public virtual async Task<WSResponseEntity<T>> UpdateToken<T>()
            where T : IWSInfoEntity, new()
        {
            WebClient.SharedInstance.Auth = GetAuth();
            WSResponseEntity<T> response = null;

            if (!CheckConnection(WebClient.SharedInstance.Auth.AuthorizationUrl))
            {
                response = new WSResponseEntity<T>() { NoConnection = true };
                return response;
            }

            try
            {
                response = await WebClient.SharedInstance.UpdateToken<T>(this);
            }
            catch (Exception e)
            {
                response = new WSResponseEntity<T>() { e = e };
            }

            return response;
        }

        /// <summary>
        /// The result depends only on the reachability status: false for NotReachable, true for
        /// Wi-Fi or carrier data.
        /// </summary>
        public static bool CheckConnection(string url)
        {
            var status = Reachability.InternetConnectionStatus();

            if (status == NetworkStatus.NotReachable)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Default supplies no authorization; subclasses override it to provide one for
        /// UpdateToken.
        /// </summary>
        public virtual IWSAuthorization GetAuth()
        {
            return null;
        }

        /// <summary>
        /// No-op hook called before each JSON POST or PUT.
        /// </summary>
        protected virtual void ValidateJson(IWSJsonModel json)
        {

        }

        /// <summary>
        /// Default appends nothing to GET and DELETE URLs.
        /// </summary>
        protected virtual string GetRequiredParams()
        {
            return "";
        }

        /// <summary>
        /// Checks run in priority order: exception, then connectivity, then maintenance. A response
        /// with both e set and NoConnection true therefore yields Exception. A response with no
        /// flags set yields Success, whatever its status code.
        /// </summary>
        public static ConnectionResponse GetConnectionResponse<T>(WSResponseEntity<T> response)
            where T : IWSInfoEntity
        {
            if (response == null || response.e != null)
            {
                return ConnectionResponse.Exception;
            }

            if (response.Timeout || response.NoConnection)
            {
                return ConnectionResponse.NoConnection;
            }

            if (response.Maintenance)
            {
                return ConnectionResponse.Maintenance;
            }

            return ConnectionResponse.Success;
        }
    }
}
