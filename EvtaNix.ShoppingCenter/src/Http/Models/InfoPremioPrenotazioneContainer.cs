/*
 * Wraps an array of TPrenotazionePremio in a single response entity.
 */
using EvtaNix.Http;

namespace EvtaNix.ShoppingCenter.Http.Models {
	public class InfoPremioPrenotazioneContainer : IWSInfoEntity {
		public TPrenotazionePremio[] premi { get; set; }
	}
}
