/*
 * Referral texts, an image and an active flag. Unlike most models here, it does not implement
 * IWSInfoEntity.
 */
namespace EvtaNix.ShoppingCenter.Http.Models {
	public class InfoCodiceAmico {
		public string testoCodiceAmico { get; set; }
		public string testoInvitaUnAmico { get; set; }
		public string testoCondivisioneCodiceAmico { get; set; }
		public bool attivo { get; set; }
		public string img { get; set; }
		public string testoPunti { get; set; }
	}
}
