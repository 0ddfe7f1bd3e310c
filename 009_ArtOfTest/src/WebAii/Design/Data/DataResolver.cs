using System;
using System.Text;
using System.Data;
using System.Text.RegularExpressions;

namespace ArtOfTest.WebAii.Design.Data
{
    internal static class DataResolver
    {
        #region Member Variables
        /// <summary>
        /// Non-greedy, so "$(a) and $(b)" yields two matches, "a" and "b", not one spanning both.
        /// The name cannot contain ')'.
        /// </summary>
        const string DATASTRINGEXPRESSION_REGEX = @"\$\((?<dataexp>.*?)\)";
        /// <summary>
        /// \G anchors the match at the start of the input, so only text beginning with "$("
        /// matches. Trailing text is not rejected: "$(a)xyz" still matches "a".
        /// </summary>
        const string DATAATOMICEXPRESSION_REGEX = @"\G\$\((?<dataexp>.*?)\)";

        static Regex _dataStringExpression;
        static Regex _dataExpression;

        #endregion

        #region Constructors
        static DataResolver()
        {
            _dataStringExpression = new Regex(DATASTRINGEXPRESSION_REGEX, RegexOptions.IgnorePatternWhitespace | RegexOptions.Compiled);
            _dataExpression= new Regex(DATAATOMICEXPRESSION_REGEX, RegexOptions.IgnorePatternWhitespace | RegexOptions.Compiled);
        }
        #endregion

        #region Public APIs
        #region GetMatches
        /// <summary>
        /// Returns a match collection of all data expressions in the input expression
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static MatchCollection GetMatches(string expression)
        {
            return _dataStringExpression.Matches(expression);
        }
        #endregion

        #region GetAtomicMatch
        /// <summary>
        /// This will check if the expression is an atomic data expression 
        /// (that is it's only consumes the entire expression).
        /// </summary>
        /// <param name="expression"></param>
        /// <returns>A match if the expression is atomic</returns>
        public static Match GetAtomicMatch(string expression)
        {
            return _dataExpression.Match(expression);
        }
        #endregion

        #region GetAtomicValue
        /// <summary>
        /// Returns the raw column value, not its string form, so typed data such as numbers
        /// survives. Returns null when the text does not start with a data expression or the column
        /// is not found.
        /// </summary>
        public static object GetAtomicValue(string expression, DataRow data)
        {
            Match m = GetAtomicMatch(expression);
            object atomicValue = null;
            if (m.Success)
            {
                atomicValue = GetMatchValue(m, data);
            }
            return atomicValue;
        }
        #endregion

        #region GetMatchString
        /// <summary>
        /// Resolves all the data expressions in the expression to their correct value as defined
        /// in the data row. If a data expression doesn't get resolved, it is replaced with 
        /// the empty string.
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string GetMatchString(string expression, DataRow data)
        {
            StringBuilder sb = new StringBuilder();
            int lastMatchPosition = 0;

            MatchCollection matches = GetMatches(expression);
            // Copies the literal text between matches and substitutes each expression in order.
            // Example: "id=$(0)!" with column 0 holding 7 gives "id=7!".
            for (int matchIndex=0; matchIndex < matches.Count; matchIndex++)
            {
                Match m = matches[matchIndex];

                // Get data expression value
                string match = GetMatchString(m, data);

                // Append pieces accordingly
                sb.Append(expression.Substring(lastMatchPosition, m.Index - lastMatchPosition));
                sb.Append(match);

                lastMatchPosition = m.Index + m.Length;
            }

            // Appends any text after the last match; with no matches this returns the input
            // unchanged.
            if (lastMatchPosition < expression.Length)
            {
                sb.Append(expression.Substring(lastMatchPosition));
            }

            return sb.ToString();
        }
        #endregion

        #region GetMatchString
        /// <summary>
        /// Resolves individual atomic data expression.
        /// </summary>
        /// <param name="match"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        static string GetMatchString(Match match, DataRow data)
        {
            // Get data expression value
            object columnValue = GetMatchValue(match, data);

            // Append pieces accordingly
            if (columnValue != null)
            {
                return columnValue.ToString();
            }
            else
            {
                // A missing column or a null value both become an empty string.
                return string.Empty;
            }
        }
        #endregion

        #region GetMatchNameOrColumnIndex
        /// <summary>
        /// Returns whether the match is an index as well as the string representation of
        /// the column name. To convert it to an index caller should use Int32.TryParse.
        /// </summary>
        /// <param name="columnIndex"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public static bool IsMatchAnIndex(Match match, out int columnIndex, out string columnName)
        {
            // A name made only of digits is treated as a column index, so a column actually named
            // "2" can only be reached by position.
            columnName = match.Groups["dataexp"].Value; 
            return Int32.TryParse(columnName, out columnIndex);
        }
        #endregion

        #region GetMatchValue
        /// <summary>
        /// Returns the value of the resolved atomic match. If it isn't resolvable it's 
        /// replaced with null.
        /// </summary>
        /// <param name="match"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static object GetMatchValue(Match match, DataRow data)
        {
            object columnValue = null;

            int index;
            string name;

            if (IsMatchAnIndex(match, out index, out name))
            {
                // A negative parsed index, for example from "$(-1)", passes this check and throws
                // in the indexer.
                if (data.Table.Columns.Count > index)
                {
                    columnValue = data[index];
                }
            }
            else if (data.Table.Columns.Contains(name))
            {
                columnValue = data[name];
            }
            return columnValue;
        }
        #endregion
        #endregion

    }
}
