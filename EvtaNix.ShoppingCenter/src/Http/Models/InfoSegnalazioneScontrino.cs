/*
 * A receipt report with a code, a type and a closed flag, nested as InfoReceipt.segnalazione.
 */
using EvtaNix.Http;

namespace EvtaNix.ShoppingCenter.Http.Models {
	public class InfoSegnalazioneScontrino : IWSInfoEntity {
		public string codice { get; set; }
		public string tipo { get; set; }
		public bool chiuso { get; set; }
	}
}
