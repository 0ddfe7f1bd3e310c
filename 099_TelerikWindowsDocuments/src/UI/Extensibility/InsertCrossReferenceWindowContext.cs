using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Fields;


namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents the context, which is used by <see cref="IInsertCrossReferenceWindow.ShowDialog(InsertCrossReferenceWindowContext)"/>
    /// </summary>
    public class InsertCrossReferenceWindowContext
    {
        private readonly RadDocumentEditor documentEditor;

        /// <summary>
        /// Gets the context owner document.
        /// </summary>
        /// <value>
        /// The document.
        /// </value>
        public RadDocument Document { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="InsertCrossReferenceWindowContext" /> class.
        /// </summary>
        /// <param name="document">The document.</param>
        public InsertCrossReferenceWindowContext(RadDocument document)
        {
            // One editor is kept for the whole lifetime of the context and is bound to this
            // document.
            this.Document = document;
            this.documentEditor = new RadDocumentEditor(this.Document);
        }

        /// <summary>
        /// Inserts reference field.
        /// </summary>
        /// <param name="field">The field.</param>
        public void InsertReferenceField(ReferenceFieldBase field)
        {
            // The field's own DisplayMode is set to Result as well as the mode passed to the
            // insert call, so both agree.
            field.DisplayMode = FieldDisplayMode.Result;
            this.documentEditor.InsertField(field, FieldDisplayMode.Result);
        }

        /// <summary>
        /// Inserts the caption reference field.
        /// </summary>
        /// <param name="field">The field.</param>
        /// <param name="sequenceFieldStart">The sequence field start.</param>
        /// <param name="referenceContentType">Type of the reference content.</param>
        public void InsertCaptionReferenceField(
            ReferenceFieldBase field,
            FieldRangeStart sequenceFieldStart,
            ReferenceContentType referenceContentType)
        {
            this.documentEditor.InsertCrossReferenceToCaption(
                field,
                sequenceFieldStart,
                referenceContentType );
        }

        /// <summary>
        /// Inserts the heading reference field.
        /// </summary>
        /// <param name="field">The field.</param>
        /// <param name="headingParagraph">The heading paragraph.</param>
        /// <param name="referenceContentType">Type of the reference content.</param>
        public void InsertHeadingReferenceField(
            ReferenceFieldBase field,
            Paragraph headingParagraph,
            ReferenceContentType referenceContentType)
        {
            // referenceContentType is not passed on for headings; only the field and the paragraph
            // are used.
            this.documentEditor.InsertCrossReferenceToHeading(
                field,
                headingParagraph );
        }
    }
}
