/*
 * Collection helpers that treat a null source as empty instead of throwing, several of which also
 * drop null elements. The ranged ToArray clips the requested range through GetMaxLength, and
 * GetChunks splits a sequence into pieces of a fixed size.
 */
using QuareVel.Extensions.Contracts.Model;
using QuareVel.Extensions.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.Extensions.Services
{
    /// <summary>
    /// Provides extensions for handling enumerables in a secure way.
    /// </summary>
    internal class EnumerableExtensionsService : IEnumerableExtensionsService
    {
        public IEnumerable<T> EmptyIfNull<T>(IEnumerable<T> source)
        {
            return source ?? Enumerable.Empty<T>();
        }

        /// <summary>
        /// Always returns a new list, empty for a null source, holding the non-null elements in
        /// source order.
        /// </summary>
        public List<T> ToNotNullList<T>(IEnumerable<T> source) where T : class
        {
            var result = new List<T>();
            if (source is null)
            {
                return result;
            }

            foreach (T element in source)
            {
                if (element is not null)
                {
                    result.Add(element);
                }
            }

            return result;
        }

        /// <summary>
        /// Nulls are dropped as in ToNotNullList; for value types no element is null, so every
        /// element is kept.
        /// </summary>
        public T[] ToArray<T>(IEnumerable<T> source)
        {
            var result = new List<T>();
            if (source is null)
            {
                return [];
            }

            foreach (T element in source)
            {
                if (element is not null)
                {
                    result.Add(element);
                }
            }

            return [.. result];
        }

        public T[] ToArray<T>(IEnumerable<T> source, int start, int length)
        {
            // The source is enumerated once into an array, so the indexing below does not
            // enumerate it again.
            var elementsArray = source?.ToArray() ?? [];
            var count = elementsArray.Length;

            if (count == 0)
            {
                return [];
            }

            // The copy is clipped to the data: with 10 elements and length 5, start 2 copies 5,
            // start 8 copies 2, and start 12 copies none.
            long maxLength = GetMaxLength(count, start, length);

            // There is something to copy
            var target = new T[maxLength];
            for (int i = 0; i < maxLength; i++)
            {
                target[i] = elementsArray[start + i];
            }

            return target;
        }

        /// <summary>
        /// Lazy form of ToNotNullList: nothing is read until the result is enumerated.
        /// </summary>
        public IEnumerable<T> ToItemNotNull<T>(IEnumerable<T> source) where T : class
        {
            if (source is null)
            {
                yield break;
            }

            foreach (T element in source)
            {
                if (element is not null)
                {
                    yield return element;
                }
            }
        }

        public CustomObjectEqualityComparer<T> CreateComparerForElements<T>(IEnumerable<T> enumerable, Func<T,T,bool> predicate)
        {
            return new CustomObjectEqualityComparer<T>(predicate);
        }

        /// <summary>
        /// A null comparer gives the default equality comparer; duplicates collapse into one entry.
        /// </summary>
        public HashSet<T> ToHashSet<T>(IEnumerable<T> source, IEqualityComparer<T> comparer = null)
        {
            if (source is null)
            {
                return new HashSet<T>();
            }

            return new HashSet<T>(source, comparer);
        }

        public IEnumerable<IEnumerable<T>> GetChunks<T>(IEnumerable<T> elements, int size)
        {
            // A null source yields one empty chunk, and the loop below then ends at once because
            // the list is null; a size of zero or less also yields one empty chunk.
            if (elements is null)
            {
                yield return new List<T>();
            }

            if (size <= 0)
            {
                yield return new List<T>();
                yield break;
            }

            var elementsList = elements?.ToList();
            // Each pass yields the first size elements and keeps the rest, so 5 elements with size
            // 2 give chunks of 2, 2 and 1.
            while (elementsList?.Any() == true)
            {
                yield return elementsList.Take(size);
                elementsList = elementsList.Skip(size).ToList();
            }
        }

        /// <summary>
        /// Gets the maximum length of the data.
        /// </summary>
        /// <param name="rawDataLength">Length of the raw data.</param>
        /// <param name="copyStart">The copy starts position.</param>
        /// <param name="copyLength">Length of the copy.</param>
        private static long GetMaxLength(long rawDataLength, long copyStart, long copyLength)
        {
            var maxLength = 0L;
            // When the range ends before the data does, the requested length is used; otherwise it
            // is the count left after copyStart, or 0 if copyStart is at or past the end.
            if (copyStart + copyLength < rawDataLength)
            {
                maxLength = copyLength;
            }
            else if (copyStart < rawDataLength)
            {
                maxLength = rawDataLength - copyStart;
            }

            return maxLength;
        }
    }
}
