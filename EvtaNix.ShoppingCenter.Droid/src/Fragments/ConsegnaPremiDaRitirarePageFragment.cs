/*
 * Staff page of the mall's prizes still to deliver. It fixes Ritirati to false, requests the
 * delivery list with that flag and shows rows through PremiVintiDettagliViewModel, while
 * PremioVintoPageFragment drives loading and binding.
 */
using System.Threading.Tasks;
using EvtaNix.Http;
using EvtaNix.Libs.Models;
using EvtaNix.ShoppingCenter.Droid.Fragments;
using EvtaNix.ShoppingCenter.Enums;
using EvtaNix.ShoppingCenter.Http.Models;
using EvtaNix.ShoppingCenter.Features.PremiVinti.Models;

namespace EvtaNix.ShoppingCenter.Droid
{
    /// <summary>
    /// The prizes of the mall still to deliver (staff user).
    /// </summary>
    public class ConsegnaPremiDaRitirarePageFragment : PremioVintoPageFragment
    {
        public static ConsegnaPremiDaRitirarePageFragment NewInstance()
        {
            // The campaign id is 0 because RequestAsync here never reads CampaignId.
            return NewInstance<ConsegnaPremiDaRitirarePageFragment>(0);
        }

        protected override bool Ritirati => false;

        protected override Task<WSResponseEntity<InfoPremioVinto>> RequestAsync()
        {
            // Reading Ritirati instead of a literal lets ConsegnaPremiRitiratiPageFragment, which
            // overrides it to true, fetch delivered prizes through this same call.
            return TSectionManager.SharedInstance.RequestConsegnaPremi(Ritirati);
        }

        protected override IViewModel CreateViewModel(PremioVintoHolder holder)
        {
            return new PremiVintiDettagliViewModel(holder);
        }

        /// <summary>
        /// The cast relies on CreateViewModel above having built the holder's view model.
        /// </summary>
        protected override void UpdateLayout(IViewModel viewModel, TPremioVinto premio, TipoVisualizzazionePremioVintoEnum tipo, float scale)
        {
            ((PremiVintiDettagliViewModel)viewModel).UpdateLayout(premio, tipo, scale);
        }
    }
}
