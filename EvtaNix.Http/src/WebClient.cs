/*
 * Sends a request to the web service and turns the reply into a WSResponseEntity. A JSON call is
 * read as an envelope: its header fields are copied out, and its "data" becomes an array of T. A
 * download keeps the raw bytes and reports progress through ProgressChanged. RequestAsync is the
 * entry point. When a token call gets 401, it posts the credentials of Auth once through
 * UpdateToken, stores the new token, and repeats the call once. Timeouts and connection failures
 * come back as flags on the reply rather than as exceptions.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EvtaNix.Http
{
    /// <summary>
    /// Sends the service calls over HTTP: JSON in and out, bearer token, header fields and "data"
    /// of the reply, one token refresh on 401.
    /// </summary>
    public class WebClient
    {
        /// <summary>
        /// Get and GetStream are both sent as GET; GetStream only makes SendAsync read the body as
        /// a download. Inside this class the name hides System.Net.Http.HttpMethod, which is why
        /// SendAsync writes the full name.
        /// </summary>
        public enum HttpMethod
        {
            Get,
            Post,
            Put,
            Delete,
            GetStream
        }

        /// <summary>
        /// totalBytes is null when the reply has no Content-Length; percentage is null when the
        /// total is null or 0.
        /// </summary>
        public delegate void ProgressChangedHandler(long? totalBytes, long bytesRead, double? percentage);

        /// <summary>
        /// Raised once for each chunk read during a download, and for downloads only.
        /// </summary>
        public event ProgressChangedHandler ProgressChanged;

        private static WebClient _instance;
        /// <summary>
        /// Created on first access and then shared by every caller that uses SharedInstance.
        /// </summary>
        public static WebClient SharedInstance => _instance ??= new WebClient();

        /// <summary>
        /// One client serves every request of this instance; a request that takes longer than 30
        /// seconds ends in TaskCanceledException, which SendAsync reports as Timeout.
        /// </summary>
        private readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        /// <summary>
        /// While null, no bearer header is sent and a 401 is returned without a token refresh.
        /// </summary>
        public IWSAuthorization Auth { get; set; }

        private const string DataPropertyName = "data";

        private const string TokenPropertyName = "token";

        private class Envelope : WSHeaderResponseEntity
        {
            /// <summary>
            /// Kept as a raw token so that SendAsync can accept either an array or a single object.
            /// </summary>
            public JToken data { get; set; }
        }

        public async Task<WSResponseEntity<T>> RequestAsync<T>(string url, HttpMethod method, IWSTokenResponseCallback tokenCallback, bool useToken, string json = null)
            where T : IWSInfoEntity
        {
            var response = await SendAsync<T>(url, method, useToken, json);
            if (response.statusCode == HttpStatusCode.Unauthorized && useToken && Auth != null)
            {
                var token = await UpdateToken<T>(tokenCallback);
                // The call is repeated only if the refresh worked; otherwise the first 401 reply
                // is kept. For example, if the refresh fails, the kept reply is still 401 and
                // authorizationError becomes true.
                response = token.Success ? await SendAsync<T>(url, method, useToken, json) : response;
                response.authorizationError = response.statusCode == HttpStatusCode.Unauthorized;
            }
            return response;
        }

        /// <summary>
        /// Posts the credentials of Auth to its AuthorizationUrl and hands the new token to the callback.
        /// </summary>
        public async Task<WSResponseEntity<T>> UpdateToken<T>(IWSTokenResponseCallback tokenCallback)
            where T : IWSInfoEntity
        {
            // Needs Auth to be set. The whole Auth object is serialized as the body, and it is
            // posted without a bearer header.
            var response = await SendAsync<T>(Auth.AuthorizationUrl, HttpMethod.Post, false, JsonConvert.SerializeObject(Auth));
            if (!response.Success)
            {
                response.authorizationError = true;
                return response;
            }
            // The token reply is read in two steps: first its "data" member, then that member is
            // mapped into WSTokenResponseModel using the resolver built around "token".
            var envelope = JsonConvert.DeserializeObject<Envelope>(response.ContentJSon, Settings(new CustomDataContractResolver(DataPropertyName)));
            var model = envelope.data.ToObject<WSTokenResponseModel>(JsonSerializer.Create(Settings(new CustomTokenContractResolver(TokenPropertyName))));
            Auth.Token = model.accessToken;
            tokenCallback?.WSTokenUpdateCallback(model.accessToken);
            return response;
        }

        private static JsonSerializerSettings Settings(Newtonsoft.Json.Serialization.IContractResolver resolver) =>
            new JsonSerializerSettings { ContractResolver = resolver };

        private async Task<WSResponseEntity<T>> SendAsync<T>(string url, HttpMethod method, bool useToken, string json)
            where T : IWSInfoEntity
        {
            var response = new WSResponseEntity<T>();
            var request = new HttpRequestMessage(method switch
            {
                HttpMethod.Post => System.Net.Http.HttpMethod.Post,
                HttpMethod.Put => System.Net.Http.HttpMethod.Put,
                HttpMethod.Delete => System.Net.Http.HttpMethod.Delete,
                _ => System.Net.Http.HttpMethod.Get
            }, url);
            if (json != null)
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            if (useToken && Auth != null)
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", string.IsNullOrEmpty(Auth.Token) ? Auth.DefaultToken : Auth.Token);

            bool download = method == HttpMethod.GetStream || typeof(T) == typeof(WSStream);
            try
            {
                // ResponseHeadersRead returns as soon as the headers arrive, so ReadWithProgress
                // can read the body in chunks.
                var message = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead);
                response.ResponseMessage = message;
                response.statusCode = message.StatusCode;
                response.statusMessage = message.ReasonPhrase;
                // A 503 reply is marked as maintenance.
                response.Maintenance = message.StatusCode == HttpStatusCode.ServiceUnavailable;
                if (download)
                {
                    // The whole body is buffered in memory; the stream wraps those same bytes.
                    response.byteArray = await ReadWithProgress(message);
                    response.stream = new MemoryStream(response.byteArray);
                    response.Success = message.IsSuccessStatusCode;
                    return response;
                }
                response.ContentJSon = await message.Content.ReadAsStringAsync();
                var envelope = string.IsNullOrWhiteSpace(response.ContentJSon) ? null
                    : JsonConvert.DeserializeObject<Envelope>(response.ContentJSon, Settings(new CustomDataContractResolver(DataPropertyName)));
                // Data starts as an empty array, so a blank body or a missing "data" still yields
                // a non-null array.
                response.Data = new T[0];
                if (envelope != null)
                {
                    response.Header = new WSHeaderResponseEntity { api_version = envelope.api_version, success = envelope.success, status_code = envelope.status_code, message = envelope.message };
                    response.customError = envelope.message;
                    // A JSON array becomes T[] and a single object becomes a one-element array;
                    // null or any other token keeps the empty array.
                    response.Data = envelope.data switch
                    {
                        JArray array => array.ToObject<T[]>(),
                        JObject item => new[] { item.ToObject<T>() },
                        _ => response.Data
                    };
                }
                // Needs a 2xx status and, when there is an envelope, its success flag. For
                // example, HTTP 200 with success false gives false. Exceptions other than the two
                // caught below, such as a JSON parse error, leave the method.
                response.Success = message.IsSuccessStatusCode && (envelope == null || envelope.success);
            }
            catch (TaskCanceledException)
            {
                response.Timeout = true;
            }
            catch (HttpRequestException)
            {
                response.NoConnection = true;
            }
            return response;
        }

        private async Task<byte[]> ReadWithProgress(HttpResponseMessage message)
        {
            long? total = message.Content.Headers.ContentLength;
            using var source = await message.Content.ReadAsStreamAsync();
            var target = new MemoryStream();
            var buffer = new byte[8192];
            int read;
            while ((read = await source.ReadAsync(buffer, 0, buffer.Length)) > 0)
            {
                target.Write(buffer, 0, read);
                // With a total of 16384, the first 8192-byte chunk reports 50.0. When total is
                // null, the comparison with 0 is false, so percentage is null.
                ProgressChanged?.Invoke(total, target.Length, total > 0 ? 100.0 * target.Length / total : null);
            }
            return target.ToArray();
        }
    }
}
