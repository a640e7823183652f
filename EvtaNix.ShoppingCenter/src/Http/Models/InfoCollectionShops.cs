/*
 * A shop entry with a numeric id, a name, a logo URL and purchase-points tooltip text.
 */
using EvtaNix.Http;

namespace EvtaNix.ShoppingCenter.Http.Models {
	public class InfoCollectionShops : IWSInfoEntity {
		public int id { get; set; }
		public string nome { get; set; }
		public string urlLogo { get; set; }
		public string tooltipPuntiAcquisto { get; set; }
	}
}
