using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// The box of an annotation marker (the start or end of a bookmark, hyperlink, comment,
    /// field, permission or note): it takes no room, but holds a caret position.
    /// </summary>
    public class AnnotationMarkerLayoutBox : InlineLayoutBox
    {
        public AnnotationMarkerLayoutBox(DocumentElement associatedDocumentElement, DocumentStructureCollection collection)
            : base(associatedDocumentElement, collection)
        {
        }

        /// <summary>
        /// Gets the marker the box shows.
        /// </summary>
        public AnnotationMarkerBase AssociatedAnnotationMarker
        {
            get
            {
                return this.AssociatedDocumentElement as AnnotationMarkerBase;
            }
        }

        public override LayoutElement CreateLayoutElement()
        {
            return new AnnotationMarkerLayoutBox(this.AssociatedDocumentElement, this.DocumentCollection);
        }
    }
}
