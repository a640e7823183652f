using System;
using System.Collections.Generic;
using EvtaNix.Utils;
using EvtaNix.Http;
using EvtaNix.ShoppingCenter.Enums;
using EvtaNix.ShoppingCenter.Http.Models;
using Newtonsoft.Json;
using SQLite;

namespace EvtaNix.ShoppingCenter
{
    /// <summary>
    /// A shopping centre as the service sends it and the database keeps it.
    /// </summary>
    [Table("TMall")]
    public class TMall : IWSInfoEntity
    {
        [PrimaryKey, JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("nome")]
        public string Nome { get; set; }
    }

    /// <summary>
    /// Centres of one location.
    /// </summary>
    public class TGroupedMall
    {
        public string Location { get; set; }
        public List<TMall> MallList { get; } = new List<TMall>();

        public void SortMallsByName()
        {
            MallList.Sort((x, y) => string.CompareOrdinal(x.Nome, y.Nome));
        }
    }

    /// <summary>
    /// A campaign of a mall; the database keeps the service's JSON of it.
    /// </summary>
    [Table("TCampaign")]
    public class TCampaign
    {
        public enum TipoCampagnaEnum
        {
            Loyalty,
            Prenotazione,
            Gadget
        }

        private InfoCampagna info;

        [PrimaryKey]
        public int Id { get; set; }
        [Indexed]
        public int MallId { get; set; }
        public TipoCampagnaEnum TipoCampagna { get; set; }
        public string Json { get; set; }

        [Ignore]
        public InfoCampagna Info => info ??= JsonConvert.DeserializeObject<InfoCampagna>(Json);

        /// <summary>
        /// "dal 5 marzo 2025 al 10 aprile 2025" from the participation dates, "" when they are missing.
        /// </summary>
        [Ignore]
        public string DatePartecipazione
        {
            get
            {
                string[] formats = { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd" };
                DateTime? inizio = ValidateUtils.TDateTimeFromString(Info.dataInizioPartecipazione, formats)?.DateTime;
                DateTime? fine = ValidateUtils.TDateTimeFromString(Info.dataFinePartecipazione, formats)?.DateTime;
                if (inizio == null || fine == null)
                    return "";
                return "dal " + EvtaNix.Libs.Utils.CreateItalianDateString(inizio.Value.Day.ToString(), inizio.Value.Month.ToString(), inizio.Value.Year.ToString())
                    + " al " + EvtaNix.Libs.Utils.CreateItalianDateString(fine.Value.Day.ToString(), fine.Value.Month.ToString(), fine.Value.Year.ToString());
            }
        }

        public TCampaign()
        {
        }

        public TCampaign(int mallId, InfoCampagna info)
        {
            Id = info.id;
            MallId = mallId;
            TipoCampagna = Enum.Parse<TipoCampagnaEnum>(info.tipoCampagna, true);
            Json = JsonConvert.SerializeObject(info);
            this.info = info;
        }
    }

    /// <summary>
    /// An award with the kind of the section it is listed in.
    /// </summary>
    public class TAward
    {
        public InfoAward Info { get; private set; }
        public CollectAndWinHomeSectionTypeEnum TipoPremioSection { get; private set; }

        public TAward(InfoAward info, CollectAndWinHomeSectionTypeEnum tipoPremioSection)
        {
            Info = info;
            TipoPremioSection = tipoPremioSection;
        }
    }

    /// <summary>
    /// A section of the award list; "tipologia" names its kind.
    /// </summary>
    public class TAwardSection
    {
        public string Titolo { get; private set; }
        public CollectAndWinHomeSectionTypeEnum TipoPremioSection { get; private set; }
        public List<TAward> AwardList { get; } = new List<TAward>();

        public TAwardSection(InfoAwardSection section)
        {
            Titolo = section.titolo;
            TipoPremioSection = Enum.Parse<CollectAndWinHomeSectionTypeEnum>(section.tipologia, true);
            foreach (InfoAward award in section.premi ?? new InfoAward[0])
                AwardList.Add(new TAward(award, TipoPremioSection));
        }
    }

    /// <summary>
    /// A prize the user won or booked.
    /// </summary>
    public class TPremioVinto
    {
        public InfoPremioVinto Info { get; private set; }

        public TPremioVinto(InfoPremioVinto info)
        {
            Info = info;
        }
    }
}
