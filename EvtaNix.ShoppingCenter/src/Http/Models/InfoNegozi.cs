/*
 * Shop data read from JSON through Newtonsoft. InfoNegozio maps camelCase keys to PascalCase
 * properties and nests a cover-image gallery and a list of dated opening-hour changes. Regular
 * hours stay a single string, while changes are structured InfoVariazioneOrariNegozio entries.
 */
using EvtaNix.Http;
using Newtonsoft.Json;


namespace EvtaNix.ShoppingCenter.Http.Models
{
    /// <summary>
    /// One opening-hour change: a date and its hours, both raw strings. There is no JsonProperty,
    /// so the keys match by name case-insensitively.
    /// </summary>
    public class InfoVariazioneOrariNegozio
    {
        public string Data { get; set; }
        public string Orario { get; set; }
    }

    public class InfoNegozio : IWSInfoEntity
    {
        /// <summary>
        /// Contatore progressivo
        /// </summary>
        [JsonProperty("id")]
        public int Id
        {
            get;
            set;
        }

        /// <summary>
        /// Nome negozio
        /// </summary>
        [JsonProperty("nome")]
        public string Nome
        {
            get;
            set;
        }

        /// <summary>
        /// Immagine logo
        /// </summary>
        [JsonProperty("imgLogo")]
        public string ImgLogo
        {
            get;
            set;
        }

        /// <summary>
        /// Immagine di copertina
        /// </summary>
        [JsonProperty("imgCopertina")]
        public InfoGalleriaArray ImgCopertina
        {
            // The JSON value must be an object holding a "data" array of image entries, not a
            // plain image string as for ImgLogo.
            get;
            set;
        }


        [JsonProperty("descrizione")]
        public string Descrizione
        {
            get;
            set;
        }

        [JsonProperty("ubicazione")]
        public string Ubicazione
        {
            get;
            set;
        }

        [JsonProperty("telefono")]
        public string Telefono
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

        [JsonProperty("sitoWeb")]
        public string SitoWeb
        {
            get;
            set;
        }

        [JsonProperty("urlFacebook")]
        public string UrlFacebook
        {
            get;
            set;
        }

        [JsonProperty("urlInstagram")]
        public string UrlInstagram
        {
            get;
            set;
        }

        [JsonProperty("urlPinterest")]
        public string UrlPinterest
        {
            get;
            set;
        }

        [JsonProperty("urlTwitter")]
        public string UrlTwitter
        {
            get;
            set;
        }

        [JsonProperty("urlYoutube")]
        public string UrlYoutube
        {
            get;
            set;
        }

        /// <summary>
        /// Regular hours arrive as one free-form string, not as the structured InfoOrarioBis rows
        /// defined in InfoOrario.
        /// </summary>
        [JsonProperty("orari")]
        public string Orari
        {
            get;
            set;
        }

        /// <summary>
        /// If the JSON omits this key, the property stays null rather than an empty array.
        /// </summary>
        [JsonProperty("variazioniOrari")]
        public InfoVariazioneOrariNegozio[] VariazioniOrari
        {
            get;
            set;
        }
    }
}
