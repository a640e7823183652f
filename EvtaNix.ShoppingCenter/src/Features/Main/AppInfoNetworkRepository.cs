/*
 * Turns the service's app status reply into the generic data-source response. It copies the
 * reply's error and transport fields and converts the first returned item to the requested model
 * type.
 */
using System.Threading.Tasks;
using EvtaNix.Libs.DataLayer;
using Newtonsoft.Json.Linq;

namespace EvtaNix.ShoppingCenter.Features.Main
{
    /// <summary>
    /// Reads the app info from the mall service.
    /// </summary>
    public class AppInfoNetworkRepository : IDataSource
    {
        public async Task<DataResponse<T>> GetData<T>()
            where T : IDataModel, new()
        {
            var response = await TSectionManager.SharedInstance.RequestAppInfo();
            // An empty or missing data array counts as failure even when the call itself
            // succeeded.
            var result = new DataResponse<T>
            {
                Success = response.Success && response.Data != null && response.Data.Length > 0,
                customError = response.customError,
                e = response.e,
                statusCode = response.statusCode,
                statusMessage = response.statusMessage,
                authorizationError = response.authorizationError,
                ContentJSon = response.ContentJSon,
                NoConnection = response.NoConnection,
                Timeout = response.Timeout,
                ResponseMessage = response.ResponseMessage
            };
            // Only the first item is used. It is serialised to JSON and read back as T, so
            // properties with matching names carry over.
            if (result.Success)
                result.data = JObject.FromObject(response.Data[0]).ToObject<T>();
            return result;
        }
    }
}
