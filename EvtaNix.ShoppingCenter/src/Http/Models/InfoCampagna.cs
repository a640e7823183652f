/*
 * Campaign data read from JSON through Newtonsoft. InfoCampagna holds the campaign header, an
 * InfoCampaignSection of per-feature settings and an InfoLivelli level table. Each section is an
 * InfoCampaignSectionItem, and the code-entry section uses a subclass that adds code fields to the
 * inherited ones. Dates, times and alerts stay as raw strings, and nothing here parses or checks
 * them. Members without JsonProperty use their C# name as the JSON key, which Newtonsoft matches
 * case-insensitively when reading.
 */
using EvtaNix.Http;
using Newtonsoft.Json;

namespace EvtaNix.ShoppingCenter.Http.Models
{
    /// <summary>
    /// Settings shared by every campaign section. Each member has an explicit JSON key, so renaming
    /// a C# property leaves the wire format unchanged.
    /// </summary>
    public class InfoCampaignSectionItem
    {
        [JsonProperty("dataInizio")]
        public string DataInizio
        {
            get;
            set;
        }

        [JsonProperty("dataFine")]
        public string DataFine
        {
            get;
            set;
        }

        [JsonProperty("alertInizio")]
        public string AlertInizio
        {
            get;
            set;
        }

        [JsonProperty("alertFine")]
        public string AlertFine
        {
            get;
            set;
        }

        [JsonProperty("attivo")]
        public bool Attivo
        {
            get;
            set;
        }

        [JsonProperty("presente")]
        public bool Presente
        {
            get;
            set;
        }

        /// <summary>
        /// Cashback percentages and amounts are int, so only whole numbers fit. There is one
        /// percentage each for Gdo, Negozi and Ristorazione.
        /// </summary>
        [JsonProperty("percCashbackGdo")]
        public int PercCashbackGdo
        {
            get;
            set;
        }

        [JsonProperty("percCashbackNegozi")]
        public int PercCashbackNegozi
        {
            get;
            set;
        }

        [JsonProperty("percCashbackRistorazione")]
        public int PercCashbackRistorazione
        {
            get;
            set;
        }

        [JsonProperty("cashbackSogliaMinima")]
        public int CashbackSogliaMinima
        {
            get;
            set;
        }

        [JsonProperty("cashbackIncremento")]
        public int CashbackIncremento
        {
            get;
            set;
        }

        [JsonProperty("cashbackMassimo")]
        public int CashbackMassimo
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Code-entry section. It inherits every section field with its JSON key, so its JSON object
    /// carries both those fields and the three code fields below.
    /// </summary>
    public class InfoCampaignInserimentoCodiceSectionItem : InfoCampaignSectionItem
    {
        [JsonProperty("headline")]
        public string Headline
        {
            get;
            set;
        }

        [JsonProperty("lunghezzaCodice")]
        public int LunghezzaCodice
        {
            get;
            set;
        }

        [JsonProperty("tipoCodice")]
        public string TipoCodice
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Holds seven optional sections, and a section missing from the JSON leaves its property null,
    /// so check for null before use. Only InserimentoCodice uses the subclass. These names have no
    /// JsonProperty, so with default settings they are written under their PascalCase names.
    /// </summary>
    public class InfoCampaignSection
    {
        public InfoCampaignSectionItem CollezionamentoScontrini
        {
            get;
            set;
        }

        public InfoCampaignSectionItem PuntoPresenza
        {
            get;
            set;
        }

        public InfoCampaignSectionItem GiocateIstantanee
        {
            get;
            set;
        }

        public InfoCampaignSectionItem SceltaPremi
        {
            get;
            set;
        }

        public InfoCampaignSectionItem Estrazione
        {
            get;
            set;
        }

        public InfoCampaignSectionItem Cashback
        {
            get;
            set;
        }

        public InfoCampaignInserimentoCodiceSectionItem InserimentoCodice
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Level names run from 0 to 3, but point values run only from 1 to 3, so level 0 has a name
    /// and no points field here.
    /// </summary>
    public class InfoLivelli
    {
        public bool attivo { get; set; }
        public string nomeLivello0 { get; set; }
        public string nomeLivello1 { get; set; }
        public string nomeLivello2 { get; set; }
        public string nomeLivello3 { get; set; }
        public int puntiLivello1 { get; set; }
        public int puntiLivello2 { get; set; }
        public int puntiLivello3 { get; set; }
    }

    public class InfoCampagna : IWSInfoEntity
    {
        public int id
        {
            get;
            set;
        }

        public string titolo
        {
            get;
            set;
        }

        public string img
        {
            get;
            set;
        }

        public bool registrazioneRichiesta
        {
            get;
            set;
        }

        public string dataPubblicazione
        {
            get;
            set;
        }

        public string dataFinePubblicazione
        {
            get;
            set;
        }

        public string tipoCampagna
        {
            get;
            set;
        }

        public string regolamento
        {
            get;
            set;
        }

        /// <summary>
        /// Both infographic fields are string arrays and stay null when the JSON omits them.
        /// </summary>
        public string[] imgInfografica
        {
            get;
            set;
        }

        public string[] imgInfograficaRegolamento
        {
            get;
            set;
        }

        public bool richiestaFeedbackNegozio
        {
            get;
            set;
        }

        public string tipoRichiestaFeedbackNegozio
        {
            get;
            set;
        }

        public InfoCampaignSection sezioni
        {
            get;
            set;
        }

        public string urlPrivacy
        {
            get;
            set;
        }

        public string testoAccettazioneRegolamento
        {
            get;
            set;
        }

        public InfoCodiceAmico codiceAmico
        {
            get;
            set;
        }

        public string dataInizioPartecipazione
        {
            get;
            set;
        }

        public string dataFinePartecipazione
        {
            get;
            set;
        }

        /// <summary>
        /// Livelli is the only capitalised member here. When reading it still matches a lower-case
        /// JSON key, because Newtonsoft falls back to a case-insensitive match.
        /// </summary>
        public InfoLivelli Livelli
        {
            get;
            set;
        }

        /// <summary>
        /// sogliaMinima, incremento and the three perc fields sit at top level beside each section
        /// item's cashback fields. Nothing in this class ties the two sets together.
        /// </summary>
        public int sogliaMinima
        {
            get;
            set;
        }

        public int incremento
        {
            get;
            set;
        }

        public int percNegozi
        {
            get;
            set;
        }

        public int percGDO
        {
            get;
            set;
        }

        public int percFood
        {
            get;
            set;
        }

        public int nroDisponibili
        {
            get;
            set;
        }
    }
}
