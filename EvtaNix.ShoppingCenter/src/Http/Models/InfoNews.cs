/*
 * News item read from JSON: id, title, text, image, a publication window kept as raw strings, and
 * two flags, IsInEvidenza and IsEvento.
 */
using EvtaNix.Http;
using Newtonsoft.Json;

namespace EvtaNix.ShoppingCenter.Http.Models
{
    public class InfoNews : IWSInfoEntity
    {
        [JsonProperty("id")]
        public int Id
        {
            get;
            set;
        }

        [JsonProperty("titolo")]
        public string Titolo
        {
            get;
            set;
        }

        [JsonProperty("descrizione")]
        public string Descrizione
        {
            get;
            set;
        }

        [JsonProperty("img")]
        public string Img
        {
            get;
            set;
        }

        [JsonProperty("dataPubblicazione")]
        public string DataPubblicazione
        {
            get;
            set;
        }

        [JsonProperty("dataFinePubblicazione")]
        public string DataFinePubblicazione
        {
            get;
            set;
        }

        /// <summary>
        /// Both flags default to false when the JSON omits them, so an item counts as neither
        /// featured nor an event unless the data sets them.
        /// </summary>
        [JsonProperty("isInEvidenza")]
        public bool IsInEvidenza
        {
            get;
            set;
        }

        [JsonProperty("isEvento")]
        public bool IsEvento
        {
            get;
            set;
        }
    }
}
