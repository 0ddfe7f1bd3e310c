/*
 * Helpers that add a sequence's items into a hash set, or turn a sequence into one.
 */
using System.Collections.Generic;
namespace ArtOfTest.Common.Extensions
{
    public static class CollectionExtensions
    {
        public static void AddRange<T>(this HashSet<T> destination, IEnumerable<T> source)
        {
            foreach (var i in source)
                destination.Add(i);
        }

        public static HashSet<T> ToHashSet<T> (this IEnumerable<T> source)
        {
            // A HashSet input is returned as the same object, not copied, so later changes show in
            // both.
            if (source is System.Collections.Generic.HashSet<T>)
                return source as HashSet<T>;

            return new HashSet<T>(source);
        }
    }
}
