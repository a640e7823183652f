/*
 * Builds the staff list of prize-delivery statistics. LoadItemsAsync requests the analytics pages
 * and flattens every page's data array into one AnalyticsItem per prize. GetSearchText gives the
 * text the list search matches for each item. GetItemView binds each item into a RigaHolder row.
 * Each item only holds its InfoPremioAnalytics reference, which DisposeEx drops.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using EvtaNix.Libs.Droid;
using EvtaNix.ShoppingCenter.Droid.Fragments;
using EvtaNix.ShoppingCenter.Http.Models;
using EvtaNix.UI;

namespace EvtaNix.ShoppingCenter.Droid
{
    /// <summary>
    /// Delivery statistics of the mall's prizes (staff user): one row per prize.
    /// </summary>
    public class ConsegnaPremiAnalyticsPageFragment : GenericListFragment
    {
        public static ConsegnaPremiAnalyticsPageFragment NewInstance()
        {
            return new ConsegnaPremiAnalyticsPageFragment { Arguments = new Bundle() };
        }

        protected override async Task<List<ITableItem>> LoadItemsAsync()
        {
            InfoConsegnaPremioAnalytics[] data = await RequestDataAsync(() => TSectionManager.SharedInstance.RequestConsegnaPremiAnalytics());
            // A null result ends the load with null rather than an empty list, so a failed request
            // stays apart from a reply with no prizes.
            if (data == null)
                return null;

            List<ITableItem> items = new List<ITableItem>();
            foreach (InfoConsegnaPremioAnalytics page in data)
            {
                // A page whose data array is null adds no rows instead of throwing in the loop.
                foreach (InfoPremioAnalytics info in page.data ?? new InfoPremioAnalytics[0])
                    items.Add(new AnalyticsItem { Info = info });
            }
            return items;
        }

        protected override string GetSearchText(ITableItem item)
        {
            InfoPremioAnalytics info = ((AnalyticsItem)item).Info;
            // The searchable fields are joined one per line; string.Join writes a null field as an
            // empty string.
            return string.Join("\n", info.Titolo, info.Campagna, info.NomeUtente, info.CellulareUtente, info.CodRitiro);
        }

        protected override View GetItemView(ITableItem item, View convertView, ViewGroup parent)
        {
            View view = convertView;
            // The view is passed by ref so GetHolder can hand back a different view than
            // convertView; the lambda is how a RigaHolder gets built for a view.
            RigaHolder holder = GetHolder(ref view, Resource.Layout.item_progressi, parent, v => new RigaHolder(v));

            InfoPremioAnalytics info = ((AnalyticsItem)item).Info;
            // For example, Vinti 10, Consegnati 6, ConsegnatiAltriCentri 1 and NonConsegnati 3
            // give "Vinti: 10" and "Consegnati: 6 - Altri centri: 1 - Da consegnare: 3"; the
            // detail is never empty, so it always shows.
            holder.Bind(info.Titolo + " (" + info.Campagna + ")", "Vinti: " + info.Vinti,
                "Consegnati: " + info.Consegnati + " - Altri centri: " + info.ConsegnatiAltriCentri + " - Da consegnare: " + info.NonConsegnati);
            return view;
        }

        private class AnalyticsItem : ITableItem
        {
            public InfoPremioAnalytics Info { get; set; }

            public bool IsFooter => false;

            public void DisposeEx()
            {
                Info = null;
            }
        }
    }
}
