/*
 * Supplies a ViewPager2 with award catalog pages for one campaign: active awards first, then
 * upcoming awards when enabled, then expired awards. The constructor's flag sets both the page
 * count and what position 1 shows. Each page is stored in a slot matching its position, so Refresh
 * can reach every page built so far.
 */
using AndroidX.Fragment.App;
using AndroidX.ViewPager2.Adapter;
using Fragment = AndroidX.Fragment.App.Fragment;
using EvtaNix.ShoppingCenter.Droid.Fragments;

namespace EvtaNix.ShoppingCenter.Droid.Adapters {
    public class LoyaltyPremiPagerAdapter : FragmentStateAdapter {
        private int campaignId;
        private bool prossimiEnabled;
        /// <summary>
        /// A slot stays null until its position is created, and is overwritten whenever that
        /// position is created again.
        /// </summary>
        private PremiPageFragment[] fragments = new PremiPageFragment[3]; 

        public LoyaltyPremiPagerAdapter(ShoppingCenterPageBase owner, int campaignId, bool prossimiEnabled) : base(owner) {
            this.campaignId = campaignId;
            this.prossimiEnabled = prossimiEnabled;
        }

        public override int ItemCount {
            get {
                if (prossimiEnabled == false) {
                    return 2;
                } else {
                    return 3;
                }
            }
        }

        public override Fragment CreateFragment(int position) {

            if (position == 0) {
                fragments[0] = PremiPageFragment.NewInstance(Enums.AwardCatalogMode.Attivi, campaignId);
                return fragments[0];
            } else if (position == 1) {
                // When upcoming awards are disabled, position 1 shows expired awards, so a false
                // flag gives Attivi then Scaduti.
                if(prossimiEnabled) {
                    fragments[1] = PremiPageFragment.NewInstance(Enums.AwardCatalogMode.Prossimi, campaignId);
                } else {
                    fragments[1] = PremiPageFragment.NewInstance(Enums.AwardCatalogMode.Scaduti, campaignId);
                }
                return fragments[1];
            } else if (position == 2) {
                fragments[2] = PremiPageFragment.NewInstance(Enums.AwardCatalogMode.Scaduti, campaignId);
                return fragments[2];
            }

            // Reached only for positions outside 0 to 2.
            return null;
        }

        public void DisposeEx() {
        }

        /// <summary>
        /// The null checks skip pages not yet created, such as slot 2 when only two pages exist.
        /// </summary>
        public void Refresh() {
            if (fragments[0] != null) {
                fragments[0].Refresh();
            }
            if (fragments[1] != null) {
                fragments[1].Refresh();
            }
            if (fragments[2] != null) {
                fragments[2].Refresh();
            }
        }
    }
}
