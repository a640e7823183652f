/*
 * Builds Italian date texts by looking names up in fixed month and weekday tables.
 */
using System;

namespace EvtaNix.Libs
{
    /// <summary>
    /// Italian date texts.
    /// </summary>
    public static class Utils
    {
        private static readonly string[] Mesi = { "gennaio", "febbraio", "marzo", "aprile", "maggio", "giugno", "luglio", "agosto", "settembre", "ottobre", "novembre", "dicembre" };
        private static readonly string[] Giorni = { "Domenica", "Lunedì", "Martedì", "Mercoledì", "Giovedì", "Venerdì", "Sabato" };

        /// <summary>
        /// "5", "3", "2024" gives "5 marzo 2024".
        /// </summary>
        public static string CreateItalianDateString(string day, string month, string year)
        {
            // The month text is parsed and shifted to a zero-based index, so "3" gives Mesi[2]; a
            // month outside 1-12 throws.
            return day + " " + Mesi[int.Parse(month) - 1] + " " + year;
        }

        public static string ItalianWeekDays(DayOfWeek day)
        {
            // DayOfWeek numbers Sunday as 0, so Sunday gives Domenica.
            return Giorni[(int)day];
        }
    }
}
