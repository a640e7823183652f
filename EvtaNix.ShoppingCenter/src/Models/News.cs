/*
 * Defines the news item read from the web service's JSON and stored in SQLite, plus the response
 * wrapper whose "data" field carries an array of items.
 */
using EvtaNix.Http.Models;
using Newtonsoft.Json;
using EvtaNix.BL.Contracts;
using SQLite;

namespace EvtaNix.ShoppingCenter.Models
{
    public class News : IWSInfoData, IDBEntity
    {
        /// <summary>
        /// One property serves as both the JSON "id" and the auto-incrementing SQLite primary key.
        /// </summary>
        [PrimaryKey, AutoIncrement, JsonProperty("id")]
        public int ID { get; set; }
        [JsonProperty("titolo")]
        public string Titolo { get; set; }
        [JsonProperty("descrizione")]
        public string Descrizione { get; set; }
        [JsonProperty("img")]
        public string Img { get; set; }
        /// <summary>
        /// Publication dates are kept as raw strings and are not parsed here.
        /// </summary>
        [JsonProperty("dataPubblicazione")]
        public string DataPubblicazione { get; set; }
        [JsonProperty("dataFinePubblicazione")]
        public string DataFinePubblicazione { get; set; }
        [JsonProperty("isInEvidenza")]
        public bool IsInEvidenza { get; set; }
        [JsonProperty("isEvento")]
        public bool IsEvento { get; set; }

        public News()
        {
        }
    }

    public class NewsEntity : WSInfoEntityBase
    {
        [JsonProperty("data")]
        public News[] Data { get; set; }

        public NewsEntity()
        {
        }
    }
}
