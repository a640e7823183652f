/*
 * xUnit tests for the shopping-centre view models and helpers. Small fake updaters record the
 * values a view model pushes through its callbacks, and each test compares those values to the
 * expected ones. Award and booking dates are built relative to today with Day, so states that
 * depend on the date keep the same result on any run day. The last tests check pure helpers: the
 * QR pixel buffer, field-setting flags, receipt state colours and the grouped mall list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvtaNix.Libs.Models.UI;
using EvtaNix.ShoppingCenter;
using EvtaNix.ShoppingCenter.Enums;
using EvtaNix.ShoppingCenter.Features.PremiVinti.Models;
using EvtaNix.ShoppingCenter.Features.Prenotazione.Models;
using EvtaNix.ShoppingCenter.Http.Models;
using EvtaNix.ShoppingCenter.Implementation;
using EvtaNix.ShoppingCenter.Managers;
using EvtaNix.ShoppingCenter.Models;
using EvtaNix.UI;
using EvtaNix.Utils;
using Xunit;

namespace ShoppingCenter.Tests
{
    public class ViewModelTests
    {
        /// <summary>
        /// Builds a "yyyy-MM-dd HH:mm:ss"-shaped string offset from today; for example, Day(-3) is
        /// three days ago at 10:00:00, and Day(2, "08:30:00") is two days ahead at 08:30:00.
        /// </summary>
        private static string Day(int days, string time = "10:00:00") => DateTime.Today.AddDays(days).ToString("yyyy-MM-dd") + " " + time;

        /// <summary>
        /// Records only the name, date, past flag and points visibility. The other cell callbacks
        /// do nothing, because no test here checks them.
        /// </summary>
        private class CellUpdater : LoyaltyPremiCellViewModel.ILoyaltyPremiCellViewModel
        {
            public string Nome, Date;
            public bool Passato, PuntiVisibili;
            public void LoyaltyPremioUpdater_SetNomePremio(string nomePremio) => Nome = nomePremio;
            public void LoyaltyPremioUpdater_SetBadge(bool visibility, int NumSelezionati) { }
            public void LoyaltyPremioUpdater_SetNumeriInPalio(bool visibility, string nroInPalio) { }
            public void LoyaltyPremioUpdater_SetPunti(bool visibility, int punti) => PuntiVisibili = visibility;
            public Task LoyaltyPremioUpdater_SetImage(string img, bool premioPassato) => Task.CompletedTask;
            public void LoyaltyPremioUpdater_SetDatePremio(string datePremio) => Date = datePremio;
            public void LoyaltyPremioUpdater_SetTextColor(bool premioPassato) => Passato = premioPassato;
            public void LoyaltyPremioUpdater_SetDescrizione(string desc) { }
        }

        /// <summary>
        /// The expected past flag in these cases follows the start date for ClickDay and
        /// Estrazione, ignoring their end dates. It follows the end date for the points catalogue.
        /// Only catalogue and click-day cells are expected to show points.
        /// </summary>
        [Theory]
        [InlineData(CollectAndWinHomeSectionTypeEnum.CatalogoPremiAPunti, -10, 5, false, true, "Buono")]
        [InlineData(CollectAndWinHomeSectionTypeEnum.CatalogoPremiAPunti, -10, -1, true, true, "Buono")]
        [InlineData(CollectAndWinHomeSectionTypeEnum.ClickDay, -1, 5, true, true, "Buono")]
        [InlineData(CollectAndWinHomeSectionTypeEnum.Estrazione, 3, -20, false, false, "Buono")]
        public void PremiCell_Bind_MarksPassedAwards_AndShowsPointsOnlyInPointSections(CollectAndWinHomeSectionTypeEnum sezione, int inizio, int fine, bool passato, bool punti, string nome)
        {
            var info = new InfoAward { titolo = "Buono", punti = 500, nroInPalio = 2, dataInizioAssegnazione = Day(inizio), dataFineAssegnazione = Day(fine) };
            var updater = new CellUpdater();

            new LoyaltyPremiCellViewModel(updater).Bind(new PremioItem { Premio = new TAward(info, sezione) });

            // Comparing tuples checks all three recorded values in one assertion and shows every
            // mismatch at once.
            Assert.Equal((nome, passato, punti), (updater.Nome, updater.Passato, updater.PuntiVisibili));
            // Only sections other than Estrazione and ClickDay are expected to render a date range
            // joined by " - ". The other two get a single date.
            Assert.Equal(sezione != CollectAndWinHomeSectionTypeEnum.Estrazione && sezione != CollectAndWinHomeSectionTypeEnum.ClickDay, updater.Date.Contains(" - "));
        }

        [Fact]
        public void PremiCell_Bind_SingleRowPrefixesDrawNumber()
        {
            var updater = new CellUpdater();
            // A PremioSingoloItem row is expected to put "N." and the draw count in front of the
            // title, so nroInPalio 1 with "Bici" gives "N.1 - Bici".
            var info = new InfoAward { titolo = "Bici", nroInPalio = 1, dataInizioAssegnazione = Day(2) };

            new LoyaltyPremiCellViewModel(updater).Bind(new PremioSingoloItem { Premio = new TAward(info, CollectAndWinHomeSectionTypeEnum.Estrazione) });

            Assert.Equal("N.1 - Bici", updater.Nome);
        }

        /// <summary>
        /// One fake implements all three detail-updater interfaces, so the same assertions run
        /// against each detail view model. Termine becomes null when the deadline is hidden. Ritiro
        /// joins the label and the date, so its expected text includes the label "Ritirato il: ".
        /// </summary>
        public class DetailUpdater : LoyaltyDettaglioPremioVintoViewModel.ILoyaltyDettaglioPremioVintoViewModel,
            PrenotazioneDettaglioPremioVintoViewModel.IPrenotazioneDettaglioPremioVintoViewModel, PremiVintiDettagliViewModel.IUpdater
        {
            public string Termine, Ritiro;
            public bool QrVisible;
            public byte[] Qr;
            public void SetNomeSezione(bool visibility, string nomeSezione) { }
            public void SetNomeCampagna(bool visibility, string nomeSezione) { }
            public void SetNomePremio(string nomePremio) { }
            public void SetDescrizione(string descrizione) { }
            public void SetIstruzioni(bool visibility, string istruzioni) { }
            public void SetImage(string imgUrl) { }
            public void SetCodiceRitiro(string codice) { }
            public void SetTermineRitiro(bool visibility, string data) => Termine = visibility ? data : null;
            public void SetDataAssegnato(string label, string data) { }
            public void SetDataRitiro(bool visibility, string label, string data) => Ritiro = visibility ? label + data : null;
            public void SetQRCodeImage(bool visibility, byte[] pixels) => (QrVisible, Qr) = (visibility, pixels);
        }

        /// <summary>
        /// Each entry wraps a different detail view model behind the same delegate shape, and all
        /// three get the same 1.5f argument. The theory therefore runs once per view model.
        /// </summary>
        public static IEnumerable<object[]> DetailViewModels()
        {
            yield return new object[] { (Action<DetailUpdater, TPremioVinto, TipoVisualizzazionePremioVintoEnum>)((u, p, t) => new LoyaltyDettaglioPremioVintoViewModel(u).UpdateLayout(p, t, 1.5f)) };
            yield return new object[] { (Action<DetailUpdater, TPremioVinto, TipoVisualizzazionePremioVintoEnum>)((u, p, t) => new PrenotazioneDettaglioPremioVintoViewModel(u).UpdateLayout(p, t, 1.5f)) };
            yield return new object[] { (Action<DetailUpdater, TPremioVinto, TipoVisualizzazionePremioVintoEnum>)((u, p, t) => new PremiVintiDettagliViewModel(u).UpdateLayout(p, t, 1.5f)) };
        }

        [Theory]
        [MemberData(nameof(DetailViewModels))]
        public void PrizeDetail_ToCollect_ShowsDeadlineAndQr_Collected_ShowsPickupDate(Action<DetailUpdater, TPremioVinto, TipoVisualizzazionePremioVintoEnum> updateLayout)
        {
            // The pickup deadline is in 2020, so it has already passed and the deadline text is
            // expected to read "TERMINE SCADUTO". timeRitiro is expected to appear as a long
            // Italian date.
            var premio = new TPremioVinto(new InfoPremioVinto { codRitiro = "RIT-1", timeVincita = Day(-3), dataUltimaRitiroPremio = "2020-01-31 23:59:59", timeRitiro = "2025-03-05 16:00:00" });
            var daRitirare = new DetailUpdater();
            var ritirato = new DetailUpdater();

            updateLayout(daRitirare, premio, TipoVisualizzazionePremioVintoEnum.DaRitirare);
            updateLayout(ritirato, premio, TipoVisualizzazionePremioVintoEnum.Ritirato);

            // The QR buffer is expected to be a 270×270 image at 4 bytes per pixel, which is
            // 291,600 bytes.
            Assert.Equal(("TERMINE SCADUTO", true, 270 * 270 * 4), (daRitirare.Termine, daRitirare.QrVisible, daRitirare.Qr.Length));
            // For a collected prize the deadline and QR are expected to be hidden, and only the
            // pickup date is expected to be shown.
            Assert.Equal((null, "Ritirato il: 5 marzo 2025", false), (ritirato.Termine, ritirato.Ritiro, ritirato.QrVisible));
        }

        [Fact]
        public void QrCode_IsBlackAndWhiteBgra()
        {
            // A side of 100 gives 100×100 pixels at 4 bytes each, which is 40,000 bytes. Every
            // byte must be either 0 or 255, so each pixel is fully black or fully white.
            byte[] pixels = EvtaNix.ShoppingCenter.Libs.Utils.CreateQRCodeFromString("gadget,12,CL0001", 100);

            Assert.Equal(100 * 100 * 4, pixels.Length);
            Assert.Contains((byte)0, pixels);
            Assert.Contains((byte)255, pixels);
            Assert.All(pixels, b => Assert.True(b == 0 || b == 255));
            // Empty input is expected to return null rather than an empty buffer.
            Assert.Null(EvtaNix.ShoppingCenter.Libs.Utils.CreateQRCodeFromString("", 100));
        }

        /// <summary>
        /// Ignores the image state, since the level test checks only the two text controls.
        /// </summary>
        private class LevelUpdater : LoyaltyProgressiLivelliViewModel.Updater
        {
            public void SetImageState(LoyaltyProgressiLivelliViewModel.ImgStato stato) { }
        }

        [Fact]
        public void Livelli_AddLivello_BindsNameAndGroupedPoints()
        {
            var nome = new FakeControl();
            var punti = new FakeControl();

            new LoyaltyProgressiLivelliViewModel().AddLivello(new LevelUpdater(), new FakePage(), nome, punti, "Oro", 12345);

            // 12345 is expected to be formatted with a dot as the thousands separator.
            Assert.Equal(("Oro", "12.345"), (nome.Text, punti.Text));
        }

        [Theory]
        [InlineData(-5, -1, Partecipazione.Terminata)]
        [InlineData(1, 5, Partecipazione.InAttesa)]
        [InlineData(-1, 1, Partecipazione.inCorso)]
        public void Booking_Stato_FollowsAssignmentDates(int inizio, int fine, Partecipazione stato)
        {
            // The end date is cut to its first 10 characters, leaving just "yyyy-MM-dd". Both
            // dates past gives Terminata, both future gives InAttesa, and a range around today
            // gives inCorso.
            var premio = new TPrenotazionePremio { DataInizioAssegnazione = Day(inizio), DataFineAssegnazione = Day(fine).Substring(0, 10) };

            Assert.Equal(stato, premio.Stato);
        }

        [Theory]
        [InlineData("required", UserParamFlag.Visibile | UserParamFlag.Obbligatorio)]
        [InlineData("nullable", UserParamFlag.Visibile)]
        [InlineData("hidden", UserParamFlag.None)]
        [InlineData("Required", UserParamFlag.None)]
        [InlineData(null, UserParamFlag.None)]
        public void UserPropsBitMask_MapsFieldSetting(string setting, UserParamFlag flags)
        {
            // Called as an extension method, so a null setting is a valid receiver and is expected
            // to give None. Matching is case-sensitive, so "Required" also gives None.
            Assert.Equal(flags, setting.UserPropsBitMask());
        }

        [Theory]
        [InlineData(TReceipt.StateEnum.Elaborato, 0)]
        [InlineData(TReceipt.StateEnum.InAttesa, 2)]
        [InlineData(TReceipt.StateEnum.NonLeggibile, 4)]
        [InlineData(TReceipt.StateEnum.Annullato, 6)]
        public void CampaignStyle_GetStateColor_PicksThePairOfTheState(TReceipt.StateEnum state, int first)
        {
            // Each colour's R channel holds its index, so equality shows which slot was returned.
            // Elaborato maps to slots 0–1, InAttesa to 2–3, NonLeggibile to 4–5 and Annullato to
            // 6–7.
            var colors = new RGBColor[8];
            for (int i = 0; i < 8; i++)
                colors[i] = new RGBColor { R = (byte)i };
            var style = new TCampaignStyle();
            style.SetStateGradients(colors[0], colors[1], colors[2], colors[3], colors[4], colors[5], colors[6], colors[7]);

            Assert.Equal(new[] { colors[first], colors[first + 1] }, style.GetStateColor(state));
        }

        [Fact]
        public void GroupedMallList_GroupsCountsAndIndexesAcrossGroups()
        {
            // After sorting, the groups are Milano [Alfa] and Torino [Beta, Zeta]. Flat indexes
            // run across groups: 0 is Alfa, 1 is Beta and 2 is Zeta. Index 2 is therefore in
            // region 1, index 3 is past the end and returns null, and a negative index gives -1.
            var list = new TGroupedMallList();
            list.AddMallToGroup(new TMall { Nome = "Zeta" }, "Torino");
            list.AddMallToGroup(new TMall { Nome = "Alfa" }, "Milano");
            list.AddMallToGroup(new TMall { Nome = "Beta" }, "Torino");
            list.SortGroups();
            list.SortMalls();

            Assert.Equal(3, list.MallCount);
            Assert.Equal(new[] { "Milano", "Torino" }, new[] { list[0].Location, list[1].Location });
            Assert.Equal("Beta", list.GetMallByIndex(1).Nome);
            Assert.Equal(1, list.GetMallRegionId(2));
            Assert.Null(list.GetMallByIndex(3));
            Assert.Equal(-1, list.GetMallRegionId(-1));
        }
    }
}
