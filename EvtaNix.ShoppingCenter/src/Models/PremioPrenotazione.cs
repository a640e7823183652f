/*
 * Describes a reservable prize read from the web service's JSON. Its participation state is
 * computed from the assignment date. It can be shown as a table row that is never a footer.
 */
using System;
using EvtaNix.Http.Models;
using Newtonsoft.Json;
using EvtaNix.Utils;
using EvtaNix.UI;

namespace EvtaNix.ShoppingCenter.Models
{
    public class PremioPrenotazione : IWSInfoData, ITableItem
    {
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("titolo")]
        public string Titolo { get; set; }
        [JsonProperty("descrizione")]
        public string Descrizione { get; set; }
        [JsonProperty("imgPremio")]
        public string ImgPremio { get; set; }
        [JsonProperty("numSelezionati")]
        public int NumSelezionati { get; set; }
        [JsonProperty("maxPremiSelezionabili")]
        public int MaxPremiSelezionabili { get; set; }
        [JsonProperty("dataAssegnazione")]
        public string DataAssegnazione { get; set; }
        [JsonProperty("nroInPalio")]
        public int NroInPalio { get; set; }
        [JsonProperty("richiestaMassima")]
        public int RichiestaMassima { get; set; }
        [JsonIgnore]
        public bool IsFooter => false;
        [JsonIgnore]
        public Enums.Partecipazione Stato
        {
            get
            {
                // With no assignment date, the prize is treated as still running (inCorso).
                if(!string.IsNullOrEmpty(this.DataAssegnazione))
                {
                    // Accepts either a full date-time or a date-only string in the listed
                    // patterns.
                    var data = ValidateUtils.TDateTimeFromString(this.DataAssegnazione, new string[]{ "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd" });
                    DateTime now = DateTime.Now;
                    // The current local time after the assignment time gives Terminata, and before
                    // it gives InAttesa. Only an exact match gives inCorso.
                    if (now.CompareTo(data.DateTime) > 0)
                    {
                        return Enums.Partecipazione.Terminata;
                    }
                    else if(now.CompareTo(data.DateTime) < 0)
                    {
                        return Enums.Partecipazione.InAttesa;
                    }
                    else
                    {
                        return Enums.Partecipazione.inCorso;
                    }
                }
                else
                {
                    return Enums.Partecipazione.inCorso;
                }
            }
        }
        public void DisposeEx()
        {
        }
    }
}
