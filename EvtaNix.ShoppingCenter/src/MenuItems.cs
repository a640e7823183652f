/*
 * MenuType lists three menu presentation kinds and MenuItems lists the menu entries, ending in
 * Empty; values are implicit from 0, so inserting an entry renumbers later ones.
 */
namespace EvtaNix.ShoppingCenter
{
	public enum MenuType
	{
		Simple,
		Disclosure,
		Centered,
	}

	public enum MenuItems
	{
		Shops,
		Promo,
		News,
		Services,
		Times,
		Premi,
        ConsegnaPremio,
		Contacts,
		Giftcard,
		Newsletter,
		Wishlist,
		RadioStream,
		QRCode,
		Feedback,
		SmartParking,
		Privacy,
		Settings,
		Socials,
        CodiceAmico,
        CondizioniUso,
        Analytics,
        Empty
    }
}
