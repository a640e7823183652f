namespace EvtaNix.ShoppingCenter.Droid.Fragments
{
    /// <summary>
    /// The prizes of the loyalty campaign the user won and already collected.
    /// </summary>
    public class LoyaltyProgressiPremiRitiratiPageFragment : LoyaltyProgressiPremiDaRitirarePageFragment
    {
        public static new LoyaltyProgressiPremiRitiratiPageFragment NewInstance(int campaignId)
        {
            return NewInstance<LoyaltyProgressiPremiRitiratiPageFragment>(campaignId);
        }

        protected override bool Ritirati => true;
    }
}
