/*
 * Campaign text bundle: participation texts, award texts and a brand type string.
 */
namespace EvtaNix.ShoppingCenter.Http.Models {
	public class InfoTestiCampagna {
		public InfoPartecipaCampagna partecipa { get; set; }
		public InfoPremiCampagna premi { get; set; }
        public string tipoBrand { get; set; }
    }
}
