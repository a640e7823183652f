using EvtaNix.Http;
using Newtonsoft.Json;

/*
{
	"premio": {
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
}
*/

namespace EvtaNix.ShoppingCenter.Http.Models {
	/// <summary>
	/// The JsonProperty attribute maps the wire key "premio" to Premio.
	/// </summary>
	public class InfoGadget : IWSInfoEntity {
		[JsonProperty("premio")]
		public InfoPremioVinto Premio { get; set; }
	}
}
