/*
 * Base provider for form widgets that adds press feedback and a one-time appearance recalculation
 * on top of AnnotationUIProvider. A press fills the border shape with a faint black, and capture
 * loss makes it transparent again. The first element creation invalidates the widget's appearance
 * when the form asks viewers to recalculate it.
 */
using System.Collections.Generic;
using Windows.UI;
using SynoNia.Xaml.Controls.PdfViewer.Layers;
using SynoNia.Xaml.Controls.PdfViewer.Layout;
using Telerik.Windows.Documents.Fixed.Model.Annotations;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;
using Microsoft.UI.Xaml.Automation.Peers;
using CanvasShapes = Microsoft.UI.Xaml.Shapes;

namespace SynoNia.Xaml.Controls.PdfViewer.UIProviders
{
    internal abstract class WidgetUIProvider<T> : AnnotationUIProvider<T>
        where T : Widget
    {
        /// <summary>
        /// An alpha of 30 out of 255 gives a shade of about 12 percent over the widget.
        /// </summary>
        private readonly Color mouseClickFillColor = Color.FromArgb(30, 0, 0, 0);
        private readonly Color transperantFillColor = Color.FromArgb(0, 0, 0, 0);

        public WidgetUIProvider(UILayerInitializeContext context, AnnotationLayoutInfo<T> annotationLayoutInfo)
            : base(context, annotationLayoutInfo)
        {
        }

        /// <summary>
        /// Called when the Widget is clicked once by the left mouse button.
        /// </summary>
        public override void DoOnMouseLeftButtonDown()
        {
            base.DoOnMouseLeftButtonDown();
            // Skipped when no border shape exists.
            if (this.BorderUI != null)
            {
                SolidColorBrush brush = new SolidColorBrush(this.mouseClickFillColor);
                this.BorderUI.Fill = brush;
            }
        }

        public override void DoOnLostMouseCapture()
        {
            base.DoOnLostMouseCapture();
            if (this.BorderUI != null)
            {
                var brush = new SolidColorBrush(this.transperantFillColor);
                this.BorderUI.Fill = brush;
            }
        }

        protected override IEnumerable<UIElement> CreateUIElements(UILayerUpdateContext context)
        {
            // The flag is stored on the annotation and set before invalidating, so each widget is
            // invalidated at most once, even when its elements are recreated.
            if(Context.Document.AcroForm.ViewersShouldRecalculateWidgetAppearances && !this.Annotation.IsViewerAppearanceInitiallyInvalidated)
            {
                this.Annotation.IsViewerAppearanceInitiallyInvalidated = true;
                this.Annotation.InvalidateAppearance();
            }

            return base.CreateUIElements(context);
        }

        protected void MarkFieldAsChanged()
        {
            // VariableContentWidgetUIProvider calls this only when applying the control's value
            // reported a change.
            this.Context.ChangesManager.MarkFieldAsModified(this.Annotation.Field.Name);
        }
    }
}
