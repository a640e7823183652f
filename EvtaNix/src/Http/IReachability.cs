/*
 * Contract for querying network connection type and whether a host is reachable.
 */
namespace EvtaNix.Http
{
    public interface IReachability
    {
        NetworkStatus InternetConnectionStatus();
        bool IsHostReachable(string host);
    }
}
