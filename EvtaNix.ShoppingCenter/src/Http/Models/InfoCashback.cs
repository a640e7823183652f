/*
 * Cashback amounts for one user and campaign, held as doubles like the same-named
 * InfoAccumuloPunti fields.
 */
using EvtaNix.Http;

namespace EvtaNix.ShoppingCenter.Http.Models {
	public class InfoCashback : IWSInfoEntity {
		public int idCampagna { get; set; }
		public int idUtente { get; set; }
		public double cahsback { get; set; }
		public double cashbackRitirabile { get; set; }
        public double cashbackDaRitirare { get; set; }
        public double cashbackRitirato { get; set; }
	}
}
