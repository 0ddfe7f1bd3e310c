using System.Collections.Generic;

namespace Telerik.Windows.Documents.Proofing
{
    /// <summary>
    /// A list of correct words, with the metaphone keys that suggestions are looked up by.
    /// </summary>
    public interface IWordDictionary
    {
        IEnumerable<string> Words { get; }

        bool ContainsWord(string word);

        string GetMetaphoneKey(string word);

        IEnumerable<string> GetWordsByMetaphoneKey(string word);
    }
}
