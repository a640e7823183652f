/*
 * Base for request models that render themselves as JSON through Newtonsoft; the Serialized
 * property itself is skipped.
 */
using Newtonsoft.Json;

namespace EvtaNix.Http;

public abstract class WSJsonModelBase : IWSJsonModel
{
    [JsonIgnore]
    public string Serialized
    {
        get
        {
            // Any serialization exception yields an empty string instead of propagating.
            try
            {
                return JsonConvert.SerializeObject(this);
            }
            catch
            {
                return "";
            }
        }
    }
}
