/*
 * Handles a left-button release on a push-button widget by first running the shared widget
 * handling from the base class and then the button's own action step.
 */
using SynoNia.Xaml.Controls.PdfViewer.Layers;
using SynoNia.Xaml.Controls.PdfViewer.Layout;
using Telerik.Windows.Documents.Fixed.Model.Annotations;

namespace SynoNia.Xaml.Controls.PdfViewer.UIProviders
{
    class PushButtonWidgetUIProvider : WidgetUIProvider<PushButtonWidget>
    {
        public PushButtonWidgetUIProvider(UILayerInitializeContext context, AnnotationLayoutInfo<PushButtonWidget> annotationLayoutInfo)
            : base(context, annotationLayoutInfo)
        {
        }

        public override void DoOnMouseLeftButtonUp()
        {
            base.DoOnMouseLeftButtonUp();

            this.ExecutePushButtonAction();
        }

        private void ExecutePushButtonAction()
        {
        }
    }
}
