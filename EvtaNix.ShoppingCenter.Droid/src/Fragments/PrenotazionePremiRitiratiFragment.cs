namespace EvtaNix.ShoppingCenter.Droid.Features.Prenotazione
{
    /// <summary>
    /// The prizes the user booked and already collected.
    /// </summary>
    public class PrenotazionePremiRitiratiFragment : PrenotazionePremiDaRitirareFragment
    {
        public static new PrenotazionePremiRitiratiFragment NewInstance(int campaignId)
        {
            return NewInstance<PrenotazionePremiRitiratiFragment>(campaignId);
        }

        protected override bool Ritirati => true;
    }
}
