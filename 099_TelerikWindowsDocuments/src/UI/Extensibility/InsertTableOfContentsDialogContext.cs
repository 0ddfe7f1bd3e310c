using Telerik.Windows.Documents.Model;


namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents a context, which is used by the <see cref="IInsertTableOfContentsDialog.ShowDialog" /> method.
    /// </summary>
    public class InsertTableOfContentsDialogContext
    {
        /// <summary>
        /// Gets or sets the document.
        /// </summary>
        /// <value>
        /// The document.
        /// </value>
        public RadDocument Document { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="InsertTableOfContentsDialogContext" /> class.
        /// </summary>
        /// <param name="document">The document.</param>
        public InsertTableOfContentsDialogContext(RadDocument document)
        {
            this.Document = document;
        }

        /// <summary>
        /// Inserts a <see cref="TableOfContentsField"/>.
        /// </summary>
        /// <param name="field">The field.</param>
        public void InsertField(TableOfContentsField field)
        {
            // A new editor is created on each call, so insertion goes to the document that
            // Document holds at that moment.
            RadDocumentEditor documentEditor = new RadDocumentEditor( this.Document );
            documentEditor.InsertField(field, FieldDisplayMode.Result);
        }
    }
}
