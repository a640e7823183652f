/*
 * One shared instance gathers the requests to the mall service's sections. Each request builds its
 * URL from the shared host and returns the service's reply. Requests for the mall, campaigns,
 * privacy, app status and award lists go out without the user's token. Gadgets, points, won
 * prizes, bookings and deliveries go through GetWithTokenAsync, which first puts the stored user's
 * credentials on the shared web client. GetLastModifiedAsync turns the service's change time for a
 * section into the text format kept in the local timestamps table.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using EvtaNix.Http;
using EvtaNix.ShoppingCenter.Http.Models;

namespace EvtaNix.ShoppingCenter
{
    /// <summary>
    /// The mall service's sections: mall, campaigns, awards, prizes, bookings, deliveries, privacy.
    /// </summary>
    public class TSectionManager : ShoppingCenterWebClientManager
    {
        private static TSectionManager _instance;
        public static TSectionManager SharedInstance => _instance ??= new TSectionManager();

        /// <summary>
        /// Minutes for which stored data is used without asking the service whether it changed.
        /// </summary>
        public int StoredDataTTL { get; set; } = 5;

        /// <summary>
        /// TMallManager.MallAsync takes the first returned item as the mall.
        /// </summary>
        public Task<WSResponseEntity<TMall>> RequestMall()
        {
            return GetAsync<TMall>(Url("/v2/centro"));
        }

        public Task<WSResponseEntity<InfoCampagna>> RequestCampagne()
        {
            return GetAsync<InfoCampagna>(Url("/v2/centro/campagne"));
        }

        /// <summary>
        /// The service's last change of a section ("centro", "news", "promo", "negozi", "servizi",
        /// "concorso") as "yyyy-MM-dd HH:mm:ss" UTC; "" when it is not known.
        /// </summary>
        public async Task<string> GetLastModifiedAsync(string sectionKey)
        {
            // The change times of all sections are fetched on each call, and only the requested
            // one is kept.
            var response = await GetAsync<InfoCentroLastModified>(Url("/v2/centro/lastModified"));
            // A null, failed or empty reply yields the empty string rather than an error.
            if (response == null || !response.Success || response.Data == null || response.Data.Length == 0)
                return "";
            var info = response.Data[0];
            // An unknown section key maps to null, which the parse below rejects, giving the empty
            // string.
            string value = sectionKey switch
            {
                "centro" => info.Centro,
                "news" => info.News,
                "promo" => info.Promo,
                "negozi" => info.Negozi,
                "servizi" => info.Servizi,
                "concorso" => info.Concorso,
                _ => null
            };
            // The service's compact form, with a literal T and Z, is rewritten as "yyyy-MM-dd
            // HH:mm:ss". No time zone conversion is done, because the Z is matched as a plain
            // letter.
            if (!DateTime.TryParseExact(value, "yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
                return "";
            return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public Task<WSResponseEntity<InfoPrivacy>> GetPrivacy()
        {
            return GetAsync<InfoPrivacy>(Url("/v2/privacy"));
        }

        public Task<WSResponseEntity<InfoStato>> RequestAppInfo()
        {
            return GetAsync<InfoStato>(Url("/v2/stato"));
        }

        /// <summary>
        /// This call sends the user id as a query parameter instead of a token.
        /// </summary>
        public Task<WSResponseEntity<InfoAwardListResult>> RequestAwardList(int userId, int campaignId)
        {
            return GetAsync<InfoAwardListResult>(Url("/v2/campagne/" + campaignId + "/premi"), "idUtente=" + userId);
        }

        public Task<WSResponseEntity<InfoGadget>> RequestGadget(int campaignId)
        {
            return GetWithTokenAsync<InfoGadget>("/v2/campagne/" + campaignId + "/gadget");
        }

        public Task<WSResponseEntity<InfoAccumuloPunti>> RequestAccumuloPunti(int campaignId)
        {
            return GetWithTokenAsync<InfoAccumuloPunti>("/v2/campagne/" + campaignId + "/accumulo");
        }

        public Task<WSResponseEntity<InfoPremioVinto>> RequestPremiVinti(int campaignId, bool ritirati)
        {
            // The flag is sent as the query text ritirati=true or ritirati=false; the bookings and
            // deliveries requests below build it the same way.
            return GetWithTokenAsync<InfoPremioVinto>("/v2/campagne/" + campaignId + "/premiVinti", "ritirati=" + (ritirati ? "true" : "false"));
        }

        public Task<WSResponseEntity<InfoPremioVinto>> RequestPrenotazioniPremi(int campaignId, bool ritirati)
        {
            return GetWithTokenAsync<InfoPremioVinto>("/v2/campagne/" + campaignId + "/prenotazioni", "ritirati=" + (ritirati ? "true" : "false"));
        }

        public Task<WSResponseEntity<InfoConsegnaPremioAnalytics>> RequestConsegnaPremiAnalytics()
        {
            return GetWithTokenAsync<InfoConsegnaPremioAnalytics>("/v2/consegnaPremi/statistiche");
        }

        public Task<WSResponseEntity<InfoPremioVinto>> RequestConsegnaPremi(bool ritirati)
        {
            return GetWithTokenAsync<InfoPremioVinto>("/v2/consegnaPremi", "ritirati=" + (ritirati ? "true" : "false"));
        }
    }
}
