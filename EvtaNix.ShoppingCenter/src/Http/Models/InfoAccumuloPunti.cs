/*
 * Carries one user's point and cashback totals for a campaign. Counts are integers and the five
 * cashback amounts are doubles, so fractional cashback values survive deserialization.
 */
using EvtaNix.Http;

/*{
	 "idCampagna": 0,
	 "idUtente": 0,
	 "punti": 4,
	 "nonLeggibili": 0,
	 "puntiUtilizzati": 0,
	 "partecipazioniIstantanee": 0,
	 "partecipazioniIstantaneeFatte": 0,
	 "partecipazioniEstrazioneFinale": 0,
	 "cashback": 0,
	 "cashbackRitirato": 0
	}*/

namespace EvtaNix.ShoppingCenter.Http.Models {
	public class InfoAccumuloPunti : IWSInfoEntity {
		public int idCampagna { get; set; }
		public int idUtente { get; set; }
		public int punti { get; set; }
		public int nonLeggibili { get; set; }
		public int puntiUtilizzati { get; set; }
		public int partecipazioniIstantanee { get; set; }
		public int partecipazioniIstantaneeFatte { get; set; }
		public int partecipazioniEstrazioneFinale { get; set; }
		/// <summary>
		/// The sample JSON above lists only cashback and cashbackRitirato. cashbackRitirabile,
		/// cashbackDaRitirare and cashbackTotale stay at their default of 0.0 unless a response
		/// sets them.
		/// </summary>
		public double cashback { get; set; }
		public double cashbackRitirabile { get; set; }
        public double cashbackDaRitirare { get; set; }
        public double cashbackRitirato { get; set; }
		public double cashbackTotale { get; set; }
	}
}
