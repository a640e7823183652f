using System.Threading.Tasks;
using EvtaNix.ShoppingCenter.Applications;
using EvtaNix.ShoppingCenter.Libs;
using EvtaNix.WebServer;
using Newtonsoft.Json.Linq;

namespace EvtaNix.ShoppingCenter.Features.Main
{
    /// <summary>
    /// Holds the network and database repositories for app info.
    /// </summary>
    public class AppInfo
    {
        private AppInfoNetworkRepository networkRepository;
        private AppInfoDBRepository dBRepository;

        /// <summary>
        /// Always returns null as it stands.
        /// </summary>
        public async Task<AppInfoDataModel> Request()
        {
            return null;
        }
    }
}
