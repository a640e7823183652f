/*
 * Newtonsoft.Json contract resolver that replaces the JSON name of any member serialized as "data"
 * with a name given at construction.
 */
using Newtonsoft.Json.Serialization;
using System;

namespace EvtaNix.Http
{
    public class CustomDataContractResolver : DefaultContractResolver
    {
        public string rootPropertyName { get; set; }
        public CustomDataContractResolver(string rootPropertyName) { this.rootPropertyName = rootPropertyName; }
        protected override Newtonsoft.Json.Serialization.JsonProperty CreateProperty(System.Reflection.MemberInfo member, Newtonsoft.Json.MemberSerialization memberSerialization)
        {
            var prop = base.CreateProperty(member, memberSerialization);
            // The match ignores case, so with rootPropertyName "items" a member named Data or DATA
            // is written and read as "items". All other members keep their base names.
            if (prop.PropertyName.Equals("data", StringComparison.OrdinalIgnoreCase))
            {
                prop.PropertyName = rootPropertyName;
            }
            return prop;
        }
    }
}
