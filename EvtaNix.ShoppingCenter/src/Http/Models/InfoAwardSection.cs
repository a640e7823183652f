/*
 * Groups awards under one titled and typed section; InfoAwardListResult.sezioni holds an array of
 * these.
 */
using EvtaNix.Http;

namespace EvtaNix.ShoppingCenter.Http.Models {
	public class InfoAwardSection : IWSInfoEntity {
		public string titolo { get; set; }
		public string tipologia { get; set; }
		public string tooltip { get; set; }
		public InfoAward[] premi { get; set; }
	}
}
