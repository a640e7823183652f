/*
 * Holds the authorization URL and token values for a request; all three are left out of Newtonsoft
 * JSON serialization.
 */
using Newtonsoft.Json;

namespace EvtaNix.Http;

public class WSAuthBase : IWSAuthorization
{
    [JsonIgnore]
    public string? AuthorizationUrl { get; set; }

    [JsonIgnore]
    public string DefaultToken { get; protected set; } = "123";

    [JsonIgnore]
    public string? Token { get; set; }
}
