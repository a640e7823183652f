/*
 * Turns a user-property descriptor string into UserParamFlag bits: "nullable" gives Visibile, and
 * "required" adds Obbligatorio to it.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using EvtaNix.ShoppingCenter.Enums;

namespace EvtaNix.ShoppingCenter
{
    public static class Extensions
    {
        public static UserParamFlag UserPropsBitMask(this string infoPropUtente)
        {
            var ret = UserParamFlag.None;

            // String == is ordinal and case-sensitive, so "Required", null or any unknown value
            // falls through and returns None, the same result as "hidden".
            if (infoPropUtente == "nullable")
            {
                ret = UserParamFlag.Visibile;
            }
            else if (infoPropUtente == "required")
            {
                ret = UserParamFlag.Visibile | UserParamFlag.Obbligatorio;
            }
            else if (infoPropUtente == "hidden")
            {
                ret = UserParamFlag.None;
            }

            return ret;
        }
    }
}
