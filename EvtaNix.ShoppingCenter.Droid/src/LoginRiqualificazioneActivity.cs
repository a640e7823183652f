/*
 * Shows the consent-renewal screen, where a user updates expired marketing and profiling consents.
 * Initialize binds the views, and LoadData fetches the privacy texts and shows only the consent
 * sections flagged for renewal. Saving resends the stored profile with the chosen consent values,
 * clears the renewal flags, persists the user and shows an alert tagged 101. Dismissing that alert
 * moves to the next page. Both back paths are disabled, so saving is the way forward.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Fonts;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using EvtaNix.Http;
using EvtaNix.Libs;
using EvtaNix.Libs.Core;
using EvtaNix.Libs.DataLayer;
using EvtaNix.Libs.Extensions;
using EvtaNix.ShoppingCenter.Http.Models;
using EvtaNix.ShoppingCenter.Models;
using EvtaNix.UI;
using EvtaNix.Utils;
using Plugin.CurrentActivity;

namespace EvtaNix.ShoppingCenter.Droid
{
    /// <summary>
    /// Locked to portrait orientation.
    /// </summary>
    [Activity(Label = "LoginRiqualificazioneActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class LoginRiqualificazioneActivity : ShoppingCenterPageBase, IDataLoader
    {
        private Button btnPrivacy;

        private LinearLayout marketingContainer;
        private CheckBox ckMarketing;

        private LinearLayout profilazioneContainer;
        private CheckBox ckProfilazione;

        private Button btnSave;

        private TextView txtMarketing;
        private TextView txtProfilazione;

        /// <summary>
        /// The page acts as its own IDataLoader, so the LoadData below is what this property
        /// exposes.
        /// </summary>
        public override IDataLoader DataLoader => this;

        /// <summary>
        /// Assigns every view field, so it must run before SetEvents and LoadData, which
        /// dereference them.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            SetContentView(Resource.Layout.activity_login_riqualificazione);
            SetToolBar(GetString(Resource.String.txt_login_consensi), null, true);

            // Hiding the left toolbar button, together with the empty OnBackPressed, leaves no way
            // back from this screen.
            btnActionBarLeftButton.Visibility = ViewStates.Invisible;
            btnPrivacy = FindViewById<Button>(Resource.Id.btnPrivacy);
            marketingContainer = FindViewById<LinearLayout>(Resource.Id.marketingContainer);
            ckMarketing = FindViewById<CheckBox>(Resource.Id.ckMarketing);
            profilazioneContainer = FindViewById<LinearLayout>(Resource.Id.profilazioneContainer);
            ckProfilazione = FindViewById<CheckBox>(Resource.Id.ckProfilazione);
            btnSave = FindViewById<Button>(Resource.Id.btnSave);
            txtMarketing = FindViewById<TextView>(Resource.Id.txtMarketing);
            txtProfilazione = FindViewById<TextView>(Resource.Id.txtProfilazione);

            // Underline plus antialiasing makes the privacy button look like a link.
            btnPrivacy.PaintFlags = PaintFlags.UnderlineText | PaintFlags.AntiAlias;
        }

        /// <summary>
        /// Drops the view references before the base disposal runs.
        /// </summary>
        public override void DisposeEx(bool dismissController)
        {
            btnPrivacy = null;
            marketingContainer = null;
            ckMarketing = null;
            profilazioneContainer = null;
            ckProfilazione = null;
            btnSave = null;
            txtMarketing = null;
            txtProfilazione = null;
            base.DisposeEx(dismissController);
        }

        public async Task LoadData()
        {
            WSResponseEntity<InfoPrivacy> response = null;
            try
            {
                // The request runs on a worker thread, and the await resumes on the calling
                // context before any view is touched.
                response = await Task.Run(() => { return TSectionManager.SharedInstance.GetPrivacy(); });
            }
            catch (Exception ex)
            {
                // On failure the crash is reported and the consent sections keep their layout
                // defaults.
                ApplicationManager.SendCrashReport(ex);
                return;
            }

            if (!CheckResponse(response, true))
                return;

            // All labels come from the first entry of the returned Data.
            btnPrivacy.Text = response.Data[0].etichettaLeggiInformativa;
            // Each section is shown only when its consent needs renewing, and its checkbox starts
            // from the value currently stored for the user.
            if (TUser.SharedInstance.IsConsensoMarketingDaRinnovare)
            {
                marketingContainer.Visibility = ViewStates.Visible;
                ckMarketing.Text = response.Data[0].testoConsensoMarketing;
                ckMarketing.Checked = TUser.SharedInstance.Marketing;
            }
            else
            {
                // Gone also removes the section's space from the layout, not just its content.
                marketingContainer.Visibility = ViewStates.Gone;
            }

            if(TUser.SharedInstance.IsConsensoProfilazioneDaRinnovare)
            {
                profilazioneContainer.Visibility = ViewStates.Visible;
                ckProfilazione.Text = response.Data[0].testoConsensoProfilazione;
                ckProfilazione.Checked = TUser.SharedInstance.ConsensoProfilazione;
            }
            else
            {
                profilazioneContainer.Visibility = ViewStates.Gone;
            }
        }

        public override void SetEvents()
        {
            base.SetEvents();
            btnPrivacy.Click += BtnPrivacy_Click;
            btnSave.Click += BtnSave_Click;
        }

        /// <summary>
        /// Detaches in the opposite order to SetEvents: own handlers first, then the base.
        /// </summary>
        public override void UnsetEvents()
        {
            btnPrivacy.Click -= BtnPrivacy_Click;
            btnSave.Click -= BtnSave_Click;
            base.UnsetEvents();
        }

        private void BtnPrivacy_Click(object sender, EventArgs e)
        {
            using (Intent intent = new Intent())
            {
                Bundle extras = new Bundle();
                // Opens the privacy policy with the readOnly flag set to true.
                extras.PutBoolean("readOnly", true);
                intent.SetClass(this, typeof(PrivacyPolicyActivity));
                intent.PutExtras(extras);
                StartActivity(intent);
            }
        }


        /// <summary>
        /// Resends every stored profile field unchanged, so only the consent values can differ from
        /// the saved user.
        /// </summary>
        private async void BtnSave_Click(object sender, EventArgs e)
        {
            WSResponseEntity<InfoUser> response = null;
            
            string nome = TUser.SharedInstance.Name;
            string cognome = TUser.SharedInstance.Surname;
            string telefono = TUser.SharedInstance.Phone;
            string email = TUser.SharedInstance.Email;
            // The stored date is parsed as yyyy-MM-dd and rewritten with '/' separators. If it
            // cannot be parsed, an empty string is sent instead.
            TDateTime data_nascita = ValidateUtils.TDateTimeFromString(TUser.SharedInstance.DataNascita, "yyyy-MM-dd");
            string nascitaStr = data_nascita != null ? ValidateUtils.DateToString(data_nascita.DateTime, '/') : "";
            string sesso = TUser.SharedInstance.Sesso;
            string cap = TUser.SharedInstance.Cap;
            string residenza = TUser.SharedInstance.Localita;
            bool comunicazione = TUser.SharedInstance.ComunicazioneTerzi;
            string codeProvince = "";
            // A consent that is not up for renewal has a hidden, unloaded checkbox, so its stored
            // value is sent rather than the checkbox state.
            bool isMarketingAccettato = TUser.SharedInstance.IsConsensoMarketingDaRinnovare ? ckMarketing.Checked : TUser.SharedInstance.Marketing;
            bool isProfilazioneAccettata = TUser.SharedInstance.IsConsensoProfilazioneDaRinnovare ? ckProfilazione.Checked : TUser.SharedInstance.ConsensoProfilazione;


            // Any exception is swallowed, leaving response null for CheckResponse below.
            try
            {
                response = await TLoginManager.SaveUser(this, false, nome, cognome, telefono, email, isMarketingAccettato, nascitaStr, cap, residenza, sesso, comunicazione, isProfilazioneAccettata, codeProvince, true);
            }
            catch
            {
            }

            if (!CheckResponse(response, false))
                return;

            // Flags are cleared only after a successful save and then written to the DB, so the
            // screen is not requested again for these consents.
            TUser.SharedInstance.IsConsensoMarketingDaRinnovare = false;
            TUser.SharedInstance.IsConsensoProfilazioneDaRinnovare = false;
            TUser.SharedInstance.SaveToDB();
            // Tag 101 links this alert to the navigation in OnAlertDismiss.
            ShowAlert(GetString(Resource.String.msg_login_modifiche_effettute), 101, "", "", 18);
        }

        public override void OnAlertDismiss(int tag)
        {
            base.OnAlertDismiss(tag);
            // Only the save-confirmation alert triggers navigation, which is started without being
            // awaited.
            if (tag == 101)
                NextPage().RunAndContinue();
        }

        public async Task NextPage()
        {
            // When TInitializer returns no intent, the user stays on this page.
            Intent intent = await TInitializer.NextPage(this);
            if (intent != null)
            {
                StartActivity(intent);
                OverridePendingTransition(Resource.Animation.scale_up, Android.Resource.Animation.FadeOut);
            }
        }

        /// <summary>
        /// The empty body skips base.OnBackPressed, so the back key does not close the activity.
        /// </summary>
        public override void OnBackPressed()
        {
            
        }
    }
}
