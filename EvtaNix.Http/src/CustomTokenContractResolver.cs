/*
 * Newtonsoft.Json contract resolver that gives every serialized member the JSON name passed at
 * construction.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Reflection;

namespace EvtaNix.Http
{
    public class CustomTokenContractResolver : DefaultContractResolver
    {
        public string tokenPropertyName { get; set; }
        public CustomTokenContractResolver(string tokenPropertyName) { this.tokenPropertyName = tokenPropertyName; }
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var prop = base.CreateProperty(member, memberSerialization);
            // A name that already equals it, ignoring case, keeps its own casing. With
            // "access_token", member AccessToken becomes "access_token", while Access_Token stays
            // as it is.
            if (!prop.PropertyName.Equals(tokenPropertyName, StringComparison.OrdinalIgnoreCase))
            {
                prop.PropertyName = tokenPropertyName;
            }
            return prop;
        }
    }
}
