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

        public static IEnumerable<T> Append<T>(this IEnumerable<T> first, IEnumerable<T> second)
        {
            return first.Concat(second);
        }

        public static void ForEach<T>(this IEnumerable<T> source, System.Action<T> action)
        {
            foreach (T item in source.ToList())
            {
                action(item);
            }
        }

        public static void RemoveAll(this IList list, System.Func<object, bool> match)
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (match(list[i]))
                {
                    list.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// The items after the first one that matches; none when nothing matches.
        /// </summary>
        public static IEnumerable<T> TakeAfter<T>(this IEnumerable<T> source, System.Func<T, bool> match)
        {
            return source.SkipWhile(item => !match(item)).Skip(1);
        }

        /// <summary>
        /// The items up to the given one, itself included; all of them when it is not there.
        /// </summary>
        public static IEnumerable<T> TakeTo<T>(this IEnumerable<T> source, T last)
        {
            foreach (T item in source)
            {
                yield return item;
                if (Equals(item, last))
                {
                    yield break;
                }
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

    internal static class PointExtensions
    {
        /// <summary>
        /// The point moved by the other point's coordinates.
        /// </summary>
        public static System.Windows.Point Offset(this System.Windows.Point point, System.Windows.Point offset)
        {
            return new System.Windows.Point(point.X + offset.X, point.Y + offset.Y);
        }

        /// <summary>
        /// The point moved by the size's width and height.
        /// </summary>
        public static System.Windows.Point Offset(this System.Windows.Point point, System.Windows.Size offset)
        {
            return new System.Windows.Point(point.X + offset.Width, point.Y + offset.Height);
        }
    }
}
