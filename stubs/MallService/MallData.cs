// Stands in for the mall's web service: its data, loaded from the seed file and changed by the saves.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace EvtaNix.MallService
{
    public class SeedMall { public int Id { get; set; } public string Nome { get; set; } }

    public class SeedUser
    {
        public int Id { get; set; }
        public string Password { get; set; }
        public string CodUtente { get; set; }
        public string Nome { get; set; }
        public string Cognome { get; set; }
        public string Cellulare { get; set; }
        public string Email { get; set; }
        public string DataDiNascita { get; set; }
        public string Sesso { get; set; }
        public string Cap { get; set; }
        public string Localita { get; set; }
        public bool ConsensoMarketing { get; set; }
        public bool ConsensoComunicazioniTerzi { get; set; }
        public bool ConsensoProfilazione { get; set; }
        public bool IsConsensoMarketingDaRinnovare { get; set; }
        public bool IsConsensoProfilazioneDaRinnovare { get; set; }
        public bool IsAccountConsegnaPremi { get; set; }
        public int RegistrazioneGiorni { get; set; }
    }

    public class SeedAward
    {
        public int Id { get; set; }
        public string Titolo { get; set; }
        public string Sottotitolo { get; set; }
        public int Punti { get; set; }
        public string Descrizione { get; set; }
        public string ImgPremio { get; set; }
        public int MaxPremiSelezionabili { get; set; }
        public int NroInPalio { get; set; }
        /// <summary>Days from today of the first and the last day of assignment.</summary>
        public int Inizio { get; set; }
        public int Fine { get; set; }
    }

    public class SeedSection
    {
        public string Tipologia { get; set; }
        public string Titolo { get; set; }
        public string Tooltip { get; set; }
        public List<SeedAward> Premi { get; set; } = new List<SeedAward>();
    }

    public class SeedAccumulo
    {
        public int IdUtente { get; set; }
        public int PuntiAccumulati { get; set; }
        public int NonLeggibili { get; set; }
        public int PartecipazioniIstantanee { get; set; }
        public int PartecipazioniIstantaneeFatte { get; set; }
        public int PartecipazioniEstrazioneFinale { get; set; }
        public double Cashback { get; set; }
        public double CashbackRitirato { get; set; }
    }

    public class SeedCampaign
    {
        public int Id { get; set; }
        public string TipoCampagna { get; set; }
        public string Titolo { get; set; }
        public string Img { get; set; }
        public bool RegistrazioneRichiesta { get; set; }
        public string Regolamento { get; set; }
        public List<string> ImgInfografica { get; set; } = new List<string>();
        /// <summary>Days from today: publication start/end and participation start/end.</summary>
        public int[] Pubblicazione { get; set; }
        public int[] Partecipazione { get; set; }
        public JsonElement? Livelli { get; set; }
        public int GadgetInPalio { get; set; }
        public List<SeedSection> Sezioni { get; set; } = new List<SeedSection>();
        public List<SeedAccumulo> Accumulo { get; set; } = new List<SeedAccumulo>();
    }

    public class SeedSelezione { public int IdUtente { get; set; } public int IdPremio { get; set; } public int Numero { get; set; } }

    /// <summary>
    /// A prize won ("premio"), booked ("prenotazione") or a gadget ("gadget"); days from today.
    /// </summary>
    public class SeedPremioVinto
    {
        public string Tipo { get; set; }
        public int IdUtente { get; set; }
        public int IdCampagna { get; set; }
        public string Titolo { get; set; }
        public string Descrizione { get; set; }
        public string ImgPremio { get; set; }
        public string CodRitiro { get; set; }
        public int Vincita { get; set; }
        public int? Ritiro { get; set; }
        public int ScadenzaRitiro { get; set; }
        public int? Evento { get; set; }
        public string IstruzioniRitiroPremio { get; set; }
        public string SezioneGioco { get; set; }
        public string TipoPremio { get; set; }
    }

    public class MallData
    {
        public SeedMall Mall { get; set; }
        /// <summary>Minutes from the service's start of the last change of each section.</summary>
        public Dictionary<string, int> LastModifiedMinuti { get; set; } = new Dictionary<string, int>();
        public Dictionary<string, string> Stato { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> Privacy { get; set; } = new Dictionary<string, string>();
        public string Informativa { get; set; }
        public List<SeedUser> Utenti { get; set; } = new List<SeedUser>();
        public List<SeedCampaign> Campagne { get; set; } = new List<SeedCampaign>();
        public List<SeedSelezione> Selezioni { get; set; } = new List<SeedSelezione>();
        public List<SeedPremioVinto> PremiVinti { get; set; } = new List<SeedPremioVinto>();

        public DateTime Started { get; private set; }

        public static MallData Load(string path)
        {
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip };
            var data = JsonSerializer.Deserialize<MallData>(File.ReadAllText(path), options);
            data.Started = DateTime.Now;
            return data;
        }

        public static string DateTimeString(DateTime date) => date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

        /// <summary>Start of the day so many days from today.</summary>
        public string Day(int days) => DateTimeString(Started.Date.AddDays(days));

        /// <summary>Last second of the day so many days from today.</summary>
        public string EndOfDay(int days) => DateTimeString(Started.Date.AddDays(days + 1).AddSeconds(-1));

        public string LastModified(string section) =>
            Started.ToUniversalTime().AddMinutes(LastModifiedMinuti.TryGetValue(section, out int minutes) ? minutes : 0)
                .ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);

        public SeedCampaign Campaign(int id) => Campagne.FirstOrDefault(c => c.Id == id);

        /// <summary>Every image path the seed names.</summary>
        public IEnumerable<string> Immagini() => Campagne.SelectMany(c => c.ImgInfografica.Append(c.Img)
            .Concat(c.Sezioni.SelectMany(s => s.Premi).Select(p => p.ImgPremio))).Concat(PremiVinti.Select(p => p.ImgPremio));

        /// <summary>A seed image path as a full URL on the service's address.</summary>
        private static string Url(string host, string path) => path == null ? null : host + path;

        public object UserInfo(SeedUser u) => new
        {
            id = u.Id,
            isUtenteRegistrato = true,
            nome = u.Nome,
            cognome = u.Cognome,
            cellulare = u.Cellulare,
            email = u.Email,
            consensoMarketing = u.ConsensoMarketing,
            nonDipendente = !u.IsAccountConsegnaPremi,
            sesso = u.Sesso,
            dataDiNascita = u.DataDiNascita,
            cap = u.Cap,
            localita = u.Localita,
            consensoComunicazioniTerzi = u.ConsensoComunicazioniTerzi,
            isAccountConsegnaPremi = u.IsAccountConsegnaPremi,
            consensoProfilazione = u.ConsensoProfilazione,
            timeRegistrazione = Day(u.RegistrazioneGiorni),
            codUtente = u.CodUtente,
            isConsensoMarketingDaRinnovare = u.IsConsensoMarketingDaRinnovare,
            isConsensoProfilazioneDaRinnovare = u.IsConsensoProfilazioneDaRinnovare,
            gadgetRitirato = PremiVinti.Any(p => p.IdUtente == u.Id && p.Tipo == "gadget" && p.Ritiro != null)
        };

        /// <summary>
        /// Gadgets still to give: those in play less those already assigned.
        /// </summary>
        public int GadgetDisponibili(SeedCampaign c) =>
            Math.Max(0, c.GadgetInPalio - PremiVinti.Count(p => p.Tipo == "gadget" && p.IdCampagna == c.Id));

        public object CampaignInfo(SeedCampaign c, string host) => new
        {
            id = c.Id,
            titolo = c.Titolo,
            img = Url(host, c.Img),
            registrazioneRichiesta = c.RegistrazioneRichiesta,
            dataPubblicazione = Day(c.Pubblicazione[0]),
            dataFinePubblicazione = EndOfDay(c.Pubblicazione[1]),
            tipoCampagna = c.TipoCampagna,
            regolamento = c.Regolamento,
            imgInfografica = c.ImgInfografica.Select(i => Url(host, i)),
            dataInizioPartecipazione = Day(c.Partecipazione[0]),
            dataFinePartecipazione = EndOfDay(c.Partecipazione[1]),
            livelli = c.Livelli,
            nroDisponibili = GadgetDisponibili(c)
        };

        public object AwardList(SeedCampaign c, int userId, string host) => new
        {
            sezioni = c.Sezioni.Select(s => new
            {
                tipologia = s.Tipologia,
                titolo = s.Titolo,
                tooltip = s.Tooltip,
                premi = s.Premi.Select(p => new
                {
                    id = p.Id,
                    titolo = p.Titolo,
                    sottotitolo = p.Sottotitolo,
                    punti = p.Punti,
                    descrizione = p.Descrizione,
                    imgPremio = Url(host, p.ImgPremio),
                    numSelezionati = Selezioni.Where(x => x.IdUtente == userId && x.IdPremio == p.Id).Sum(x => x.Numero),
                    maxPremiSelezionabili = p.MaxPremiSelezionabili,
                    dataInizioAssegnazione = Day(p.Inizio),
                    dataFineAssegnazione = EndOfDay(p.Fine),
                    nroInPalio = p.NroInPalio
                })
            })
        };

        /// <summary>
        /// Points summary: the points used are those of the awards the user selected.
        /// </summary>
        public object Accumulo(SeedCampaign c, int userId)
        {
            var a = c.Accumulo.FirstOrDefault(x => x.IdUtente == userId) ?? new SeedAccumulo { IdUtente = userId };
            int usati = c.Sezioni.SelectMany(s => s.Premi)
                .Sum(p => p.Punti * Selezioni.Where(x => x.IdUtente == userId && x.IdPremio == p.Id).Sum(x => x.Numero));
            return new
            {
                idCampagna = c.Id,
                idUtente = userId,
                punti = a.PuntiAccumulati - usati,
                nonLeggibili = a.NonLeggibili,
                puntiUtilizzati = usati,
                partecipazioniIstantanee = a.PartecipazioniIstantanee,
                partecipazioniIstantaneeFatte = a.PartecipazioniIstantaneeFatte,
                partecipazioniEstrazioneFinale = a.PartecipazioniEstrazioneFinale,
                cashback = a.Cashback,
                cashbackRitirato = a.CashbackRitirato,
                cashbackDaRitirare = a.Cashback - a.CashbackRitirato,
                cashbackTotale = a.Cashback
            };
        }

        public object PremioInfo(SeedPremioVinto p, string host) => new
        {
            idCampagna = p.IdCampagna,
            campagna = Campaign(p.IdCampagna)?.Titolo,
            titolo = p.Titolo,
            descrizione = p.Descrizione,
            imgPremio = Url(host, p.ImgPremio),
            codRitiro = p.CodRitiro,
            timeVincita = DateTimeString(Started.Date.AddDays(p.Vincita).AddHours(10)),
            timeRitiro = p.Ritiro == null ? null : DateTimeString(Started.Date.AddDays(p.Ritiro.Value).AddHours(16)),
            dataUltimaRitiroPremio = EndOfDay(p.ScadenzaRitiro),
            cumulativo = false,
            istruzioniRitiroPremio = p.IstruzioniRitiroPremio,
            sezioneGioco = p.SezioneGioco,
            tipoPremio = p.TipoPremio,
            isPremioRitirabile = p.Ritiro == null && p.ScadenzaRitiro >= 0,
            dataEventoStr = p.Evento == null ? null : "Evento del " + Started.Date.AddDays(p.Evento.Value).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)
        };

        /// <summary>
        /// Delivery statistics: one row per prize title of a campaign, counting won and delivered.
        /// </summary>
        public object Statistiche(string host)
        {
            var rows = PremiVinti.GroupBy(p => (p.IdCampagna, p.Titolo)).Select(g => new
            {
                campagna = Campaign(g.Key.IdCampagna)?.Titolo,
                titolo = g.Key.Titolo,
                descrizione = g.First().Descrizione,
                imgPremio = Url(host, g.First().ImgPremio),
                vinti = g.Count(),
                consegnati = g.Count(p => p.Ritiro != null),
                nonConsegnati = g.Count(p => p.Ritiro == null),
                totale = g.Count()
            }).ToList();
            return new { data = rows, from = rows.Count == 0 ? 0 : 1, to = rows.Count, total = rows.Count };
        }
    }
}
