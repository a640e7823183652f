/*
 * xUnit tests that drive a WebClientManager subclass against the fake Server from Fakes. xUnit
 * builds a new class instance for each test, so the constructor starts a fresh server, wires the
 * manager to the switchable Net and fresh Prefs, and clears the shared token; Dispose stops the
 * server. Assertions read back what the server received, through the /echo reply or the Requests
 * log. They check how replies, thrown requests, offline state, maintenance and token refresh are
 * reported and classified.
 */
using System;
using System.IO;
using HttpStatusCode = System.Net.HttpStatusCode;
using System.Threading.Tasks;
using EvtaNix.Http;
using EvtaNix.Libs;
using EvtaNix.Libs.Core;
using EvtaNix.Libs.DataLayer;
using Xunit;
using static EvtaNix.Utils.Enums;

namespace EvtaNix.Tests
{
    /// <summary>
    /// Request body; the POST and PUT tests expect it serialized as {"nome":"..."}.
    /// </summary>
    public class Body : WSJsonModelBase
    {
        public string nome { get; set; }
    }

    /// <summary>
    /// Binds every call to one base host, so a path such as "echo" is appended to it.
    /// </summary>
    public class Manager : WebClientManager
    {
        public string Host;
        public Manager(string host) { Host = host; }
        /// <summary>
        /// The tests expect this at the start of GET and DELETE queries, with the caller's query
        /// joined by "&amp;", as in "?app=1&amp;x=2"; POST and PUT arrive with no query.
        /// </summary>
        protected override string GetRequiredParams() => "?app=1";
        /// <summary>
        /// The password is "pw", the one the fake /auth accepts, only when the host ends with "/";
        /// the test server's Url does.
        /// </summary>
        public override IWSAuthorization GetAuth() => new WS_GCBAuth("333", Host.EndsWith("/") ? "pw" : "bad", grant_type, Host + "auth");
        public Task<WSResponseEntity<Item>> Get(string path, string query = null, bool token = false) => GetAsync<Item>(Host + path, query, token);
        public Task<WSResponseEntity<Item>> Post(string path, string nome) => PostAsync<Item>(Host + path, new Body { nome = nome });
        public Task<WSResponseEntity<Item>> PostEmpty(string path) => PostAsync<Item>(Host + path);
        public Task<WSResponseEntity<Item>> Put(string path, string nome) => PutAsync<Item>(Host + path, new Body { nome = nome });
        public Task<WSResponseEntity<Item>> Delete(string path, string query) => DeleteAsync<Item>(Host + path, query);
        public Task<WSResponseEntity<WSStream>> Stream(string path, WebClient.ProgressChangedHandler progress) => GetStramAsync<WSStream>(Host + path, progress);
    }

    /// <summary>
    /// Tests in the "static" collection do not run in parallel, which matters because they change
    /// static state such as WebClient.SharedInstance.Auth and ApplicationManager.Preferences.
    /// </summary>
    [Collection("static")]
    public class WebClientTests : IDisposable
    {
        private readonly Server server = new Server();
        private readonly Net net = new Net();
        private readonly Manager manager;

        public WebClientTests()
        {
            manager = new Manager(server.Url);
            manager.Init(net);
            ApplicationManager.Preferences = new Prefs();
            // Clears any token left by an earlier test.
            WebClient.SharedInstance.Auth = null;
        }

        public void Dispose() => server.Dispose();

        [Fact]
        public async Task Get_AppendsRequiredParamsAndQuery_AndReadsHeaderAndData()
        {
            var response = await manager.Get("echo", "x=2");
            Assert.True(response.Success);
            Assert.Equal("ok", response.Header.message);
            // The trailing space is the empty GET body in the echoed "method query body" text.
            Assert.Equal("GET ?app=1&x=2 ", response.Data[0].value);
        }

        [Fact]
        public async Task Get_ArrayDataBecomesAllItems_EmptyBodyNoItems()
        {
            var response = await manager.Get("list");
            Assert.Equal(new[] { "a", "b" }, Array.ConvertAll(response.Data, i => i.value));
            var empty = await manager.Get("empty");
            Assert.True(empty.Success);
            // Assert.Empty fails on null, so an empty 200 body must give a successful reply with
            // an empty Data array.
            Assert.Empty(empty.Data);
        }

        [Fact]
        public async Task PostPutDelete_SendTheirMethodAndBody()
        {
            // The double space is the empty query: POST and PUT send no required params, while
            // DELETE sends them with its query and no body.
            Assert.Equal("POST  {\"nome\":\"Anna\"}", (await manager.Post("echo", "Anna")).Data[0].value);
            Assert.Equal("POST  ", (await manager.PostEmpty("echo")).Data[0].value);
            Assert.Equal("PUT  {\"nome\":\"Bea\"}", (await manager.Put("echo", "Bea")).Data[0].value);
            Assert.Equal("DELETE ?app=1&id=4 ", (await manager.Delete("echo", "id=4")).Data[0].value);
        }

