using System.Threading.Tasks;
using Android.App;
using Android.Content;
using EvtaNix.ShoppingCenter.Droid;

namespace EvtaNix.ShoppingCenter
{
    public static class TInitializer
    {
        /// <summary>
        /// Where the app goes next: consent renewal while the stored user must renew a consent,
        /// else the home page; null when the caller already is that page.
        /// </summary>
        public static Task<Intent> NextPage(Activity caller)
        {
            TUser user = TUser.SharedInstance;
            bool rinnovo = user != null && user.IsLogged && (user.IsConsensoMarketingDaRinnovare || user.IsConsensoProfilazioneDaRinnovare);
            System.Type next = rinnovo ? typeof(LoginRiqualificazioneActivity) : typeof(MainActivity);

            if (caller.GetType() == next)
                return Task.FromResult<Intent>(null);

            Intent intent = new Intent(caller, next);
            // The home page starts afresh, without the pages that led to it.
            if (next == typeof(MainActivity))
                intent.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
            return Task.FromResult(intent);
        }
    }
}
