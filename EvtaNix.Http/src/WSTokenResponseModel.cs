/*
 * Token reply model; the JSON key "token" maps onto accessToken.
 */
using Newtonsoft.Json;

namespace EvtaNix.Http;

public class WSTokenResponseModel : IWSTokenResponseModel
{
    [JsonProperty("token")]
    public string? accessToken { get; set; }
}
