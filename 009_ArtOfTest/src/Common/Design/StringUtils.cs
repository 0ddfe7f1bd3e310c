using System;
using System.Linq;
using System.Text;

namespace ArtOfTest.Common.Design
{
    /// <summary>
    /// Text helpers used to build identifiers and display labels.
    /// </summary>
    internal static class StringUtils
    {
        /// <summary>
        /// Put in front of an identifier that would otherwise start with a digit.
        /// </summary>
        private const char IntPrefixChat = 'x';
        /// <summary>
        /// Sanitizes a string by getting rid of characters not suitable for C# identifier, variable, method, etc.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string SanitizeString(string value)
        {
            // Throws on a null value. Whitespace or punctuation-only input gives an empty string.
            var text = value.Trim();
            StringBuilder builder = new StringBuilder();
            // Starts as true so that the first kept character is capitalised.
            bool wordStarted = true;
            for (int i = 0; i < text.Length; i++)
            {
                // Any non-alphanumeric character is dropped and starts a new word, e.g. "my
                // test-case 1" becomes "MyTestCase1".
                if (!Char.IsLetterOrDigit(text[i]))
                    wordStarted = true;
                else if (wordStarted)
                {
                    // First letter capitalized
                    builder.Append(Char.ToUpper(text[i]));
                    wordStarted = false;
                }
                else
                {
                    builder.Append(text[i]);
                }
            }

            // if first char is a number, it is not valid c# name
            if (builder.Length > 0 && Char.IsNumber(builder[0]) == true)
            {
                // For example "1st step" becomes "x1stStep".
                builder.Insert(0, IntPrefixChat);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Trim string at artificial words (a word is any of the ' ', '_', '.',',', '?' and '!' chars)
        /// </summary>
        /// <param name="value"></param>
        /// <param name="maxLength"></param>
        /// <returns></returns>
        public static string SmartTrim(string value, int maxLength)
        {
            // Throws on a null value; strings that already fit are returned unchanged.
            if (value.Length <= maxLength)
                return value;

            int pre = 0;
            int current = 0;
            // Walks the separators until one falls at or beyond maxLength - 1. pre keeps the last
            // separator before that point, so the cut never lands on a separator.
            while (current != -1 && current < maxLength - 1)
            {
                pre = current;
                // The search starts at index 1 so a separator at position 0 is never taken as a
                // break.
                current = value.IndexOfAny(new[] { ' ', '_', '.', ',', '?', '!', ';', '-', '|' }, current == 0 ? 1 : current + 1);
            }

            // With no usable separator the text is cut hard at maxLength. For example, "hello
            // world again" with maxLength 12 gives "hello world".
            if (pre > 0 && pre < maxLength)
                return value.Substring(0, pre);

            return value.Substring(0, maxLength);
        }

        /// <summary>
        /// Format file paths to quote string so that it contains the double quote at start and at end.
        /// The method will remove it if there is any and then will add it again, this is needed because
        /// the command line arg to Test Swarm is an array. if you used App.Args[] and passed directly the
        /// strings to 'start' System.Diagnostics.Process, there won't be no need for this.
        /// </summary>
        /// <param name="path">File path to quote</param>
        /// <returns></returns>
        public static string QuotePath(string path)
        {
            path = path.Trim();
            // Stripping existing quotes first stops a path that is already quoted from being
            // wrapped twice.
            path = path.Trim(('"'));
            return string.Format("\"{0}\"", path);
        }
    }
}
