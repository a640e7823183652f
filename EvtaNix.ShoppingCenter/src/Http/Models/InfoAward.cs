using EvtaNix.Http;

namespace EvtaNix.ShoppingCenter.Http.Models {
	/*
	[
	  {
		"id": 0,
		"titolo": "string",
		"sottotitolo": "string",
		"punti": 0,
		"descrizione": "string",
		"imgPremio": "string",
		"numSelezionati": 0,
		"maxPremiSelezionabili": 0,
		"dataInizioAssegnazione": "string",
		"dataFineAssegnazione": "string",
		"nroInPalio": 0
	  }
	]
	*/

	public class InfoAward : IWSInfoEntity {
		/// <summary>
		/// Prize as listed by the server. The same shape is reused in every prize category and
		/// section.
		/// </summary>
		public int id { get; set; } 
		public string titolo { get; set; }
		public string sottotitolo { get; set; }
		public int punti { get; set; }
		public string descrizione { get; set; }
		public string imgPremio { get; set; }
		public int numSelezionati { get; set; }
		public int maxPremiSelezionabili { get; set; }
		public string dataInizioAssegnazione { get; set; }
		public string dataFineAssegnazione { get; set; }
		public int nroInPalio { get; set; }

		// Info aggiuntive [INIZIO]
		public int percCashbackGdo { get; set; }
		/// <summary>
		/// The cashback fields are the additional info block. They stay 0 for prizes that don't
		/// carry them.
		/// </summary>
		public int percCashbackNegozi { get; set; }
		public int percCashbackRistorazione { get; set; }
		public int cashbackSogliaMinima { get; set; }
		public int cashbackIncremento { get; set; }
		public int cashbackMassimo { get; set; }
		// Info aggiuntive [FINE]
	}
}
