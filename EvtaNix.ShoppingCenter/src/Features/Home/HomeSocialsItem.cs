/*
 * Home table item whose ItemType is always HomeItemType.Socials.
 */
namespace EvtaNix.ShoppingCenter.Features.Home
{
	public class HomeSocialsItem : HomeItem
	{
		public override HomeItemType ItemType { get { return HomeItemType.Socials; } }
	}
}
