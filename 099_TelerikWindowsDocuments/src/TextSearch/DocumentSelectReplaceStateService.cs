using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.TextSearch
{
    /// <summary>
    /// Remembers whether the range a search (the next spelling error) selected is still the selection: it selects
    /// the found range (the caret at its start, where the context menu opens) and, while subscribed, a change of
    /// the document's content or of the selection by anything else makes <see cref="IsLastFoundSuccessful"/>
    /// false, so the next search starts from the caret rather than past the old find.
    /// </summary>
    public class DocumentSelectReplaceStateService
    {
        private readonly RadDocument document;
        private bool isSubscribed;
        private bool isSelecting;

        /// <summary>
        /// Starts subscribed; a range found before may be given (it is not selected).
        /// </summary>
        public DocumentSelectReplaceStateService(RadDocument document, TextRange lastFoundRange)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            this.document = document;
            this.LastFoundRange = lastFoundRange;
            this.IsLastFoundSuccessful = lastFoundRange != null;
            this.SubscribeForDocumentEvents();
        }

        public TextRange LastFoundRange { get; private set; }

        public bool IsLastFoundSuccessful { get; set; }

        public void SelectFoundRange(TextRange range)
        {
            if (range == null)
            {
                throw new ArgumentNullException("range");
            }

            this.isSelecting = true;
            try
            {
                this.document.CaretPosition.MoveToPosition(range.StartPosition);
                range.SetSelection(this.document);
            }
            finally
            {
                this.isSelecting = false;
            }

            this.LastFoundRange = range;
        }

        public void SubscribeForDocumentEvents()
        {
            if (this.isSubscribed)
            {
                return;
            }

            this.isSubscribed = true;
            this.document.DocumentContentChanged += this.Document_Changed;
            this.document.Selection.SelectionChanged += this.Selection_Changed;
        }

        public void UnsubscribeFromDocumentEvents()
        {
            if (!this.isSubscribed)
            {
                return;
            }

            this.isSubscribed = false;
            this.document.DocumentContentChanged -= this.Document_Changed;
            this.document.Selection.SelectionChanged -= this.Selection_Changed;
        }

        private void Document_Changed(object sender, EventArgs e)
        {
            this.IsLastFoundSuccessful = false;
        }

        private void Selection_Changed(object sender, EventArgs e)
        {
            if (!this.isSelecting)
            {
                this.IsLastFoundSuccessful = false;
            }
        }
    }
}
