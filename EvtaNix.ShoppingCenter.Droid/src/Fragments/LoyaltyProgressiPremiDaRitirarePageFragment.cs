/*
 * User's loyalty-campaign prizes still to collect. NewInstance stores the campaign id,
 * RequestAsync asks for the prizes won in that campaign with the Ritirati flag, and rows show
 * through LoyaltyDettaglioPremioVintoViewModel. LoyaltyProgressiPremiRitiratiPageFragment flips
 * Ritirati to true for collected prizes.
 */
using System.Threading.Tasks;
using EvtaNix.Http;
using EvtaNix.Libs.Models;
using EvtaNix.ShoppingCenter.Enums;
using EvtaNix.ShoppingCenter.Http.Models;
using EvtaNix.ShoppingCenter.Managers;

namespace EvtaNix.ShoppingCenter.Droid.Fragments
{
    /// <summary>
    /// The prizes of the loyalty campaign the user won and still to collect.
    /// </summary>
    public class LoyaltyProgressiPremiDaRitirarePageFragment : PremioVintoPageFragment
    {
        public static LoyaltyProgressiPremiDaRitirarePageFragment NewInstance(int campaignId)
        {
            return NewInstance<LoyaltyProgressiPremiDaRitirarePageFragment>(campaignId);
        }

        protected override bool Ritirati => false;

        protected override Task<WSResponseEntity<InfoPremioVinto>> RequestAsync()
        {
            // CampaignId comes from the arguments NewInstance stored; Ritirati picks collected or
            // uncollected prizes.
            return TSectionManager.SharedInstance.RequestPremiVinti(CampaignId, Ritirati);
        }

        protected override IViewModel CreateViewModel(PremioVintoHolder holder)
        {
            return new LoyaltyDettaglioPremioVintoViewModel(holder);
        }

        /// <summary>
        /// The cast relies on CreateViewModel above having built the holder's view model.
        /// </summary>
        protected override void UpdateLayout(IViewModel viewModel, TPremioVinto premio, TipoVisualizzazionePremioVintoEnum tipo, float scale)
        {
            ((LoyaltyDettaglioPremioVintoViewModel)viewModel).UpdateLayout(premio, tipo, scale);
        }
    }
}
