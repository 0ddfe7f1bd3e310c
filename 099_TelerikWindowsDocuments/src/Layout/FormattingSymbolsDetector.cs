namespace Telerik.Windows.Documents.Layout
{
    using System;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Provides detection and check functionality for formatting symbols.
    /// </summary>
    internal static class FormattingSymbolsDetector
    {
        /// <summary>
        /// Built lazily on first use and cached for all later calls.
        /// </summary>
        private static Regex containsFormattingSymbolRegex;

        private static Regex ContainsFormattingSymbolRegex
        {
            get
            {
                if (FormattingSymbolsDetector.containsFormattingSymbolRegex == null)
                {
                    string charClass =
                        "[" +
                        " " +
                        "\r\n" +
                        "\t" +
                        "\v" +
                        "\u2002" +
                        "\u2003" +
                        "\u2005" +
                        "\u3000" +
                        "\u200B\u200B" +
                        "]+?";

                    FormattingSymbolsDetector.containsFormattingSymbolRegex = new Regex(charClass);
                }

                return FormattingSymbolsDetector.containsFormattingSymbolRegex;
            }
        }

        /// <summary>
        /// Check whether given text contains at least one formatting symbol.
        /// </summary>
        /// <param name="text">The text to check.</param>
        /// <returns>Returns 'true' if given text contains at least one formatting symbol and 'false' otherwise.</returns>
        public static bool ContainsFormattingSymbol(string text)
        {
            // True when any single character of the set occurs anywhere in text; the lazy "+?"
            // still matches after one character.
            return FormattingSymbolsDetector.ContainsFormattingSymbolRegex.IsMatch(text);
        }

        /// <summary>
        /// Check whether given text represents a WHOLE formatting symbol or not.
        /// </summary>
        /// <param name="text">The text to check.</param>
        /// <returns>
        /// Returns 'true' if given text represents a WHOLE formatting symbol and 'false' otherwise.
        /// </returns>
        public static bool TextRepresentsFormattingSymbol(string text)
        {
            // Exact whole-string match only; "\r\n" counts as one symbol, while a lone "\r" or
            // "\n" does not.
            return text == " " ||
                   text == "\r\n" ||
                   text == "\t" ||
                   text == "\v" ||
                   text == "\u3000" ||
                   text == "\u2002" ||
                   text == "\u2003" ||
                   text == "\u2005" ||
                   text == "\u200B";
        }

        /// <summary>
        /// Check whether given text ENDS with at least one formatting symbol.
        /// </summary>
        /// <param name="text">The text to check.</param>
        /// <returns>Returns 'true' if given text ENDS with at least one formatting symbol and 'false' otherwise.</returns>
        public static bool TextEndsWithFormattingSymbol(string text)
        {
            // Ordinal comparison, so matching is by exact code units regardless of culture.
            return text.EndsWith(" ", StringComparison.Ordinal) ||
                   text.EndsWith("\r\n", StringComparison.Ordinal) ||
                   text.EndsWith("\t", StringComparison.Ordinal) ||
                   text.EndsWith("\v", StringComparison.Ordinal) ||
                   text.EndsWith("\u3000", StringComparison.Ordinal) ||
                   text.EndsWith("\u2003", StringComparison.Ordinal) ||
                   text.EndsWith("\u2002", StringComparison.Ordinal) ||
                   text.EndsWith("\u2005", StringComparison.Ordinal) ||
                   text.EndsWith("\u200B", StringComparison.Ordinal);
        }

        /// <summary>
        /// Check whether given text is a single character formatting symbol or not.
        /// </summary>
        /// <param name="text">The text to check.</param>
        /// <returns>
        /// Returns 'true' if given text represents a single character formatting symbol and 'false' otherwise.
        /// </returns>
        public static bool IsSingleCharacterFormattingSymbol(string text)
        {
            // Same set as TextRepresentsFormattingSymbol minus "\r\n".
            return text == " " ||
                   text == "\t" ||
                   text == "\v" ||
                   text == "\u2003" ||
                   text == "\u2002" ||
                   text == "\u2005" ||
                   text == "\u3000" ||
                   text == "\u200B";
        }
    }
}
