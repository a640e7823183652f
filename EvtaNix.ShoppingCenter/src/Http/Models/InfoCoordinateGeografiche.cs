/*
 * Geographic position read from JSON: latitude and longitude as float, plus an integer
 * localisation radius. As a struct it is copied on each assignment, and a default instance holds
 * zeros.
 */
using EvtaNix.Http;
using Newtonsoft.Json;

namespace EvtaNix.ShoppingCenter.Http.Models
{
    public struct InfoCoordinateGeografiche
    {
        #region Propietà

        [JsonProperty("latitudine")]
        public float Latitudine
        {
            get;
            set;
        }

        [JsonProperty("longitudine")]
        public float Longitudine
        {
            get;
            set;
        }

        [JsonProperty("raggioLocalizzazione")]
        public int RaggioLocalizzazione
        {
            get;
            set;
        }

        #endregion Propietà

    }
}
