using EvtaNix.Http;

namespace EvtaNix.ShoppingCenter.Http.Models {
	/*
	[
	  {
		"idCampagna": 0,
		"campagna": "string",
		"titolo": "string",
		"descrizione": "string",
		"imgPremio": "string",
		"codRitiro": "string",
		"timeVincita": "string",
		"timeRitiro": "string",
		"dataUltimaRitiroPremio": "string",
		"cumulativo": true,
		"istruzioniRitiroPremio": "string",
		"sezioneGioco": "string",
		"tipoPremio": "string",
		"isPremioRitirabile": true,
		"testoPremioNonRitirabile": "string",
		"dataEventoStr": "string"
	  }
	]
	*/

	public class InfoPremioVinto : IWSInfoEntity {
		// ID DELLA CAMPAGNA IN CORSO
		public int idCampagna { get; set; }
		// NOME DELLA CAMPAGNA IN CORSO
		public string campagna { get; set; }
		// TITOLO DEL PREMIO
		public string titolo { get; set; }
		// DESCRIZIONE DEL PREMIO
		public string descrizione { get; set; }
		// URL DELL'IMAGE DEL PREMIO
		public string imgPremio { get; set; }
		// CODICE DI RITIRO DEL PREMIO
		public string codRitiro { get; set; }
		// Data e ora di vincita (UTC)
		public string timeVincita { get; set; }
		// Data e ora di ritiro (UTC)
		public string timeRitiro { get; set; }
		// Data di consegna del premio in formato dd/mm/yyyy
		public string dataUltimaRitiroPremio { get; set; }
		// true in caso di consegna contemporanea dell'ultima tranche di premi di tipo estrazione finale (per fare appassionare a ritirare i premi superati)
		public bool cumulativo { get; set; }
		// Testo con le istruzioni per poter ritirare il premio
		public string istruzioniRitiroPremio { get; set; }
		// Nome della sezione del premio. Utile per indicare la categoria del premio, ad esempio: à vincita immediata
		public string sezioneGioco { get; set; }
		// Stringa che indica che tipo di premio è: PREMIO_IST, PREMIO_ESTR, CASHBACK
		public string tipoPremio { get; set; }
		// Indica se il premio è ancora ritirabile dall'utente.
		// Promo 'al ritiro' valeva già avendo disabilitato il link di ritiro, lo stesso effetto andava ottenuto anche per la restring
		public bool isPremioRitirabile { get; set; }
		// Testo messo a disposizione per la pagina uscita se un utente cerca di vedere un codice di un premio non ritirabile 
		public string testoPremioNonRitirabile { get; set; }
		// Stringa delle date nel quale è compreso l'evento
		public string dataEventoStr { get; set; }
	}
}
