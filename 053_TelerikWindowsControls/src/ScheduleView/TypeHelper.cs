using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Reflection helpers of the data connection: item types of sequences, nullable types and
    /// property paths ("Owner.Name", "Items[2].Name", "[key]").
    /// </summary>
    internal static class TypeHelper
    {
        internal static bool IsEnumerableType(Type type)
        {
            return FindGenericEnumerable(type) != null;
        }

        internal static Type GetEnumerableItemType(Type type)
        {
            Type enumerable = FindGenericEnumerable(type);
            return enumerable != null ? enumerable.GetGenericArguments()[0] : null;
        }

        internal static Type GetNonNullableType(Type type)
        {
            return Nullable.GetUnderlyingType(type) ?? type;
        }

        /// <summary>
        /// The steps of a path: names split at dots, an index in brackets as a step of its own.
        /// </summary>
        internal static List<string> SplitPropertyPath(string propertyPath)
        {
            var parts = new List<string>();
            foreach (string segment in propertyPath.Split('.'))
            {
                int bracket = segment.IndexOf('[');
                if (bracket > 0)
                {
                    parts.Add(segment.Substring(0, bracket));
                    parts.Add(segment.Substring(bracket));
                }
                else if (segment.Length > 0)
                {
                    parts.Add(segment);
                }
            }

            return parts;
        }

        /// <summary>
        /// The property of that name, or for "[a,b]" the indexer with as many parameters, with the
        /// index values converted to its parameter types; null when there is none.
        /// </summary>
        internal static PropertyInfo GetPropertyOrIndexer(Type type, string propertyPath, out object[] index)
        {
            index = null;
            if (!propertyPath.StartsWith("[", StringComparison.Ordinal))
            {
                return type.GetProperty(propertyPath);
            }

            string[] arguments = propertyPath.Trim('[', ']').Split(',');
            foreach (PropertyInfo indexer in type.GetProperties().Where(p => p.GetIndexParameters().Length == arguments.Length))
            {
                ParameterInfo[] parameters = indexer.GetIndexParameters();
                try
                {
                    index = parameters.Select((p, i) => Convert.ChangeType(arguments[i].Trim(), GetNonNullableType(p.ParameterType), CultureInfo.InvariantCulture)).ToArray();
                    return indexer;
                }
                catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
                {
                }
            }

            index = null;
            return null;
        }

        private static Type FindGenericEnumerable(Type type)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>))
            {
                return type;
            }

            return type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
        }
    }
}
