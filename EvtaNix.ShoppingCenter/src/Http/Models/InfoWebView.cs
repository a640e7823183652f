/*
 * A web view entry with an id, a title, a URL, an image and separate texts for logged-in and
 * logged-out users.
 */
using EvtaNix.Http;

namespace EvtaNix.ShoppingCenter.Http.Models {
	public class InfoWebView : IWSInfoEntity {
		public int id { get; set; }
		public string titolo { get; set; }
		public string url { get; set; }
		public string img { get; set; }
		public string testoLoggato { get; set; }
		public string testoNonLoggato { get; set; }
	}
}
