namespace Telerik.Windows.Documents.Proofing
{
    /// <summary>
    /// The words the spell checking of a rich-text box skips.
    /// </summary>
    public interface IIgnoredWordDictionary
    {
        void AddWord(string word);

        bool ContainsWord(string word);
    }
}
