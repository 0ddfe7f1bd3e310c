/*
 * Abstract holder for an annotation's bounding rectangle, which is fixed at construction;
 * subclasses supply the annotation itself through GetAnnotation.
 */
using Windows.Foundation;
using telericomx = Telerik.Windows.Documents.Fixed.Model.Annotations;

namespace SynoNia.Xaml.Controls.PdfViewer.Layout
{
    internal abstract class AnnotationLayoutInfoBase
    {
        private readonly Rect boundingRect;

        internal abstract telericomx.Annotation GetAnnotation();

        public AnnotationLayoutInfoBase(Rect boundingRect)
        {
            this.boundingRect = boundingRect;
        }

        internal Rect BoundingRect
        {
            get { return this.boundingRect; }
        }
    }
}
