using System.Globalization;

namespace General.Utilities
{
    /// <summary>
    /// Text helpers used by LatNavNet.
    /// </summary>
    public static class Text
    {
        /// <summary>
        /// Capitalizes the first letter of each word, e.g. "upper bakken shale" gives "Upper Bakken
        /// Shale". Words written wholly in capitals are kept as they are.
        /// </summary>
        public static string Titleize(string value)
        {
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(value);
        }
    }
}
