/*
 * Backs a three-page ViewPager2 for one loyalty campaign, creating
 * LoyaltyProgressiRisultatiPageFragment, LoyaltyProgressiPremiDaRitirarePageFragment and
 * LoyaltyProgressiPremiRitiratiPageFragment at positions 0, 1 and 2, each built with the same
 * campaignId. The adapter keeps the last fragment created at each position so the Refresh
 * overloads can reach it. Construction registers a local broadcast receiver for UPDATER_BROADCAST,
 * and any such broadcast refreshes every kept page. Dispose unregisters the receiver. Scroll start
 * and stop events from the position 0 page are re-raised with the adapter as sender.
 */
using System;

using Android.Content;

using AndroidX.Fragment;
using AndroidX.Fragment.App;
using AndroidX.LocalBroadcastManager.Content;
using AndroidX.ViewPager2.Adapter;

using EvtaNix.ShoppingCenter.Droid.Fragments;

using static EvtaNix.ShoppingCenter.App;

namespace EvtaNix.ShoppingCenter.Droid.Adapters
{
    public class LoyaltyProgressiPagerAdapter : FragmentStateAdapter
    {
        /// <summary>
        /// Action string shared by the receiver's IntentFilter and any sender; it goes through
        /// LocalBroadcastManager, so it is delivered only within this app process.
        /// </summary>
        public const string UPDATER_BROADCAST = "LoyaltyProgressi_UpdateListeBroadcast";

        #region Page di ogni Tab

        /// <summary>
        /// Each field is null until CreateFragment runs for its position, and a Refresh call skips
        /// any page that is still null.
        /// </summary>
        private LoyaltyProgressiRisultatiPageFragment risultatiPageFragment;
        private LoyaltyProgressiPremiDaRitirarePageFragment premiDaRitirarePageFragment;
        private LoyaltyProgressiPremiRitiratiPageFragment premiRitiratiPageFragment;

        #endregion


        #region Classe LoyaltyProgressiUpdateReceiver

        public class LoyaltyProgressiUpdateReceiver : BroadcastReceiver
        {
            private LoyaltyProgressiPagerAdapter owner;

            public LoyaltyProgressiUpdateReceiver(LoyaltyProgressiPagerAdapter owner)
            {
                this.owner = owner;
            }

            public void DisposeEx()
            {
                // Clearing owner first means a broadcast arriving after this call does nothing
                // instead of refreshing a released adapter.
                owner = null;

                try { base.Dispose(); } catch { }
            }

            public override void OnReceive(Context? context, Intent? intent)
            {
                owner?.Refresh();
            }
        }

        #endregion


        #region Attributi & Proprietà

        private LoyaltyProgressiUpdateReceiver? updater;

        public EventHandler? OnScrollStart { get; set; }

        public EventHandler? OnScrollStop { get; set; }

        private ShoppingCenterPageBase owner;
        private int campaignId;

        #endregion


        #region Construttori

        public LoyaltyProgressiPagerAdapter(ShoppingCenterPageBase owner, int campaignId) : base(owner)
        {
            this.campaignId = campaignId;
            this.owner = owner;

            updater = new LoyaltyProgressiUpdateReceiver(this);
            // The receiver stays registered from here until Dispose, which looks up the same
            // LocalBroadcastManager through the owner's application context.
            LocalBroadcastManager.GetInstance(owner.ApplicationContext).RegisterReceiver(updater, new IntentFilter(UPDATER_BROADCAST));
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Wrapped in try so a failure to unregister still lets base.Dispose run.
                LocalBroadcastManager.GetInstance(owner.ApplicationContext).UnregisterReceiver(updater);

                updater?.DisposeEx();
                updater = null;
            }
            catch { }

            base.Dispose(disposing);
        }

        #endregion


        #region Override FragmentStateAdapter

        /// <summary>
        /// Fixed page count, so ViewPager2 only asks for positions 0 to 2; any other position falls
        /// through CreateFragment to null.
        /// </summary>
        public override int ItemCount => 3;

        public override Fragment CreateFragment(int position)
        {
            if (position == 0)
            {
                risultatiPageFragment = LoyaltyProgressiRisultatiPageFragment.NewInstance(campaignId);
                // Only this page has its scroll events forwarded; the other two pages raise
                // nothing through the adapter.
                risultatiPageFragment.OnScrollStart += OnScrollStartEvent;
                risultatiPageFragment.OnScrollStop += OnScrollStopEvent;

                return risultatiPageFragment;
            }
            else if (position == 1)
            {
                premiDaRitirarePageFragment = LoyaltyProgressiPremiDaRitirarePageFragment.NewInstance(campaignId);

                return premiDaRitirarePageFragment;
            }
            else if (position == 2)
            {
                premiRitiratiPageFragment = LoyaltyProgressiPremiRitiratiPageFragment.NewInstance(campaignId);

                return premiRitiratiPageFragment;
            }

            return null;
        }

        public void DisposeEx()
        {
            // Releases only the position 0 page, removing the handlers so that page's events no
            // longer reference this adapter; the other two pages are left as they are.
            if (risultatiPageFragment != null)
            {
                risultatiPageFragment.OnScrollStart -= OnScrollStartEvent;
                risultatiPageFragment.OnScrollStop -= OnScrollStopEvent;
                risultatiPageFragment.DisposeEx();
                risultatiPageFragment = null;
            }
        }

        private void OnScrollStartEvent(object sender, EventArgs e)
        {
            // Subscribers get the adapter as sender and fresh EventArgs, not the fragment's own
            // sender and arguments.
            OnScrollStart?.Invoke(this, new EventArgs());
        }

        private void OnScrollStopEvent(object sender, EventArgs e)
        {
            OnScrollStop?.Invoke(this, new EventArgs());
        }

        #endregion

        #region Metodi Pubblici

        public void Refresh()
        {
            risultatiPageFragment?.Refresh();
            premiDaRitirarePageFragment?.Refresh();
            premiRitiratiPageFragment?.Refresh();
        }

        public void Refresh(int curPage)
        {
            // Refreshes one page by position, for example 1 refreshes premiDaRitirarePageFragment;
            // values other than 0, 1 or 2 do nothing.
            switch (curPage)
            {
                case 0:
                    risultatiPageFragment?.Refresh();
                    break;

                case 1:
                    premiDaRitirarePageFragment?.Refresh();
                    break;

                case 2:
                    premiRitiratiPageFragment?.Refresh();
                    break;
            }
        }

        #endregion
    }
}
