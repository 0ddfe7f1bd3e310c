namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Where a hyperlink leads: a URI, or with <see cref="IsAnchor"/> the name of a bookmark in
    /// the document; and in which window it opens.
    /// </summary>
    public class HyperlinkInfo
    {
        public HyperlinkInfo()
        {
            this.Target = HyperlinkTargets.Blank;
        }

        [XamlSerializable]
        public string NavigateUri { get; set; }

        [XamlSerializable(HyperlinkTargets.Blank)]
        public HyperlinkTargets Target { get; set; }

        /// <summary>
        /// Gets or sets whether <see cref="NavigateUri"/> names a bookmark of the document.
        /// </summary>
        [XamlSerializable(false)]
        public bool IsAnchor { get; set; }
    }
}
