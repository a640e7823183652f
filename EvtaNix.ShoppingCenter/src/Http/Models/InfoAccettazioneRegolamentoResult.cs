/*
 * Response shape pairing a rules URL with whether the user has accepted those rules.
 */
using EvtaNix.Http;

namespace EvtaNix.ShoppingCenter.Http.Models {
	public class InfoAccettazioneRegolamentoResult : IWSInfoEntity {
		public string urlRegolamento { get; set; }
		public bool regolamentoAccettato { get; set; }
	}
}
