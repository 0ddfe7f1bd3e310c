/*
 * Typed layer over VariableContentWidgetUIProvider that exposes the widget's form field as T. The
 * field is cast once in the constructor, so a widget whose field is not a T throws
 * InvalidCastException when the provider is built.
 */
using SynoNia.Xaml.Controls.PdfViewer.Layers;
using SynoNia.Xaml.Controls.PdfViewer.Layout;
using Telerik.Windows.Documents.Fixed.Model.Annotations;
using Telerik.Windows.Documents.Fixed.Model.InteractiveForms;

namespace SynoNia.Xaml.Controls.PdfViewer.UIProviders
{
    internal abstract class VariableContentWidgetUIProvider<T> : VariableContentWidgetUIProvider
        where T : FormField
    {
        private readonly T field;

        public VariableContentWidgetUIProvider(UILayerInitializeContext context, AnnotationLayoutInfo<VariableContentWidget> annotationLayoutInfo)
            : base(context, annotationLayoutInfo)
        {
            this.field = (T)annotationLayoutInfo.Annotation.Field;
        }

        protected T Field
        {
            get
            {
                return this.field;
            }
        }
    }
}
