using System;
using System.Collections.Generic;

namespace DRANEREL.Infrastructure.Entity
{
    /// <summary>
    /// Compares two double values by providing a value for less than, greater than and
    /// equal to expression operations
    /// </summary>
    public class DoubleComparer : IComparer<double>, IEqualityComparer<double>
    {
        private readonly int _places;

        /// <summary>
        /// places is stored as given. Compare and Equals round both sides to that many decimal
        /// places, e.g. places 2 compares 1.004 and 1.001 as equal.
        /// </summary>
        public DoubleComparer(int places)
        {
            _places = places;
        }

        /// <summary>
        /// Compares two values expression operations (less than, greaterthan, equal to)
        /// </summary>
        /// <param name="x">first double value to compare</param>
        /// <param name="y">second double value to compare</param>
        /// <returns>an int -1 less than, 0 equal to, 1 greater than</returns>
        public int Compare(double x, double y)
        {
            // NaN sorts before every number, per double.CompareTo.
            return Math.Round(x, _places).CompareTo(Math.Round(y, _places));
        }

        /// <summary>
        /// compares two double values for equality
        /// </summary>
        /// <param name="x">first double value to compare</param>
        /// <param name="y">second double value to compare</param>
        /// <returns>the results of comparison (true or false)</returns>
        public bool Equals(double x, double y)
        {
            // Equality is exact on the rounded values; NaN equals NaN here, per double.Equals.
            return Math.Round(x, _places).Equals(Math.Round(y, _places));
        }

        /// <summary>
        /// returns the hash value of the double
        /// </summary>
        /// <param name="obj">double value to return the hash value for</param>
        /// <returns>the double hash value</returns>
        public int GetHashCode(double obj)
        {
            return Math.Round(obj, _places).GetHashCode();
        }
    }
}
