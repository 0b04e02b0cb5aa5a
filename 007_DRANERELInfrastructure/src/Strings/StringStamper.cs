using System;
using System.Text.RegularExpressions;

namespace DRANEREL.Infrastructure.Strings
{
    /// <summary>
    /// Fills {Name} placeholders in a text with the values of the same-named properties of a data
    /// object, e.g. "{WellNameNumber} report" with a WellOutput.
    /// </summary>
    public class StringStamper
    {
        private static readonly Regex Placeholder = new Regex(@"\{(\w+)\}");
        private readonly object _data;

        public StringStamper(object data)
        {
            _data = data;
        }

        /// <summary>
        /// A placeholder that names no property of the data is left as it is; a property whose
        /// value is null gives an empty string. A null text is returned as null.
        /// </summary>
        public string Stamp(string text)
        {
            if (text == null)
                return null;

            return Placeholder.Replace(text, match =>
            {
                var property = _data?.GetType().GetProperty(match.Groups[1].Value);
                return property == null ? match.Value : Convert.ToString(property.GetValue(_data));
            });
        }
    }
}
