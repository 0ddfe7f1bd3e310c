/*
 * Adds single-string helpers: case-optional containment, SQL-style `Like` matching, `Left` and
 * `Right` with negative lengths, null-safe `Split` overloads, conversion to a base given by a
 * digit set, and trimming to empty or to null. The overloads that accept null return an empty
 * result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Telerik.TestingFramework.Extensions
{
    public static partial class StringExtensions
    {
        public static bool Contains(this string strInput, string strTest, bool bIgnoreCase)
        {
            // Case-insensitive matching uses the current culture's rules, so results can vary with
            // the thread culture.
            return bIgnoreCase
                        ? -1 != strInput.IndexOf(strTest, StringComparison.CurrentCultureIgnoreCase) // not-culture-safe
                        : strInput.Contains(strTest);
        }
        
        public static string FormatWith(this string strInput, params object[] aobjParams)
        {
            return string.Format(strInput, aobjParams);
        }

        public static bool IsAlphaNumeric(this string strTest)
        {
            foreach (var c in strTest)
                if (!char.IsLetterOrDigit(c))
                    return false;

            return true;
        }

        public static bool IsNullOrEmpty(this string strTest)
        {
            return string.IsNullOrEmpty(strTest);
        }

        public static bool IsNullOrEmptyOr(this string strTest, params string[] astrParams)
        {
            // True for null or "", or when the string equals one of the given values exactly.
            return string.IsNullOrEmpty(strTest) || strTest.In(astrParams);
        }

        private static Regex s_WhitespaceRegex = new Regex(@"^\s*$", RegexOptions.Compiled);
        
        public static bool IsNullOrWhiteSpace(this string strTest)
        {
            // The pattern `^\s*$` also accepts strings made only of whitespace characters.
            return (strTest == null) || (strTest == string.Empty) || s_WhitespaceRegex.Match(strTest).Success;
        }

        /// <summary>
        /// Translates a SQL-LIKE pattern into an anchored regex. Escaping comes first so other
        /// characters match literally; then '%' becomes a lazy any-run, '_' becomes any single
        /// character, and escaped '[', '[^' and ']' are restored as character classes. For example,
        /// "file[0-9]%" becomes `^file[0-9].*?$`.
        /// </summary>
        public static bool Like(this string strInput, string strPattern)
        {
            strPattern = Regex.Escape(strPattern);
            strPattern = strPattern.Replace(@"%", ".*?").Replace("_", ".");
            strPattern = strPattern.Replace(@"\[\^", "[^").Replace(@"\[", "[").Replace(@"\]", "]");
            strPattern = "^" + strPattern + "$";

            return Regex.IsMatch(strInput, strPattern);
        }

        /// <summary>
        /// A positive length takes that many leading characters, and a length past the end returns
        /// the whole string. A negative length drops that many from the end: `"hello".Left(-2)` is
        /// "hel". Zero, or a negative at or beyond the length, gives "".
        /// </summary>
        public static string Left(this string strInput, int iLength = default(int))
        {
            if (iLength > strInput.Length)
            {
                return strInput;
            }

            if (iLength > 0)
            {
                return strInput.Substring(0, iLength);
            }

            if ((-strInput.Length < iLength) && (iLength < 0))
            {
                return strInput.Substring(0, strInput.Length + iLength);
            }

            return string.Empty;
        }

        /// <summary>
        /// Mirrors `Left`: `"hello".Right(2)` is "lo", and `"hello".Right(-2)` drops the first two,
        /// giving "llo".
        /// </summary>
        public static string Right(this string strInput, int iLength = default(int))
        {
            if (iLength > strInput.Length)
            {
                return strInput;
            }

            if (iLength > 0)
            {
                return strInput.Substring(strInput.Length - iLength);
            }

            if ((-strInput.Length < iLength) && (iLength < 0))
            {
                return strInput.Substring(-iLength);
            }

            return string.Empty;
        }

        public static string SafeToString(this object objValue)
        {
            return objValue == null ? null : objValue.ToString();
        }

        static readonly string[] s_emptyStringArray = new string[] { };

        public static string[] Split(this string strInput, StringSplitOptions eOptions, params string[] astrSeparators)
        {
            // A null input returns the shared empty array instead of throwing.
            if (null == strInput)
                return s_emptyStringArray;

            return strInput.Split(astrSeparators, eOptions);
        }

        public static string[] Split(this string strInput, params string[] astrSeparators)
        {
            if (null == strInput)
                return s_emptyStringArray;

            return strInput.Split(astrSeparators, StringSplitOptions.None);
        }

        /// <summary>
        /// Lazy split on each character matching the predicate. Adjacent separators yield empty
        /// strings, but a trailing empty segment is not yielded: "a,,b," split on ',' gives "a",
        /// "", "b".
        /// </summary>
        public static IEnumerable<string> Split(this string strInput, Func<char, bool> predicate)
        {
            var sb = new StringBuilder(strInput.Length);

            for (int iIndex = 0; iIndex < strInput.Length; iIndex++)
            {
                char c = strInput[iIndex];
                if (predicate(c))
                {
                    yield return sb.ToString();
                    sb.Length = 0;
                }
                else
                {
                    sb.Append(c);
                }
            }

            if (sb.Length > 0)
            {
                yield return sb.ToString();
            }
        }

        /// <summary>
        /// The base is the digit set's length, and digits are produced least significant first by
        /// repeated remainder, each one inserted at the front. With the zero placeholder, 255 and
        /// "0123456789ABCDEF" give "FF". `int.MinValue` makes `Math.Abs` throw `OverflowException`.
        /// </summary>
        public static string ToStringOfBase(this int iValue, string strBaseDigitSet, bool bHasZeroPlaceholder)
        {
            int iBase = strBaseDigitSet.Length;

            int iValueAbs = System.Math.Abs(iValue);
            int iBaseValue = iBase;
            var sbResult = new StringBuilder();

            do
            {
                var iRemainder = iValueAbs % iBaseValue;
                // Without the zero placeholder, a remainder r uses the digit at r - 1.
                sbResult.Insert(0, strBaseDigitSet[bHasZeroPlaceholder ? iRemainder : iRemainder - 1]);
                iValueAbs = (iValueAbs - iRemainder) / iBaseValue;
            } while (iValueAbs > 0);

            if (iValue < 0)
            {
                sbResult.Insert(0, "-");
            }

            return sbResult.ToString();
        }

        public static string TrimToEmpty(this string strInput)
        {
            return strInput == null ? string.Empty : strInput.Trim();
        }

        public static string TrimToNull(this string strInput)
        {
            if (strInput == null)
            {
                return null;
            }

            string strTrimmed = strInput.Trim();
            // A null, empty or whitespace-only input all give null; anything else is returned
            // trimmed.
            return (strTrimmed == string.Empty) ? null : strTrimmed;
        }


    } // class: StringExtensions
} // namespace: Telerik.TestingFramework.Extensions
