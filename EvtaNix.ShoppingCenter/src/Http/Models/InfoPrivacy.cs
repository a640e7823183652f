/*
 * Privacy consent data: four document URLs and five consent and notice texts. The explicit
 * parameterless constructor keeps default construction available for deserialization.
 */
using EvtaNix.Http;

namespace EvtaNix.ShoppingCenter.Http.Models {
	public class InfoPrivacy : IWSInfoEntity {
		public string privacyUrl { get; set; }
		public string marketingUrl { get; set; }
		public string consensoComunicazioniTerziUrl { get; set; }
		public string profilazioneUrl { get; set; }

		public string testoConsensoMarketing { get; set; }
		public string testoConsensoComunicazioniTerzi { get; set; }
		public string testoConsensoProfilazione { get; set; }
		public string testoPresaVisioneInformativa { get; set; }
		public string etichettaLeggiInformativa { get; set; }

		public InfoPrivacy() { }
	}
}
