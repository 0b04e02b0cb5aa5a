using System;
using System.Collections.Generic;

namespace DRANEREL.Infrastructure.Entity
{
    /// <summary>
    /// Compares two elements based on a key projection
    /// </summary>
    /// <example>
    ///     MyData.Orderby(p=> p.key, new ProjectionComparer(o=> o.value));
    /// </example>
    /// <typeparam name="TElement">The type of the element.</typeparam>
    /// <typeparam name="TKey">The type of the key.</typeparam>
    public class ProjectionComparer<TElement, TKey> : IComparer<TElement>, IEqualityComparer<TElement>
    {
        private readonly Func<TElement, TKey> _keySelector;
        private readonly IComparer<TKey> _comparer;

        public ProjectionComparer(Func<TElement, TKey> keySelector, IComparer<TKey> comparer = null)
        {
            _keySelector = keySelector;
            _comparer = comparer ?? Comparer<TKey>.Default;
        }

        /// <summary>
        /// The selector runs on both arguments on every call and keys are not cached, so a costly
        /// selector is paid for at each sort comparison.
        /// </summary>
        public int Compare(TElement x, TElement y)
        {
            TKey xProjection = _keySelector(x);
            TKey yProjection = _keySelector(y);
            return _comparer.Compare(xProjection, yProjection);
        }

        /// <summary>
        /// Equality and hashing always use the key type's default equality, never the comparer
        /// passed in, so a custom comparer changes only Compare.
        /// </summary>
        public bool Equals(TElement x, TElement y)
        {
            return EqualityComparer<TKey>.Default.Equals(_keySelector(x), _keySelector(y));
        }

        public int GetHashCode(TElement obj)
        {
            TKey projection = _keySelector(obj);
            // Null keys hash to 0 and are equal to each other.
            return projection == null ? 0 : projection.GetHashCode();
        }
    }
}
