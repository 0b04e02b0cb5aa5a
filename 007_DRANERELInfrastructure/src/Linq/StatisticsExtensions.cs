using System;
using System.Collections.Generic;
using System.Linq;

namespace DRANEREL.Infrastructure.Linq
{
    /// <summary>
    /// Statistics over the values selected from a sequence.
    /// </summary>
    public static class StatisticsExtensions
    {
        /// <summary>
        /// Population standard deviation (divides by n, not n - 1). An empty sequence throws, as
        /// Average does.
        /// </summary>
        public static double StdDevP<T>(this IEnumerable<T> source, Func<T, double> selector)
        {
            var values = source.Select(selector).ToList();
            var mean = values.Average();
            return Math.Sqrt(values.Sum(v => (v - mean) * (v - mean)) / values.Count);
        }
    }
}
