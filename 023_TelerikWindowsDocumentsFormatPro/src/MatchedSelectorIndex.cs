namespace Telerik.Windows.Documents.FormatProviders.Html
{
    /// <summary>
    /// Holds information about the matched selector.
    /// </summary>
    internal class MatchedSelectorIndex
    {
        /// <summary>
        /// Gets the style sheet level index of the selector.
        /// </summary>
        public int DepthIndex { get; private set; }

        /// <summary>
        /// Gets the selector index in the style sheet.
        /// </summary>
        public int SelectorIndex { get; private set; }

        /// <summary>
        /// Gets the match part index in the selector.
        /// </summary>
        public int PartIndex { get; private set; }

        /// <summary>
        /// Initializes a new instance of the MatchedSelectorIndex class.
        /// </summary>
        public MatchedSelectorIndex(int DepthIndex, int SelectorIndex, int PartIndex)
        {
            // The three indexes are stored as given with no range check; each is fixed after
            // construction.
            this.DepthIndex = DepthIndex;
            this.SelectorIndex = SelectorIndex;
            this.PartIndex = PartIndex;
        }
    }
}
