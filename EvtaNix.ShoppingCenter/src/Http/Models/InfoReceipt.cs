using EvtaNix.Http;

namespace EvtaNix.ShoppingCenter.Http.Models {
	/*
	[
		{
		  "idRichiesta": 0,
		  "dataRichiesta": "string",
		  "negozio": "string",
		  "punti": 0,
		  "cashback": 0,
		  "totale": "string",
		  "stato": "string",
		  "note": "string",
		  "tipoScontrino": "string",
		  "numFattura": 0,
		  "immagini": [
			{
			  "urlScontrino": "string"
			}
		  ],
		  "idNegozio": 0,
		  "idCampagnaWp": 0,
		  "identificativo": "string",
		  "dataScontrino": "string",
		  "nDocumento": "string",
		  "piva": "string",
		  "negozioRilevato": "string",
		  "segnalazione": {
			"codice": "string",
			"tipo": "string",
			"chiuso": false
		  }
		}
	]
	*/

	public class InfoReceipt : IWSInfoEntity {
		/// <summary>
		/// Lowercase names match the JSON keys one to one, so renaming any property changes the
		/// wire contract.
		/// </summary>
		public int idRichiesta { get; set; }
		public string dataRichiesta { get; set; }
		public string negozio { get; set; }
		public int punti { get; set; }
		/// <summary>
		/// cashback is a double to allow fractional amounts, while totale stays a string exactly as
		/// the server formats it.
		/// </summary>
		public double cashback { get; set; }
		public string totale { get; set; }
		public string stato { get; set; }
		public string note { get; set; }
		public string tipoScontrino { get; set; }
		public int numFattura { get; set; }
		/// <summary>
		/// Same image shape as InfoReceiptPhotoResult.Immagini, so both reuse InfoReceiptImg.
		/// </summary>
		public InfoReceiptImg[] immagini { get; set; } 
		public int idNegozio { get; set; }
		public int idCampagnaWp { get; set; }
		public string identificativo { get; set; }
		public string dataScontrino { get; set; }
		public string nDocumento { get; set; }
		public string piva { get; set; }
		public string negozioRilevato { get; set; }
		/// <summary>
		/// Null when the receipt has no report.
		/// </summary>
		public InfoSegnalazioneScontrino segnalazione { get; set; }
	}
}
