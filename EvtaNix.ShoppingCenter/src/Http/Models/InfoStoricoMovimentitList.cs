/*
 * Movement history split into three arrays: receipts, presence points and extra points. All three
 * are empty in the sample JSON above.
 */
using EvtaNix.Http;

/*
{
	"scontrini": [
	],
	"prossimita": [
	],
	"extra": [
	]
}
*/

namespace EvtaNix.ShoppingCenter.Http.Models {
	public class InfoStoricoMovimentitList : IWSInfoEntity {
		public InfoReceipt[] scontrini { get; set; } 
		public InfoPuntoPresenza[] prossimita { get; set; }
		public InfoPuntoExtra[] extra { get; set; }
	}
}
