/*
 * Service status read from JSON: the current and minimum versions, a download url and a
 * terms-of-use url. Versions are strings that nothing here parses or compares, and as a struct the
 * status is copied on every assignment.
 */
using EvtaNix.Http;
using Newtonsoft.Json;

namespace EvtaNix.ShoppingCenter.Http.Models
{
    public struct InfoStato : IWSInfoEntity
    {
        #region Properties

        [JsonProperty("versione")]
        public string Versione
        {
            get;
            set;
        }

        [JsonProperty("downloadUrl")]
        public string DownloadUrl
        {
            get;
            set;
        }

        [JsonProperty("versioneMinima")]
        public string VersioneMinima
        {
            get;
            set;
        }

        [JsonProperty("condizioniDiUsoUrl")]
        public string CondizioniDiUsoUrl
        {
            get;
            set;
        }       

        #endregion

    }
}
