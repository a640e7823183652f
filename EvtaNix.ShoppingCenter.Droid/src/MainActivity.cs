/*
 * Serves as the launcher page. Initialize binds the views and builds a HomePageViewModel. On the
 * first resume PageBase runs LoadData, which initialises the view model, hides the login form once
 * a user is logged in, and rebuilds the gadget section. After that it opens whatever page
 * TInitializer.NextPage returns. A successful login runs LoadData again, and the buttons open
 * ListePagerActivity with the matching pager name. The place chooser returns the chosen name
 * through OnActivityResult.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using EvtaNix.Http;
using EvtaNix.Libs.DataLayer;
using EvtaNix.Libs.Models.UI;
using EvtaNix.ShoppingCenter.Droid.Fragments;
using EvtaNix.ShoppingCenter.Features.Home;
using EvtaNix.ShoppingCenter.Http.Models;

namespace EvtaNix.ShoppingCenter.Droid
{
    /// <summary>
    /// The home page: greeting, login when no user is stored, the gadget section and one button per
    /// screen.
    /// </summary>
    [Activity(Label = "@string/app_name", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : ShoppingCenterPageBase, HomePageViewModel.IUpdater, IDataLoader
    {
        /// <summary>
        /// Request code for the place chooser; OnActivityResult only acts on this one.
        /// </summary>
        public const int REQUEST_PLACE = 1;

        private HomePageViewModel viewModel;

        private TextView txtNomeUser;
        private LinearLayout loginContainer;
        private EditText edtPhone;
        private EditText edtPassword;
        private Button btnLogin;
        private Button btnLuogo;
        private TextView txtLuogo;
        private Button btnCatalogoPremi;
        private Button btnProgressi;
        private Button btnConsegnaPremi;
        private Button btnPrenotazioni;
        private LinearLayout gadgetContainer;
        private GadgetSectionView gadgetSection;

        /// <summary>
        /// Wraps txtNomeUser as an ILabel; it is set before the view model is built in Initialize.
        /// </summary>
        public ILabel NomeUser { get; private set; }

        /// <summary>
        /// Returning itself makes PageBase call LoadData once, on the first resume.
        /// </summary>
        public override IDataLoader DataLoader => this;

        public override void Initialize()
        {
            base.Initialize();

            SetContentView(Resource.Layout.activity_home);
            Title = GetString(Resource.String.app_name);
            txtNomeUser = FindViewById<TextView>(Resource.Id.txtNomeUser);
            loginContainer = FindViewById<LinearLayout>(Resource.Id.loginContainer);
            edtPhone = FindViewById<EditText>(Resource.Id.edtPhone);
            edtPassword = FindViewById<EditText>(Resource.Id.edtPassword);
            btnLogin = FindViewById<Button>(Resource.Id.btnLogin);
            btnLuogo = FindViewById<Button>(Resource.Id.btnLuogo);
            txtLuogo = FindViewById<TextView>(Resource.Id.txtLuogo);
            btnCatalogoPremi = FindViewById<Button>(Resource.Id.btnCatalogoPremi);
            btnProgressi = FindViewById<Button>(Resource.Id.btnProgressi);
            btnConsegnaPremi = FindViewById<Button>(Resource.Id.btnConsegnaPremi);
            btnPrenotazioni = FindViewById<Button>(Resource.Id.btnPrenotazioni);
            gadgetContainer = FindViewById<LinearLayout>(Resource.Id.gadgetContainer);

            NomeUser = new TextViewLabel(txtNomeUser);
            viewModel = new HomePageViewModel(this, this);
        }

        /// <summary>
        /// Runs on the first resume and again after each successful login. The login form and the
        /// gadget section follow the state after the view model's init. A null intent from NextPage
        /// keeps the user on this page.
        /// </summary>
        public async Task LoadData()
        {
            await viewModel.InitAsync(null);
            HideLoader();

            loginContainer.Visibility = TUser.SharedInstance.IsLogged ? ViewStates.Gone : ViewStates.Visible;
            ShowGadgetSection();

            Intent intent = await TInitializer.NextPage(this);
            if (intent != null)
            {
                StartActivity(intent);
                OverridePendingTransition(Resource.Animation.scale_up, Android.Resource.Animation.FadeOut);
            }
        }

        /// <summary>
        /// The mall's gadget campaign, when it has one, under the buttons.
        /// </summary>
        private void ShowGadgetSection()
        {
            // Clears any earlier section first, so a second LoadData does not stack two sections
            // in the container.
            RemoveGadgetSection();

            TCampaign campaign = TMallManager.GetStoredCampaignForMall(TMallManager.MallId, TCampaign.TipoCampagnaEnum.Gadget);
            if (campaign == null)
                return;

            gadgetSection = GadgetSectionView.NewInstance(this);
            gadgetContainer.AddView(gadgetSection);
            // Takes the available count from campaign.Info.
            gadgetSection.Update(campaign, campaign.Info.nroDisponibili);
            gadgetSection.OnClick += GadgetSection_OnClick;
        }

        private void RemoveGadgetSection()
        {
            if (gadgetSection == null)
                return;

            // Unhooks before removing and disposing, so a late click cannot reach a disposed view.
            gadgetSection.OnClick -= GadgetSection_OnClick;
            gadgetContainer.RemoveView(gadgetSection);
            gadgetSection.DisposeEx();
            gadgetSection = null;
        }

        public override void SetEvents()
        {
            base.SetEvents();
            btnLogin.Click += BtnLogin_Click;
            btnLuogo.Click += BtnLuogo_Click;
            btnCatalogoPremi.Click += BtnCatalogoPremi_Click;
            btnProgressi.Click += BtnProgressi_Click;
            btnConsegnaPremi.Click += BtnConsegnaPremi_Click;
            btnPrenotazioni.Click += BtnPrenotazioni_Click;
        }

        public override void UnsetEvents()
        {
            btnLogin.Click -= BtnLogin_Click;
            btnLuogo.Click -= BtnLuogo_Click;
            btnCatalogoPremi.Click -= BtnCatalogoPremi_Click;
            btnProgressi.Click -= BtnProgressi_Click;
            btnConsegnaPremi.Click -= BtnConsegnaPremi_Click;
            btnPrenotazioni.Click -= BtnPrenotazioni_Click;
            base.UnsetEvents();
        }

        public override void DisposeEx(bool dismissController)
        {
            RemoveGadgetSection();
            viewModel?.DisposeEx();
            viewModel = null;
            base.DisposeEx(dismissController);
        }

        /// <summary>
        /// A thrown login call is swallowed and leaves response null. CheckResponse treats null as
        /// a failure: it hides the loader, shows an alert and the method stops.
        /// </summary>
        private async void BtnLogin_Click(object sender, EventArgs e)
        {
            ShowLoader();
            WSResponseEntity<InfoUser> response = null;
            try
            {
                response = await TLoginManager.Login(edtPhone.Text, edtPassword.Text);
            }
            catch
            {
            }

            if (!CheckResponse(response, true))
                return;

            // The password is cleared only after a successful login; a failed one keeps both
            // fields for another try.
            edtPassword.Text = "";
            await LoadData();
        }

        private void BtnLuogo_Click(object sender, EventArgs e)
        {
            StartActivityForResult(new Intent(this, typeof(LoginPlacesActivity)), REQUEST_PLACE);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Only an Ok result from the place chooser changes the label; its "nome" extra holds
            // the place name.
            if (requestCode == REQUEST_PLACE && resultCode == Result.Ok)
                txtLuogo.Text = data.GetStringExtra("nome");
        }

        private void BtnCatalogoPremi_Click(object sender, EventArgs e) => OpenListe(ListePagerActivity.PAGER_PREMI);
        private void BtnProgressi_Click(object sender, EventArgs e) => OpenListe(ListePagerActivity.PAGER_PROGRESSI);
        private void BtnConsegnaPremi_Click(object sender, EventArgs e) => OpenListe(ListePagerActivity.PAGER_CONSEGNA);
        private void BtnPrenotazioni_Click(object sender, EventArgs e) => OpenListe(ListePagerActivity.PAGER_PRENOTAZIONI);

        /// <summary>
        /// The string goes into EXTRA_PAGER, and ListePagerActivity's switch on it picks the
        /// adapter.
        /// </summary>
        private void OpenListe(string pager)
        {
            Intent intent = new Intent(this, typeof(ListePagerActivity));
            intent.PutExtra(ListePagerActivity.EXTRA_PAGER, pager);
            StartActivity(intent);
        }

        /// <summary>
        /// The gadget page builds its own GadgetPageFragment and needs no extras.
        /// </summary>
        private void GadgetSection_OnClick(object sender, EventArgs e)
        {
            StartActivity(new Intent(this, typeof(GadgetActivity)));
        }

        public void PrenotazioneViewModel_SetBackButtonVisibility(bool visibility)
        {
        }

        public void PrenotazioneViewModel_Back()
        {
        }

        public void PrenotazioneViewModel_ShowSelezionePremioRiepilogo(int numSelezionati, string premioStr)
        {
        }
    }
}
