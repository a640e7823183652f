/*
 * Award delivery status: a signed-release flag, a delivered flag, an otp string and the related
 * InfoAward.
 */
using EvtaNix.Http;

namespace EvtaNix.ShoppingCenter.Http.Models {
	public class InfoCollectionCodiceConsegnaPremio : IWSInfoEntity {
		public bool liberatoriaFirmata { get; set; }
		public bool premioConsegnato { get; set; }
		public string otp { get; set; }
		public InfoAward premio { get; set; }
    }
}
