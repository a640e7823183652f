/*
 * App info model whose string properties map the JSON keys versione, downloadUrl, versioneMinima
 * and condizioniDiUsoUrl. The same names apply when AppInfo serializes it into the database.
 */
using Newtonsoft.Json;
using EvtaNix.Libs.DataLayer;

namespace EvtaNix.ShoppingCenter.Features.Main
{
    public sealed class AppInfoDataModel : IDataModel
    {
        [JsonProperty(PropertyName = "versione")]
        public string Versione { get; set; }

        [JsonProperty(PropertyName = "downloadUrl")]
        public string DownloadUrl { get; set; }

        [JsonProperty(PropertyName = "versioneMinima")]
        public string VersioneMinima { get; set; }

        [JsonProperty(PropertyName = "condizioniDiUsoUrl")]
        public string CondizioniDiUsoUrl { get; set; }
    }
}
