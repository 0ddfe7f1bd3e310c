using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Notes;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// Represents the start mark of a <see cref="Footnote" />.
    /// </summary>
    public class NoteStartMarkerLayoutBox : AnnotationMarkerLayoutBox
    {
        /// <summary>
        /// Gets associated note.
        /// </summary>
        public FootnoteRangeStart AssociatedNote
        {
            get
            {
                // Returns null when the associated element is not a FootnoteRangeStart, rather
                // than throwing.
                return this.AssociatedDocumentElement as FootnoteRangeStart;
            }
        }

        /// <summary>
        /// Initializes new instance of the <see cref="NoteStartMarkerLayoutBox"/> class.
        /// </summary>
        /// <param name="associatedDocumentElement">The document element associated with the layout box.</param> 
        /// <param name="collection">The document structure collection.</param> 
        public NoteStartMarkerLayoutBox(DocumentElement associatedDocumentElement, DocumentStructureCollection collection) : base(associatedDocumentElement, collection)
        {
        }
    }
}
