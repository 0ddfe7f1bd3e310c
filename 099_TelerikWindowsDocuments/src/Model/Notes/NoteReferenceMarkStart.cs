namespace Telerik.Windows.Documents.Model.Notes
{
    /// <summary>
    /// Represents the start of a footnote or an endnote reference mark.
    /// </summary>
    public class NoteReferenceMarkStart : MarkRangeStartBase
    {
        private string markText;

        /// <summary>
        /// Gets or sets the text to be used as a mark.
        /// The mark is usually displayed as the text within the footnote reference and it is by default a digit.
        /// </summary>
        public string MarkText
        {
            get
            {
                return this.markText;
            }
            set
            {
                // Assigning the same text again skips the span update.
                if (this.markText != value)
                {
                    this.markText = value;
                    this.UpdateAssociatedSpan();
                }
            }
        }

        /// <summary>
        /// When overridden in a derived class, copies the content from the passed element to the current one.
        /// </summary>
        /// <param name="fromElement">The element from which to copy.</param>
        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
        }

        /// <summary>
        /// When overridden in a derived class, this method creates a new instance of the same type as the current one.
        /// </summary>
        /// <returns>The created instance.</returns>
        protected override DocumentElement CreateNewElementInstance()
        {
            return new NoteReferenceMarkStart();
        }

        /// <summary>
        /// Sets the mark text as the text of the associated span.
        /// </summary>
        public override void UpdateAssociatedSpan()
        {
            // Does nothing when the mark has no associated span yet. MarkText is written to the
            // span as it is, null included.
            Span associatedSpan = this.AssociadedSpan;
            if (associatedSpan != null)
            {
                associatedSpan.Text = this.MarkText;
            }
        }
    }
}
