using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidStub;
using AndroidX.LocalBroadcastManager.Content;
using AndroidX.ViewPager2.Widget;
using EvtaNix.MallService;
using EvtaNix.ShoppingCenter.Droid;
using Xunit;

namespace App.Tests.Lists
{
    /// <summary>
    /// The four tabbed list screens, opened from the home page's buttons, against the mall service
    /// stand-in (whose seed a test may change by text and restart on the same port).
    /// </summary>
    public class ListScreensTests : Phone, IDisposable
    {
        /// <summary>
        /// The host restarted by ChangeService. It stays null until then and is stopped in Dispose.
        /// </summary>
        MallServiceHost changed;

        /// <summary>
        /// Every view on screen in walk order, including rows inside pager pages.
        /// </summary>
        static System.Collections.Generic.IEnumerable<View> Screen => Device.Walk(Device.Screen).Select(x => x.view);

        /// <summary>
        /// Views with a matching id that are not TextViews are skipped.
        /// </summary>
        static string[] Texts(params int[] ids) => Screen.Where(v => ids.Contains(v.Id)).OfType<TextView>().Select(t => t.Text).ToArray();

        static string[] Premi() => Texts(Resource.Id.txtNomePremio);

        /// <summary>
        /// Gives null when no view of that type has the id.
        /// </summary>
        static T One<T>(int id) where T : View => Screen.OfType<T>().FirstOrDefault(v => v.Id == id);

