/*
 * Strips a leading elided definite article, an l followed by an apostrophe, so that the following
 * word is spell-checked on its own. isFromStart tells callers that the removed piece came from the
 * front.
 */
using System;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Proofing
{
    class RomanceComplexWordProofing : ComplexWordProofingBase
    {
        private static readonly string articleContraction = "l{0}";
        private static readonly int contractionLength = 2;

        public override bool TryTrimmingAffix(string word, out string trimmedWord, out string contraction, out bool isFromStart)
        {
            if (this.WordStartsWithDefiniteArticle(word))
            {
                // For example, a 7-character word starting with l and an apostrophe gives
                // characters 2 to 6 (length 5) as trimmedWord and the first two characters as
                // contraction.
                trimmedWord = word.Substring(RomanceComplexWordProofing.contractionLength, word.Length - RomanceComplexWordProofing.contractionLength);
                contraction = word.Substring(0, RomanceComplexWordProofing.contractionLength);
                isFromStart = true;

                return true;
            }

            trimmedWord = word;
            contraction = string.Empty;
            isFromStart = false;

            return false;
        }

        private bool WordStartsWithDefiniteArticle(string word)
        {
            foreach (char c in PunctuationSymbols.Apostrophes)
            {
                var newContraction = string.Format(RomanceComplexWordProofing.articleContraction, c);
                // The prefix is built with a lowercase l, so a capital L at the start of a
                // sentence does not match.
                if (word.StartsWith(newContraction))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
