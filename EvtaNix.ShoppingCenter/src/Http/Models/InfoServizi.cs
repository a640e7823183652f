using EvtaNix.Http;
using Newtonsoft.Json;

namespace EvtaNix.ShoppingCenter.Http.Models
{
    /// <summary>
    /// A single mall service as returned by the web service.
    /// </summary>
    public class InfoServizi : IWSInfoEntity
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
        /// Nome del servizio
        /// </summary>
        [JsonProperty("nome")]
        public string Nome
        {
            get;
            set;
        }

        /// <summary>
        /// Immagine
        /// </summary>
        [JsonProperty("img")]
        public string Img
        {
            get;
            set;
        }

        /// <summary>
        /// Descrizione dettagliata del servizio
        /// </summary>
        [JsonProperty("descrizione")]
        public string Descrizione
        {
            get;
            set;
        }

    }
}
