/*
 * Shows the prizes booked in one campaign that the user has not yet collected. The base fragment
 * is given a request, a view-model factory and a layout hook. RequestAsync asks TSectionManager
 * for booked prizes, filtered by the campaign and by Ritirati. CreateViewModel builds a
 * PrenotazioneDettaglioPremioVintoViewModel for each holder, and UpdateLayout passes each prize to
 * that view model.
 */
using System.Threading.Tasks;
using EvtaNix.Http;
using EvtaNix.Libs.Models;
using EvtaNix.ShoppingCenter.Droid.Fragments;
using EvtaNix.ShoppingCenter.Enums;
using EvtaNix.ShoppingCenter.Http.Models;
using EvtaNix.ShoppingCenter.Features.Prenotazione.Models;

namespace EvtaNix.ShoppingCenter.Droid.Features.Prenotazione
{
    /// <summary>
    /// The prizes the user booked and still to collect.
    /// </summary>
    public class PrenotazionePremiDaRitirareFragment : PremioVintoPageFragment
    {
        public static PrenotazionePremiDaRitirareFragment NewInstance(int campaignId)
        {
            return NewInstance<PrenotazionePremiDaRitirareFragment>(campaignId);
        }

        /// <summary>
        /// PrenotazionePremiRitiratiFragment inherits everything here and only turns this to true,
        /// so one request serves both lists.
        /// </summary>
        protected override bool Ritirati => false;

        protected override Task<WSResponseEntity<InfoPremioVinto>> RequestAsync()
        {
            return TSectionManager.SharedInstance.RequestPrenotazioniPremi(CampaignId, Ritirati);
        }

        protected override IViewModel CreateViewModel(PremioVintoHolder holder)
        {
            return new PrenotazioneDettaglioPremioVintoViewModel(holder);
        }

        /// <summary>
        /// The cast holds as long as the view model came from CreateViewModel above; any other
        /// IViewModel type would throw InvalidCastException.
        /// </summary>
        protected override void UpdateLayout(IViewModel viewModel, TPremioVinto premio, TipoVisualizzazionePremioVintoEnum tipo, float scale)
        {
            ((PrenotazioneDettaglioPremioVintoViewModel)viewModel).UpdateLayout(premio, tipo, scale);
        }
    }
}
