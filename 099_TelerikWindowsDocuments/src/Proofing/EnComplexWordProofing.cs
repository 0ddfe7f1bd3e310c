/*
 * Strips a trailing possessive, an apostrophe followed by s, so that the stem can be spell-checked
 * on its own.
 */
using System;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Proofing
{
    class EnComplexWordProofing : ComplexWordProofingBase
    {
        private static readonly string posessiveContraction = "{0}s";
        /// <summary>
        /// This is the length of the formatted contraction: one apostrophe plus the s.
        /// </summary>
        private static readonly int posessiveContractionLength = 2;

        public override bool TryTrimmingAffix(string word, out string trimmedWord, out string contraction, out bool isFromStart)
        {
            if (this.WordEndsWithPosessiveContraction(word))
            {
                // For example, a 6-character word ending in apostrophe-s gives its first 4
                // characters as trimmedWord and the last 2 as contraction.
                trimmedWord = word.Substring(0, word.Length - EnComplexWordProofing.posessiveContractionLength);
                contraction = word.Substring(word.Length - EnComplexWordProofing.posessiveContractionLength);
                isFromStart = false;

                return true;
            }

            trimmedWord = word;
            contraction = string.Empty;
            isFromStart = false;

            return false;
        }

        private bool WordEndsWithPosessiveContraction(string word)
        {
            // Each known apostrophe character is tried in turn. The first suffix that matches
            // wins.
            foreach (char c in PunctuationSymbols.Apostrophes)
            {
                var newContraction = string.Format(EnComplexWordProofing.posessiveContraction, c);
                if (word.EndsWith(newContraction))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
