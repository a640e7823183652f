/*
 * Flyer record read from JSON: an id, title, image and document, with a dataInizio/dataFine range
 * and a publication range, all dates kept as unparsed strings.
 */
using EvtaNix.Http;

namespace EvtaNix.ShoppingCenter.Http.Models
{
    public class InfoFlyer : IWSInfoEntity
    {
        public int id { get; set; }
        public string titolo { get; set; }
        public string img { get; set; }
        public string dataInizio { get; set; }
        public string dataFine { get; set; }
        public string dataInizioPubblicazione { get; set; }
        public string dataFinePubblicazione { get; set; }
        public string documento { get; set; }
    }
}
