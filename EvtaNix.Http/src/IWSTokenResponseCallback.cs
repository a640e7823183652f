/*
 * Callback that receives a token string when a token update is reported.
 */
namespace EvtaNix.Http
{
    public interface IWSTokenResponseCallback
    {
        void WSTokenUpdateCallback(string token);
    }
}
