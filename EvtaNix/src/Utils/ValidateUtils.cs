using System;
using System.Globalization;

namespace EvtaNix.Utils
{
    /// <summary>
    /// A date read from a service string.
    /// </summary>
    public class TDateTime
    {
        public DateTime DateTime { get; set; }
    }

    public static class ValidateUtils
    {
        public static TDateTime TDateTimeFromString(string value, string format)
        {
            return TDateTimeFromString(value, new[] { format });
        }

        /// <summary>
        /// The first format that fits wins; null when none fits.
        /// </summary>
        public static TDateTime TDateTimeFromString(string value, string[] formats)
        {
            if (DateTime.TryParseExact(value, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
                return new TDateTime { DateTime = date };
            return null;
        }

        /// <summary>
        /// Day first gives "dd/MM/yyyy", else "yyyy/MM/dd"; the time follows as " HH:mm" or " HH:mm:ss".
        /// </summary>
        public static string DateToString(DateTime date, char separator, bool dayFirst = true, bool withTime = false, bool withSeconds = false)
        {
            string format = dayFirst ? $"dd'{separator}'MM'{separator}'yyyy" : $"yyyy'{separator}'MM'{separator}'dd";
            if (withTime)
                format += withSeconds ? " HH:mm:ss" : " HH:mm";
            return date.ToString(format, CultureInfo.InvariantCulture);
        }
    }
}
