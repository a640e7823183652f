/*
 * Variation type, either Orario at 0 or Chiusura at 1, numbered explicitly.
 */
namespace EvtaNix.ShoppingCenter
{
	public enum VariationType : int
	{
		Orario = 0,
		Chiusura = 1
	}
}
