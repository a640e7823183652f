/*
 * Home table item whose ItemType is always HomeItemType.Promo.
 */
namespace EvtaNix.ShoppingCenter.Features.Home
{
	public class HomePromoItem : HomeItem
	{
		public override HomeItemType ItemType { get { return HomeItemType.Promo; } }
	}
}
