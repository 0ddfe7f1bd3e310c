/*
 * Resolves data references written as $(name) or $(index) against a DataRow. GetMatchString
 * substitutes every reference inside a larger string, while GetAtomicValue resolves a reference
 * only at the start of the expression and returns the raw object. Both go through GetMatchValue. A
 * numeric reference reads that column index; any other reference reads the column of that name,
 * and failing that a value of that name in ExtractionDataStore.
 */
using System;
using System.Text;
using System.Data;
using System.Text.RegularExpressions;
using ArtOfTest.Common.Design.Extensibility;

namespace ArtOfTest.Common.Design.Data
{
    internal static class DataResolver
    {
        /// The regular expression.
        const string DATASTRINGEXPRESSION_REGEX =
        @"\$\((?<dataexp>.*?)\)";


        /// Build a Regex object for performance.
        private static Regex _dataStringExpression = new Regex(
            DATASTRINGEXPRESSION_REGEX,
            RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// The \G anchor makes the match start where matching begins, which for Match(expression)
        /// is position 0, so '$(a) x' matches but 'x $(a)' does not.
        /// </summary>
        const string DATAATOMICEXPRESSION_REGEX =
        @"\G\$\((?<dataexp>.*?)\)";

        /// Build a Regex object for performance.
        private static Regex _dataExpression = new Regex(
            DATAATOMICEXPRESSION_REGEX,
            RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);

        static DataResolver()
        {

        }

        /// <summary>
        /// The lazy pattern stops at the first ')', so '$(a)$(b)' gives two matches and a reference
        /// name cannot contain ')'.
        /// </summary>
        public static MatchCollection GetMatches(string expression)
        {
            return _dataStringExpression.Matches(expression);
        }

        public static Match GetAtomicMatch(string expression)
        {
            return _dataExpression.Match(expression);
        }

        public static object GetAtomicValue(string expression, DataRow data, bool error)
        {
            Match match = GetAtomicMatch(expression);
            object returnValue = null;

            if (match.Success)
            {
                returnValue = GetMatchValue(match, data, error);
            }

            return returnValue;
        }

        public static string GetMatchString(string expression, DataRow data, bool error)
        {
            StringBuilder sb = new StringBuilder();
            int startIndex = 0;
            MatchCollection mc = GetMatches(expression);

            // Text between matches is copied verbatim and each match is replaced by its value.
            // Example: 'Hi $(Name)!' with Name = Bob gives 'Hi Bob!'; when error is false, an
            // unresolved reference becomes empty.
            for (int i = 0; i < mc.Count; i++)
            {
                Match m = mc[i];

                string s = GetMatchString(m, data, error);
                sb.Append(expression.Substring(startIndex, m.Index - startIndex));
                sb.Append(s);
                startIndex = m.Index + m.Length;
            }

            // Appends any text after the last match, or the whole input when there were no
            // matches.
            if (startIndex < expression.Length)
                sb.Append(expression.Substring(startIndex));

            return sb.ToString();
        }

        private static string GetMatchString(Match match, DataRow data, bool error)
        {
            object returnValue = GetMatchValue(match, data, error);
            if (returnValue != null)
            {
                return returnValue.ToString();
            }
            return string.Empty;
        }

        public static bool IsMatchAnIndex(Match match, out int columnIndex, out string columnName)
        {
            // The inner text is always returned as the name. It counts as an index only if it
            // parses as an integer, so '$(2)' reads column 2 rather than a column named '2'.
            columnName = match.Groups["dataexp"].Value;
            return int.TryParse(columnName, out columnIndex);
        }

        /// <summary>
        /// Lenient overload: unresolved references give null instead of throwing.
        /// </summary>
        public static object GetMatchValue(Match match, DataRow data)
        {
            return GetMatchValue(match, data, false);

        }

        public static object GetMatchValue(Match match, DataRow data, bool throwError)
        {
            object returnValue = null;
            int columnIndex;
            string columnName;
            if (IsMatchAnIndex(match, out columnIndex, out columnName))
            {
                // A null row or an index past the last column yields null, or an ArgumentException
                // when throwError is set.
                if (data != null && data.Table.Columns.Count > columnIndex)
                {
                    returnValue = data[columnIndex];
                }
                else if (throwError)
                {
                    throw new ArgumentException(string.Format("Column index '{0}' is out of column count range!", columnIndex));
                }
            }
            else
            {
                if (data != null && data.Table.Columns.Contains(columnName))
                {
                    returnValue = data[columnName];
                }
                else if (ExtractionDataStore.ContainsProperty(columnName))
                {
                    // Names not found in the row fall back to ExtractionDataStore, so a name can
                    // resolve even when the row is null.
                    returnValue = ExtractionDataStore.GetValue(columnName);
                }
                else if (throwError)
                {
                    throw new ArgumentException(string.Format("Column name '{0}' does not exist!", columnName));

                }
            }

            return returnValue;
        }
    }
}
