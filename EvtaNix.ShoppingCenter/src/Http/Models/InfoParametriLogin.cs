/*
 * Login and registration parameters exchanged as JSON: personal data, consent answers, consent
 * texts and their urls, the text version and timestamps. As a struct, each pass or assignment
 * copies every field, so a setter called on a copy leaves the original unchanged. Casting to
 * IWSInfoEntity also boxes a copy. A default instance has every string null and VersioneTesti at
 * zero.
 */
using EvtaNix.Http;
using Newtonsoft.Json;

namespace EvtaNix.ShoppingCenter.Http.Models
{
    public struct InfoParametriLogin : IWSInfoEntity
    {
        #region Propietà

        /// <summary>
        /// Personal fields, dates and postcode included, are plain strings and are not parsed or
        /// validated here.
        /// </summary>
        [JsonProperty("nome")]
        public string Nome
        {
            get;
            set;
        }

        [JsonProperty("cognome")]
        public string Cognome
        {
            get;
            set;
        }

        [JsonProperty("dataDiNascita")]
        public string DataDiNascita
        {
            get;
            set;
        }

        [JsonProperty("sesso")]
        public string Sesso
        {
            get;
            set;
        }

        [JsonProperty("cap")]
        public string Cap
        {
            get;
            set;
        }

        [JsonProperty("localita")]
        public string Localita
        {
            get;
            set;
        }

        [JsonProperty("cellulare")]
        public string Cellulare
        {
            get;
            set;
        }

        [JsonProperty("email")]
        public string Email
        {
            get;
            set;
        }

        /// <summary>
        /// Consenso al trattamento dei dati per scopi di marketing
        /// </summary>
        [JsonProperty("consensoMarketing")]
        public string ConsensoMarketing
        {
            // Like the other consent answers, this is a string rather than the bool that InfoUser
            // uses for the same consent. Nothing here converts between the two.
            get;
            set;
        }

        [JsonProperty("consensoComunicazioniTerzi")]
        public string ConsensoComunicazioniTerzi
        {
            get;
            set;
        }

        /// <summary>
        /// Consenso alla profilazione del cliente
        /// </summary>
        [JsonProperty("consensoProfilazione")]
        public string ConsensoProfilazione
        {
            get;
            set;
        }

        /// <summary>
        /// Facebook, Instagram, Newsletter and Giftcard are also strings, each mapped to a
        /// lower-case JSON key.
        /// </summary>
        [JsonProperty("facebook")]
        public string Facebook
        {
            get;
            set;
        }

        [JsonProperty("instagram")]
        public string Instagram
        {
            get;
            set;
        }

        [JsonProperty("newsletter")]
        public string Newsletter
        {
            get;
            set;
        }

        [JsonProperty("giftcard")]
        public string Giftcard
        {
            get;
            set;
        }

        /// <summary>
        /// Url Informativa privacy
        /// </summary>
        [JsonProperty("privacyUrl")]
        public string PrivacyUrl
        {
            get;
            set;
        }

        /// <summary>
        /// Versione dei testi dell'informativa
        /// </summary>
        [JsonProperty("versioneTesti")]
        public int VersioneTesti
        {
            // An omitted value reads as zero, which cannot be told apart from an explicit zero.
            get;
            set;
        }


        /// <summary>
        /// There is one url per consent, alongside PrivacyUrl for the notice.
        /// </summary>
        [JsonProperty("marketingUrl")]
        public string MarketingUrl
        {
            get;
            set;
        }

        /// <summary>
        /// Url info consenso per trattamento a Terzi
        /// </summary>
        [JsonProperty("consensoComunicazioniTerziUrl")]
        public string ConsensoComunicazioniTerziUrl
        {
            get;
            set;
        }

        [JsonProperty("profilazioneUrl")]
        public string ProfilazioneUrl
        {
            get;
            set;
        }

        /// <summary>
        /// Testo del consenso marketing
        /// </summary>
        [JsonProperty("testoConsensoMarketing")]
        public string TestoConsensoMarketing
        {
            // Each consent has three parts in this struct, an answer, a url and a text, all
            // strings. Changing one consent means keeping all three JSON keys in step.
            get;
            set;
        }

        /// <summary>
        /// Testo del consenso al trattamento per scopi di marketing da parte di
        /// terzi
        /// </summary>
        [JsonProperty("testoConsensoComunicazioniTerzi")]
        public string TestoConsensoComunicazioniTerzi
        {
            get;
            set;
        }

        /// <summary>
        /// Testo del consenso al trattamento per la profilazione
        /// </summary>
        [JsonProperty("testoConsensoProfilazione")]
        public string TestoConsensoProfilazione
        {
            get;
            set;
        }

        /// <summary>
        /// Testo di "preso visione dell'informativa"
        /// </summary>
        [JsonProperty("testoPresaVisioneInformativa")]
        public string TestoPresaVisioneInformativa
        {
            get;
            set;
        }

        /// <summary>
        /// Data/Ora dei consensi
        /// </summary>
        [JsonProperty("timeRegistrazione")]
        public string TimeRegistrazione
        {
            // This time and the two login-request fields below are raw strings, and no format is
            // set or checked here.
            get;
            set;
        }

        [JsonProperty("dataRichiestaLogin")]
        public string DataRichiestaLogin
        {
            get;
            set;
        }

        [JsonProperty("testoRichiestaLogin")]
        public string TestoRichiestaLogin
        {
            get;
            set;
        }


        #endregion Propietà

    }
}
