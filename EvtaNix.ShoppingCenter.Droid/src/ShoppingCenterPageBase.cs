using EvtaNix.Http;
using EvtaNix.UI;
using EvtaNix.Libs.DataLayer;
using static EvtaNix.Utils.Enums;

namespace EvtaNix.ShoppingCenter.Droid
{
    /// <summary>
    /// Page of the app: judges the mall service's replies for its view models.
    /// </summary>
    public class ShoppingCenterPageBase : PageBase, IPage
    {
        /// <summary>
        /// True when the reply succeeded (an empty Data is still a success); otherwise the user is
        /// told why, with the service's own message when it sent one.
        /// </summary>
        public bool CheckResponse<T>(WSResponseEntity<T> response, bool hideLoader, bool closeOnError = false, int alertTag = -1)
            where T : IWSInfoEntity
        {
            if (hideLoader)
                HideLoader();

            if (response != null && response.Success)
                return true;

            string message = WebClientManager.GetConnectionResponse(response) switch
            {
                ConnectionResponse.NoConnection => GetString(Resource.String.msg_no_connessione),
                ConnectionResponse.Maintenance => GetString(Resource.String.msg_manutenzione),
                ConnectionResponse.Success when !string.IsNullOrEmpty(response.Header?.message) => response.Header.message,
                _ => GetString(Resource.String.msg_errore_generico)
            };

            ShowAlert(message, alertTag);

            if (closeOnError)
                Finish();

            return false;
        }
    }
}
