/*
 * Reports whether the device has an active network and whether that network is Wi-Fi or another
 * transport. InternetConnectionStatus gets the ConnectivityManager from the stored AppContext on
 * every call. On Android 6.0 (API 23) and later it uses the network-capabilities query; below that
 * it uses the older NetworkInfo query.
 */
using Android.Content;
using Android.Net;
using Plugin.CurrentActivity;

namespace EvtaNix.Http
{
    public class Reachability : IReachability
    {
        public Context AppContext { get; set; }

        /// <summary>
        /// The context is only used to look up the connectivity system service, so it must stay
        /// valid for as long as status checks are made.
        /// </summary>
        public Reachability(Context AppContext)
        {
            this.AppContext = AppContext;
        }

        public NetworkStatus InternetConnectionStatus()
        {
            try
            {
                var connectivityManager = AppContext.GetSystemService(Context.ConnectivityService) as ConnectivityManager;

                // ActiveNetwork and GetNetworkCapabilities exist only from API 23, so older
                // devices fall back to ActiveNetworkInfo.
                if(Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.M)
                {
                    var activeNetwork = connectivityManager.ActiveNetwork;

                    if(activeNetwork == null)
                        return NetworkStatus.NotReachable;

                    var capability = connectivityManager.GetNetworkCapabilities(activeNetwork);

                    if(capability != null)
                    {
                        if(capability.HasTransport(TransportType.Wifi))
                            return NetworkStatus.ReachableViaWiFiNetwork;

                        // Any transport other than Wi-Fi, such as cellular or Ethernet, is
                        // reported as carrier data.
                        return NetworkStatus.ReachableViaCarrierDataNetwork;
                    }

                    return NetworkStatus.NotReachable;
                }
                else
                {
                    var activeConnection = connectivityManager.ActiveNetworkInfo;

                    if(activeConnection != null && activeConnection.IsConnected)
                    {
                        if(activeConnection.Type == ConnectivityType.Wifi)
                            return NetworkStatus.ReachableViaWiFiNetwork;
                        else
                            return NetworkStatus.ReachableViaCarrierDataNetwork;
                    }
                    else
                        return NetworkStatus.NotReachable;
                }
            }
            catch
            {
                // Any failure, including a missing connectivity service that leaves
                // connectivityManager null, is reported as not reachable instead of being thrown.
                return NetworkStatus.NotReachable;
            }
        }

        public bool IsHostReachable(string host)
        {
            return true;
        }
    }
}
