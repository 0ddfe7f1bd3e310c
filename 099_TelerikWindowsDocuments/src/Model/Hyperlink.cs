namespace Telerik.Windows.Documents.Model
{
    using System.ComponentModel;

    /// <summary>
    /// Represents a hyperlink (text with added URL) which, if clicked, allows the end user to navigate to URL.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [System.Obsolete("Use HyperlinkRangeStart/HyperlinkRangeEnd inlines instead.")]
    public class Hyperlink : Span
    {
        /// <summary>
        /// Stored in the inherited URLInternal, which the range-based hyperlinks replace.
        /// </summary>
        [XamlSerializable]
        public string URL
        {
            get
            {
                return this.URLInternal;
            }
            set
            {
                this.URLInternal = value;
            }
        }

        [XamlSerializable]
        public HyperlinkTargets Target
        {
            get
            {
                return this.TargetInternal;
            }
            set
            {
                this.TargetInternal = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the Hyperlink class.
        /// </summary>
        public Hyperlink()
        {
            this.InitHyperlinkStyle();
        }

        /// <summary>
        /// Initializes a new instance of the Hyperlink class.
        /// </summary>
        /// <param name="text">Specifies the clickable text of the hyperlink.</param>
        /// <param name="url">Specifies the URL of the link.</param>
        /// <param name="target">Specifies how the new link should be opened (for example, in the same or a new window).</param>
        public Hyperlink(string text, string url, HyperlinkTargets target)
            :base(text)
        {
            this.InitHyperlinkStyle();
            this.URL = url;
            // Sets the target through the internal property, the same backing value the public
            // Target setter uses.
            this.TargetInternal = target;
        }

        private void InitHyperlinkStyle()
        {
            // Gives the legacy hyperlink its look from the document's default hyperlink style.
            this.StyleName = RadDocumentDefaultStyles.HyperlinkStyleName;
        }
    }
}
