/*
 * Integration tests for the shopping-centre managers and view models, run against a live mall
 * service and a temporary database set up by TestEnv. Each test opens its own environment with
 * await using, usually logged in as the client or the staff account, so the data held by the
 * service decides the expected values. View models get fake pages, adapters and updaters, whose
 * recorded state is checked afterwards. The tests cover login and token renewal, prize and
 * campaign lists, consent saving, cached-data freshness, request parameters, the app-info fallback
 * and localized text.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using EvtaNix.Libs.Core;
using EvtaNix.ShoppingCenter;
using EvtaNix.ShoppingCenter.Enums;
using EvtaNix.ShoppingCenter.Features.Home;
using EvtaNix.ShoppingCenter.Features.Main;
using EvtaNix.ShoppingCenter.Managers;
using EvtaNix.ShoppingCenter.Models;
using EvtaNix.ShoppingCenter.ViewModels;
using EvtaNix.UI;
using EvtaNix.Libs.Models.UI;
using Xunit;

namespace ShoppingCenter.Tests
{
    public class ManagerTests
    {
        /// <summary>
        /// NomeUser starts as "x", so the greeting assertion proves InitAsync wrote to it, even the
        /// empty text for an anonymous user.
        /// </summary>
        private class HomeUpdater : HomePageViewModel.IUpdater
        {
            public ILabel NomeUser { get; } = new FakeControl { Text = "x" };
            public void PrenotazioneViewModel_SetBackButtonVisibility(bool visibility) { }
            public void PrenotazioneViewModel_Back() { }
            public void PrenotazioneViewModel_ShowSelezionePremioRiepilogo(int numSelezionati, string premioStr) { }
        }

        [Theory]
        [InlineData(TestEnv.Cliente, TestEnv.ClientePwd, "Ciao\nMario")]
        [InlineData(TestEnv.Staff, TestEnv.StaffPwd, "Ciao\nAnna")]
        [InlineData(null, null, "")]
        public async Task HomeInit_GreetsUser_LoadsMall_StoresCampaigns(string phone, string password, string greeting)
        {
            await using var env = await TestEnv.StartAsync(phone, password);
            var updater = new HomeUpdater();
            var vm = new HomePageViewModel(new FakePage(), updater);

            await vm.InitAsync(new FakeAdapter());

            Assert.Equal(greeting, updater.NomeUser.Text);
            Assert.Equal("Centro Commerciale Le Querce", vm.CurrentMall.Nome);
            // The gadget campaign, id 12 with 39 still available, is read back from the manager's
            // stored campaigns, not from the view model.
            var gadget = TMallManager.GetStoredCampaignForMall(TMallManager.MallId, TCampaign.TipoCampagnaEnum.Gadget);
            Assert.Equal(12, gadget.Id);
            Assert.Equal(39, gadget.Info.nroDisponibili);
            Assert.StartsWith("dal ", gadget.DatePartecipazione);
        }

        [Fact]
        public async Task Login_WrongPassword_IsRefusedWithServiceMessage_AndStoresNoUser()
        {
            await using var env = await TestEnv.StartAsync();
            // A wrong password must bring back the service's own 401 message and leave no user
            // logged in or stored.
            var response = await TLoginManager.Login(TestEnv.Cliente, "sbagliata");

            Assert.False(response.Success);
            Assert.Equal(HttpStatusCode.Unauthorized, response.statusCode);
            Assert.Equal("Credenziali non valide", response.Header.message);
            Assert.False(TUser.SharedInstance.IsLogged);
            Assert.Null(DBManager.SharedInstance.GetStoredUser());
        }

        [Fact]
        public async Task Login_StoresUserInDatabase_AndRefusedTokenIsRenewedOnce()
        {
            await using var env = await TestEnv.StartAsync(TestEnv.Cliente, TestEnv.ClientePwd);
            Assert.Equal("CL0001", DBManager.SharedInstance.GetStoredUser().CodUtente);

            // An invalid token makes the next call get refused; the manager must renew it once and
            // then succeed.
            ApplicationManager.Token = "scaduto";
            var response = await TSectionManager.SharedInstance.RequestAccumuloPunti(10);

            Assert.True(response.Success);
            Assert.NotEqual("scaduto", ApplicationManager.Token);
            // 1800 collected less the 500 + 800 of the two selected awards.
            Assert.Equal(500, response.Data[0].punti);
            Assert.Equal(1300, response.Data[0].puntiUtilizzati);
        }

        [Fact]
        public async Task PrizeLists_SplitByCollection_AndDeliveryNeedsStaffAccount()
        {
            await using var env = await TestEnv.StartAsync(TestEnv.Cliente, TestEnv.ClientePwd);
            // Prizes to collect and collected bookings come from separate calls, each returning
            // one record; the client account gets 403 on the delivery list.
            var daRitirare = await TSectionManager.SharedInstance.RequestPremiVinti(10, false);
            var ritirate = await TSectionManager.SharedInstance.RequestPrenotazioniPremi(11, true);
            var consegna = await TSectionManager.SharedInstance.RequestConsegnaPremi(false);

            Assert.Equal("RIT-1001", Assert.Single(daRitirare.Data).codRitiro);
            Assert.Equal("PRE-2002", Assert.Single(ritirate.Data).codRitiro);
            Assert.False(consegna.Success);
            Assert.Equal(HttpStatusCode.Forbidden, consegna.statusCode);
        }

        [Fact]
        public async Task StaffUser_GetsDeliveryStatistics_AndNoGadget()
        {
            await using var env = await TestEnv.StartAsync(TestEnv.Staff, TestEnv.StaffPwd);
            var stats = await TSectionManager.SharedInstance.RequestConsegnaPremiAnalytics();
            var daConsegnare = await TSectionManager.SharedInstance.RequestConsegnaPremi(false);
            var gadget = await TSectionManager.SharedInstance.RequestGadget(12);

            // Per-prize delivery statistics: for the thermal bottle, one won, one delivered and
            // none outstanding.
            var borraccia = stats.Data[0].data.Single(r => r.Titolo == "Borraccia termica");
            Assert.Equal((1, 1, 0), (borraccia.Vinti, borraccia.Consegnati, borraccia.NonConsegnati));
            Assert.Equal(3, daConsegnare.Data.Length);
            // For staff the gadget call succeeds but returns no gadget.
            Assert.True(gadget.Success);
            Assert.Empty(gadget.Data);
        }

        [Fact]
        public async Task LoyaltyPremiHomeSection_ListsAwardsOfItsSectionKind_WithFooter()
        {
            await using var env = await TestEnv.StartAsync(TestEnv.Cliente, TestEnv.ClientePwd);
            var adapter = new FakeAdapter();

            // The section kind and id 10 select the points-catalogue awards; the adapter must be
            // reloaded exactly once after filling.
            bool ok = await LoyaltyPremiHomeSectionViewModel.InitAsync(new FakePage(), adapter, CollectAndWinHomeSectionTypeEnum.CatalogoPremiAPunti, 10);

            Assert.True(ok);
            Assert.Equal(1, adapter.Reloads);
            var premi = adapter.ItemList.OfType<PremioItem>().Select(p => p.Premio).ToList();
            Assert.Equal(new[] { 101, 102, 103 }, premi.Select(p => p.Info.id));
            Assert.All(premi, p => Assert.Equal(CollectAndWinHomeSectionTypeEnum.CatalogoPremiAPunti, p.TipoPremioSection));
            // The first award already has one selection for the logged-in client, and a footer row
            // closes the list.
            Assert.Equal(1, premi[0].Info.numSelezionati);
            Assert.IsType<FooterItem>(adapter.ItemList.Last());
        }

        private class ConsensiUpdater : LoginAggiornaConsensiViewModel.IUpdater
        {
            public IButton BtnSalva { get; } = new FakeControl();
            /// <summary>
            /// Marketing checked and profiling unchecked are the choices the save sends.
            /// </summary>
            public ICheck CkMarkering { get; } = new FakeControl { Checked = true };
            public ICheck CkProfilazione { get; } = new FakeControl { Checked = false };
            public string MsgSuccess => "Modifiche effettuate";
        }

        [Fact]
        public async Task AggiornaConsensi_Save_SendsChoices_ClearsRenewal_AndServiceKeepsThem()
        {
            await using var env = await TestEnv.StartAsync(TestEnv.Cliente, TestEnv.ClientePwd);
            // Precondition: the client starts with marketing consent to renew.
            Assert.True(TUser.SharedInstance.IsConsensoMarketingDaRinnovare);
            var page = new FakePage();
            var updater = new ConsensiUpdater();
            var vm = new LoginAggiornaConsensiViewModel(page, updater);
            await vm.InitAsync();
            vm.SetEvents();

            // Calls the handler that SetEvents attached; the save runs asynchronously, so the test
            // waits up to 10 seconds for the page's first alert.
            updater.BtnSalva.OnClicked(updater.BtnSalva, EventArgs.Empty);
            await page.Alerted.Task.WaitAsync(TimeSpan.FromSeconds(10));

            Assert.Equal(("Modifiche effettuate", 101), page.Alerts.Single());
            var stored = DBManager.SharedInstance.GetStoredUser();
            Assert.False(stored.IsConsensoMarketingDaRinnovare || stored.IsConsensoProfilazioneDaRinnovare);
            Assert.True(stored.Marketing);
            // Logging in again reads the consents back from the service, showing they were kept
            // there and that other fields such as the birth date were left alone.
            var again = await TLoginManager.Login(TestEnv.Cliente, TestEnv.ClientePwd);
            Assert.True(again.Data[0].consensoMarketing);
            Assert.False(again.Data[0].isConsensoMarketingDaRinnovare);
            Assert.Equal("1985-04-12", again.Data[0].dataDiNascita);
        }

        [Fact]
        public async Task DataStoredKey_RefreshesWhenMissingOrServerNewer_NotWithinTtl_AndRestartsTtlWhenServerOlder()
        {
            await using var env = await TestEnv.StartAsync();
            var db = DBManager.SharedInstance;
            // UTC now shifted by the given minutes, in the layout used for stored timestamps.
            string Utc(double minutes) => DateTime.UtcNow.AddMinutes(minutes).ToString("yyyy-MM-dd HH:mm:ss");

            // No stored key yet, so an update is needed.
            Assert.True(await DataService.DataStoredKeyShouldBeUpdateAsync("k", "concorso"));
            db.SaveLocalData("k", Utc(-1));
            // A copy stored one minute ago is still within its time to live.
            Assert.False(await DataService.DataStoredKeyShouldBeUpdateAsync("k", "concorso"));
            // The service's "concorso" changed 30 minutes ago.
            db.SaveLocalData("k", Utc(-60));
            // Stored 60 minutes ago, before the service's change, so the copy is stale.
            Assert.True(await DataService.DataStoredKeyShouldBeUpdateAsync("k", "concorso"));
            db.SaveLocalData("k", Utc(-10));
            // Stored 10 minutes ago, after the service's change: no update, but the final
            // assertion shows the stored time was reset to now.
            Assert.False(await DataService.DataStoredKeyShouldBeUpdateAsync("k", "concorso"));
            Assert.True(DateTime.UtcNow - DateTime.Parse(db.GetLocalData("k").LastModified) < TimeSpan.FromMinutes(1));
        }

        [Fact]
        public async Task LastModified_IsTurnedIntoTheFormatDataServiceParses()
        {
            await using var env = await TestEnv.StartAsync();
            // "concorso" was changed about 30 minutes ago; the returned text must parse in the
            // layout DataStoredKeyShouldBeUpdateAsync uses.
            string value = await TSectionManager.SharedInstance.GetLastModifiedAsync("concorso");

            var date = DateTime.ParseExact(value, "yyyy-MM-dd HH:mm:ss", null);
            Assert.InRange((DateTime.UtcNow - date).TotalMinutes, 29, 31);
            // A key the service does not know gives an empty string.
            Assert.Equal("", await TSectionManager.SharedInstance.GetLastModifiedAsync("altro"));
        }

        [Fact]
        public async Task RequiredParams_CarryAppDeviceTokenAndUserPhone()
        {
            await using var env = await TestEnv.StartAsync(TestEnv.Cliente, TestEnv.ClientePwd);
            // ParseQueryString turns a bare "+" into a space, so the phone check only passes if
            // the "+" is percent-encoded in the query.
            TUser.SharedInstance.Phone = "+39" + TestEnv.Cliente;
            string query = DataService.GetRequiredParams();
            // Substring(1) drops the leading "?"; ParseQueryString also URL-decodes each value.
            var values = System.Web.HttpUtility.ParseQueryString(query.Substring(1));

            Assert.StartsWith("?appId=app-id&appSecret=app-secret&appVersione=", query);
            // Major.Minor.Build plus the code version in brackets: 3, 2, 0 and 42 from
            // TestEnv.Shared give "3.2.0 (42)".
            Assert.Equal("3.2.0 (42)", values["appVersione"]);
            // The device id is sent as GenToken of the device token and salt.
            Assert.Equal(EvtaNix.ShoppingCenter.Libs.Utils.GenToken("device-token", "salt"), values["deviceId"]);
            // The "&" and spaces must be encoded, or the value would split into another parameter.
            Assert.Equal("Pixel 7 & Co", values["deviceInfo"]);
            Assert.Equal("+39" + TestEnv.Cliente, values["cellulare"]);
        }

        [Fact]
        public async Task AppInfo_ComesFromService_AndFromTheKeptCopyWhenServiceIsDown()
        {
            await using var env = await TestEnv.StartAsync();
            Assert.Equal("3.2.0", (await new AppInfo().Request()).Versione);

            // With the service stopped, Request must fall back to the copy kept from the first
            // call.
            await env.Service.StopAsync();
            var kept = await new AppInfo().Request();

            Assert.Equal("3.0.0", kept.VersioneMinima);
        }

        [Fact]
        public async Task LocalizedText_ComesFromDatabase_EmptyWhenMissing()
        {
            await using var env = await TestEnv.StartAsync();
            // Inserted straight into the database; the lookup with no language finds this "it"
            // row, while "en" has none and gives an empty string.
            DBManager.SharedInstance.Connection.Insert(new TbLocalize { Key = "saluto", Language = "it", Text = "Benvenuto" });

            Assert.Equal("Benvenuto", TLocalizeManager.GetLocalizedText("saluto"));
            Assert.Equal("", TLocalizeManager.GetLocalizedText("saluto", "en"));
        }
    }
}
