using System.Collections.Generic;
using EvtaNix.Utils;

namespace EvtaNix.ShoppingCenter
{
    /// <summary>
    /// The app's colours by key; a key without its own colour takes PrimaryColor.
    /// </summary>
    public class ThemeManager
    {
        private static ThemeManager _instance;
        public static ThemeManager SharedInstance => _instance ??= new ThemeManager();

        public RGBColor PrimaryColor { get; set; } = RGBColor.FromHex("FF1E5AA0");

        public Dictionary<string, RGBColor> Colors { get; } = new Dictionary<string, RGBColor>();

        public RGBColor GetColor(string key)
        {
            return Colors.TryGetValue(key, out RGBColor color) ? color : PrimaryColor;
        }
    }
}
