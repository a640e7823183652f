/*
 * Scroll indicator style with explicit values, Dark 0 and Light 1.
 */
namespace EvtaNix.ShoppingCenter
{
	public enum ThemeScrollViewIndicatorStyle : int
	{
		Dark = 0,
		Light = 1
	}
}
