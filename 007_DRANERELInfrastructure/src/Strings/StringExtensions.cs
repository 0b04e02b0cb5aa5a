using System;

namespace DRANEREL.Infrastructure.Strings
{
    public static class StringExtensions
    {
        /// <summary>
        /// Cuts the text to at most maxLength characters.
        /// </summary>
        public static string MaxLength(this string value, int maxLength)
        {
            return value != null && value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }

        /// <summary>
        /// When index falls inside a tag (after an open character whose close comes at or after
        /// index), returns the index just past that close, so nothing is put inside the tag;
        /// otherwise returns index. For "a {Depth} b" with '{' and '}', index 5 gives 9.
        /// </summary>
        public static int InTag(this string value, int index, char open, char close)
        {
            var before = value.Substring(0, Math.Min(index, value.Length));
            var tagStart = before.LastIndexOf(open);
            if (tagStart < 0 || before.LastIndexOf(close) > tagStart)
                return index;
            var tagEnd = value.IndexOf(close, tagStart);
            return tagEnd < 0 ? index : tagEnd + 1;
        }
    }
}
