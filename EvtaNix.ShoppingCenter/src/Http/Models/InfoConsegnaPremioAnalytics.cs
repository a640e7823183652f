/*
 * InfoConsegnaPremioAnalytics wraps an array of InfoPremioAnalytics rows together with the
 * integers from, to and total. Each row property carries a JsonProperty attribute, so the C#
 * PascalCase names can change without affecting the camelCase JSON keys, but editing an attribute
 * string breaks that key's mapping. Dates and times arrive as plain strings and are not parsed
 * here.
 */
using EvtaNix.Http;
using Newtonsoft.Json;

namespace EvtaNix.ShoppingCenter.Http.Models {
	/// <summary>
	/// Rows do not implement IWSInfoEntity; they appear here as the element type of data.
	/// </summary>
	public class InfoPremioAnalytics {
		[JsonProperty("campagna")]
		public string Campagna { get; set; }

		[JsonProperty("titolo")]
		public string Titolo { get; set; }

		[JsonProperty("descrizione")]
		public string Descrizione { get; set; }

		[JsonProperty("imgPremio")]
		public string ImgPremio { get; set; }

		[JsonProperty("cumulativo")]
		public bool Cumulativo { get; set; }

		[JsonProperty("dataUltimaRitiroPremio")]
		public string DataUltimaRitiroPremio { get; set; }

		[JsonProperty("nomeUtente")]
		public string NomeUtente { get; set; }

		[JsonProperty("cellulareUtente")]
		public string CellulareUtente { get; set; }

		[JsonProperty("consegnati")] // Nel centro
		public int Consegnati { get; set; }

		[JsonProperty("consegnatiAltriCentri")] // Negli altri centri
		public int ConsegnatiAltriCentri { get; set; }

		[JsonProperty("nonConsegnati")]
		public int NonConsegnati { get; set; }

		[JsonProperty("consegneCompletate")]
		public int ConsegneCompletate { get; set; }

		[JsonProperty("totale")]
		public int Totale { get; set; }

		[JsonProperty("vinti")]
		public int Vinti { get; set; }

		[JsonProperty("timeVincita")]
		public string TimeVincita { get; set; }

		[JsonProperty("timeRitiro")]
		public string TimeRitiro { get; set; }

		[JsonProperty("codRitiro")]
		public string CodRitiro { get; set; }

		[JsonProperty("consegnaNonCompletata")]
		public bool ConsegnaNonCompletata { get; set; }

		[JsonProperty("dataInizioAssegnazione")]
		public string DataInizioAssegnazione { get; set; }

		[JsonProperty("dataFineAssegnazione")]
		public string DataFineAssegnazione { get; set; }
	}

	// Risposta ad una query sulla consegna premio
	public class InfoConsegnaPremioAnalytics : IWSInfoEntity {
		/// <summary>
		/// These four properties have no JsonProperty attribute, so Newtonsoft.Json matches them to
		/// JSON keys by their own names.
		/// </summary>
		public InfoPremioAnalytics[] data { get; set; }
		public int from { set; get; }
		public int to { set; get; }
		public int total { set; get; }
	}
}
