/*
 * Splits a word containing an apostrophe into the parts a spell checker should look up. Split
 * keeps the whole word when it has no apostrophe or the caller's predicate accepts it. Otherwise
 * it asks TryTrimmingAffix, which derived classes override, and falls back to cutting at every
 * apostrophe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Proofing
{
    abstract class ComplexWordProofingBase : IComplexWordProofing
    {
        public IEnumerable<string> Split(string word, Predicate<string> peekIsCorrect)
        {
            // Because || short-circuits, peekIsCorrect runs only for words that contain an
            // apostrophe.
            bool isCorrect = !word.Any(c => PunctuationSymbols.Apostrophes.Contains(c)) || peekIsCorrect(word);
            if (isCorrect)
            {
                return new List<string>() { word };
            }

            string trimmedWord;
            string contraction;
            bool isFromStart;
            if (this.TryTrimmingAffix(word, out trimmedWord, out contraction, out isFromStart))
            {
                return new List<string>() { trimmedWord };
            }
            else
            {
                return SplitWord(word);
            }
        }

        public virtual bool TryTrimmingAffix(string word, out string trimmedWord, out string contraction, out bool isFromStart)
        {
            trimmedWord = word;
            contraction = string.Empty;
            isFromStart = false;

            // The base reports no affix, so a plain subclass always falls through to SplitWord.
            return false;
        }

        private static IEnumerable<string> SplitWord(string word)
        {
            // RemoveEmptyEntries drops the empty pieces left by a leading, trailing or doubled
            // apostrophe.
            return word.Split(PunctuationSymbols.Apostrophes.ToArray(), StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
