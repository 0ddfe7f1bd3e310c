/*
 * Gathers general-purpose extension methods: range and null-aware comparisons, reflection lookups,
 * charset-to-encoding mapping, HRESULT decoding from exceptions, and a mutex wait that tolerates
 * abandonment. The `IsType` checks all rely on the private `GetAllTypes`, which builds a type's
 * full set of base types, interfaces and generic definitions. It caches each set in one static
 * dictionary guarded by a lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mime;
using System.Reflection;
using System.Text;
using System.Threading;
using Telerik.TestingFramework.Interop.Win32;

namespace Telerik.TestingFramework.Extensions
{
    public static class GeneralExtensions
    {
        /// <summary>
        /// A random integer from iMinValue (inclusive) up to iMaxValue (exclusive), as Random.Next.
        /// </summary>
        public static int NextInt32(this Random random, int iMinValue, int iMaxValue)
        {
            return random.Next(iMinValue, iMaxValue);
        }

        /// <summary>
        /// Maps a type to every type it can be treated as. It is filled by `GetAllTypes` and shared
        /// by all threads under a lock.
        /// </summary>
        private static readonly Dictionary<Type, HashSet<Type>> s_derivedTypesDictionary = new Dictionary<Type, HashSet<Type>>();

        /// <summary>
        /// Exclusive at both ends: `5.Between(1, 5)` is false, while `InRange` would return true.
        /// </summary>
        public static bool Between<T>(this T me, T lower, T upper) where T : IComparable<T>
        {
            return me.CompareTo(lower) > 0 && me.CompareTo(upper) < 0;
        }

        /// <summary>
        /// Inclusive at both ends, like `InRange`, but compares through `Enum.CompareTo`.
        /// </summary>
        public static bool BetweenEnums(this Enum value, Enum lower, Enum upper)
        {
            return value.CompareTo(lower) >= 0 && ((value.CompareTo(upper) > 0) == false);
        }

        /// <summary>
        /// A null sorts before any value, and two nulls are equal; only two present values reach
        /// `IComparable&lt;T&gt;`.
        /// </summary>
        public static int CompareTo<T>(this T? item1, T? item2) where T : struct, IComparable<T>
        {
            if (item1.HasValue == false && item2.HasValue)
            {
                return -1;
            }
            if (item1.HasValue == false && item2.HasValue == false)
            {
                return 0;
            }
            if (item1.HasValue && item2.HasValue == false)
            {
                return 1;
            }
            return item1.Value.CompareTo(item2.Value);
        }

        /// <summary>
        /// Clamps into [min, max]; for example `12.Constrain(0, 10)` is 10. If min &gt; max, a
        /// value below min returns min, because that test runs first.
        /// </summary>
        public static T Constrain<T>(this T value, T min, T max)
            where T : IComparable<T>
        {
            if (value.CompareTo(min) < 0)
            {
                return min;
            }
            if (value.CompareTo(max) > 0)
            {
                return max;
            }
            return value;
        }

        public static FieldInfo[] GetAllFields(this Type type)
        {
            if (type == null)
            {
                return null;
            }
            // Casting `int.MaxValue` sets every `BindingFlags` bit at once. A null type returns
            // null rather than throwing.
            return type.GetFields((BindingFlags)int.MaxValue);
        }

        public static MethodInfo[] GetAllMethods(this Type type)
        {
            if (type == null)
            {
                return null;
            }
            return type.GetMethods((BindingFlags)int.MaxValue);
        }

        public static PropertyInfo[] GetAllProperties(this Type type)
        {
            if (type == null)
            {
                return null;
            }
            return type.GetProperties((BindingFlags)int.MaxValue);
        }

        /// <summary>
        /// Builds the set once per type, then serves the cached instance, which callers share and
        /// must not change. For an enum, the walk meets `typeof(Enum)` and also adds the underlying
        /// type and, recursively, its set. The nested call takes the same lock again, which `lock`
        /// allows on the same thread.
        /// </summary>
        private static HashSet<Type> GetAllTypes(this Type sourceType)
        {
            lock (s_derivedTypesDictionary)
            {
                HashSet<Type> typeSet = null;
                if (s_derivedTypesDictionary.TryGetValue(sourceType, out typeSet) == false)
                {
                    typeSet = new HashSet<Type>();
                    for (var type = sourceType; type != null; type = type.BaseType)
                    {
                        if (type == typeof(Enum))
                        {
                            var underlyingType = Enum.GetUnderlyingType(sourceType);
                            typeSet.Add(underlyingType);
                            typeSet.AddRange(GetAllTypes(underlyingType));
                        }

                        typeSet.Add(type);
                        if (type.IsGenericType)
                        {
                            typeSet.Add(type.GetGenericTypeDefinition());
                        }
                    }
                    foreach (var inter in sourceType.GetInterfaces())
                    {
                        typeSet.Add(inter);
                        if (inter.IsGenericType)
                        {
                            typeSet.Add(inter.GetGenericTypeDefinition());
                        }
                    }
                    s_derivedTypesDictionary.Add(sourceType, typeSet);
                }
                return typeSet;
            }
        }

        /// <summary>
        /// With a null source there is no runtime type, so the static type `T` is used instead.
        /// </summary>
        public static IEnumerable<Type> GetAllTypes<T>(this T source)
        {
            if (source == null)
            {
                return GetAllTypes(typeof(T));
            }
            else
            {
                return GetAllTypes(source.GetType());
            }
        }

        /// <summary>
        /// A missing content type or charset falls back to ASCII. The common UTF names are matched
        /// case-insensitively, with "utf-16" giving little-endian `Encoding.Unicode`. Any other
        /// name goes through `Encoding.GetEncoding`, which substitutes '?' for unmappable
        /// characters and throws for an unknown charset.
        /// </summary>
        public static Encoding GetEncoding(this ContentType contentType)
        {
            if (contentType == null || contentType.CharSet == null)
            {
                return Encoding.ASCII;
            }
            switch (contentType.CharSet.ToLower())
            {
                case "":
                    return Encoding.ASCII;
                case "utf-8":
                    return Encoding.UTF8;
                case "utf-16":
                    return Encoding.Unicode;
                case "utf-32":
                    return Encoding.UTF32;
                default:
                    return Encoding.GetEncoding(contentType.CharSet, new EncoderReplacementFallback("?"), new DecoderReplacementFallback("?"));
            }
        }

        /// <summary>
        /// Uses the default equality comparer, so null may be matched. Scan order does not change
        /// the result.
        /// </summary>
        public static bool In<T>(this T value, params T[] matchSetArray)
        {
            Func<T, T, bool> fnEquals = EqualityComparer<T>.Default.Equals;

            for (int i = matchSetArray.Length - 1; i >= 0; i--)
                if (fnEquals(value, matchSetArray[i]))
                    return true;

            return false;
        }

        public static bool InRange<T>(this T value, T lower, T upper)
            where T : IComparable<T>
        {
            return value.CompareTo(lower) >= 0 && (value.CompareTo(upper) > 0) == false;
        }

        public static bool IsNullOrEmpty(this Stream stream)
        {
            return ((stream == null) || (stream.Length == 0));
        }

        /// <summary>
        /// True only when the exception's HRESULT is a Win32 one carrying `ERROR_NO_DATA`.
        /// </summary>
        public static bool IsPipeBroken(this IOException ex)
        {
            Win32ErrorCode winError = Win32ErrorCode.ERROR_SUCCESS;
            return ex.TryGetWin32ErrorCode(out winError) && (winError == Win32ErrorCode.ERROR_NO_DATA);
        }

        /// <summary>
        /// Because the set holds bases, interfaces and open generic definitions, `new
        /// List&lt;int&gt;().IsType(typeof(IEnumerable&lt;&gt;))` is true.
        /// </summary>
        public static bool IsType(this object source, Type type)
        {
            return GetAllTypes(source.GetType()).Contains(type);
        }

        public static bool IsType<TComparison>(this object source)
        {
            return GetAllTypes(source.GetType()).Contains(typeof(TComparison));
        }

        public static bool IsType(this Type type, Type testType)
        {
            return GetAllTypes(type).Contains(testType);
        }

        public static bool IsType<TComparison>(this Type type)
        {
            return GetAllTypes(type).Contains(typeof(TComparison));
        }

        /// <summary>
        /// Lists days, hours, minutes and whole seconds, leaving out zero parts; fractions of a
        /// second are dropped. For example, 1 day, 2 hours and 5.7 seconds gives "1 day 2 hours 5
        /// seconds". Anything under one second, negative spans included, gives "0 seconds".
        /// </summary>
        public static string ToLongString(this TimeSpan timeSpan)
        {
            var strings = new List<string>();
            if (timeSpan.TotalSeconds < 1)
                return "0 seconds";
            var ts = timeSpan;

            var ddays = ts.Days;
            ts -= TimeSpan.FromDays(ddays);
            if (ddays == 1)
            {
                strings.Add("1 day");
            }
            else if (ddays > 0)
            {
                strings.AddFormat("{0} days", ddays);
            }

            var hours = ts.Hours;
            ts -= TimeSpan.FromHours(hours);
            if (hours == 1)
            {
                strings.Add("1 hour");
            }
            else if (hours > 0)
            {
                strings.AddFormat("{0} hours", hours);
            }

            var minutes = ts.Minutes;
            ts -= TimeSpan.FromMinutes(minutes);
            if (minutes == 1)
            {
                strings.Add("1 minute");
            }
            else if (minutes > 0)
            {
                strings.AddFormat("{0} minutes", minutes);
            }

            var seconds = ts.Seconds;
            ts -= TimeSpan.FromSeconds(seconds);
            if (seconds == 1)
            {
                strings.Add("1 second");
            }
            else if (seconds > 0)
            {
                strings.AddFormat("{0} seconds", seconds);
            }

            return strings.Join(" ");
        }

        public static T? ToNullable<T>(this T value) where T : struct
        {
            return new T?(value);
        }

        #region "Automatic-assemblies"
        /// <summary>
        /// Looked up once when the class initializes; `First` throws if no property with that name
        /// exists.
        /// </summary>
        private static PropertyInfo s_Exception_HResult_PropertyInfo = typeof(Exception).GetAllProperties().First(p => p.Name == "HResult");

        public static HRESULT GetHResultByReflection(this Exception ex)
        {
            // The value arrives as a signed int. Casting through uint keeps its bit pattern, so a
            // negative failure code becomes the matching HRESULT.
            return (HRESULT)(uint)(int)s_Exception_HResult_PropertyInfo.GetValue(ex, null);
        }

        public static bool TryGetWin32ErrorCode(this Exception ex, out Win32ErrorCode errorCode)
        {
            HRESULT result = ex.GetHResultByReflection();
            // Only Win32-facility HRESULTs carry a Win32 error in their low code bits; anything
            // else reports `ERROR_SUCCESS` and false.
            if (result.HRESULT_FACILITY() == HResultFacility.FACILITY_WIN32)
            {
                errorCode = (Win32ErrorCode)result.HRESULT_CODE();
                return true;
            }
            else
            {
                errorCode = Win32ErrorCode.ERROR_SUCCESS;
                return false;
            }
        }
        #endregion

        public static bool WaitOneTrapAbandonment(this Mutex mutex, int millisecondsTimeout)
        {
            bool acquired = false;
            try
            {
                acquired = mutex.WaitOne(millisecondsTimeout);
            }
            catch (AbandonedMutexException)
            {
                // An `AbandonedMutexException` still hands ownership to this thread, so it counts
                // as acquired, and the caller must release the mutex.
                acquired = true;
            }
            return acquired;
        }
    } // class: GeneralExtensions
} // namespaces