        /// <summary>The service starts again on its port with the seed changed.</summary>
        void ChangeService(string from, string to)
        {
            // Checking for the text first makes a stale seed edit fail here, instead of restarting
            // an unchanged service.
            string seed = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "mall-seed.json"));
            Assert.Contains(from, seed);
            // Written under Device.Home so that Phone.Dispose deletes it.
            string path = Path.Combine(Device.Home, "seed.json");
            Directory.CreateDirectory(Device.Home);
            File.WriteAllText(path, seed.Replace(from, to));
            // The same port is reused because the running app already holds Service.BaseUrl as its
            // host.
            int port = new Uri(Service.BaseUrl).Port;
            // From the second call on, the base Service is already stopped, so the last restart is
            // stopped instead.
            Task.Run(() => (changed ?? Service).StopAsync()).Wait();
            changed = Task.Run(() => MallServiceHost.StartAsync(port, path)).GetAwaiter().GetResult();
        }

        /// <summary>Taps the home button and waits for the first tab's rows (or an alert).</summary>
        void Open(string button, bool rows = true)
        {
            Tap(button);
            // The alert also ends the wait, so refusal tests do not time out. With rows false,
            // only the screen is awaited.
            Until(() => Device.TopActivity is ListePagerActivity && (!rows || Premi().Any() || Texts(Resource.Id.txtRigaTitolo).Any() || Device.TopDialog != null));
        }

        void Page(int n, Func<bool> loaded)
        {
            // A page loads its rows when shown, hence the wait after switching.
            One<ViewPager2>(Resource.Id.viewPager).CurrentItem = n;
            Until(loaded);
        }

        static void Broadcast(string action) => LocalBroadcastManager.GetInstance(Device.App).SendBroadcast(new Intent(action));

        [Theory]
        [InlineData("[ -30, 50 ]", new[] { "Attivi", "Prossimi", "Scaduti" })]
        [InlineData("[ -60, -1 ]", new[] { "Attivi", "Scaduti" })]
        public void AwardCatalogue_ListsInEachTabTheAwardsOfItsDates(string partecipazione, string[] tabs)
        {
            // With [ -60, -1 ] the "Prossimi" tab is gone, leaving two tabs.
            ChangeService("\"partecipazione\": [ -30, 50 ]", "\"partecipazione\": " + partecipazione);
            StartApp();
            LoginCliente();
            Open("btnCatalogoPremi");

            Assert.Equal(tabs, Texts(Resource.Id.btnTab0, Resource.Id.btnTab1, Resource.Id.btnTab2));
            Assert.Equal(new[] { "Buono spesa 10 euro", "Gift card 20 euro" }, Premi());
            // The cell view model's texts: the points of a points award, the numbers in play, the date range.
            Assert.Equal(new[] { "500 pt" }, Texts(Resource.Id.txtPunti));
            Assert.Equal(new[] { "N.10" }, Texts(Resource.Id.txtNumeriInPalio));
            Assert.All(Texts(Resource.Id.txtDatePremio), d => Assert.Contains(" - ", d));

            // Scaduti is always the last tab, whatever the count.
            Page(tabs.Length - 1, () => Premi().Contains("Borraccia termica"));
            Assert.Equal(new[] { "Borraccia termica", "Weekend alle terme", "Cuffie wireless" }, Premi());

            if (tabs.Length == 3)
            {
                Page(1, () => Premi().Contains("Zaino da viaggio"));
                Assert.Equal(new[] { "Zaino da viaggio", "Bicicletta elettrica", "Smartwatch" }, Premi());
            }
        }

        [Fact]
        public void LoyaltyProgress_ShowsResultsAndPrizes_AndItsBroadcastReloads()
        {
            StartApp();
            LoginCliente();
            Open("btnProgressi");

            Assert.Equal(new[] { "Punti", "Premi vinti", "Giocate", "Partecipazioni all'estrazione", "Cashback" }, Texts(Resource.Id.txtRigaTitolo));
            // Italian formatting: a comma for decimals, a dot for thousands (1.500 in the levels
            // below).
            Assert.Equal(new[] { "500", "2", "5", "4", "12,50 €" }, Texts(Resource.Id.txtRigaValore));
            var livelli = One<LinearLayout>(Resource.Id.livelliContainer);
            Assert.Equal(new[] { "Bronzo", "0", "Argento", "500", "Oro", "1.500", "Platino", "3.000" },
                Screen.Where(v => v.Parent is ViewGroup g && g.Parent == livelli).OfType<TextView>().Select(t => t.Text));

            Page(1, () => Premi().Any());
            Assert.Equal(new[] { "Buono spesa 10 euro" }, Premi());
            Assert.NotNull(One<ImageView>(Resource.Id.imgQRRitiro)?.Drawable);

            Page(2, () => Premi().Any());
            Assert.Equal(new[] { "Borraccia termica" }, Premi());
            Assert.Null(One<ImageView>(Resource.Id.imgQRRitiro));

            // The service now says the voucher was collected; the broadcast reloads the tabs.
            ChangeService("\"codRitiro\": \"RIT-1001\", \"vincita\": -3,", "\"codRitiro\": \"RIT-1001\", \"vincita\": -3, \"ritiro\": -1,");
            Broadcast("LoyaltyProgressi_UpdateListeBroadcast");
            Until(() => Premi().Length == 2);
            // The order within the tab is not asserted, hence OrderBy.
            Assert.Equal(new[] { "Borraccia termica", "Buono spesa 10 euro" }, Premi().OrderBy(p => p));
        }

        [Fact]
        public void PrizeDelivery_ListsTheMallsPrizes_AndSearchNarrowsTheTabShown()
        {
            StartApp();
            Login(Staff, StaffPwd);
            Open("btnConsegnaPremi");

            Assert.Equal(5, Texts(Resource.Id.txtRigaTitolo).Length);
            Assert.Contains("Buono spesa 10 euro (Colleziona e vinci)", Texts(Resource.Id.txtRigaTitolo));

            Page(1, () => Premi().Any());
            Assert.Equal(new[] { "Buono spesa 10 euro", "Cena per due", "Shopper in tela" }, Premi());

            // Typing filters at once, with no wait.
            Type("txtSearch", "pre-2");
            Assert.Equal(new[] { "Cena per due" }, Premi());

            Page(2, () => Premi().Any());
            Assert.Equal(new[] { "Biglietti cinema" }, Premi());

            Type("txtSearch", "");
            Assert.Equal(new[] { "Borraccia termica", "Biglietti cinema" }, Premi());

            // A search that reaches the adapter after its statistics tab was disposed does nothing.
            var adapter = (ConsegnaPremiPagerAdapter)One<ViewPager2>(Resource.Id.viewPager).Adapter;
            // Search after DisposeEx passes simply by not throwing.
            adapter.DisposeEx();
            adapter.Search("pre-2", 0);
        }

        [Fact]
        public void PrizeDelivery_ForACustomer_ShowsTheServicesRefusal()
        {
            StartApp();
            LoginCliente();
            Open("btnConsegnaPremi");

            Assert.Equal("Account non abilitato alla consegna premi", AlertText());
        }

        [Fact]
        public void BookingHistory_ListsBookings_AndItsBroadcastReloads()
        {
            StartApp();
            LoginCliente();
            Open("btnPrenotazioni");

            Assert.Equal(new[] { "Da ritirare", "Ritirati" }, Texts(Resource.Id.btnTab0, Resource.Id.btnTab1, Resource.Id.btnTab2));
            Assert.Equal(new[] { "Cena per due" }, Premi());
            Assert.StartsWith("Evento del ", Texts(Resource.Id.txtSezione).Single());

            ChangeService("\"codRitiro\": \"PRE-2001\", \"vincita\": -2,", "\"codRitiro\": \"PRE-2001\", \"vincita\": -2, \"ritiro\": -1,");
            Broadcast("PrenotazioneStorico_UpdateListeBroadcast");
            Until(() => Premi().Length == 0);

            Page(1, () => Premi().Length == 2);
        }

        [Fact]
        public void EmptyList_ShowsNoRowsAndNoAlert()
        {
            StartApp();
            // The staff user has no bookings.
            Login(Staff, StaffPwd);
            Open("btnPrenotazioni", false);
            // There are no rows to wait for, so half a second of pumping lets loading finish
            // before checking for emptiness and for no alert.
            Device.Pump(TimeSpan.FromMilliseconds(500));

            Assert.NotNull(Screen.OfType<ListView>().SingleOrDefault());
            Assert.Empty(Premi());
            Assert.Null(Device.TopDialog);
        }

        [Fact]
        public void ProgressResults_ScrollStartHidesRefresh_ScrollStopShowsIt()
        {
            StartApp();
            LoginCliente();
            Open("btnProgressi");
            var list = Screen.OfType<ListView>().First();
            var refresh = One<Button>(Resource.Id.btnRefresh);

            list.ScrollTo(0, 120);
            Assert.Equal(ViewStates.Invisible, refresh.Visibility);
            list.ScrollTo(0, 121);
            Assert.Equal(ViewStates.Visible, refresh.Visibility);
        }

        [Fact]
        public void LevelsBar_DrawsOneCirclePerThreshold_InsideTheView()
        {
            StartApp();
            LoginCliente();
            Open("btnProgressi");
            var bar = One<AccumuloView>(Resource.Id.accumuloView);

            // An exact 400×100 measure bounds the circle centres checked below to 0..400.
            bar.Measure(View.MeasureSpec.MakeMeasureSpec(400, MeasureSpecMode.Exactly), View.MeasureSpec.MakeMeasureSpec(100, MeasureSpecMode.Exactly));
            var canvas = new Android.Graphics.Canvas();
            bar.Draw(canvas);

            // Background path: the band, then one circle for 0 and each of the three level thresholds.
            var circles = canvas.Operations.First(o => o.StartsWith("path ")).Split(' ').Where(s => s.StartsWith("circle(")).ToList();
            Assert.Equal(4, circles.Count);
            Assert.All(circles, c => Assert.InRange(float.Parse(c.Substring(7).Split(',')[0], System.Globalization.CultureInfo.InvariantCulture), 0f, 400f));
        }

        void IDisposable.Dispose()
        {
            // The base Dispose stops Service first; the restarted host is stopped after it.
            Dispose();
            if (changed != null)
                Task.Run(() => changed.StopAsync()).Wait();
        }
    }
}
