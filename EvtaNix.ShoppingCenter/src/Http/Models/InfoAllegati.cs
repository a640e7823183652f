/*
 * Plain JSON shape for attachments: InfoAllegati wraps an array of name, description and url
 * entries under "data".
 */
namespace EvtaNix.ShoppingCenter.Http.Models
{
    public class InfoAllegato
    {
        public string nome { get; set; }
        public string descrizione { get; set; }
        public string url { get; set; }
    }

    public class InfoAllegati
    {
        public InfoAllegato[] data { get; set; }
    }
}
