using EvtaNix.Http;

namespace EvtaNix.ShoppingCenter.Http.Models {
	/*
	{
		"id": 1,
		"dataPubblicazione": "21/12/2019 12:51:40",
		"dataFinePubblicazione": "21/12/2020 12:51:40",
		"headline": "Esempio prenotazione premio finale",
		"regolamento": "<p>Descrizione estesa</p>",
		"registrazioneRichiesta": false,
		"imgInfografica": [
			"string"
		],
		"imgInfograficaRegolamento": [
			"string"
		]
	}
	*/

	public class InfoPrenotazione : IWSInfoEntity {
		/// <summary>
		/// Date strings are kept exactly as the server formats them, for example "21/12/2019
		/// 12:51:40".
		/// </summary>
		public int id { get; set; }
		public string dataPubblicazione { get; set; }
		public string dataFinePubblicazione { get; set; }
		public string headline { get; set; }
		public string regolamento { get; set; }
		public bool registrazioneRichiesta { get; set; }
		/// <summary>
		/// Infographic image URLs, in display order.
		/// </summary>
		public string[] imgInfografica { get; set; }
		public string[] imgInfograficaRegolamento { get; set; }
	}
}
