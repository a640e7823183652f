using EvtaNix.Http;

/*
 {
  "premiAVincitaImmediata": [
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
  ],
  "premiAPunti": [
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
  ],
  "premiAEstrazioneConScelta": [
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
  ],
  "premiAEstrazione": [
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
  ],
  "cashback": [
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
  ],
  "sezioni": [
	{
	  "tipologia": "string",
	  "titolo": "string",
	  "tooltip": "string",
	  "premi": [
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
	}
  ]
}
 */

namespace EvtaNix.ShoppingCenter.Http.Models {
	/// <summary>
	/// Prizes split by category. Each array may be null if the server omits that category.
	/// </summary>
	public class InfoAwardListResult : IWSInfoEntity {
		public InfoAward[] premiAVincitaImmediata { get; set; }
		public InfoAward[] premiAPunti { get; set; }
		public InfoAward[] premiAEstrazioneConScelta { get; set; }
		public InfoAward[] premiAEstrazione { get; set; }
		public InfoAward[] cashback { get; set; }
		/// <summary>
		/// Sections regroup prizes with a title and tooltip, alongside the fixed category arrays.
		/// </summary>
		public InfoAwardSection[] sezioni { get; set; }
	}
}