        [Fact]
        public async Task Stream_ReportsProgressAndDetachesHandler()
        {
            long last = 0;
            int calls = 0;
            // Keeps the call count and the last bytes-read value; the final report must equal the
            // 20000-byte length.
            WebClient.ProgressChangedHandler progress = (total, read, pct) => { calls++; last = read; };
            var response = await manager.Stream("file", progress);
            Assert.True(response.Success);
            Assert.Equal(20000, response.byteArray.Length);
            Assert.Equal(20000, last);
            int seen = calls;
            // With a null handler the count must not grow, showing the first download's handler
            // was detached.
            await manager.Stream("file", null);
            Assert.Equal(seen, calls);
        }

        [Fact]
        public async Task Offline_GivesNoConnectionWithoutSending()
        {
            // Being offline must be detected before sending, so the server's log stays empty.
            net.Status = NetworkStatus.NotReachable;
            var response = await manager.Get("echo");
            Assert.True(response.NoConnection);
            Assert.Empty(server.Requests);
            Assert.Equal(ConnectionResponse.NoConnection, WebClientManager.GetConnectionResponse(response));
        }

        [Fact]
        public async Task ThrownRequest_LandsInE_RefusedConnectionIsNoConnection()
        {
            // A host that is not a URL makes the request throw; the exception lands in e and is
            // classified Exception, while a refused connection on port 1 counts as NoConnection.
            var response = await new Manager("not a url/").Get("echo");
            Assert.NotNull(response.e);
            Assert.Equal(ConnectionResponse.Exception, WebClientManager.GetConnectionResponse(response));

            var refused = await new Manager("http://localhost:1/").Get("echo");
            Assert.True(refused.NoConnection);
            Assert.Equal(ConnectionResponse.NoConnection, WebClientManager.GetConnectionResponse(refused));
        }

        [Fact]
        public async Task Maintenance_IsClassified()
        {
            // /down hits the fake server's 503 default, which must map to Maintenance rather than
            // a plain failure.
            var response = await manager.Get("down");
            Assert.True(response.Maintenance);
            Assert.False(response.Success);
            Assert.Equal(ConnectionResponse.Maintenance, WebClientManager.GetConnectionResponse(response));
            Assert.Equal(ConnectionResponse.Success, WebClientManager.GetConnectionResponse(await manager.Get("echo")));
        }

        [Fact]
        public async Task UpdateToken_PostsCredentialsAndStoresToken()
        {
            var response = await manager.UpdateToken<Item>();
            Assert.True(response.Success);
            // The credentials come from GetAuth: phone "333", password "pw" and grant_type
            // "password".
            Assert.Contains(server.Requests, r => r.StartsWith("POST /auth {\"cellulare\":\"333\",\"password\":\"pw\",\"grant_type\":\"password\"}"));
            Assert.Equal("tok-1", ApplicationManager.Token);
            Assert.Equal("tok-1", WebClient.SharedInstance.Auth.Token);
        }

        [Fact]
        public async Task Unauthorized_RefreshesTokenOnceAndRetries()
        {
            // With valid credentials installed, a 401 from /secure must lead to a token request
            // and a retry that reads "secret".
            WebClient.SharedInstance.Auth = manager.GetAuth();
            var response = await manager.Get("secure", null, true);
            Assert.Equal("secret", response.Data[0].value);
            Assert.Equal("tok-1", ApplicationManager.Token);

            // With a wrong password the refresh itself gets 401, so the reply keeps the 401 status
            // and is flagged as an authorization error.
            WebClient.SharedInstance.Auth = new WS_GCBAuth("333", "wrong", "password", server.Url + "auth");
            var refused = await manager.Get("secure", null, true);
            Assert.True(refused.authorizationError);
            Assert.Equal(HttpStatusCode.Unauthorized, refused.statusCode);
        }

        [Fact]
        public async Task PdfCache_DownloadsAndKeepsFirstCopy()
        {
            int calls = 0;
            WebClient.ProgressChangedHandler progress = (total, read, pct) => calls++;
            var stream = await new PdfCache().DownloadPdf(server.Url + "file", progress, manager);
            Assert.Equal(20000, stream.Length);
            int seen = calls;
            // A second download with a null handler must add no progress calls.
            await new PdfCache().DownloadPdf(server.Url + "file", null, manager);
            Assert.Equal(seen, calls);

            var cache = new PdfCache();
            // Adding the same key twice keeps the first stream; a key never added returns null.
            cache.AddPdfStream("u", new MemoryStream(new byte[] { 1 }));
            cache.AddPdfStream("u", new MemoryStream(new byte[] { 2, 2 }));
            Assert.Equal(new byte[] { 1 }, cache.GetPdfStream("u").ToArray());
            Assert.Null(cache.GetPdfStream("v"));
        }
    }
}
