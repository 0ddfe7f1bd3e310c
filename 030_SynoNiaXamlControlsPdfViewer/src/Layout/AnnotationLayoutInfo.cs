/*
 * Pairs an annotation of a specific type with the rectangle it occupies; the base class holds the
 * rectangle. GetAnnotation lets code that holds only the non-generic base get the annotation back
 * without knowing T.
 */
using Windows.Foundation;
using telericomx = Telerik.Windows.Documents.Fixed.Model.Annotations;

namespace SynoNia.Xaml.Controls.PdfViewer.Layout
{
    internal class AnnotationLayoutInfo<T> : AnnotationLayoutInfoBase
        where T : telericomx.Annotation
    {
        private readonly T annotation;

        public AnnotationLayoutInfo(T annotation, Rect boundingRect)
            : base(boundingRect)
        {
            // A null annotation throws here, so Annotation and GetAnnotation never return null.
            Telerik.Windows.Documents.Utilities.Guard.ThrowExceptionIfNull(annotation, "annotation");
            this.annotation = annotation;
        }

        public T Annotation
        {
            get { return this.annotation; }
        }

        internal override telericomx.Annotation GetAnnotation()
        {
            return this.Annotation;
        }
    }
}
