/*
 * Contract holding an authorization endpoint URL, a current token and a default token.
 */
namespace EvtaNix.Http
{
    public interface IWSAuthorization
    {
        string AuthorizationUrl { get; set; }

        string Token { get; set; }

        string DefaultToken { get; }
    }
}
