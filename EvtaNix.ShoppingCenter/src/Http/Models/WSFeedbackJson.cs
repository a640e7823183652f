using EvtaNix.Http;

namespace EvtaNix.ShoppingCenter.Http.Models {
	/// <summary>
	/// Fields shared by every request body: app credentials, device data and phone number.
	/// </summary>
	public class WSRequiredModelBase : WSJsonModelBase {
		public string appId { get; set; }
		public string appSecret { get; set; }
		public string appVersione { get; set; }
		public string deviceId { get; set; }
		public string deviceInfo { get; set; }
		public string so { get; set; }
		public string soVersione { get; set; }
		public string cellulare { get; set; }
		public string firebaseId { get; set; }
	}

	// /api/v1/sendFeedback
	public class WSFeedbackJson : WSRequiredModelBase {
		/// <summary>
		/// This is the only constructor, so a feedback body always needs both values.
		/// </summary>
		public WSFeedbackJson(string suggestions, int faceIdx) {
			this.suggestions = suggestions;
			this.faceIdx = faceIdx;
		}

		public string suggestions { get; set; }
		/// <summary>
		/// Index of the chosen face, sent as a plain int.
		/// </summary>
		public int faceIdx { get; set; }
	}

	// /v2/user/setPhoneNumber
	public class WSUserPhoneNumberJson : WSRequiredModelBase {
		public string cellulare { get; set; }
		public string canale { get; set; }
	}

	// /v2/user/register
	public class WSUserJson : WSRequiredModelBase {
		public string nome { get; set; }
		public string cognome { get; set; }
		public string cellulare { get; set; }
		public string email { get; set; }
		// consensoMarketing sostituito nella versione 2 dai campi consensiMarketing
		public bool consensoMarketing { get; set; }
		public bool nonDipendente { get; set; }
		public string advertisingId { get; set; }
		public string deviceSo { get; set; }
		public string profileId { get; set; }
		public string dataDiNascita { get; set; }
		public string cap { get; set; }
		public string localita { get; set; }
		public string sesso { get; set; }
		// Codice mandato al form di registrazione dall'ls
		public string notificheId { get; set; }
		public bool consensoComunicazioniTerzi { get; set; }
		public bool consensoProfilazione { get; set; }
		public string codiceAmico { get; set; }
		// Indica se il consenso è cambiato dall'ultima versione accettata quindi da ri-proporre all'utente
		public bool isConsensoDaRinnovare { get; set; }
	}

	// /api/v1/storicoqueue
	public class WSContentShowCodeJson : WSRequiredModelBase {
		public string GUID { get; set; }
		public string token { get; set; }
	}

	// /v2/user/existens
	public class WSTouchAndWinJson : WSRequiredModelBase {
		public int codice { get; set; }
		public int idConcorso { get; set; }

		/// <summary>
		/// This is the only constructor. It stores code in codice.
		/// </summary>
		public WSTouchAndWinJson(int code, int idConcorso) {
			this.codice = code;
			this.idConcorso = idConcorso;
		}
	}

	// Richiesta di prenotazione di un token per la coda di un'uscita
	public class WSQueueRequestJson : WSRequiredModelBase {
		public string guid { get; set; }
		public string oneSignalUserID { get; set; }
	}

	// Richiesta di cancellazione di una coda di prenotazione di un'uscita
	public class WSCancelQueueBookingRequestJson : WSRequiredModelBase {
		public string guid { get; set; }
		/// <summary>
		/// Nullable, so "no progressive" can be sent as distinct from 0.
		/// </summary>
		public int? progressivo { get; set; }
	}

	// Richiesta di prenotazione di un token per la coda di un'uscita con codice PIN specifico
	public class WSQueuePinJson : WSRequiredModelBase {
		public string pin { get; set; }
		public string oneSignalUserID { get; set; }
	}

	// Richiesta di chiamata per il prossimo token che dovrà uscire
	public class WSNextQueueJson :WSRequiredModelBase {
		public string pin { get; set; }
		public int progressivo { get; set; }
	}

	// Richiesta di cancellazione di una prenotazione
	public class WSCancelQueueAdminJson : WSRequiredModelBase {
		public string pin { get; set; }
	}

	// Condividi posizione corrente con client web
	public class WSProximityJson : WSRequiredModelBase {
		public string cellulare { get; set; }
		public string guid { get; set; }
		public string appId { get; set; }
	}

	//WSReceiptPhotoJson
	public class WSReceiptPhotoJson : WSRequiredModelBase {
		public int idRichiesta { get; set; }
		public int idUtente { get; set; }
		public int idCampagnaWp { get; set; }
		public int idNegozio { get; set; }
		public int tipoScontrino { get; set; }
		public string immagineScontrino { get; set; }
		public string immagine2Scontrino { get; set; }
		public int feedbackNegozio { get; set; }
	}

	// WSAccettazioneRegolamentoJson
	public class WSAccettazioneRegolamentoJson : WSRequiredModelBase {
		public bool vistoRegolamento { get; set; }
		public bool consensoComunicazioneTerziAccettato { get; set; }
	}

	//WSNotificationUserIdJson
	public class WSNotificationUserIdJson : WSRequiredModelBase {
	}

	/// <summary>
	/// iBeacon identity: UUID plus major and minor.
	/// </summary>
	public class WSBeaconInfo {
		public int beaconMajor { get; set; }
		public int beaconMinor { get; set; }
		public string beaconUUID { get; set; }
	}

	// Record per raccogliere i punti presenza da passare al server (iBeaconJson || GeoJson)
	public class WSCollectionPuntoPresenzaJson : WSRequiredModelBase {
		/// <summary>
		/// Filled for beacon detection. latitudine and longitudine serve location detection, and
		/// modoRilevazione says which mode applies.
		/// </summary>
		public WSBeaconInfo[] beacon { get; set; }
		/// <summary>
		/// Defaults to 0.0 when unset, so 0 cannot mean "no position".
		/// </summary>
		public double latitudine { get; set; }
		public double longitudine { get; set; }
		public string modoRilevazione { get; set; }
	}

	// Record per raccogliere i dati per ottenere la lista con gli ultimi scontrini caricati dell'utente e i rispettivi punti vinti
	public class WSCollectionAwardJson : WSRequiredModelBase {
	}

	// Record per raccogliere i dati per poter ritirare un premio
	public class WSCollectionConsegnaPremioJson : WSRequiredModelBase {
		/// <summary>
		/// reinviaSmsVerifica asks for the SMS to be sent again. fromQRCode marks a code that came
		/// from a scan.
		/// </summary>
		public string codiceVerifica { get; set; }
		public bool reinviaSmsVerifica { get; set; }
		public bool fromQRCode { get; set; }
	}

	// Richiesta conferma cancellazione account utente
	public class WSConfermaCancellazioneUtenteJson : WSRequiredModelBase {
		public string codVerifica { get; set; }
	}

	// Richiesta partecipazione concorso con codice
	public class WSConcorsoCodiceJson : WSRequiredModelBase {
		public string codice { get; set; }
	}

	// WSSegnalazioneScontrinoJson
	public class WSSegnalazioneScontrinoJson : WSRequiredModelBase {
		public int idUtente { get; set; }
		public int idCampagnaWp { get; set; }
		/// <summary>
		/// A string, unlike the int ids on other receipt requests.
		/// </summary>
		public string idScontrino { get; set; }
		public int idCausale { get; set; }
	}
}
