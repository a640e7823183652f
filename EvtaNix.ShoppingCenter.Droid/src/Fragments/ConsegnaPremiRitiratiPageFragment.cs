namespace EvtaNix.ShoppingCenter.Droid
{
    /// <summary>
    /// The prizes of the mall already delivered (staff user).
    /// </summary>
    public class ConsegnaPremiRitiratiPageFragment : ConsegnaPremiDaRitirarePageFragment
    {
        public static new ConsegnaPremiRitiratiPageFragment NewInstance()
        {
            return NewInstance<ConsegnaPremiRitiratiPageFragment>(0);
        }

        protected override bool Ritirati => true;
    }
}
