using System;
using System.Collections.Generic;

namespace Telerik.Windows.Documents.Proofing
{
    /// <summary>
    /// The rules of a language for words made of parts (contractions, elisions): the parts to spell check.
    /// </summary>
    interface IComplexWordProofing
    {
        IEnumerable<string> Split(string word, Predicate<string> peekIsCorrect);

        bool TryTrimmingAffix(string word, out string trimmedWord, out string contraction, out bool isFromStart);
    }
}
