/*
 * Home table item whose ItemType is always HomeItemType.Codice.
 */
namespace EvtaNix.ShoppingCenter.Features.Home
{
	public class HomeCodiceItem : HomeItem
	{
		public override HomeItemType ItemType { get { return HomeItemType.Codice; } }
	}
}
