/*
 * Home table item whose ItemType is always HomeItemType.Negozi.
 */
namespace EvtaNix.ShoppingCenter.Features.Home
{
	public class HomeNegoziItem : HomeItem
	{
		public override HomeItemType ItemType { get { return HomeItemType.Negozi; } }
	}
}
