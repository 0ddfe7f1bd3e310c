namespace Telerik.Windows.Documents.Proofing
{
    /// <summary>
    /// Which words a spell checker looks at: words in capitals and words with digits.
    /// </summary>
    public class SpellCheckerSettings
    {
        public bool SpellCheckUppercaseWords { get; set; }

        public bool SpellCheckWordsWithNumbers { get; set; }
    }
}
