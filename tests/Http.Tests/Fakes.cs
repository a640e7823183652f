/*
 * Test doubles for the HTTP client tests: an item type, a network reachability switch,
 * dictionary-backed preferences, fixed application info and a small local HTTP server. The server
 * reserves a free loopback port and answers requests on a background loop. It logs each request to
 * Requests and replies by path with a JSON envelope built by Reply, raw bytes or an empty body.
 * Tests create a Server, point the client at its Url and dispose it to stop the loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using EvtaNix.Http;
using EvtaNix.Libs;
using EvtaNix.Libs.Entities;

namespace EvtaNix.Tests
{
    /// <summary>
    /// Target type for the data objects in the fake server's replies; its one property name matches
    /// the "value" key used by /echo, /list and /secure.
    /// </summary>
    public class Item : IWSInfoEntity
    {
        public string value { get; set; }
    }

    public class Net : IReachability
    {
        /// <summary>
        /// Tests set this field to NotReachable to simulate being offline; any other status makes
        /// every host count as reachable.
        /// </summary>
        public NetworkStatus Status = NetworkStatus.ReachableViaWiFiNetwork;
        public NetworkStatus InternetConnectionStatus() => Status;
        public bool IsHostReachable(string host) => Status != NetworkStatus.NotReachable;
    }

    public class Prefs : IPreferencesCallback
    {
        /// <summary>
        /// Values are stored as object, so each getter casts: reading a key with a getter of
        /// another type than the one that wrote it throws InvalidCastException.
        /// </summary>
        public Dictionary<string, object> Values = new Dictionary<string, object>();
        public string GetPrefString(string key, string defValue = "") => Values.TryGetValue(key, out var v) ? (string)v : defValue;
        public void SetPrefString(string key, string value) => Values[key] = value;
        public int GetPrefInt(string key) => Values.TryGetValue(key, out var v) ? (int)v : 0;
        public void SetPrefInt(string key, int value) => Values[key] = value;
        /// <summary>
        /// Unlike the other getters, a missing key yields null here.
        /// </summary>
        public int[] GetPrefIntArray(string key) => (int[])Values.GetValueOrDefault(key);
        public void SetPrefIntArray(string key, int[] values) => Values[key] = values;
        public bool GetPrefBool(string key, bool defValue = false) => Values.TryGetValue(key, out var v) ? (bool)v : defValue;
        public void SetPrefBool(string key, bool value) => Values[key] = value;
    }

    /// <summary>
    /// A small HTTP far end on 127.0.0.1: /echo answers what it got, /auth hands a token for the
    /// right password, /secure wants that token, /file sends bytes, /down is in maintenance.
    /// </summary>
    public sealed class Server : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public string Url { get; }
        public List<string> Requests = new List<string>();
        public string Token = "tok-1";

        public Server()
        {
            // Binding a TcpListener to port 0 lets the OS pick a free port; the probe is stopped
            // so HttpListener can take that port for its prefix.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(Url);
            listener.Start();
            Task.Run(Loop);
        }

        private async Task Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                // GetContextAsync throws once Dispose closes the listener, and that ends the loop.
                try { ctx = await listener.GetContextAsync(); } catch { return; }
                var req = ctx.Request;
                string body = new StreamReader(req.InputStream).ReadToEnd();
                string auth = req.Headers["Authorization"] ?? "";
                // Entries read "METHOD path?query body auth"; Trim drops the trailing spaces when
                // the body or the header is empty. Requests is filled from this background task,
                // hence the lock.
                lock (Requests) Requests.Add($"{req.HttpMethod} {req.Url.PathAndQuery} {body} {auth}".Trim());
                int status = 200;
                string json = null;
                byte[] bytes = null;
                // AbsolutePath excludes the query string, so "/echo?app=1" still matches "/echo".
                switch (req.Url.AbsolutePath)
                {
                    case "/echo":
                        // Echoes the method, the raw query (with its leading "?", empty when there
                        // is none) and the body as a JSON string; e.g. GET with ?app=1&x=2 and no
                        // body gives "GET ?app=1&x=2 " with a trailing space.
                        json = Reply(true, "{\"value\":" + Newtonsoft.Json.JsonConvert.SerializeObject($"{req.HttpMethod} {req.Url.Query} {body}") + "}");
                        break;
                    case "/list":
                        json = Reply(true, "[{\"value\":\"a\"},{\"value\":\"b\"}]");
                        break;
                    case "/auth":
                        // A plain substring check: the credentials JSON must contain
                        // "password":"pw" with no spaces to get a token; otherwise the reply is
                        // 401.
                        if (body.Contains("\"password\":\"pw\"")) json = Reply(true, "{\"token\":\"" + Token + "\"}");
                        else { status = 401; json = Reply(false, null); }
                        break;
                    case "/secure":
                        // Only the exact header "Bearer " plus the current Token passes.
                        if (auth == "Bearer " + Token) json = Reply(true, "{\"value\":\"secret\"}");
                        else { status = 401; json = Reply(false, null); }
                        break;
                    case "/empty":
                        json = "";
                        break;
                    case "/file":
                        // 20000 bytes cycling through 0 to 255, since the byte cast keeps only the
                        // low 8 bits.
                        bytes = Enumerable.Range(0, 20000).Select(i => (byte)i).ToArray();
                        break;
                    default:
                        // Any other path, such as /down, answers 503; the client tests read this
                        // as maintenance.
                        status = 503;
                        json = Reply(false, null);
                        break;
                }
                ctx.Response.StatusCode = status;
                // Routes that set json leave bytes null, so the text is encoded here.
                bytes ??= Encoding.UTF8.GetBytes(json);
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        /// <summary>
        /// data is inserted as raw JSON, so it must already be valid JSON; null becomes the literal
        /// null.
        /// </summary>
        private static string Reply(bool success, string data) =>
            $"{{\"api_version\":\"1\",\"success\":{(success ? "true" : "false")},\"status_code\":0,\"message\":\"{(success ? "ok" : "no")}\",\"data\":{data ?? "null"}}}";

        public void Dispose() => listener.Close();
    }

    public class Shared : IApplicationManagerShared
    {
        public int MajorVersion => 2;
        public int MinorVersion => 1;
        public int BuildVersion => 5;
        public int CodeVersion => 42;
        public string FolderPath => "";
        public string BundleId => "";
        public string AppName => "";
        public string AppIdentifier => "";
        public string AppSecret => "";
        public string NotifyBroadcastName => "";
        public string DbName => "";
        public string DeviceToken => "";
        public string Salt => "";
        public string RadioStreamUrl => "";
        public string DeviceInfo => "";
        public string DeviceVersion => "";
        public string BuildProjectPath => "";
        public void SubscriptionMarketingNotification(bool isOn) { }
        public void OnBeaconFound(string Uuid, ushort major, ushort minor, int proximity) { }
        public void OnGPSFound(double lat, double lon) { }
        public void SendCrashReport(Exception e, IDictionary<string, string> data = null) { }
    }
}
