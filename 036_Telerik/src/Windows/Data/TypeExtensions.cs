using System;
using System.Dynamic;
using System.Linq;
using System.Reflection;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// Type checks that the item-property and expression code of the data layer asks for.
    /// </summary>
    internal static class TypeExtensions
    {
        internal static bool IsCompatibleWith(this Type source, Type target)
        {
            return source != null && target != null && target.IsAssignableFrom(source);
        }

        internal static bool IsNullableType(this Type type)
        {
            return type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>);
        }

        internal static Type GetNonNullableType(this Type type)
        {
            return IsNullableType(type) ? type.GetGenericArguments()[0] : type;
        }

        internal static bool IsNumericType(this Type type)
        {
            switch (Type.GetTypeCode(type.GetNonNullableType()))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        internal static string GetTypeName(this Type type)
        {
            Type baseType = type.GetNonNullableType();
            return IsNullableType(type) ? baseType.Name + "?" : baseType.Name;
        }

        internal static bool IsDynamicMetaObjectProvider(this Type type)
        {
            return typeof(IDynamicMetaObjectProvider).IsAssignableFrom(type);
        }

        /// <summary>
        /// Items of the type are dynamic objects (their members are not known from the type).
        /// </summary>
        internal static bool IsDynamic(this Type type)
        {
            return type.IsDynamicMetaObjectProvider();
        }

        /// <summary>
        /// Checked by name, so the check also runs where the framework lacks the interface (Mono).
        /// </summary>
        internal static bool IsCustomTypeProvider(this Type type)
        {
            return type.GetInterfaces().Any(i => i.FullName == "System.Reflection.ICustomTypeProvider");
        }

        /// <summary>
        /// The item type of a sequence: the T of the first IEnumerable&lt;T&gt; it implements, else object.
        /// </summary>
        internal static Type GetItemType(this Type sequenceType)
        {
            if (sequenceType.IsArray)
            {
                return sequenceType.GetElementType();
            }

            Type enumerable = sequenceType.IsGenericType && sequenceType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>)
                ? sequenceType
                : sequenceType.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>));
            return enumerable != null ? enumerable.GetGenericArguments()[0] : typeof(object);
        }
    }
}
