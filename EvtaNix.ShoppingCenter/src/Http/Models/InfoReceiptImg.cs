/*
 * Holds one receipt image URL; InfoReceipt and InfoReceiptPhotoResult use it as an array element.
 */
using EvtaNix.Http;

namespace EvtaNix.ShoppingCenter.Http.Models {
	public class InfoReceiptImg {
		public string urlScontrino { get; set; }

		public InfoReceiptImg() { }
	}
}
