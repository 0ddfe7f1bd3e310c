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

        /// <summary>
        /// Raised when the words it knows change (a dictionary or a word added), so the document is checked again.
        /// </summary>
        event System.EventHandler DataChanged;
    }
}
