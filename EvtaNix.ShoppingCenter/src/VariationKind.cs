/*
 * Four Orari variation kinds, numbered explicitly from 0 to 3.
 */
namespace EvtaNix.ShoppingCenter
{
	public enum VariationKind : int
	{
		Orari1 = 0,
		Orari2 = 1,
		Orari3 = 2,
		Orari4 = 3
	}
}
