using SynoNia.Xaml.Controls.PdfViewer.Layers;
using SynoNia.Xaml.Controls.PdfViewer.Layout;
using Telerik.Windows.Documents.Fixed.Model.Annotations;

namespace SynoNia.Xaml.Controls.PdfViewer.UIProviders
{
    /// <summary>
    /// Adds support for UnsupportedAnnotation analogously to other annotations,
    /// so none of the PDF annotations is in specific case.
    /// </summary>
    class UnsupportedAnnotationUIProvider : AnnotationUIProvider<UnsupportedAnnotation>
    {
        /// <summary>
        /// UnsupportedAnnotation only gets the base annotation behavior.
        /// </summary>
        public UnsupportedAnnotationUIProvider(UILayerInitializeContext context, AnnotationLayoutInfo<UnsupportedAnnotation> annotationLayoutInfo)
            : base(context, annotationLayoutInfo)
        {
        }
    }
}
