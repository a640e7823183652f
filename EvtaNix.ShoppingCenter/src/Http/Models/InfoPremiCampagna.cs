/*
 * Five strings: four named like the award arrays of InfoAwardListResult, plus premiGadget. No
 * award objects are held here.
 */
namespace EvtaNix.ShoppingCenter.Http.Models {
	public class InfoPremiCampagna {
		public string premiAVincitaImmediata { get; set; }
		public string premiAPunti { get; set; }
		public string premiAEstrazioneConScelta { get; set; }
		public string premiAEstrazione { get; set; }
		public string premiGadget { get; set; }
	}
}
