/*
 * User profile read from JSON: identity and contact data, consent flags, flags for consents or
 * notices to propose again, and prize-delivery and gadget data. Most properties use their
 * lower-case name as the JSON key. Gadget and MsgGadgetRitirato map explicitly to camelCase keys,
 * while gadgetRitirato keeps its C# name. Any bool that the JSON omits reads as false.
 */
using EvtaNix.Http;
using Newtonsoft.Json;

namespace EvtaNix.ShoppingCenter.Http.Models
{
    public class InfoUser: IWSInfoEntity
    {
        public int id
        {
            get;
            set;
        }

        public string codVerifica
        {
            get;
            set;
        }

        public bool isUtenteRegistrato
        {
            get;
            set;
        }

        public string nome
        {
            get;
            set;
        }

        public string cognome
        {
            get;
            set;
        }

        public string cellulare
        {
            get;
            set;
        }

        public string email
        {
            get;
            set;
        }

        /// <summary>
        /// Consents here are bool, whereas InfoParametriLogin carries the same consents as strings,
        /// so moving data between the two needs a conversion.
        /// </summary>
        public bool consensoMarketing
        {
            get;
            set;
        }

        public bool nonDipendente
        {
            get;
            set;
        }

        public string sesso
        {
            get;
            set;
        }

        /// <summary>
        /// Birth date and registration time are raw strings that this class never parses.
        /// </summary>
        public string dataDiNascita
        {
            get;
            set;
        }

        public string cap
        {
            get;
            set;
        }

        public string localita
        {
            get;
            set;
        }

        public bool hasDatiObbligatoriMancanti
        {
            get;
            set;
        }

        public bool consensoComunicazioniTerzi
        {
            get;
            set;
        }

        public bool isAccountConsegnaPremi
        {
            get;
            set;
        }

        public bool consensoProfilazione
        {
            get;
            set;
        }

        public string timeRegistrazione
        {
            get;
            set;
        }

        public string codUtente
        {
            get;
            set;
        }

        public bool isUtenteCancellato
        {
            get;
            set;
        }

        public bool isAbilitatoStatistiche
        {
            get;
            set;
        }

        public string urlIstruzioniConsegnaPremi
        {
            get;
            set;
        }

        public string codiceAmico
        {
            get;
            set;
        }

        /// <summary>
        /// These DaRiproporre and DaRinnovare flags come in from the JSON. This class only stores
        /// them and derives nothing from the consent values or dates.
        /// </summary>
        public bool isInformativaPrivacyDaRiproporre
        {
            get;
            set;
        }

        public bool isConsensoMarketingDaRinnovare
        {
            get;
            set;
        }

        public bool isComunicazioniTerziDaRinnovare
        {
            get;
            set;
        }

        public bool isConsensoProfilazioneDaRinnovare
        {
            get;
            set;
        }

        /// <summary>
        /// The explicit keys keep the JSON names lower-case while the C# names are capitalised,
        /// unlike the neighbouring gadgetRitirato.
        /// </summary>
        [JsonProperty("gadget")]
        public string Gadget
        {
            get;
            set;
        }

        [JsonProperty("msgGadgetRitirato")]
        public string MsgGadgetRitirato
        {
            get;
            set;
        }

        public bool gadgetRitirato
        {
            get;
            set;
        }
    }
}
