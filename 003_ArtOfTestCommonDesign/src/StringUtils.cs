/*
 * Helpers that turn free text into identifier-style names, shorten text at a separator character,
 * and wrap paths in double quotes.
 */
using System;
using System.Linq;
using System.Text;

namespace ArtOfTest.Common.Design
{
    /// <summary>
    /// Summary description for StringUtils.
    /// </summary>
    internal static class StringUtils
    {
        /// <summary>
        /// Character prepended by SanitizeString when its result would begin with a digit.
        /// </summary>
        private const char IntPrefixChat = 'x';

        /// <summary>
        /// Builds a PascalCase identifier: characters that are not letters or digits are dropped,
        /// and the first kept character after each dropped run (and at the start) is uppercased.
        /// For example, " 3d model-view " trims to "3d model-view", builds "3dModelView", and
        /// becomes "x3dModelView" after the prefix.
        /// </summary>
        public static string SanitizeString(string value)
        {
            string output = value.Trim();
            StringBuilder sb = new StringBuilder();

            bool upperCaseNextChar = true;
            for (int i = 0; i < output.Length; i++)
            {
                if (!Char.IsLetterOrDigit(output[i]))
                {
                    upperCaseNextChar = true;
                }
                else if (upperCaseNextChar)
                {
                    sb.Append(Char.ToUpper(output[i]));
                    upperCaseNextChar = false;
                }
                else
                {
                    sb.Append(output[i]);
                }
            }

            // Only checked when something was kept, so input with no letters or digits returns an
            // empty string.
            if (sb.Length > 0 && Char.IsNumber(sb[0]))
            {
                //variables cannot start with a number, prefix with x
                sb.Insert(0, StringUtils.IntPrefixChat);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns a string trimmed to the maxLength, chopping off pieces of the string after special characters.
        /// </summary>
        public static string SmartTrim(string value, int maxLength)
        {
            if (value.Length <= maxLength)
            {
                return value;
            }

            // The loop steps from separator to separator. previousIndex ends as the last separator
            // position reached before index went past maxLength - 1 or no further separator was
            // found.
            int index = 0;
            int previousIndex = 0;
            while (index != -1 && index < maxLength - 1)
            {
                previousIndex = index;
                // When index is 0 the search starts at 1, so a separator at position 0 is never
                // used as a cut point. Example: "hello world again" with maxLength 10 finds 5,
                // then 11, stops, and returns "hello".
                index = value.IndexOfAny(new char[] { ' ', '_', '.', ',', '?', '!', ';', '-', '|' }, index == 0 ? 1 : index + 1);
            }

            if (previousIndex > 0 && previousIndex < maxLength)
            {
                return value.Substring(0, previousIndex);
            }
            else
            {
                // No usable separator inside the limit, so the text is cut hard at maxLength
                // characters.
                return value.Substring(0, maxLength);
            }
        }

        /// <summary>
        /// Quotes the path
        /// </summary>
        /// <param name="path">The path to quote.</param>
        public static string QuotePath(string path)
        {
            path = path.Trim();
            // Removes any existing quotes at both ends before adding one pair, so an already
            // quoted path is not double-quoted.
            path = path.Trim(new char[] { '"' });
            return string.Format("\"{0}\"", path);
        }

    }
}
