/*
 * Draws one annotation's appearance onto a Win2D CanvasControl that sits inside this XAML Canvas.
 * Initialize stores the appearance mode and attaches the Draw handler. On each Draw, the handler
 * renders the annotation's down or normal appearance for its parent page into the renderer's
 * offscreen image, then copies that image to the screen. Clear sets the mode back to Normal,
 * invalidates the control and detaches the handler.
 */
using Microsoft.Graphics.Canvas.UI.Xaml;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media.Animation;
using Telerik.Core.Data;
using SynoNia.Automation.Peers;
using SynoNia.Xaml.Controls;
using SynoNia.Xaml.Controls.Primitives;
using SynoNia.Xaml.Controls.PdfViewer.Utilities;
using Telerik.Windows.Documents.Fixed.Model;
using Telerik.Windows.Documents.Fixed.Model.Annotations;
using Telerik.Windows.Documents.Fixed.Model.Common;
using Telerik.Windows.Documents.Fixed.Model.Graphics;
using Telerik.Windows.Documents.Fixed.Utilities.Rendering;
using Telerik.Windows.Documents.Fixed.Utilities.Rendering.Annotations;
using Windows.Foundation;

namespace SynoNia.Xaml.Controls.PdfViewer
{
    internal class AnnotationAppearancesCanvas : Canvas
    {
        private readonly CanvasControl contentCanvas;
        private readonly Annotation annotation;
        private AnnotationAppearanceMode appearanceMode;

        public AnnotationAppearancesCanvas(Annotation annotation, UIElementsHelper uIElementsHelper)
        {
            this.annotation = annotation;

            this.contentCanvas = new CanvasControl();
            this.Children.Add(this.contentCanvas);
            // With hit testing turned off, pointer input on this overlay goes to the elements
            // beneath it.
            this.IsHitTestVisible = false;
        }

        public void Initialize(AnnotationAppearanceMode appearanceMode)
        {
            this.appearanceMode = appearanceMode;

            // Until Initialize runs, no handler from this class is attached, so the CanvasControl
            // paints nothing from the annotation.
            this.contentCanvas.Draw += this.ContentCanvas_Draw;
        }

        public void Clear()
        {
            this.appearanceMode = AnnotationAppearanceMode.Normal;
            this.contentCanvas.Invalidate();

            this.contentCanvas.Draw -= this.ContentCanvas_Draw;
        }

        private void ContentCanvas_Draw(CanvasControl sender, CanvasDrawEventArgs args)
        {
            RadFixedPage page = this.annotation.Parent as RadFixedPage;

            Win2DFixedContentRenderer renderer = new Win2DFixedContentRenderer(page, sender);
            FixedPageContentRenderingHelper renderingHelper = new FixedPageContentRenderingHelper(page);

            try
            {
                renderer.StartRender(renderingHelper);

                // Only Down selects the down appearance; every other mode renders the normal
                // appearance, including the Normal mode that Clear sets.
                if (this.appearanceMode == AnnotationAppearanceMode.Down)
                {
                    renderingHelper.RenderDownAnnotationAppearance(renderer, this.annotation);
                }
                else
                {
                    renderingHelper.RenderNormalAnnotationAppearance(renderer, this.annotation);
                }

                // The offscreen result is drawn inside a layer at full opacity (1.0).
                using (args.DrawingSession.CreateLayer(1.0f))
                {
                    args.DrawingSession.DrawImage(renderer.Offscreen);
                }
            }
            finally
            {
                // EndRender sits in finally, so the renderer is ended even when rendering or
                // drawing throws.
                renderer.EndRender(false);
            }
        }
    }
}
