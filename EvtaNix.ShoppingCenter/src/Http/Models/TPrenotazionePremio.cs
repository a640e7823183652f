/*
 * Prize booking entry read from JSON. It derives from PremioItemBase and always reports
 * TipoPremioTableItem.Content as its item type. Most members are plain mapped fields. Stato works
 * out the booking state on each read by parsing the assignment dates and comparing them with the
 * local clock, so two reads can return different states.
 */
#region Using Directives

using System;

using Newtonsoft.Json;

using EvtaNix.ShoppingCenter.Enums;

using EvtaNix.UI;

using EvtaNix.Http;

using EvtaNix.Utils;

#endregion

namespace EvtaNix.ShoppingCenter.Http.Models
{
    public class TPrenotazionePremio : PremioItemBase
    {
        #region Properties

        [JsonProperty("id")]
        public int Id
        {
            get;
            set;
        }

        [JsonProperty("idCampagna")]
        public int IdCampagna
        {
            get;
            set;
        }

        [JsonProperty("campagna")]
        public string Campagna
        {
            get;
            set;
        }

        [JsonProperty("tipoPremio")]
        public string TipoPremio
        {
            get;
            set;
        }

        [JsonProperty("sezioneGioco")]
        public string SezioneGioco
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

        [JsonProperty("sottotitolo")]
        public string Sottotitolo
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

        [JsonProperty("imgPremio")]
        public string ImgPremio
        {
            get;
            set;
        }

        [JsonProperty("dataEventoStr")]
        public string DataEventoStr
        {
            get;
            set;
        }

        /// <summary>
        /// The counters are int, and the class does not check them against each other, for example
        /// NumSelezionati against MaxPremiSelezionabili.
        /// </summary>
        [JsonProperty("numSelezionati")]
        public int NumSelezionati
        {
            get;
            set;
        }

        [JsonProperty("maxPremiSelezionabili")]
        public int MaxPremiSelezionabili
        {
            get;
            set;
        }

        [JsonProperty("dataInizioAssegnazione")]
        public string DataInizioAssegnazione
        {
            get;
            set;
        }

        [JsonProperty("dataFineAssegnazione")]
        public string DataFineAssegnazione
        {
            get;
            set;
        }

        [JsonProperty("dataFineRitiro")]
        public string DataFineRitiro
        {
            get;
            set;
        }

        [JsonProperty("nroInPalio")]
        public int NroInPalio
        {
            get;
            set;
        }

        [JsonProperty("nroDisponibili")]
        public int NroDisponibili
        {
            get;
            set;
        }

        [JsonProperty("numDaRitirare")]
        public int NumDaRitirare
        {
            get;
            set;
        }

        /// <summary>
        /// JsonIgnore keeps this constant out of serialized output, and every instance reports the
        /// Content type.
        /// </summary>
        [JsonIgnore]
        public override TipoPremioTableItem TipoItem
        {
            get
            {
                return TipoPremioTableItem.Content;
            }
        }

        #endregion

        #region Contructors

        public TPrenotazionePremio() : base()
        {
            
        }

        #endregion

        #region Custom Composed Properties

        /// <summary>
        /// Stato has no JsonIgnore and no setter, so Newtonsoft writes it when serializing and
        /// skips it when reading.
        /// </summary>
        public Partecipazione Stato
        {
            get
            {
                // If either assignment date is null or empty, the state is inCorso and nothing is
                // parsed.
                if (!string.IsNullOrEmpty(this.DataInizioAssegnazione) && !string.IsNullOrEmpty(this.DataFineAssegnazione))
                {
                    // Each date is tried against a full date-time format and a date-only format.
                    TDateTime dtStart = ValidateUtils.TDateTimeFromString(this.DataInizioAssegnazione, new string[] { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd" });
                    TDateTime dtStop = ValidateUtils.TDateTimeFromString(this.DataFineAssegnazione, new string[] { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd" });
                    DateTime now = DateTime.Now;

                    // The end is checked first, so if the start falls after the end, a time past
                    // the end still gives Terminata. CompareTo is strict: at exactly the end
                    // instant it returns 0, which is not above 0, so the state is still inCorso.
                    // The same holds at exactly the start.
                    if (now.CompareTo(dtStop.DateTime) > 0)
                    {
                        return Partecipazione.Terminata;
                    }
                    else if (now.CompareTo(dtStart.DateTime) < 0)
                    {
                        return Partecipazione.InAttesa;
                    }

                    return Partecipazione.inCorso;
                    
                }
                return Partecipazione.inCorso;
            }
        }

        #endregion

        #region Disposing

        /// <summary>
        /// This class holds no resources of its own, so disposal is left to the base class.
        /// </summary>
        public override void DisposeEx()
        {
            base.DisposeEx();
        }

        #endregion

    }
}
