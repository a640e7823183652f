/*
 * Outcome of an instant-win play: a win flag, award text and image, a redeem code and a
 * participation counter.
 */
using EvtaNix.Http;

namespace EvtaNix.ShoppingCenter.Http.Models {
	public class InfoPartecipazioneIstantanea : IWSInfoEntity {
		public bool partecipazioneVincente { get; set; }
		public string premio { get; set; }
		public string testoAggiuntivo { get; set; }
		public string codiceRedeem { get; set; }
		public int partecipazioniIstantanee { get; set; }
		public string imgPremio { get; set; }
	}
}
