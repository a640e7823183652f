/*
 * A key and value string pair, whose JSON keys match the property names case-insensitively.
 */
using EvtaNix.Http;

namespace EvtaNix.ShoppingCenter.Http.Models
{
    public class InfoGlobali : IWSInfoEntity
    {
        public string Chiave
        {
            get;
            set;
        }

        public string Valore
        {
            get;
            set;
        }
    }
}
