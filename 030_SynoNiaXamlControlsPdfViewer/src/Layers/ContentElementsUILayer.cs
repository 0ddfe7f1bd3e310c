using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using SynoNia.Xaml.Controls.PdfViewer.Utilities;
using Telerik.Windows.Documents.Core.Fonts;
using Telerik.Windows.Documents.Fixed.Model;
using Telerik.Windows.Documents.Fixed.Model.Common;
using Telerik.Windows.Documents.Fixed.Utilities.Rendering;
using Windows.Foundation;

namespace SynoNia.Xaml.Controls.PdfViewer.Layers
{
    /// <summary>
    /// Renders the page content once into an offscreen Win2D target for each page number, then
    /// blits it clipped to the viewport on each draw.
    /// </summary>
    internal class ContentElementsUILayer : IUILayer
    {
        private readonly CanvasControl contentCanvas;

        private Canvas container;
        private Dictionary<int, CanvasRenderTarget> offscreens;
        private UILayerInitializeContext context;
        private Rect viewport;
        private bool resourcesCreated;

        public ContentElementsUILayer()
        {
            this.container = UIElementsHelper.CreateLayoutRootCanvas();
            this.contentCanvas = new CanvasControl();
            this.container.Children.Add(this.contentCanvas);

            this.offscreens = new Dictionary<int, CanvasRenderTarget>();
        }

        public string Name
        {
            get { return "ContentElementsUILayer"; }
        }

        public Canvas UIElement
        {
            get { return this.container; }
        }

        public async void Initialize(UILayerInitializeContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // Cached offscreens belong to one document, so they are dropped when the document
            // changes.
            if (this.context?.Document != context?.Document)
            {
                this.offscreens.Clear();
            }

            this.context = context;

            this.contentCanvas.Width = PageLayoutHelper.GetActualWidth(context.Page);
            this.contentCanvas.Height = PageLayoutHelper.GetActualHeight(context.Page);
            // The handlers are subscribed on every Initialize, and Clear is the only place that
            // removes them.
            this.SubscribeToCanvasControlEvents();

            // Painting here starts only after the canvas has created its resources. Before that,
            // CreateResources does the first paint.
            if (!this.offscreens.ContainsKey(context.Page.PageNumber) && this.resourcesCreated)
            {
                // Keeps the page in use in the cache manager for the duration of the paint.
                using (context.Document.CacheManager.BeginUsingPage(context.Page))
                {
                    if (context.LoadAsync)
                    {

                        await this.PaintPageAsync(context);
                    } else
                    {
                        this.PaintPage(context);
                    }

                }
            }

            this.contentCanvas.DispatcherQueue.TryEnqueue(() =>
            {
                this.InvalidateContentCanvas();
            }
            );
        }

        private void InvalidateContentCanvas()
        {
            this.contentCanvas.Invalidate();
        }

        private async Task PaintPageAsync(UILayerInitializeContext context)
        {
            await Task.Factory.StartNew(() =>
            {
                this.PaintPage(context);
            });
        }

        private void PaintPage(UILayerInitializeContext context)
        {
            Win2DFixedContentRenderer renderer = new Win2DFixedContentRenderer(context.Page, this.contentCanvas);

            FixedPageContentRenderingHelper contentHelper = new FixedPageContentRenderingHelper(context.Page);
            renderer.StartRender(contentHelper);

            contentHelper.RenderContentElements(renderer);

            // The offscreen is stored before EndRender is called.
            offscreens[context.Page.PageNumber] = renderer.Offscreen;

            renderer.EndRender(true);

            // Invalidate is queued on the canvas dispatcher because PaintPage can run on a
            // background task.
            this.contentCanvas.DispatcherQueue.TryEnqueue(() =>
            {
                this.InvalidateContentCanvas();
            }
            );
        }

        private void SubscribeToCanvasControlEvents()
        {
            this.contentCanvas.CreateResources += this.ContentCanvas_CreateResources;
            this.contentCanvas.Draw += this.ContentCanvas_Draw;
        }

        private void UnsubscribeFromCanvasControlEvents()
        {
            this.contentCanvas.CreateResources -= this.ContentCanvas_CreateResources;
            this.contentCanvas.Draw -= this.ContentCanvas_Draw;
        }

        private void ContentCanvas_Draw(CanvasControl sender, CanvasDrawEventArgs args)
        {
            // Nothing is drawn until this page's offscreen exists.
            if (this.offscreens.ContainsKey(this.context.Page.PageNumber))
            {
                // A layer with opacity 1 clipped to the viewport limits the drawn image to the
                // visible region.
                using (args.DrawingSession.CreateLayer(1, this.viewport))
                {
                    args.DrawingSession.DrawImage(offscreens[context.Page.PageNumber]);
                }
            }
        }

        private void ContentCanvas_CreateResources(CanvasControl sender, Microsoft.Graphics.Canvas.UI.CanvasCreateResourcesEventArgs args)
        {
            // Win2D waits for the tracked paint before raising Draw. Any exception thrown while
            // starting it is swallowed.
            try
            {
                args.TrackAsyncAction(this.PaintPageAsync(context).AsAsyncAction());
            }
            catch
            {

            }

            sender.Invalidate();
            this.resourcesCreated = true;
        }

        public void Update(UILayerUpdateContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            RadPdfViewer viewer = this.container.ParentOfType<RadPdfViewer>();
            if (viewer != null)
            {
                // The DPI scale follows the zoom level but is capped at 5, which bounds the
                // offscreen size at high zoom.
                float dpi = (float)Math.Min(5, viewer.ScaleFactor);
                this.contentCanvas.DpiScale = dpi;
            }
        
            this.container.Clip = new Microsoft.UI.Xaml.Media.RectangleGeometry() { Rect = context.Viewport };

            this.viewport = context.Viewport;
            this.InvalidateContentCanvas();
        }

        public void Clear()
        {
            this.UnsubscribeFromCanvasControlEvents();
        }
    }
}
