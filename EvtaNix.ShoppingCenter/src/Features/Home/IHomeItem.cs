/*
 * Table item contract adding a read-only HomeItemType that names the item's kind.
 */
using EvtaNix.UI;

namespace EvtaNix.ShoppingCenter.Features.Home
{
	public interface IHomeItem : ITableItem
	{
		HomeItemType ItemType { get; }

	}
}
