using System.Threading.Tasks;
using EvtaNix.Http;
using EvtaNix.Libs.Core;
using EvtaNix.ShoppingCenter.Http.Models;
using EvtaNix.UI;

namespace EvtaNix.ShoppingCenter
{
    /// <summary>
    /// Login and profile of the user; the user and the token are kept after a login.
    /// </summary>
    public class TLoginManager : ShoppingCenterWebClientManager
    {
        private static TLoginManager _instance;
        public static TLoginManager SharedInstance => _instance ??= new TLoginManager();

        /// <summary>
        /// Gets a token for the credentials, then the profile, and stores both. A refused login returns
        /// the service's reply and leaves the stored user as it was.
        /// </summary>
        public static async Task<WSResponseEntity<InfoUser>> Login(string phone, string password)
        {
            var manager = SharedInstance;
            var auth = new WS_GCBAuth(phone, password, grant_type, manager.AuthorizationUrl);
            if (!CheckConnection(auth.AuthorizationUrl))
                return new WSResponseEntity<InfoUser>() { NoConnection = true };

            WebClient.SharedInstance.Auth = auth;
            WSResponseEntity<InfoUser> response = await WebClient.SharedInstance.UpdateToken<InfoUser>(manager);
            if (!response.Success)
                return response;

            response = await manager.GetAsync<InfoUser>(manager.Url("/v2/user/profile"), null, true);
            if (response.Success && response.Data.Length > 0)
            {
                var user = new TUser { Password = password, IsLogged = true };
                user.SetInfo(response.Data[0]);
                user.SaveToDB();
                TUser.SharedInstance = user;
            }
            return response;
        }

        /// <summary>
        /// Sends the profile and consents of the stored user; the reply's profile is stored.
        /// </summary>
        public static async Task<WSResponseEntity<InfoUser>> SaveUser(IPage owner, bool isNewUser, string nome, string cognome, string cellulare, string email,
            bool consensoMarketing, string dataDiNascita, string cap, string localita, string sesso, bool consensoComunicazioniTerzi,
            bool consensoProfilazione, string rpwd, bool showLoader)
        {
            if (showLoader)
                owner?.ShowLoader();

            var json = new WSUserJson
            {
                nome = nome,
                cognome = cognome,
                cellulare = cellulare,
                email = email,
                consensoMarketing = consensoMarketing,
                dataDiNascita = dataDiNascita,
                cap = cap,
                localita = localita,
                sesso = sesso,
                consensoComunicazioniTerzi = consensoComunicazioniTerzi,
                consensoProfilazione = consensoProfilazione
            };

            var manager = SharedInstance;
            WebClient.SharedInstance.Auth = manager.GetAuth();
            var response = await manager.PostAsync<InfoUser>(manager.Url("/v2/user/update"), json, true);
            if (response.Success && response.Data.Length > 0)
            {
                TUser.SharedInstance.SetInfo(response.Data[0]);
                TUser.SharedInstance.SaveToDB();
            }
            return response;
        }
    }
}
