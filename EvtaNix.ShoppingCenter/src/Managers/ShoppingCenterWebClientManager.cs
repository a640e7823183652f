using System.Threading.Tasks;
using EvtaNix.Http;
using EvtaNix.Libs.Core;
using EvtaNix.Libs.DataLayer;
using EvtaNix.ShoppingCenter.Models;

namespace EvtaNix.ShoppingCenter
{
    /// <summary>
    /// Client of the mall's web service: the host comes from the setting given to TMallManager.Init,
    /// the required params from DataService, the credentials from the stored user.
    /// </summary>
    public abstract class ShoppingCenterWebClientManager : WebClientManager
    {
        public const string HOST_NAME = "MallService";

        public string AuthorizationUrl => Url("/v2/auth/token");

        protected string Url(string path)
        {
            return GetHost(HOST_NAME).TrimEnd('/') + path;
        }

        protected override string GetRequiredParams()
        {
            return DataService.GetRequiredParams();
        }

        public override IWSAuthorization GetAuth()
        {
            return new WS_GCBAuth(TUser.SharedInstance.Phone, TUser.SharedInstance.Password, grant_type, AuthorizationUrl) { Token = ApplicationManager.Token };
        }

        /// <summary>
        /// GET with the stored user's token; a refused token is renewed once with the stored credentials.
        /// </summary>
        protected Task<WSResponseEntity<T>> GetWithTokenAsync<T>(string path, string queryString = null)
            where T : IWSInfoEntity, new()
        {
            WebClient.SharedInstance.Auth = GetAuth();
            return GetAsync<T>(Url(path), queryString, true);
        }
    }
}
