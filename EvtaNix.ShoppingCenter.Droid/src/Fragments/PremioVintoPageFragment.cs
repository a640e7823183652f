/*
 * Abstract base of the won-prize pages. Each subclass supplies Ritirati, the request, a view model
 * factory and UpdateLayout; the base builds the items, the search text and the row binding.
 * NewInstance stores the campaign id, LoadItemsAsync runs RequestAsync through RequestDataAsync,
 * and each holder gets its view model once when it is built. Every bind then calls UpdateLayout
 * with a display type chosen from Ritirati and the screen density.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using EvtaNix.Http;
using EvtaNix.Libs.Droid;
using EvtaNix.Libs.Models;
using EvtaNix.ShoppingCenter.Enums;
using EvtaNix.ShoppingCenter.Features.PremiVinti;
using EvtaNix.ShoppingCenter.Http.Models;
using EvtaNix.UI;

namespace EvtaNix.ShoppingCenter.Droid.Fragments
{
    /// <summary>
    /// Page of won prizes, to collect or collected: each reply row becomes a
    /// PremioVintoDaRitirareTableItem or PremioVintoRitiratoTableItem, shown through the page's
    /// own detail view model.
    /// </summary>
    public abstract class PremioVintoPageFragment : GenericListFragment
    {
        protected const string ARG_CAMPAIGN = "campaignId";

        /// <summary>
        /// 0 when Arguments is null or holds no campaign id.
        /// </summary>
        protected int CampaignId => Arguments?.GetInt(ARG_CAMPAIGN) ?? 0;

        protected abstract bool Ritirati { get; }

        protected abstract Task<WSResponseEntity<InfoPremioVinto>> RequestAsync();

        protected abstract IViewModel CreateViewModel(PremioVintoHolder holder);

        protected abstract void UpdateLayout(IViewModel viewModel, TPremioVinto premio, TipoVisualizzazionePremioVintoEnum tipo, float scale);

        /// <summary>
        /// The new() constraint lets this one helper build any concrete subclass and store its
        /// campaign id.
        /// </summary>
        protected static TFragment NewInstance<TFragment>(int campaignId) where TFragment : PremioVintoPageFragment, new()
        {
            TFragment fragment = new TFragment { Arguments = new Bundle() };
            fragment.Arguments.PutInt(ARG_CAMPAIGN, campaignId);
            return fragment;
        }

        protected override async Task<List<ITableItem>> LoadItemsAsync()
        {
            InfoPremioVinto[] data = await RequestDataAsync(RequestAsync);
            // A null result ends the load with null rather than an empty list.
            if (data == null)
                return null;

            List<ITableItem> items = new List<ITableItem>();
            foreach (InfoPremioVinto info in data)
            {
                // Ritirati is the same for every row, so all items of a page share one of the two
                // item types.
                if (Ritirati)
                    items.Add(new PremioVintoRitiratoTableItem { Premio = new TPremioVinto(info) });
                else
                    items.Add(new PremioVintoDaRitirareTableItem { Premio = new TPremioVinto(info) });
            }
            return items;
        }

        protected override string GetSearchText(ITableItem item)
        {
            InfoPremioVinto info = PremioOf(item)?.Info;
            // Null when the item is neither prize item type or has no Info; otherwise title,
            // campaign and pickup code one per line.
            return info == null ? null : string.Join("\n", info.titolo, info.campagna, info.codRitiro);
        }

        protected override View GetItemView(ITableItem item, View convertView, ViewGroup parent)
        {
            View view = convertView;
            // The view model is created only when a holder is built and is reused for every later
            // bind of that row.
            PremioVintoHolder holder = GetHolder(ref view, Resource.Layout.item_premio_vinto, parent, v =>
            {
                var created = new PremioVintoHolder(v);
                created.ViewModel = CreateViewModel(created);
                return created;
            });

            // The density is the display's scale factor, for example 2 on a screen twice the
            // baseline density.
            UpdateLayout(holder.ViewModel, PremioOf(item), Ritirati ? TipoVisualizzazionePremioVintoEnum.Ritirato : TipoVisualizzazionePremioVintoEnum.DaRitirare, Resources.DisplayMetrics.Density);
            return view;
        }

        private static TPremioVinto PremioOf(ITableItem item)
        {
            if (item is PremioVintoDaRitirareTableItem daRitirare)
                return daRitirare.Premio;
            // Any other item type yields null.
            return (item as PremioVintoRitiratoTableItem)?.Premio;
        }
    }
}
