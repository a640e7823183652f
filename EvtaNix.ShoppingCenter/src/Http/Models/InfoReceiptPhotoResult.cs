/*
 * Receipt photo result holding request and user ids, a single URL and an image array. JsonProperty
 * attributes bind these properties to camelCase JSON keys.
 */
using EvtaNix.Http;
using Newtonsoft.Json;

namespace EvtaNix.ShoppingCenter.Http.Models {
	public class InfoReceiptPhotoResult : IWSInfoEntity {
		[JsonProperty("idRichiesta")]
		public int IdRichiesta { get; set; }

		[JsonProperty("idUtente")]
		public int IdUtente { get; set; }

		[JsonProperty("urlScontrino")]
		public string UrlScontrino { get; set; }

		[JsonProperty("immagini")]
		public InfoReceiptImg[] Immagini { get; set; }

		public InfoReceiptPhotoResult() { }
	}
}
