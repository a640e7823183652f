using System.Threading.Tasks;
using Android.Widget;
using AndroidStub;
using EvtaNix.ShoppingCenter;
using EvtaNix.ShoppingCenter.Droid;
using Xunit;

namespace App.Tests
{
    public class ConsensiTests : Phone
    {
        /// <summary>
        /// Returns the drawing operations the stub canvas recorded while the view drew itself.
        /// </summary>
        System.Collections.Generic.List<string> Drawn(string id)
        {
            var canvas = new Android.Graphics.Canvas();
            Device.Find(id).Draw(canvas);
            return canvas.Operations;
        }

        [Fact]
        public void ConsentRenewal_LoadsTheTexts_SavesTheChoices_AndMovesOnToHome()
        {
            StartApp();
            Login(Cliente, ClientePwd);
            // The renewal page can appear before its consent texts arrive, so this waits for the
            // marketing text as well.
            Until(() => Device.TopActivity is LoginRiqualificazioneActivity && !string.IsNullOrEmpty(Text("ckMarketing")));

            Assert.Equal("Acconsento a ricevere comunicazioni commerciali del centro.", Text("ckMarketing"));
            Assert.False(Find<CheckBox>("ckMarketing").Checked);
            Assert.NotNull(Device.Find("ckProfilazione"));

            // The back key cannot skip the renewal.
            Device.Back();
            // A short pump gives the back key time to act before the check. Without it, a page
            // that closed late would still pass.
            Device.Pump(System.TimeSpan.FromMilliseconds(50));
            Assert.IsType<LoginRiqualificazioneActivity>(Device.TopActivity);

            // The notice opens read-only: no acceptance is asked.
            Tap("btnPrivacy");
            Until(() => Device.TopActivity is PrivacyPolicyActivity && Drawn("webPrivacy").Count > 0);
            Assert.Contains("privacy", Drawn("webPrivacy")[0], System.StringComparison.OrdinalIgnoreCase);
            Assert.Null(Device.Find("btnAccetta"));
            Device.Back();
            Until(() => Device.TopActivity is LoginRiqualificazioneActivity);

            // Only marketing is ticked; profilation stays unticked. The final asserts expect
            // exactly that pair.
            Find<CheckBox>("ckMarketing").PerformClick();
            Tap("btnSave");
            Until(() => Device.TopDialog != null);
            Assert.Equal("Modifiche effettuate con successo.", AlertText());
            Assert.IsType<LoginRiqualificazioneActivity>(Device.TopActivity);

            Device.DismissTopDialog();
            Until(() => Device.TopActivity is MainActivity && Text("txtNomeUser") == "Ciao\nMario");

            // The service now holds the new choices: a new login reads them back.
            Task.Run(() => TLoginManager.Login(Cliente, ClientePwd)).Wait();
            Assert.True(TUser.SharedInstance.Marketing);
            Assert.False(TUser.SharedInstance.ConsensoProfilazione);
            Assert.False(TUser.SharedInstance.IsConsensoMarketingDaRinnovare);
            Assert.False(TUser.SharedInstance.IsConsensoProfilazioneDaRinnovare);
        }
    }
}
