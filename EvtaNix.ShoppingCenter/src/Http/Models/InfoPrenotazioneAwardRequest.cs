/*
 * Eight integers that tie a user, a campaign and a booking to the counts nroInPalio,
 * nroDisponibili, maxPremiSelezionabili, numSelezionati and numRitirati.
 */
using EvtaNix.Http;

namespace EvtaNix.ShoppingCenter.Http.Models {
	public class InfoPrenotazioneAwardRequest : IWSInfoEntity {
		public int idUtente { get; set; }
		public int idCampagna { get; set; }
		public int idPrenotazione { get; set; }
		public int nroInPalio { get; set; }
		public int nroDisponibili { get; set; }
		public int maxPremiSelezionabili { get; set; }
		public int numSelezionati { get; set; }
		public int numRitirati { get; set; }
	}
}
