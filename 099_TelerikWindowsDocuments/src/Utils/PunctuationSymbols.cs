using System.Collections.Generic;

namespace Telerik.Windows.Documents.Utils
{
    /// <summary>
    /// Punctuation that word boundaries and spell checking treat apart.
    /// </summary>
    internal static class PunctuationSymbols
    {
        /// <summary>
        /// The apostrophe and the typographic apostrophe (right single quotation mark), which stay inside a word.
        /// </summary>
        public static readonly HashSet<char> Apostrophes = new HashSet<char> { '\'', '\u2019' };
    }
}
