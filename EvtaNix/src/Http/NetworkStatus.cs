/*
 * Connection types reported by a reachability check, with no connection at zero.
 */
namespace EvtaNix.Http
{
    public enum NetworkStatus
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaWiFiNetwork = 2,
    }
}
