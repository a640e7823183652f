/*
 * Eleven text strings for campaign participation, referenced as InfoTestiCampagna.partecipa. It
 * does not implement IWSInfoEntity.
 */
using EvtaNix.Http;

namespace EvtaNix.ShoppingCenter.Http.Models {
	public class InfoPartecipaCampagna {
		public string headline { get; set; }
		public string caricaScontrini { get; set; }
		/// <summary>
		/// feedbackNegozio is a string here, while WSReceiptPhotoJson sends a field of the same
		/// name as an int.
		/// </summary>
		public string feedbackNegozio { get; set; }
		public string dateCaricamentoScontrino { get; set; }
		public string tooltipPuntiAcquisto { get; set; }
		public string sommarioPuntiPresenza { get; set; }
		public string tooltipPuntiPresenza { get; set; }
		public string sommarioPuntiAmico { get; set; }
		public string tooltipPuntiAmico { get; set; }
		public string titoloCaricamentoScontrino { get; set; }
		public string sommarioPuntiAcquisto { get; set; }
	}
}
