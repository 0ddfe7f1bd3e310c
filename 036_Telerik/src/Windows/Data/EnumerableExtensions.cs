using System;
using System.Collections;
using System.Reflection;

namespace Telerik.Windows.Data
{
    internal static class EnumerableExtensions
    {
        /// <summary>
        /// The position of the item in the sequence; -1 when it is not there.
        /// </summary>
        internal static int IndexOf(this IEnumerable source, object item)
        {
            int index = 0;
            foreach (object element in source)
            {
                if (object.Equals(element, item))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }

        internal static int Count(this IEnumerable source)
        {
            if (source == null)
            {
                return 0;
            }

            ICollection collection = source as ICollection;
            if (collection != null)
            {
                return collection.Count;
            }

            int count = 0;
            foreach (object item in source)
            {
                count++;
            }

            return count;
        }

        internal static bool Any(this IEnumerable source, Func<object, bool> predicate)
        {
            foreach (object item in source)
            {
                if (predicate(item))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The element at the index; ArgumentOutOfRangeException past the end.
        /// </summary>
        internal static object ElementAt(this IEnumerable source, int index)
        {
            int position = 0;
            foreach (object item in source)
            {
                if (position++ == index)
                {
                    return item;
                }
            }

            throw new ArgumentOutOfRangeException("index");
        }

        internal static bool IsNotEmpty(this IEnumerable source)
        {
            object first;
            return source.TryGetFirstElement(out first);
        }

        internal static bool TryGetFirstElement(this IEnumerable source, out object first)
        {
            first = null;
            IEnumerator enumerator = source.GetEnumerator();
            try
            {
                if (enumerator.MoveNext())
                {
                    first = enumerator.Current;
                    return true;
                }
                return false;
            }
            finally
            {
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Unboxes a stored value to T: null and DBNull give default(T).
    /// </summary>
    internal static class UnboxT<T>
    {
        internal static T Unbox(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return default(T);
            }
            return (T)value;
        }
    }

    internal static class FuncExtensions
    {
        internal static readonly MethodInfo ToUntypedFuncMethod = typeof(FuncExtensions).GetMethod("ToUntypedFunc", BindingFlags.NonPublic | BindingFlags.Static);

        internal static Func<object, object> ToUntypedFunc<T, TResult>(Func<T, TResult> func)
        {
            return item => func((T)item);
        }
    }
}
