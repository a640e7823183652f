using EvtaNix.Http;
using Newtonsoft.Json;

namespace EvtaNix.ShoppingCenter.Http.Models
{
    /// <summary>
    /// Last-change timestamps per content area, used to decide which areas need refreshing. Values
    /// are compact UTC strings, for example 20240510T183000Z.
    /// </summary>
    public class InfoCentroLastModified : IWSInfoEntity
    {
        /// <summary>
        /// La data nel formato 'yyyyMMddTHHmmssZ'
        /// </summary>
        [JsonProperty("centro")]
        public string Centro
        {
            get;
            set;
        }

        /// <summary>
        /// La data nel formato 'yyyyMMddTHHmmssZ'
        /// </summary>
        [JsonProperty("news")]
        public string News
        {
            get;
            set;
        }

        /// <summary>
        /// La data nel formato 'yyyyMMddTHHmmssZ'
        /// </summary>
        [JsonProperty("promo")]
        public string Promo
        {
            get;
            set;
        }

        /// <summary>
        /// La data nel formato 'yyyyMMddTHHmmssZ'
        /// </summary>
        [JsonProperty("negozi")]
        public string Negozi
        {
            get;
            set;
        }

        /// <summary>
        /// La data nel formato 'yyyyMMddTHHmmssZ'
        /// </summary>
        [JsonProperty("servizi")]
        public string Servizi
        {
            get;
            set;
        }

        /// <summary>
        /// La data nel formato 'yyyyMMddTHHmmssZ'
        /// </summary>
        [JsonProperty("concorso")]
        public string Concorso
        {
            get;
            set;
        }
    }
}
