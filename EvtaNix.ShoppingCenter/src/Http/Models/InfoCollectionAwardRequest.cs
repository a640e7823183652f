using EvtaNix.Http;

namespace EvtaNix.ShoppingCenter.Http.Models {
	/// <summary>
	/// Point balance after selecting prizes.
	/// </summary>
	public class InfoCollectionAwardRequest : IWSInfoEntity {
		public int idCampagna { get; set; }
		public int idUtente { get; set; }
		// Contatore punti residui dell'utente
		public int punti { get; set; }
		// Contatore punti utilizzati dall'utente per ottenere i premi selezionati
		public int puntiUtilizzati { get; set; }
	}
}
