namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Specifies the possible pane types of RadSplitter.
    /// </summary>
    public enum SplitterPaneType
    {
        /// <summary>
        /// Specifies the Previous pane type. (Left or Top)
        /// </summary>
        Previous = 0,
        /// <summary>
        /// Specifies the Next pane type (Right or Bottom)
        /// </summary>
        Next
    }
}
