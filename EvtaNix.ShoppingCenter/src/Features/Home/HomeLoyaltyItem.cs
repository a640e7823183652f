/*
 * Home table item whose ItemType is always HomeItemType.Loyalty.
 */
namespace EvtaNix.ShoppingCenter.Features.Home
{
    public class HomeLoyaltyItem : HomeItem
    {
        public override HomeItemType ItemType { get { return HomeItemType.Loyalty; } }
    }
}
