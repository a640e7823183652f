using EvtaNix.Http;

namespace EvtaNix.ShoppingCenter.Http.Models {
	/*
	 {
	  "idUtente": 0,
	  "idCampagna": 0,
	  "scontrino": {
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
		  "chiuso": true
		}
	  }
	}
	 */

	public class InfoScontrino : IWSInfoEntity {
		/// <summary>
		/// Wraps one receipt with the user and campaign it belongs to.
		/// </summary>
		public int idUtente { get; set; }
		public int idCampagna { get; set; }
		/// <summary>
		/// Full InfoReceipt payload nested under the "scontrino" key.
		/// </summary>
		public InfoReceipt scontrino { get; set; }
	}
}
