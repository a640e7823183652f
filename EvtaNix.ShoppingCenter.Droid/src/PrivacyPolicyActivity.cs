/*
 * Shows the privacy notice in a WebView, loaded from the URL the mall service returns. With the
 * "readOnly" extra true the accept button is hidden and the page only displays. Otherwise pressing
 * the button sets Result.Ok and closes, so the caller learns of acceptance through its activity
 * result. The load runs once, on the first resume, through PageBase's DataLoader.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using EvtaNix.Http;
using EvtaNix.Libs.Core;
using EvtaNix.Libs.DataLayer;
using EvtaNix.ShoppingCenter.Http.Models;

namespace EvtaNix.ShoppingCenter.Droid
{
    /// <summary>
    /// Shows the privacy notice the mall service gives; unless "readOnly", the user accepts it
    /// and the page returns Ok.
    /// </summary>
    [Activity(Label = "PrivacyPolicyActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PrivacyPolicyActivity : ShoppingCenterPageBase, IDataLoader
    {
        private WebView webPrivacy;
        private Button btnAccetta;

        public override IDataLoader DataLoader => this;

        public override void Initialize()
        {
            base.Initialize();

            SetContentView(Resource.Layout.activity_privacy_policy);
            SetToolBar(GetString(Resource.String.txt_privacy), null, true);
            webPrivacy = FindViewById<WebView>(Resource.Id.webPrivacy);
            btnAccetta = FindViewById<Button>(Resource.Id.btnAccetta);

            // The extra defaults to false, so without it the accept button shows.
            btnAccetta.Visibility = Intent.GetBooleanExtra("readOnly", false) ? ViewStates.Gone : ViewStates.Visible;
        }

        public async Task LoadData()
        {
            ShowLoader();
            WSResponseEntity<InfoPrivacy> response = null;
            try
            {
                // A thrown call is sent as a crash report and leaves response null, which the
                // check below reports to the user.
                response = await TSectionManager.SharedInstance.GetPrivacy();
            }
            catch (Exception ex)
            {
                ApplicationManager.SendCrashReport(ex);
            }

            // CheckResponse hides the loader, so a successful reply with no entries leaves an
            // empty page without an alert.
            if (!CheckResponse(response, true) || response.Data == null || response.Data.Length == 0)
                return;

            // Only the first entry's privacyUrl is used.
            webPrivacy.LoadUrl(response.Data[0].privacyUrl);
        }

        public override void SetEvents()
        {
            base.SetEvents();
            btnAccetta.Click += BtnAccetta_Click;
        }

        public override void UnsetEvents()
        {
            btnAccetta.Click -= BtnAccetta_Click;
            base.UnsetEvents();
        }

        public override void DisposeEx(bool dismissController)
        {
            webPrivacy = null;
            btnAccetta = null;
            base.DisposeEx(dismissController);
        }

        private void BtnAccetta_Click(object sender, EventArgs e)
        {
            // Leaving by back returns Android's default Canceled result, so only this button
            // signals acceptance.
            SetResult(Result.Ok);
            Finish();
        }
    }
}
