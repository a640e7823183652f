/*
 * Builds one of four paged lists, chosen by the "pager" intent extra. Initialize picks the pager
 * adapter, the toolbar title and the tab labels. It keeps the adapter's Refresh and DisposeEx as
 * delegates, so the later handlers need not know which adapter type was picked. Three tab buttons
 * and a refresh button drive the pager. The search box is shown only for prize delivery, and it
 * filters the page in view. The campaign ids come from the campaigns stored for the current mall.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager2.Adapter;
using AndroidX.ViewPager2.Widget;
using EvtaNix.Http;
using EvtaNix.Libs.Droid;
using EvtaNix.ShoppingCenter.Droid.Adapters;
using EvtaNix.ShoppingCenter.Droid.Features.Prenotazione.Adapters;
using EvtaNix.Utils;

namespace EvtaNix.ShoppingCenter.Droid
{
    /// <summary>
    /// Hosts the pager adapter the intent extra names (award catalogue, loyalty progress, prize
    /// delivery with search, booking history) with one button per tab and a refresh button; the
    /// campaign is the stored mall's.
    /// </summary>
    [Activity(Label = "ListePagerActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ListePagerActivity : ShoppingCenterPageBase, GenericListFragment.IResponse
    {
        /// <summary>
        /// Name of the intent extra; MainActivity.OpenListe fills it with one of the four values
        /// below.
        /// </summary>
        public const string EXTRA_PAGER = "pager";
        public const string PAGER_PREMI = "premi";
        public const string PAGER_PROGRESSI = "progressi";
        public const string PAGER_CONSEGNA = "consegna";
        public const string PAGER_PRENOTAZIONI = "prenotazioni";

        private ViewPager2 viewPager;
        /// <summary>
        /// Always three buttons; Initialize hides those beyond the chosen adapter's tab count.
        /// </summary>
        private Button[] btnTabs;
        private Button btnRefresh;
        private EditText txtSearch;
        private PageChangeCallback pageChangeCallback;

        private FragmentStateAdapter pagerAdapter;
        /// <summary>
        /// Set in every branch of the switch in Initialize, so BtnRefresh_Click can call it without
        /// a null check until DisposeEx.
        /// </summary>
        private Action refresh;
        private Action disposeAdapter;

        public override void Initialize()
        {
            base.Initialize();

            SetContentView(Resource.Layout.activity_liste_pager);
            viewPager = FindViewById<ViewPager2>(Resource.Id.viewPager);
            btnTabs = new Button[] { FindViewById<Button>(Resource.Id.btnTab0), FindViewById<Button>(Resource.Id.btnTab1), FindViewById<Button>(Resource.Id.btnTab2) };
            btnRefresh = FindViewById<Button>(Resource.Id.btnRefresh);
            txtSearch = FindViewById<EditText>(Resource.Id.txtSearch);

            int[] tabs;
            // A missing intent, a missing extra or an unknown value all fall to the default
            // branch, the award catalogue.
            switch (Intent?.GetStringExtra(EXTRA_PAGER))
            {
                case PAGER_PROGRESSI:
                    SetToolBar(GetString(Resource.String.txt_progressi), null, true);
                    // Progress and delivery adapters raise scroll events; the handlers hide the
                    // refresh button while a list moves.
                    var progressi = new LoyaltyProgressiPagerAdapter(this, CampaignId(TCampaign.TipoCampagnaEnum.Loyalty));
                    progressi.OnScrollStart += Pager_OnScrollStart;
                    progressi.OnScrollStop += Pager_OnScrollStop;
                    (pagerAdapter, refresh, disposeAdapter) = (progressi, progressi.Refresh, progressi.DisposeEx);
                    tabs = new int[] { Resource.String.txt_tab_risultati, Resource.String.txt_tab_da_ritirare, Resource.String.txt_tab_ritirati };
                    break;
                case PAGER_CONSEGNA:
                    SetToolBar(GetString(Resource.String.txt_consegna_premi), null, true);
                    var consegna = new ConsegnaPremiPagerAdapter(this);
                    consegna.OnScrollStart += Pager_OnScrollStart;
                    consegna.OnScrollStop += Pager_OnScrollStop;
                    (pagerAdapter, refresh, disposeAdapter) = (consegna, consegna.Refresh, consegna.DisposeEx);
                    tabs = new int[] { Resource.String.txt_tab_statistiche, Resource.String.txt_tab_da_consegnare, Resource.String.txt_tab_consegnati };
                    // Only the delivery pager shows the search box; in the other pagers it stays
                    // as the layout sets it.
                    txtSearch.Visibility = ViewStates.Visible;
                    break;
                case PAGER_PRENOTAZIONI:
                    SetToolBar(GetString(Resource.String.txt_prenotazioni), null, true);
                    // This adapter gets no scroll handlers, so the refresh button stays visible
                    // here.
                    var prenotazioni = new PrenotazioneStoricoPagerAdapter(this, CampaignId(TCampaign.TipoCampagnaEnum.Prenotazione));
                    (pagerAdapter, refresh, disposeAdapter) = (prenotazioni, prenotazioni.Refresh, prenotazioni.DisposeEx);
                    tabs = new int[] { Resource.String.txt_tab_da_ritirare, Resource.String.txt_tab_ritirati };
                    break;
                default:
                    SetToolBar(GetString(Resource.String.txt_catalogo_premi), null, true);
                    // With no stored Loyalty campaign, the id becomes 0 and the end time is null,
                    // which counts as not yet ended.
                    TCampaign campaign = TMallManager.GetStoredCampaignForMall(TMallManager.MallId, TCampaign.TipoCampagnaEnum.Loyalty);
                    // Upcoming awards get their tab while the campaign has not ended.
                    TDateTime fine = ValidateUtils.TDateTimeFromString(campaign?.Info?.dataFinePartecipazione, new string[] { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd" });
                    // The end text is read as "yyyy-MM-dd HH:mm:ss" or as date only. A null or
                    // unreadable value leaves fine null, so the upcoming tab stays on. An end time
                    // already past removes it.
                    bool prossimiEnabled = fine == null || fine.DateTime >= DateTime.Now;
                    var premi = new LoyaltyPremiPagerAdapter(this, campaign?.Id ?? 0, prossimiEnabled);
                    (pagerAdapter, refresh, disposeAdapter) = (premi, premi.Refresh, premi.DisposeEx);
                    // The labels are in page order, because BtnTab_Click maps a button's index
                    // straight to a page index.
                    tabs = prossimiEnabled
                        ? new int[] { Resource.String.txt_tab_attivi, Resource.String.txt_tab_prossimi, Resource.String.txt_tab_scaduti }
                        : new int[] { Resource.String.txt_tab_attivi, Resource.String.txt_tab_scaduti };
                    break;
            }

            // Example: the booking pager has two tabs, so btnTab0 and btnTab1 get their labels and
            // btnTab2 is Gone.
            for (int i = 0; i < btnTabs.Length; i++)
            {
                btnTabs[i].Visibility = i < tabs.Length ? ViewStates.Visible : ViewStates.Gone;
                if (i < tabs.Length)
                    btnTabs[i].Text = GetString(tabs[i]);
            }

            // The adapter is attached before the callback registers, so OnPageSelected always
            // finds pagerAdapter set.
            viewPager.Adapter = pagerAdapter;
            pageChangeCallback = new PageChangeCallback(this);
            viewPager.RegisterOnPageChangeCallback(pageChangeCallback);
        }

        /// <summary>
        /// Returns 0 when the mall has no stored campaign of that type.
        /// </summary>
        private static int CampaignId(TCampaign.TipoCampagnaEnum tipo)
        {
            return TMallManager.GetStoredCampaignForMall(TMallManager.MallId, tipo)?.Id ?? 0;
        }

        public override void SetEvents()
        {
            base.SetEvents();
            // Paired with UnsetEvents, which PageBase calls on each pause, so handlers are never
            // added twice.
            foreach (Button btn in btnTabs)
                btn.Click += BtnTab_Click;
            btnRefresh.Click += BtnRefresh_Click;
            txtSearch.TextChanged += TxtSearch_TextChanged;
        }

        public override void UnsetEvents()
        {
            foreach (Button btn in btnTabs)
                btn.Click -= BtnTab_Click;
            btnRefresh.Click -= BtnRefresh_Click;
            txtSearch.TextChanged -= TxtSearch_TextChanged;
            base.UnsetEvents();
        }

        public override void DisposeEx(bool dismissController)
        {
            // Unregisters first, so no page callback runs against the fields cleared below. Next
            // come the adapter's own DisposeEx and then the Java-side Dispose.
            viewPager?.UnregisterOnPageChangeCallback(pageChangeCallback);
            disposeAdapter?.Invoke();
            pagerAdapter?.Dispose();
            pagerAdapter = null;
            refresh = null;
            disposeAdapter = null;
            viewPager = null;
            btnTabs = null;
            btnRefresh = null;
            txtSearch = null;
            base.DisposeEx(dismissController);
        }

        /// <summary>
        /// A reply with data is shown as it is, even when empty; any other reply is told to the user.
        /// </summary>
        public bool LoadDataResponse<T>(WSResponseEntity<T> response) where T : IWSInfoEntity
        {
            // Unlike GadgetActivity, an empty but successful reply counts as loaded.
            return CheckResponse(response, true);
        }

        private void BtnTab_Click(object sender, EventArgs e)
        {
            // Gets the index of the tapped button in btnTabs, which equals the page index.
            viewPager.CurrentItem = Array.IndexOf(btnTabs, sender);
        }

        private void BtnRefresh_Click(object sender, EventArgs e)
        {
            refresh();
        }

        /// <summary>
        /// Each keystroke filters the page in view; pagers other than delivery ignore it through
        /// the null cast.
        /// </summary>
        private void TxtSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            (pagerAdapter as ConsegnaPremiPagerAdapter)?.Search(txtSearch.Text, viewPager.CurrentItem);
        }

        /// <summary>
        /// While the list scrolls the refresh button steps aside.
        /// </summary>
        private void Pager_OnScrollStart(object sender, EventArgs e)
        {
            // Invisible rather than Gone, so the button keeps its space and the layout does not
            // shift while scrolling.
            btnRefresh.Visibility = ViewStates.Invisible;
        }

        private void Pager_OnScrollStop(object sender, EventArgs e)
        {
            btnRefresh.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// The tab of the page shown cannot be tapped again; the search text applies to that page.
        /// </summary>
        private class PageChangeCallback : ViewPager2.OnPageChangeCallback
        {
            /// <summary>
            /// Reads the activity's private fields directly; it is unregistered in DisposeEx before
            /// those fields are cleared.
            /// </summary>
            private ListePagerActivity owner;

            public PageChangeCallback(ListePagerActivity owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Disables only the button of the selected page. Example: on page 1, buttons 0 and 2
            /// are enabled. A search text already typed is applied again to the new page, and empty
            /// text skips it.
            /// </summary>
            public override void OnPageSelected(int position)
            {
                for (int i = 0; i < owner.btnTabs.Length; i++)
                    owner.btnTabs[i].Enabled = i != position;
                if (!string.IsNullOrEmpty(owner.txtSearch.Text))
                    (owner.pagerAdapter as ConsegnaPremiPagerAdapter)?.Search(owner.txtSearch.Text, position);
            }
        }
    }
}
