/*
 * Single-property entity that wraps the InfoTestiCampagna bundle under the testi key.
 */
using EvtaNix.Http;

namespace EvtaNix.ShoppingCenter.Http.Models {
	public class InfoTestiGroupCampagna : IWSInfoEntity {
		public InfoTestiCampagna testi { get; set; }
	}
}
