using System.Collections.Generic;

namespace Telerik.Windows.Documents.Proofing
{
    /// <summary>
    /// Tells correct words, suggests corrections and keeps the user's custom dictionary.
    /// </summary>
    public interface ISpellChecker
    {
        SpellCheckerSettings Settings { get; }

        bool CheckWordIsCorrect(string word);

        ICollection<string> GetSuggestions(string word);

        void AddWord(string word);

        ICustomWordDictionary GetCustomDictionary();
    }
}
