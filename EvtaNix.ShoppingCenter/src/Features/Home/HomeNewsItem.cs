/*
 * Home table item whose ItemType is always HomeItemType.News.
 */
namespace EvtaNix.ShoppingCenter.Features.Home
{
    public class HomeNewsItem : HomeItem
    {
        public override HomeItemType ItemType { get { return HomeItemType.News; } }
    }
}
