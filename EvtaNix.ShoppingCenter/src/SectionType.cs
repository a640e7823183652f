/*
 * Section kinds with explicit numeric values, from None at 0 to Prenotazione at 10.
 */
namespace EvtaNix.ShoppingCenter
{
	public enum SectionType : int
	{
		None = 0,
		Negozi = 1,
		Orari = 2,
		Promozioni = 3,
		News = 4,
		Contatti = 5,
		Servizi = 6,
		Campagne = 7,
		Web = 8,
        Shops = 9,
        Prenotazione = 10,
    }
}
