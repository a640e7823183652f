/*
 * Table item for a prize still to collect; its own TipoItem reports DaRitirare and DisposeEx
 * clears Premio.
 */
namespace EvtaNix.ShoppingCenter.Features.PremiVinti
{
	public class PremioVintoDaRitirareTableItem : PremioVintoTableItemBase
	{
		public Enums.TipoProgressiTableItem TipoItem { get { return Enums.TipoProgressiTableItem.DaRitirare; } }
		public TPremioVinto Premio { get; set; }

		public override void DisposeEx()
		{
			Premio = null;
		}
	}
}
