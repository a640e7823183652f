/*
 * Builds the per-test setup for the shopping-centre tests. StartAsync starts a MallServiceHost and
 * puts fresh preferences and app info into ApplicationManager's static slots. It then initializes
 * TMallManager with an always-reachable network, the service URL and a new temporary database
 * file, and logs in if asked. DisposeAsync stops the service, resets the shared database path and
 * deletes the file; because this state is static, the assembly attribute turns off parallel test
 * runs. FakePage, FakeAdapter and FakeControl take the place of UI pieces and record what view
 * models do to them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using EvtaNix.Http;
using EvtaNix.Libs;
using EvtaNix.Libs.Abstract;
using EvtaNix.Libs.Core;
using EvtaNix.Libs.Entities;
using EvtaNix.Libs.Models.UI;
using EvtaNix.MallService;
using EvtaNix.ShoppingCenter;
using EvtaNix.UI;
using EvtaNix.Utils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ShoppingCenter.Tests
{
    /// <summary>
    /// A fresh mall service on a free port and a fresh database, set up the way the app does it.
    /// </summary>
    public sealed class TestEnv : IAsyncDisposable
    {
        /// <summary>
        /// Phones and passwords of the service's client and staff accounts.
        /// </summary>
        public const string Cliente = "3331234567", ClientePwd = "password1", Staff = "3339876543", StaffPwd = "password2";

        public MallServiceHost Service { get; private set; }
        /// <summary>
        /// The Guid in "N" form gives each environment its own file name, so no two tests share a
        /// database file.
        /// </summary>
        public string DbPath { get; } = Path.Combine(Path.GetTempPath(), "sc-tests-" + Guid.NewGuid().ToString("N") + ".db3");

        public static async Task<TestEnv> StartAsync(string login = null, string password = null)
        {
            var env = new TestEnv { Service = await MallServiceHost.StartAsync(0) };
            // Preferences and app info are replaced before TMallManager.Init, so Init never uses
            // values set by an earlier test.
            ApplicationManager.Preferences = new Prefs();
            ApplicationManager.SharedCallback = new Shared();
            TMallManager.Init(new Reach(), env.Service.BaseUrl, env.DbPath);
            if (login != null)
                Assert.True((await TLoginManager.Login(login, password)).Success);
            return env;
        }

        public async ValueTask DisposeAsync()
        {
            if (Service != null)
                await Service.StopAsync();
            // DBManager.SharedInstance outlives this environment, so its path is reset before this
            // test's file is deleted.
            DBManager.SharedInstance.DatabasePath = null;
            File.Delete(DbPath);
        }

        private class Reach : IReachability
        {
            /// <summary>
            /// The network always reports reachable, so the manager tests never take an offline
            /// path.
            /// </summary>
            public NetworkStatus InternetConnectionStatus() => NetworkStatus.ReachableViaWiFiNetwork;
            public bool IsHostReachable(string host) => true;
        }

        public class Prefs : IPreferencesCallback
        {
            private readonly Dictionary<string, object> values = new Dictionary<string, object>();
            public string GetPrefString(string key, string defValue = "") => values.TryGetValue(key, out var v) ? (string)v : defValue;
            public void SetPrefString(string key, string value) => values[key] = value;
            public int GetPrefInt(string key) => values.TryGetValue(key, out var v) ? (int)v : 0;
            public void SetPrefInt(string key, int value) => values[key] = value;
            /// <summary>
            /// A missing int array reads as an empty array rather than null.
            /// </summary>
            public int[] GetPrefIntArray(string key) => values.TryGetValue(key, out var v) ? (int[])v : new int[0];
            public void SetPrefIntArray(string key, int[] values) => this.values[key] = values;
            public bool GetPrefBool(string key, bool defValue = false) => values.TryGetValue(key, out var v) ? (bool)v : defValue;
            public void SetPrefBool(string key, bool value) => values[key] = value;
        }

        public class Shared : IApplicationManagerShared
        {
            /// <summary>
            /// The parameter test expects these values: version 3.2.0 with code 42, the app id and
            /// secret, the device token with its salt, and a DeviceInfo whose "&amp;" and spaces
            /// must survive URL encoding.
            /// </summary>
            public int MajorVersion => 3;
            public int MinorVersion => 2;
            public int BuildVersion => 0;
            public int CodeVersion => 42;
            public string FolderPath => Path.GetTempPath();
            public string BundleId => "it.test.mall";
            public string AppName => "Mall";
            public string AppIdentifier => "app-id";
            public string AppSecret => "app-secret";
            public string NotifyBroadcastName => "";
            public string DbName => "mall.db3";
            public string DeviceToken => "device-token";
            public string Salt => "salt";
            public string RadioStreamUrl => "";
            public string DeviceInfo => "Pixel 7 & Co";
            public string DeviceVersion => "14";
            public string BuildProjectPath => "";
            public void SubscriptionMarketingNotification(bool isOn) { }
            public void OnBeaconFound(string Uuid, ushort major, ushort minor, int proximity) { }
            public void OnGPSFound(double lat, double lon) { }
            public void SendCrashReport(Exception e, IDictionary<string, string> data = null) { }
        }
    }

    /// <summary>
    /// The page a view model reports to: accepts successful replies and records the alerts.
    /// </summary>
    public class FakePage : IPage
    {
        public List<(string Message, int Tag)> Alerts { get; } = new List<(string, int)>();
        public TaskCompletionSource<bool> Alerted { get; } = new TaskCompletionSource<bool>();
        public void ShowLoader() { }
        /// <summary>
        /// Accepts a reply only when it is non-null and successful; the loader, close and tag
        /// arguments are ignored.
        /// </summary>
        public bool CheckResponse<T>(WSResponseEntity<T> response, bool hideLoader, bool closeOnError = false, int alertTag = -1) where T : IWSInfoEntity
            => response != null && response.Success;
        public void ShowAlert(string message, int tag = -1, string title = "", string button = "", int textSize = 18)
        {
            Alerts.Add((message, tag));
            // TrySetResult lets later alerts pass without throwing; only the first one completes
            // the task that tests await.
            Alerted.TrySetResult(true);
        }
    }

    public class FakeAdapter : IAdapter
    {
        public List<ITableItem> ItemList { get; } = new List<ITableItem>();
        public int Reloads { get; private set; }
        /// <summary>
        /// Counts reloads so tests can check how often a view model refreshed the list.
        /// </summary>
        public void ReloadData() => Reloads++;
    }

    /// <summary>
    /// One control type serves as label, check box and button; OnClicked is a settable delegate, so
    /// a test can invoke whatever handler the view model attached.
    /// </summary>
    public class FakeControl : ILabel, ICheck, IButton
    {
        public ControlVisibility Visibility { get; set; }
        public RGBColor BackgroundColor { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
        public RGBColor TextColor { get; set; }
        public bool Checked { get; set; }
        public bool Enabled { get; set; }
        public EventHandler<EventArgs> OnChanged { get; set; }
        public EventHandler<EventArgs> OnClicked { get; set; }
        public void Dispose() { }
    }
}
