/*
 * Base table item that is never a footer and whose DisposeEx does nothing unless overridden.
 */
using EvtaNix.UI;

namespace EvtaNix.ShoppingCenter.Features.PremiVinti
{
	public class PremioVintoTableItemBase : ITableItem
	{
		Enums.TipoProgressiTableItem TipoItem { get; }
		public bool IsFooter { get { return false; } }

		public virtual void DisposeEx()
		{
		
		}
	}
}
