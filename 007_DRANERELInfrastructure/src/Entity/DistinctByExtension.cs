using System;
using System.Collections.Generic;
using System.Linq;

namespace DRANEREL.Infrastructure.Entity
{
    /// <summary>
    /// Extension methods that filter a sequence by a key taken from each element.
    /// </summary>
    public static class DistinctByExtension
    {
        /// <summary>
        /// Keeps the first element for each key, in source order. Filtering is lazy and the key set
        /// is created once per enumeration, so every enumeration of the same result yields the
        /// same elements.
        /// </summary>
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>
        (this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            HashSet<TKey> seenKeys = new HashSet<TKey>();
            foreach (TSource element in source)
                if (seenKeys.Add(keySelector(element)))
                    yield return element;
        }
    }
}
