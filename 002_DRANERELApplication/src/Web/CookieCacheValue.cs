/*
 * Pairs a cached value with a timestamp stored as a long.
 */
using System;

namespace DRANEREL.Application.Web
{
    [Serializable]
    public class CookieCacheValue<T>
    {
        public T Value { get; set; }

        public long DateTime { get; set; }
    }
}
