/*
 * Supplies the three pages of a ViewPager2 by position, building each fragment on demand and
 * keeping a reference to the latest one for every position so search and refresh calls can reach
 * it. Only the position 0 fragment has its scroll start and stop events relayed, re-raised as the
 * adapter's own events. DisposeEx unhooks and releases that fragment alone.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager2.Adapter;
using FFImageLoading;
using FFImageLoading.Views;
using Google.Android.Material.ProgressIndicator;
using EvtaNix.Libs;

namespace EvtaNix.ShoppingCenter.Droid
{
	public class ConsegnaPremiPagerAdapter : FragmentStateAdapter
	{
		#region DATA

		/// <summary>
		/// Each field holds the most recent fragment built for its position; a later CreateFragment
		/// call for the same position overwrites it.
		/// </summary>
		ConsegnaPremiAnalyticsPageFragment? consegnaPremiAnalyticsPageFragment;
		ConsegnaPremiDaRitirarePageFragment? consegnaPremiDaRitirarePageFragment;
		ConsegnaPremiRitiratiPageFragment? consegnaPremiRitiratiPageFragment;

		#endregion

		#region CONSTRUCTOR

		public ConsegnaPremiPagerAdapter(ShoppingCenterPageBase owner) : base(owner)
		{
		}

		#endregion

		#region INTERFACE

		public override int ItemCount => 3;

		public override Fragment? CreateFragment(int position)
		{
			if (position == 0)
			{
				consegnaPremiAnalyticsPageFragment = ConsegnaPremiAnalyticsPageFragment.NewInstance();

				// These subscriptions are the ones DisposeEx removes before disposing the
				// fragment.
				consegnaPremiAnalyticsPageFragment.OnScrollStart += OnScrollStartEvent;
				consegnaPremiAnalyticsPageFragment.OnScrollStop += OnScrollStopEvent;

				return consegnaPremiAnalyticsPageFragment;
			}
			else if (position == 1)
			{
				consegnaPremiDaRitirarePageFragment = ConsegnaPremiDaRitirarePageFragment.NewInstance();

				return consegnaPremiDaRitirarePageFragment;
			}
			else if (position == 2)
			{
				consegnaPremiRitiratiPageFragment = ConsegnaPremiRitiratiPageFragment.NewInstance();

				return consegnaPremiRitiratiPageFragment;
			}

			// ItemCount is 3, so ViewPager2 asks only for positions 0 to 2 and this null is
			// reached only by a direct call with another value.
			return null;
		}

		public EventHandler? OnScrollStart { get; set; }
		public EventHandler? OnScrollStop { get; set; }

		#endregion

		#region METHODS

		/// <summary>
		/// Only the position 0 fragment is unsubscribed, disposed and cleared; the other two
		/// references stay set, so Refresh and Search still reach them.
		/// </summary>
		public void DisposeEx()
		{
			if (consegnaPremiAnalyticsPageFragment != null)
			{
				consegnaPremiAnalyticsPageFragment.OnScrollStart -= OnScrollStartEvent;
				consegnaPremiAnalyticsPageFragment.OnScrollStop -= OnScrollStopEvent;

				consegnaPremiAnalyticsPageFragment.DisposeEx();
				consegnaPremiAnalyticsPageFragment = null;
			}
		}

		/// <summary>
		/// The adapter becomes the sender and new empty args are passed, so listeners cannot tell
		/// which fragment raised the event.
		/// </summary>
		void OnScrollStartEvent(object? sender, EventArgs e) => OnScrollStart?.Invoke(this, new EventArgs());
		void OnScrollStopEvent(object? sender, EventArgs e) => OnScrollStop?.Invoke(this, new EventArgs());

		/// <summary>
		/// curPage must match a position from CreateFragment; values outside 0 to 2 do nothing, and
		/// so does a tab not yet created or already disposed.
		/// </summary>
		public void Search(string textToSearch, int curPage)
		{
			switch (curPage)
			{
				case 0:
					{
						consegnaPremiAnalyticsPageFragment?.Search(textToSearch);
						break;
					}
				case 1:
					{
						consegnaPremiDaRitirarePageFragment?.Search(textToSearch);
						break;
					}
				case 2:
					{
						consegnaPremiRitiratiPageFragment?.Search(textToSearch);
						break;
					}
			}
		}

		/// <summary>
		/// Refreshes every page created so far; positions not yet built, or cleared by DisposeEx,
		/// are skipped by the null checks.
		/// </summary>
		public void Refresh()
		{
			consegnaPremiAnalyticsPageFragment?.Refresh();
			consegnaPremiDaRitirarePageFragment?.Refresh();
			consegnaPremiRitiratiPageFragment?.Refresh();
		}

		#endregion
	}
}
