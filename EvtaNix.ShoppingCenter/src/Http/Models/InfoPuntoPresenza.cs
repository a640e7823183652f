/*
 * A presence-points record with a request id, a date string, points and a campaign id, used in
 * InfoStoricoMovimentitList.prossimita.
 */
using EvtaNix.Http;

namespace EvtaNix.ShoppingCenter.Http.Models {
	public class InfoPuntoPresenza {
		public int idRichiesta { get; set; }
		public string dataRichiesta { get; set; }
		public int punti { get; set; }
		public int idCampagnaWp { get; set; }

		public InfoPuntoPresenza() {
		}
	}
}
