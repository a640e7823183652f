/*
 * A tutorial image tied to a receipt type within a campaign, with a progressivo integer.
 * tipoScontrino is a string here but an int in WSReceiptPhotoJson.
 */
using EvtaNix.Http;

/*
{
	"id": 36,
	"urlImmagine": "string",
	"tipoScontrino": "GDO",
	"idCampagna": 9,
	"progressivo": 1
}
*/

namespace EvtaNix.ShoppingCenter.Http.Models {
	public class InfoTutorial : IWSInfoEntity {
		public int id { get; set; }
		public string urlImmagine { get; set; }
		public string tipoScontrino { get; set; }
		public int idCampagna { get; set; }
		public int progressivo { get; set; }
	}
}
