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
        /// is created once per call, so a second enumeration of the same result skips every key
        /// seen in the first.
        /// </summary>
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>
        (this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            HashSet<TKey> seenKeys = new HashSet<TKey>();
            return source.Where(element => seenKeys.Add(keySelector(element)));
        }
    }
}
