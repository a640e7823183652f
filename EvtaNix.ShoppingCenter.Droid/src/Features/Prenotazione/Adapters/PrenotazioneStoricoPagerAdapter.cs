/*
 * Supplies a ViewPager2 with two fragments built for one campaign id and lets a local broadcast
 * reload them. The constructor registers a nested receiver with LocalBroadcastManager for
 * UPDATER_BROADCAST, and each broadcast it gets calls Refresh on the adapter. CreateFragment
 * stores each fragment it builds so that Refresh can reach it. Dispose unregisters the receiver
 * and detaches it from the adapter.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using AndroidX.Fragment.App;
using AndroidX.LocalBroadcastManager.Content;

using Newtonsoft.Json;
using EvtaNix.Libs;
using AndroidX.ViewPager2.Adapter;

namespace EvtaNix.ShoppingCenter.Droid.Features.Prenotazione.Adapters
{
    public class PrenotazioneStoricoPagerAdapter : FragmentStateAdapter
    {

        /// <summary>
        /// A local broadcast with this action refreshes both pages of every adapter whose receiver
        /// is still registered.
        /// </summary>
        public const string UPDATER_BROADCAST = "PrenotazioneStorico_UpdateListeBroadcast";

        public EventHandler OnScrollStart { get; set; }
        public EventHandler OnScrollStop { get; set; }

        /// <summary>
        /// These hold the latest fragment built for each page and stay null until CreateFragment
        /// has built that page, so Refresh skips pages not yet created.
        /// </summary>
        PrenotazionePremiDaRitirareFragment premiDaRitirarePageFragment;
        PrenotazionePremiRitiratiFragment premiRitiratiPageFragment;

        public class PrenotazioneStoricoUpdateReceiver : BroadcastReceiver
        {
            PrenotazioneStoricoPagerAdapter owner;
            public PrenotazioneStoricoUpdateReceiver(PrenotazioneStoricoPagerAdapter owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Clearing owner first means a broadcast that still arrives does nothing instead of
            /// reaching the adapter; any exception from Dispose is ignored.
            /// </summary>
            public void DisposeEx()
            {
                owner = null;
                try
				{
                    Dispose();
				}
                catch
				{

				}
            }

            public override void OnReceive(Context context, Intent intent)
            {
                owner?.Refresh();
            }
        }

        PrenotazioneStoricoUpdateReceiver updater;

        ShoppingCenterPageBase owner;
        int campaignId;

        public PrenotazioneStoricoPagerAdapter(ShoppingCenterPageBase owner, int campaignId) : base(owner)
        {
            this.campaignId = campaignId;
            this.owner = owner;

            updater = new PrenotazioneStoricoUpdateReceiver(this);
            // The manager keeps this receiver, and through it the adapter, reachable until Dispose
            // unregisters it.
            LocalBroadcastManager.GetInstance(owner.ApplicationContext).RegisterReceiver(updater, new IntentFilter(UPDATER_BROADCAST));
        }

        protected override void Dispose(bool disposing)
        {
            try
			{
                // The receiver is removed from the manager before it is disposed, and any
                // exception is caught so base.Dispose still runs.
                LocalBroadcastManager.GetInstance(owner.ApplicationContext).UnregisterReceiver(updater);
                updater?.DisposeEx();
                updater = null;
            }
            catch
            {

            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Always two pages, matching cases 0 and 1 in CreateFragment; any other position returns
        /// null.
        /// </summary>
        public override int ItemCount => 2;

        public override Fragment CreateFragment(int position)
        {
            switch (position)
            {
                case 0:
                    // ViewPager2 can call this again when it recreates a page, so the field is
                    // replaced with the newest instance.
                    premiDaRitirarePageFragment = PrenotazionePremiDaRitirareFragment.NewInstance(campaignId);
                    return premiDaRitirarePageFragment;
                case 1:
                    premiRitiratiPageFragment = PrenotazionePremiRitiratiFragment.NewInstance(campaignId);
                    return premiRitiratiPageFragment;
                default:
                    return null;
            }
        }

        public void DisposeEx()
        {
        }

        void OnScrollStartEvent(object sender, EventArgs e)
		{
            OnScrollStart?.Invoke(this, new EventArgs());
        }

        void OnScrollStopEvent(object sender, EventArgs e)
        {
            OnScrollStop?.Invoke(this, new EventArgs());
        }

        public void Refresh()
		{
            premiDaRitirarePageFragment?.Refresh();
            premiRitiratiPageFragment?.Refresh();
        }

		/// <summary>
		/// Reloads only the page at curPage: 1 reloads just the second fragment, and any value
		/// other than 0 or 1 does nothing.
		/// </summary>
		public void Refresh(int curPage)
		{
            switch (curPage)
            {
                case 0:
                    premiDaRitirarePageFragment?.Refresh();
                    break;
                case 1:
                    premiRitiratiPageFragment?.Refresh();
                    break;
                default:
                    break;
            }
        }
    }
}
