/*
 * Provides extension methods that build, join, convert and filter sequences of strings. Several
 * converters, such as `ToStrings`, `ToIntegers` and `WithoutWhiteSpace`, are lazy iterators, so
 * they run only when enumerated and run again on each enumeration. `Join` buffers its input once
 * to presize its output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Telerik.TestingFramework.Extensions
{
    public static partial class StringExtensions
    {
        /// <summary>
        /// Stores the item's `ToString` text; a null item throws at that call.
        /// </summary>
        public static void Add(this IList<string> source, object objNewItem)
        {
            source.Add(objNewItem.ToString());
        }
        public static void AddFormat(this IList<string> source, string strFormat, params object[] aobjParams)
        {
            source.Add(string.Format(strFormat, aobjParams));
        }

        public static IEnumerable<string> DistinctNoCase(this IEnumerable<string> source)
        {
            // Compares by the lowercased form of each string, which lowercases every element.
            return source.Distinct(str => str.ToLower()); // performance-penalizing, use only if needed
        }

        /// <summary>
        /// A null separator means none. Arrays go straight to `string.Join`; other sequences are
        /// buffered so the builder can be sized exactly. For example, ["a", "bc"] with ", " gives 3
        /// + 1 × 2 = 5 characters, "a, bc".
        /// </summary>
        public static string Join(this IEnumerable<string> enumerableInputStrings, string strSeparator = null)
        {
            if (strSeparator == null)
                strSeparator = string.Empty;

            var strings = enumerableInputStrings as string[];
            if (strings != null)
                return string.Join(strSeparator, strings);

            var enumStringList = new Queue<string>();
            var iTotalLength = 0;

            foreach (var strOInputString in enumerableInputStrings)
            {
                enumStringList.Enqueue(strOInputString);
                iTotalLength += strOInputString.Length;
            }

            if (enumStringList.Count == 0)
                return string.Empty;

            iTotalLength += (enumStringList.Count - 1) * strSeparator.Length;
            var builder = new StringBuilder(iTotalLength);
            var fFirst = true;

            foreach (var strOutputString in enumStringList)
            {
                if (fFirst)
                {
                    fFirst = false;
                }
                else
                {
                    builder.Append(strSeparator);
                }

                builder.Append(strOutputString);
            }

            return builder.ToString();
        }

        public static bool StartsWithAny(this string strTarget, params string[] strings)
        {
            // A null or empty target, or no prefixes at all, returns false. Each `StartsWith`
            // check is culture-sensitive.
            if (!string.IsNullOrEmpty(strTarget) && strings != null && strings.Length > 0)
            {
                for (int i = 0; i < strings.Length; i++)
                {
                    if (strTarget.StartsWith(strings[i]))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The end index is inclusive: `"abcdef".SubstringToIndex(1, 3)` is "bcd". An end of -1 or
        /// past the end reads to the end, and a start at or past the length gives "".
        /// </summary>
        public static string SubstringToIndex(this string strTarget, int iStartIndex, int iEndIndex = -1)
        {
            if (iStartIndex >= strTarget.Length)
            {
                return string.Empty;
            }

            if (iEndIndex == -1 || iEndIndex >= strTarget.Length)
            {
                return strTarget.Substring(iStartIndex, strTarget.Length - iStartIndex);
            }
            
            return strTarget.Substring(iStartIndex, iEndIndex - iStartIndex + 1);
        }

        public static IEnumerable<int> ToIntegers(this IEnumerable<string> source)
        {
            foreach (var strCandidate in source)
            {
                var iValue = 0;
                // Strings that do not parse are skipped, so the output can be shorter than the
                // input.
                if (int.TryParse(strCandidate, out iValue))
                {
                    yield return iValue;
                }
            }
        }

        public static Queue<string> ToQueue(this IEnumerable<string> source)
        {
            return new Queue<string>(source);
        }

        public static StringBuilder ToStringBuilder(this IEnumerable<string> source)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in source)
            {
                sb.Append(item);
            }
            return sb;
        }

        /// <summary>
        /// A null element yields null instead of throwing, so the output stays aligned with the
        /// input.
        /// </summary>
        public static IEnumerable<string> ToStrings(this System.Collections.IEnumerable source)
        {
            foreach (var item in source)
            {
                if (item == null)
                {
                    yield return null;
                }
                else
                {
                    yield return item.ToString();
                }
            }
        }

        public static IEnumerable<string> ToStrings<Tinput>(this IEnumerable<Tinput> source)
        {
            foreach (var item in source)
            {
                if (item == null)
                {
                    yield return null;
                }
                else
                {
                    yield return item.ToString();
                }
            }
        }
        /// <summary>
        /// `func` runs only on non-null items, and nulls pass through as null.
        /// </summary>
        public static IEnumerable<string> ToStrings<Tinput, Toutput>(this IEnumerable<Tinput> source, Func<Tinput, Toutput> func)
        {
            foreach (var item in source)
            {
                if (item == null)
                {
                    yield return null;
                }
                else
                {
                    yield return func(item).ToString();
                }
            }
        }

        /// <summary>
        /// Yields trimmed values and drops null, empty and whitespace-only items.
        /// </summary>
        public static IEnumerable<string> WithoutWhiteSpace(this IEnumerable<string> source)
        {
            foreach (var item in source)
            {
                if (item != null)
                {
                    var trimmedItem = item.Trim();
                    if (trimmedItem != string.Empty)
                    {
                        yield return trimmedItem;
                    }
                }
            }
        }
    } // class: StringExtensions
} // namespace
