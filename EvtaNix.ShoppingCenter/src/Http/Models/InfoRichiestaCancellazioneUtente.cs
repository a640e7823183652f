/*
 * Carries the codVerifica string for a user deletion request.
 */
using EvtaNix.Http;

namespace EvtaNix.ShoppingCenter.Http.Models {
	public class InfoRichiestaCancellazioneUtente : IWSInfoEntity {
		public string codVerifica { get; set; }
	}
}
