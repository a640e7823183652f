/*
 * Promotion read from JSON: id, urls, title, summary, description, images, a publication window as
 * raw strings, a location and its attachments.
 */
using EvtaNix.Http;
using Newtonsoft.Json;

namespace EvtaNix.ShoppingCenter.Http.Models
{
    public class InfoPromo : IWSInfoEntity
    {
        [JsonProperty("id")]
        public int Id
        {
            get;
            set;
        }

        [JsonProperty("url")]
        public string Url
        {
            get;
            set;
        }

        [JsonProperty("urlCondivisione")]
        public string UrlCondivisione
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

        [JsonProperty("riassunto")]
        public string Riassunto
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

        /// <summary>
        /// Img, TipoImg and ImgSingola are three separate strings, and nothing here links the type
        /// to either image.
        /// </summary>
        [JsonProperty("img")]
        public string Img
        {
            get;
            set;
        }

        [JsonProperty("tipoImg")]
        public string TipoImg
        {
            get;
            set;
        }

        [JsonProperty("imgSingola")]
        public string ImgSingola
        {
            get;
            set;
        }

        /// <summary>
        /// Publication dates stay as strings, so any check against the current time is left to the
        /// caller.
        /// </summary>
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

        [JsonProperty("location")]
        public string Location
        {
            get;
            set;
        }

        /// <summary>
        /// Allegati is an object, so the JSON value must be shaped as {"data": [...]}. A bare array
        /// under "allegati" does not fit this type.
        /// </summary>
        [JsonProperty("allegati")]
        public InfoAllegati Allegati
        {
            get;
            set;
        }
    }
}
