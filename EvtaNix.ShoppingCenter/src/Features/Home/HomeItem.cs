/*
 * Lists the kinds of home table item. Defines an abstract base that fixes IsFooter to false and
 * leaves DisposeEx empty for subclasses to override.
 */
using EvtaNix.UI;

namespace EvtaNix.ShoppingCenter.Features.Home
{
	public enum HomeItemType
	{
		Loyalty,
		Codice,
		Promo,
		InEvidenza,
		News,
		Negozi,
		Socials,
	}


	public abstract class HomeItem : IHomeItem
	{
		public abstract HomeItemType ItemType { get; }
		public bool IsFooter { get { return false; } }
		public virtual void DisposeEx()
		{
		}
	}
}
