using System.Globalization;

namespace EvtaNix.Utils
{
    /// <summary>
    /// Colour with alpha, each channel 0-255.
    /// </summary>
    public class RGBColor
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        /// <summary>
        /// Reads "AARRGGBB" (a leading '#' is allowed).
        /// </summary>
        public static RGBColor FromHex(string hex)
        {
            uint value = uint.Parse(hex.TrimStart('#'), NumberStyles.HexNumber);
            return new RGBColor { A = (byte)(value >> 24), R = (byte)(value >> 16), G = (byte)(value >> 8), B = (byte)value };
        }
    }
}
