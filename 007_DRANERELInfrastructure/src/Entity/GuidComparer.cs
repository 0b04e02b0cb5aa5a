using System;
using System.Collections.Generic;

namespace DRANEREL.Infrastructure.Entity
{
    /// <summary>
    /// Compares two Guid values by providing a value for less than, greater than and
    /// equal to expression operations
    /// </summary>
    public class GuidComparer : IComparer<Guid>, IEqualityComparer<Guid>
    {
        /// <summary>
        /// Compares two values expression operations (less than, greaterthan, equal to)
        /// </summary>
        /// <param name="x">first guid value to compare</param>
        /// <param name="y">second guid value to compare</param>
        /// <returns>an int -1 less than, 0 equal to, 1 greater than</returns>
        public int Compare(Guid x, Guid y)
        {
            // Follows Guid.CompareTo's field-by-field order, which is not the order SQL Server
            // sorts uniqueidentifier values, so in-memory and database sorts of the same ids can
            // differ.
            return x.CompareTo(y);
        }

        /// <summary>
        /// compares two guid values for equality
        /// </summary>
        /// <param name="x">first guid value to compare</param>
        /// <param name="y">second guid value to compare</param>
        /// <returns>the results of comparison (true or false)</returns>
        public bool Equals(Guid x, Guid y)
        {
            // Equality and hash match Guid's own, so one instance suits both sorted and hashed
            // collections.
            return x.Equals(y);
        }

        /// <summary>
        /// returns the hash value of the guid
        /// </summary>
        /// <param name="obj">guid value to return the hash value for</param>
        /// <returns>the guid hash value</returns>
        public int GetHashCode(Guid obj)
        {
            return obj.GetHashCode();
        }
    }
}
