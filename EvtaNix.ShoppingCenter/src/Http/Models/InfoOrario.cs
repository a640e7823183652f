/*
 * Opening-hour and gallery shapes for JSON. InfoOrari and InfoGalleriaArray wrap their rows in a
 * "data" array. InfoOrariDef instead separates weekly rows from date-specific variations and adds
 * a name.
 */
namespace EvtaNix.ShoppingCenter.Http.Models
{
    public class InfoOrario
    {
        #region Properties

        public string giorno { get; set; }
        public string giornoSettimana { get; set; }
        public bool chiuso { get; set; }
        public string oraApertura { get; set; }
        public string oraChiusura { get; set; }
        public string variazione { get; set; }
        public string tipo { get; set; }
        public string nome { get; set; }

        #endregion
    }

    public class InfoOrari
    {
        public InfoOrario[] data { get; set; }
    }

    public class InfoGalleria
    {
        public string immagine { get; set; }
    }

    public class InfoGalleriaArray
    {
        public InfoGalleria[] data { get; set; }
    }

    /// <summary>
    /// Weekly row keyed by giornoSettimana. Both times are raw strings, and nothing here checks
    /// that they are set when chiuso is false or that opening comes before closing.
    /// </summary>
    public class InfoOrarioBis
    {
        public string giornoSettimana { get; set; }
        public bool chiuso { get; set; }
        public string oraApertura { get; set; }
        public string oraChiusura { get; set; }
        public string tipo { get; set; }
    }

    /// <summary>
    /// Date-specific row: the weekly fields keyed by giorno instead, plus a variazione text.
    /// </summary>
    public class InfoVariazioneOrarioBis
    {
        public string giorno { get; set; }
        public bool chiuso { get; set; }
        public string oraApertura { get; set; }
        public string oraChiusura { get; set; }
        public string variazione { get; set; }
        public string tipo { get; set; }
    }

    public class InfoOrariDef
    {
        public InfoOrarioBis[] orari { get; set; }
        public InfoVariazioneOrarioBis[] variazioni { get; set; }
        public string nome { get; set; }
    }
}
