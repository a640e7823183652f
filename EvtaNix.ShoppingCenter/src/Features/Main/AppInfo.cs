using System.Threading.Tasks;
using EvtaNix.ShoppingCenter.Libs;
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
        /// The service's app info, kept in the database; the kept copy when the service fails, null
        /// when there is none.
        /// </summary>
        public async Task<AppInfoDataModel> Request()
        {
            networkRepository ??= new AppInfoNetworkRepository();
            dBRepository ??= new AppInfoDBRepository();

            var response = await networkRepository.GetData<AppInfoDataModel>();
            if (response.Success)
            {
                dBRepository.Save(response.data);
                return response.data;
            }
            return await dBRepository.GetData<AppInfoDataModel>();
        }
    }
}
