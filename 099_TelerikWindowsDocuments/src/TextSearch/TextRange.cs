using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.TextSearch
{
    /// <summary>
    /// The text between two positions, as a search or the spell checker finds it.
    /// </summary>
    public class TextRange
    {
        public TextRange(DocumentPosition startPosition, DocumentPosition endPosition)
        {
            this.StartPosition = startPosition;
            this.EndPosition = endPosition;
        }

        public DocumentPosition StartPosition { get; private set; }

        public DocumentPosition EndPosition { get; private set; }

        /// <summary>
        /// Makes the range the document's selection.
        /// </summary>
        public void SetSelection(RadDocument document)
        {
            document.Selection.SetSelectionStart(this.StartPosition);
            document.Selection.AddSelectionEnd(this.EndPosition);
        }
    }
}
