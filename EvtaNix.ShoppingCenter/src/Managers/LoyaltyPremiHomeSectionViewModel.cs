/*
 * Fills a list adapter with the awards of one section type for a campaign, fetched for the current
 * user through the shared section manager. InitAsync rebuilds the adapter from the matching
 * sections and reloads it. It returns true when the owner page accepts the response, and false
 * when the page rejects it or any exception is thrown.
 */
using System;
using System.Threading.Tasks;
using EvtaNix.Http;
using EvtaNix.Libs;
using EvtaNix.Libs.Abstract;
using EvtaNix.ShoppingCenter.Http.Models;
using EvtaNix.UI;
using EvtaNix.Utils;
using EvtaNix.ShoppingCenter.Enums;

namespace EvtaNix.ShoppingCenter.Managers
{
    public class LoyaltyPremiHomeSectionViewModel
    {
        public interface ILoyaltyPremiHomeSectionViewModel
        {
            void IsEmpty(bool isEmpty);
        }

        public static async Task<bool> InitAsync(IPage owner, IAdapter adapter, CollectAndWinHomeSectionTypeEnum sectionType, int campaignId)
        {
            try
            {
                //section + adapter
                var responce = await TSectionManager.SharedInstance.RequestAwardList(TUser.SharedInstance.UserId, campaignId);

                if (owner.CheckResponse(responce, true, false))
                {
                    // Only the sections of the first data entry are read.
                    foreach (InfoAwardSection section in responce.Data[0].sezioni)
                    {
                        TAwardSection tSection = new TAwardSection(section);

                        if ((tSection.AwardList.Count > 0) && (tSection.TipoPremioSection == sectionType))
                        {
                            // The list is cleared inside the loop, so if several sections match,
                            // only the last one's awards remain.
                            adapter.ItemList.Clear();

                            foreach (TAward item in tSection.AwardList)
                            {
                                EvtaNix.UI.PremioItem premioItem = new EvtaNix.UI.PremioItem();
                                premioItem.Premio = item;

                                adapter.ItemList.Add(premioItem);
                            }

                            // The footer follows the awards of the section that was just added.
                            if (adapter.ItemList.Count > 0)
                                adapter.ItemList.Add(new FooterItem());
                        }
                    }

                    // Runs even when no section matched, so the adapter then shows the items it
                    // already held.
                    adapter.ReloadData();

                    return true;
                }
                else
                    return false;
            }
            catch
            {
                // Any exception, such as an empty Data array, ends as false without a reload.
                return false;
            }
        }


    }


}
