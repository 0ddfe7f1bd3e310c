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
