using System;
using System.IO;
using System.Net.NetworkInformation;
using Android.App;
using Android.OS;
using AndroidStub;
using EvtaNix.Http;
using EvtaNix.Libs.Droid;
using Xunit;

namespace Droid.Tests
{
    public class NetworkAndPreferencesTests : IDisposable
    {
        readonly string home = Path.Combine(Path.GetTempPath(), "droid-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initialisers run before the constructor body, so this captures Home before the
        /// constructor replaces it.
        /// </summary>
        readonly string oldHome = Device.Home;
        readonly Func<System.Collections.Generic.IEnumerable<NetworkInterfaceType>> oldNet = Device.NetworkInterfaces;

        public NetworkAndPreferencesTests() { Device.Home = home; }

        public void Dispose()
        {
            Device.Home = oldHome;
            Device.NetworkInterfaces = oldNet;
            // Reset to Tiramisu rather than to a saved value; the scroll tests reset to the same
            // level.
            Build.VERSION.SdkInt = BuildVersionCodes.Tiramisu;
            if (Directory.Exists(home)) Directory.Delete(home, true);
        }

        /// <summary>
        /// Cases: on Tiramisu, Ethernet together with Wireless80211 gives WiFi, Ppp alone gives
        /// carrier data and no interface gives NotReachable; on LollipopMr1, Wireless80211 gives
        /// WiFi, Ethernet alone gives carrier data and no interface gives NotReachable.
        /// </summary>
        [Theory]
        [InlineData(BuildVersionCodes.Tiramisu, new[] { NetworkInterfaceType.Ethernet, NetworkInterfaceType.Wireless80211 }, NetworkStatus.ReachableViaWiFiNetwork)]
        [InlineData(BuildVersionCodes.Tiramisu, new[] { NetworkInterfaceType.Ppp }, NetworkStatus.ReachableViaCarrierDataNetwork)]
        [InlineData(BuildVersionCodes.Tiramisu, new NetworkInterfaceType[0], NetworkStatus.NotReachable)]
        [InlineData(BuildVersionCodes.LollipopMr1, new[] { NetworkInterfaceType.Wireless80211 }, NetworkStatus.ReachableViaWiFiNetwork)]
        [InlineData(BuildVersionCodes.LollipopMr1, new[] { NetworkInterfaceType.Ethernet }, NetworkStatus.ReachableViaCarrierDataNetwork)]
        [InlineData(BuildVersionCodes.LollipopMr1, new NetworkInterfaceType[0], NetworkStatus.NotReachable)]
        public void Reachability_ReportsTheActiveNetworkOnBothApiPaths(BuildVersionCodes sdk, NetworkInterfaceType[] up, NetworkStatus expected)
        {
            Build.VERSION.SdkInt = sdk;
            Device.NetworkInterfaces = () => up;
            Assert.Equal(expected, new Reachability(new Application()).InternetConnectionStatus());
        }

        [Fact]
        public void Reachability_WithoutContext_IsNotReachable()
        {
            // A null context is expected to report NotReachable rather than throw.
            Assert.Equal(NetworkStatus.NotReachable, new Reachability(null).InternetConnectionStatus());
        }

        [Fact]
        public void Preferences_StoreAndReadBackEachKind_AfterReopening()
        {
            var prefs = new PreferencesCallback(new Application().GetSharedPreferences("p", Android.Content.FileCreationMode.Private));
            prefs.SetPrefString("s", "ciao");
            prefs.SetPrefInt("i", 42);
            // The array is compared only after Sorted, because the test does not rely on the order
            // it is read back in: 5, 3 is checked as 3, 5.
            prefs.SetPrefIntArray("a", new[] { 5, 3 });
            prefs.SetPrefBool("b", true);

            Assert.Equal("ciao", prefs.GetPrefString("s"));
            Assert.Equal(42, prefs.GetPrefInt("i"));
            Assert.Equal(new[] { 3, 5 }, Sorted(prefs.GetPrefIntArray("a")));
            Assert.True(prefs.GetPrefBool("b"));
            // A second PreferencesCallback on the same file name still reads 42, so stored values
            // outlive the instance that wrote them.
            var reopened = new PreferencesCallback(new Application().GetSharedPreferences("p", Android.Content.FileCreationMode.Private));
            Assert.Equal(42, reopened.GetPrefInt("i"));
        }

        [Fact]
        public void Preferences_MissingKeysGiveDefaults_AndDuplicatesCollapse()
        {
            var prefs = new PreferencesCallback(new Application().GetSharedPreferences("d", Android.Content.FileCreationMode.Private));
            // Defaults for missing keys: "" for strings unless a default is passed, 0 for ints,
            // null for arrays and the given default for bools.
            Assert.Equal("", prefs.GetPrefString("none"));
            Assert.Equal("x", prefs.GetPrefString("none", "x"));
            Assert.Equal(0, prefs.GetPrefInt("none"));
            Assert.Null(prefs.GetPrefIntArray("none"));
            Assert.True(prefs.GetPrefBool("none", true));

            // Worked example: 3, 3, 5 is read back as 3 and 5, so the array is kept without
            // duplicates.
            prefs.SetPrefIntArray("a", new[] { 3, 3, 5 });
            Assert.Equal(new[] { 3, 5 }, Sorted(prefs.GetPrefIntArray("a")));
            // The test expects a null array to throw NullReferenceException.
            Assert.Throws<NullReferenceException>(() => prefs.SetPrefIntArray("a", null));
        }

        /// <summary>
        /// Sorts in place and returns the same array, so the comparisons can be written inline.
        /// </summary>
        static int[] Sorted(int[] a) { Array.Sort(a); return a; }
    }
}
