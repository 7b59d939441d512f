/*
 * Removes duplicates from a sequence by comparing a key taken from each element instead of the
 * elements themselves. DistinctBy wraps the key selector in a comparer made by By and hands it to
 * Enumerable.Distinct, which keeps the first element seen for each key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelriTra.Core.Extensions
{
    public static class DistinctByExtention
    {
        public static IEnumerable<T> DistinctBy<T, TIdentity>
        (this IEnumerable<T> source, Func<T, TIdentity> identitySelector)
        {
            return source.Distinct(By(identitySelector));
        }

        public static IEqualityComparer<TSource> By<TSource, TIdentity>
            (Func<TSource, TIdentity> identitySelector)
        {
            return new DelegateComparer<TSource, TIdentity>(identitySelector);
        }

        private class DelegateComparer<T, TIdentity> : IEqualityComparer<T>
        {
            private readonly Func<T, TIdentity> identitySelector;

            public DelegateComparer(Func<T, TIdentity> identitySelector)
            {
                this.identitySelector = identitySelector;
            }

            public bool Equals(T x, T y)
            {
                // This resolves to the static object.Equals, so two null keys count as equal and a
                // null key never equals a non-null one.
                return Equals(identitySelector(x), identitySelector(y));
            }

            public int GetHashCode(T obj)
            {
                var identity = identitySelector(obj);
                // Null keys all hash to 0, which matches Equals treating them as equal.
                return identity == null ? 0 : identity.GetHashCode();
            }
        }
    }
}
