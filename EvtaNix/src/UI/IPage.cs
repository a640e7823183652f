using EvtaNix.Http;

namespace EvtaNix.UI
{
    /// <summary>
    /// The page a view model works for: loader, reply check and alerts.
    /// </summary>
    public interface IPage
    {
        void ShowLoader();

        /// <summary>
        /// True when the reply can be used; otherwise the page tells the user why.
        /// </summary>
        bool CheckResponse<T>(WSResponseEntity<T> response, bool hideLoader, bool closeOnError = false, int alertTag = -1)
            where T : IWSInfoEntity;

        void ShowAlert(string message, int tag = -1, string title = "", string button = "", int textSize = 18);
    }
}
