/*
 * Credential payload for an authorization request, serialized with the cellulare, password and
 * grant_type fields, while the inherited URL and token stay out of the JSON.
 */
using Newtonsoft.Json;

namespace EvtaNix.Http;

public class WS_GCBAuth : WSAuthBase
{
    public string? cellulare { get; set; }

    public string? password { get; set; }

    public string? grant_type { get; set; }

    public WS_GCBAuth()
    {
    }

    /// <summary>
    /// The username argument is stored in cellulare, and authUrl goes to the inherited
    /// AuthorizationUrl.
    /// </summary>
    public WS_GCBAuth(string username, string password, string grant_type, string authUrl)
    {
        cellulare = username;
        this.password = password;
        this.grant_type = grant_type;

        this.AuthorizationUrl = authUrl;
    }
}
