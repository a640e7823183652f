/*
 * Home table item whose ItemType is always HomeItemType.InEvidenza.
 */
namespace EvtaNix.ShoppingCenter.Features.Home
{
	public class HomeInEvidenzaItem : HomeItem
	{
		public override HomeItemType ItemType { get { return HomeItemType.InEvidenza; } }
	}
}
