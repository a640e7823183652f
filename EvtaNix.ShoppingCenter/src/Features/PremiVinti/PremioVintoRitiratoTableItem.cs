/*
 * Table item for a collected prize; its own TipoItem reports Ritirati and DisposeEx clears Premio.
 */
namespace EvtaNix.ShoppingCenter.Features.PremiVinti
{
	public class PremioVintoRitiratoTableItem : PremioVintoTableItemBase
	{
		public Enums.TipoProgressiTableItem TipoItem { get { return Enums.TipoProgressiTableItem.Ritirati; } }
		public TPremioVinto Premio { get; set; }

		public override void DisposeEx()
		{
			Premio = null;
		}
	}
}
