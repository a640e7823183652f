/*
 * Shows the details of a gadget prize the user has won, with a QR code to redeem it. CreateLayout
 * finds the controls, hides the content and shows a spinner. InitAsync then looks up the mall's
 * stored gadget campaign, requests its prize and, if DataResponse accepts the reply, fills the
 * texts, deadline, QR code and image before revealing the content. The scroll handler shows a
 * shader overlay while more content lies below. CreateLayout must run before InitAsync and
 * SetEvents, because both use the fields it assigns.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using static Android.Views.View;
using AndroidX.RecyclerView.Widget;
using EVTANIX = EvtaNix.ShoppingCenter;
using EvtaNix.Http;
using EvtaNix.Utils;
using EvtaNix.ShoppingCenter.Libs;
using EvtaNix.ShoppingCenter.Http.Models;
using AndroidX.AppCompat.Widget;
using Android.Graphics;
using Android.Util;
using EvtaNix.Libs.Droid;
using static EvtaNix.Libs.Droid.GenericListFragment;

namespace EvtaNix.ShoppingCenter.Droid.Features.PremiVinti.Fragments
{
    public class GadgetPageFragment : FragmentBase
    {
        //add control reference
        private ScrollView scrollView;
        private AppCompatTextView txtTitle;
        private ProgressImageView imgPremio;
        private TextView txtInfoVincita;
        private LinearLayout qrCodeContainer;
        private ImageView imgQRCode;
        private LinearLayout txtDescLayout;
        private TextView txtDesc;
        private FrameLayout shader;
        private ProgressBar progressBar;
        private AppCompatTextView txtTermine;

        protected override int LayoutResId { get; set; } = Resource.Layout.activity_gadget;

        /// <summary>
        /// InitAsync calls LoadDataResponse on this, so it must be set before InitAsync runs.
        /// </summary>
        public IResponse DataResponse { get; set; }

        public static GadgetPageFragment NewInstance()
        {
            // Arguments is set to an empty Bundle.
            return new GadgetPageFragment
            {
                Arguments = new Bundle()
            };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override void DisposeEx() => base.DisposeEx();

        public override void CreateLayout(View view)
        {
            base.CreateLayout(view);

            // setup control reference
            scrollView = view.FindViewById<ScrollView>(Resource.Id.scrollView);
            txtTitle = view.FindViewById<AppCompatTextView>(Resource.Id.txtTitle);
            imgPremio = view.FindViewById<ProgressImageView>(Resource.Id.imgPremio);
            txtInfoVincita = view.FindViewById<TextView>(Resource.Id.txtInfoVincita);
            qrCodeContainer = view.FindViewById<LinearLayout>(Resource.Id.qrCodeContainer);
            imgQRCode = view.FindViewById<ImageView>(Resource.Id.imgQRCode);
            txtDescLayout = view.FindViewById<LinearLayout>(Resource.Id.txtDescLayout);
            txtDesc = view.FindViewById<TextView>(Resource.Id.txtDesc);
            shader = view.FindViewById<FrameLayout>(Resource.Id.shader);
            progressBar = view.FindViewById<ProgressBar>(Resource.Id.progress);
            txtTermine = view.FindViewById<AppCompatTextView>(Resource.Id.txtTermine);

            // init layout and UI controls
            
            scrollView.Visibility = ViewStates.Gone;
            progressBar.Visibility = ViewStates.Visible;
        }

        public override async Task InitAsync()
        {
            WSResponseEntity<InfoGadget> response = null;

            try
            {
                // If no gadget campaign is stored for the current mall, no request is made and
                // response stays null.
                TCampaign campagna = TMallManager.GetStoredCampaignForMall(TMallManager.MallId, TCampaign.TipoCampagnaEnum.Gadget);

                if(campagna != null)
                {
                    response = await TSectionManager.SharedInstance.RequestGadget(campagna.Id);
                }
            }
            catch (Exception)
            {

            }

            // The spinner is hidden whether or not loading succeeded.
            progressBar.Visibility = ViewStates.Gone;

            // The controls are filled only when LoadDataResponse returns true; otherwise the
            // scroll view stays hidden. All fields are read from the first element of Data.
            if (this.DataResponse.LoadDataResponse(response))
            {
                txtTitle.Text = response.Data[0].Premio.titolo;
                txtInfoVincita.Text = response.Data[0].Premio.istruzioniRitiroPremio;
                txtDesc.Text = response.Data[0].Premio.descrizione;

                // The pickup deadline string may carry a time or be only a date, so both formats
                // are tried.
                TDateTime dataFineRitiro = ValidateUtils.TDateTimeFromString(response.Data[0].Premio.dataUltimaRitiroPremio, new string[] { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd" });

                // The deadline is shown as a date with '/' as the separator.
                txtTermine.Text = ValidateUtils.DateToString(dataFineRitiro.DateTime, '/');


                DisplayMetrics displayMetrics = this.Resources.DisplayMetrics;
                // A size of 180 dp is converted to pixels, so a screen density of 2.0 gives 360
                // px.
                int qrSize = Convert.ToInt32(180 * displayMetrics.Density);

                // The encoded text is "gadget", the campaign id and the user code joined by
                // commas, e.g. campaign 12 and user code AB1 give "gadget,12,AB1".
                byte[] qrCode = EVTANIX.Libs.Utils.CreateQRCodeFromString("gadget" + "," + response.Data[0].Premio.idCampagna + "," + TUser.SharedInstance.CodUtente, qrSize);

                imgQRCode.SetImageBitmap(DroidUtils.GetBitmapFromBytes(qrCode, qrSize, qrSize));

                // The prize image is awaited before the content is shown, with ic_noimage passed
                // as the fallback drawable.
                await imgPremio.LoadImageAsync(response.Data[0].Premio.imgPremio, Resource.Drawable.ic_noimage);
                scrollView.Visibility = ViewStates.Visible;
            }
        }

        public override void SetEvents()
        {
            base.SetEvents();
            // This must stay paired with the removal in UnsetEvents.
            scrollView.ScrollChange += this.ScrollView_ScrollChange;

        }

        public override void UnsetEvents()
        {
            scrollView.ScrollChange -= this.ScrollView_ScrollChange;
            base.UnsetEvents();
        }

        private void ScrollView_ScrollChange(object sender, View.ScrollChangeEventArgs e)
        {
            // CanScrollVertically(1) is true while content remains below, so the shader shows
            // until the user reaches the bottom.
            if (scrollView.CanScrollVertically(1))
            {
                shader.Visibility = ViewStates.Visible;
            }
            else
            {
                shader.Visibility = ViewStates.Gone;
            }
        }
    }
}
