namespace Telerik.Windows.Controls
{
    using System.Windows;
    using Telerik.Windows.Controls.GridView;
    using Telerik.Windows.Documents;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.UI;

    /// <summary>
    /// <see cref="CellEditMode"/> of the specified <see cref="RadRichTextBox"/>.
    /// </summary>
    public class RadRichTextBoxGridViewEditor : IGridViewEditor
    {
        private RadRichTextBox richTextBox;

        /// <summary>
        /// Initializes a new instance of the <see cref="RadRichTextBoxGridViewEditor" /> class.
        /// </summary>
        /// <param name="richTextBox">The rich text box.</param>
        public RadRichTextBoxGridViewEditor(RadRichTextBox richTextBox)
        {
            // The editor keeps no state of its own; every call acts directly on this rich text
            // box.
            this.richTextBox = richTextBox;
        }

        /// <summary>
        /// Focuses the editor.
        /// </summary>
        void IGridViewEditor.FocusEditor()
        {
            this.richTextBox.Focus();
        }

        /// <summary>
        /// Selects all the text in the editor.
        /// </summary>
        void IGridViewEditor.SelectAll()
        {
            this.richTextBox.Document.Selection.SelectAll();
        }

        /// <summary>
        /// Sets the specified text to the <see cref="RadRichTextBox"/>.
        /// </summary>
        /// <param name="text">The text.</param>
        void IGridViewEditor.SetText(string text)
        {
            // Selecting everything first makes the insert replace the whole document, so the cell
            // holds only the given text.
            this.richTextBox.Document.Selection.SelectAll();
            this.richTextBox.Insert(text);
        }

        /// <summary>
        /// Moves the caret to end.
        /// </summary>
        void IGridViewEditor.MoveCaretToEnd()
        {
            this.richTextBox.Document.CaretPosition.MoveToLastPositionInDocument();
        }

        /// <summary>
        /// Sets the caret to point.
        /// </summary>
        /// <param name="point">The point.</param>
        void IGridViewEditor.SetCaretToPoint(Point point)
        {
            // The view point is resolved by the active presenter, so the result depends on the
            // current layout and scroll position.
            DocumentPosition documentPosition = this.richTextBox.ActiveEditorPresenter.GetDocumentPositionFromViewPoint(point);
            this.richTextBox.Document.CaretPosition.MoveToPosition(documentPosition);
        }
    }
}
