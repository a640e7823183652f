using EvtaNix.Http;

/*
 {
    "idRichiesta": 2,
    "dataRichiesta": "2052-12-20T07:20:38.058Z",
    "punti": 6,
    "note": "string",
    "tipo": "Tipo 2",
    "stato": "string"
  }
 */

namespace EvtaNix.ShoppingCenter.Http.Models {
	/// <summary>
	/// Extra point entry, used only inside the movement history list.
	/// </summary>
	public class InfoPuntoExtra {
		public int idRichiesta { get; set; }
		public string dataRichiesta { get; set; }
		public int punti { get; set; }
		public string note { get; set; }
		public string tipo { get; set; }
		public string stato { get; set; }
	}
}
