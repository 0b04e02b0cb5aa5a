using System;
using System.Collections.Generic;
using System.Linq;

namespace DRANEREL.Infrastructure.Collections
{
    /// <summary>
    /// Extension methods on sequences and lists.
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>
        /// The smallest selected value, or defaultValue when the sequence is empty.
        /// </summary>
        public static double MinOr<T>(this IEnumerable<T> source, Func<T, double> selector, double defaultValue = 0)
        {
            var values = source.Select(selector).ToList();
            return values.Any() ? values.Min() : defaultValue;
        }

        /// <summary>
        /// The largest selected value, or defaultValue when the sequence is empty.
        /// </summary>
        public static double MaxOr<T>(this IEnumerable<T> source, Func<T, double> selector, double defaultValue = 0)
        {
            var values = source.Select(selector).ToList();
            return values.Any() ? values.Max() : defaultValue;
        }

        public static bool IsEmpty<T>(this IEnumerable<T> source)
        {
            return !source.Any();
        }

        /// <summary>
        /// Exchanges the items at the two indexes; equal indexes leave the list as it is.
        /// </summary>
        public static void Swap<T>(this IList<T> list, int firstIndex, int secondIndex)
        {
            var item = list[firstIndex];
            list[firstIndex] = list[secondIndex];
            list[secondIndex] = item;
        }
    }
}
