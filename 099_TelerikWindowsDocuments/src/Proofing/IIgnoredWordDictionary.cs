namespace Telerik.Windows.Documents.Proofing
{
    /// <summary>
    /// The words the spell checking of a rich-text box skips.
    /// </summary>
    public interface IIgnoredWordDictionary
    {
        void AddWord(string word);

        bool ContainsWord(string word);

        /// <summary>
        /// Raised when words are ignored or no longer ignored, so the document is checked again.
        /// </summary>
        event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged;
    }
}
