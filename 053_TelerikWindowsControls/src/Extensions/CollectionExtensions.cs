using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Collection helpers of the schedule view.
    /// </summary>
    internal static class CollectionExtensions
    {
        public static void AddRange(this IList list, IEnumerable items)
        {
            foreach (object item in items.Cast<object>().ToList())
            {
                list.Add(item);
            }
        }

        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items.ToList())
            {
                collection.Add(item);
            }
        }

        public static IEnumerable<T> ToEnumerable<T>(this T item)
        {
            return new[] { item };
        }

        /// <summary>
        /// Whether both hold the same items as often, in any order.
        /// </summary>
        public static bool HaveSameElements<T>(this IEnumerable<T> source, IEnumerable<T> other)
        {
            var left = source.ToList();
            var right = other.ToList();
            return left.Count == right.Count && !left.Except(right).Any() && left.GroupBy(i => i).All(g => right.Count(r => Equals(r, g.Key)) == g.Count());
        }

        /// <summary>
        /// Whether both hold the same distinct items.
        /// </summary>
        public static bool HaveSameElementsAsSet<T>(this IEnumerable<T> source, IEnumerable<T> other)
        {
            return other != null && new HashSet<T>(source).SetEquals(other);
        }

        /// <summary>
        /// The items from one of the two given items to the other, both included, in list order.
        /// </summary>
        public static IEnumerable<T> TakeBetween<T>(this IList<T> list, T first, T second)
        {
            int a = list.IndexOf(first);
            int b = list.IndexOf(second);
            if (a < 0 || b < 0)
            {
                return Enumerable.Empty<T>();
            }

            return list.Skip(System.Math.Min(a, b)).Take(System.Math.Abs(a - b) + 1);
        }
    }
}
