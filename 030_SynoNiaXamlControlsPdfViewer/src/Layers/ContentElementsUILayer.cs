/*
 * Paints a page's content into an offscreen render target and shows it through a CanvasControl
 * clipped to the viewport. Painted targets are cached per page number in a dictionary guarded by a
 * lock, because painting may run as a separate task while the Draw handler reads the cache. The
 * first paint comes from the control's CreateResources event. After that event has run, Initialize
 * paints pages that have no cached target, either synchronously or as an awaited task depending on
 * the context. Update sets the DPI scale and viewport and triggers a redraw from the cache.
 */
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
    internal class ContentElementsUILayer : IUILayer
    {
        private readonly CanvasControl contentCanvas;

        private Canvas container;
        /// <summary>
        /// Maps page number to rendered target; it is read and written only under offscreensLock.
        /// </summary>
        private Dictionary<int, CanvasRenderTarget> offscreens;
        private readonly object offscreensLock = new object();
        private UILayerInitializeContext context;
        private Rect viewport;
        /// <summary>
        /// Set once CreateResources has run; until then, Initialize leaves painting to that event.
        /// </summary>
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

            // Keys are only page numbers, so a different document makes every cached target stale,
            // and all of them are disposed. On the first call the old document is null, so the
            // empty cache is cleared.
            if (this.context?.Document != context?.Document)
            {
                lock (this.offscreensLock)
                {
                    foreach (CanvasRenderTarget offscreen in this.offscreens.Values)
                    {
                        offscreen.Dispose();
                    }

                    this.offscreens.Clear();
                }
            }

            this.context = context;

            // The canvas takes the page's actual size, and the Draw handler draws the cached image
            // at the canvas origin.
            this.contentCanvas.Width = PageLayoutHelper.GetActualWidth(context.Page);
            this.contentCanvas.Height = PageLayoutHelper.GetActualHeight(context.Page);
            // The handlers are resubscribed on every Initialize after removing any earlier
            // subscription, and Clear also removes them.
            this.UnsubscribeFromCanvasControlEvents();
            this.SubscribeToCanvasControlEvents();

            if (!this.HasOffscreen(context.Page.PageNumber) && this.resourcesCreated)
            {
                // The using scope spans the await, so the page stays marked in use with the cache
                // manager until painting finishes.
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

            // Queued on the canvas dispatcher so that the redraw also happens when nothing was
            // painted.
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

        private bool HasOffscreen(int pageNumber)
        {
            lock (this.offscreensLock)
            {
                return this.offscreens.ContainsKey(pageNumber);
            }
        }

        private async Task PaintPageAsync(UILayerInitializeContext context)
        {
            // Runs the synchronous paint as a separate task so that callers can await it.
            await Task.Factory.StartNew(() =>
            {
                this.PaintPage(context);
            });
        }

        private void PaintPage(UILayerInitializeContext context)
        {
            // A new renderer and rendering helper are built for each paint.
            Win2DFixedContentRenderer renderer = new Win2DFixedContentRenderer(context.Page, this.contentCanvas);

            FixedPageContentRenderingHelper contentHelper = new FixedPageContentRenderingHelper(context.Page);
            renderer.StartRender(contentHelper);

            contentHelper.RenderContentElements(renderer);

            // The offscreen is taken before EndRender, which clears it, and stored once its
            // drawing session is closed, so a cached offscreen can always be disposed. A page
            // painted again (for example from CreateResources after a DPI change) replaces its
            // earlier offscreen, which is disposed.
            CanvasRenderTarget offscreen = renderer.Offscreen;
            renderer.EndRender(true);

            lock (this.offscreensLock)
            {
                CanvasRenderTarget previous;
                if (offscreens.TryGetValue(context.Page.PageNumber, out previous))
                {
                    previous.Dispose();
                }

                offscreens[context.Page.PageNumber] = offscreen;
            }

            // Invalidation goes through the dispatcher because this method may run inside a
            // separate task.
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
            lock (this.offscreensLock)
            {
                // Holding the lock keeps the target from being disposed by PaintPage or Initialize
                // while it is drawn; a page not yet painted draws nothing.
                if (this.offscreens.ContainsKey(this.context.Page.PageNumber))
                {
                    // The layer, at opacity 1, clips drawing to the last viewport stored by
                    // Update.
                    using (args.DrawingSession.CreateLayer(1, this.viewport))
                    {
                        args.DrawingSession.DrawImage(offscreens[context.Page.PageNumber]);
                    }
                }
            }
        }

        private void ContentCanvas_CreateResources(CanvasControl sender, Microsoft.Graphics.Canvas.UI.CanvasCreateResourcesEventArgs args)
        {
            try
            {
                // Tracking the paint makes the control wait for it before raising Draw.
                args.TrackAsyncAction(this.PaintPageAsync(context).AsAsyncAction());
            }
            catch
            {

            }

            sender.Invalidate();
            // From here on, Initialize paints uncached pages itself.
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
                // The scale factor is capped at 5: a factor of 8 gives 5, and a factor of 2 stays
                // 2. With no viewer ancestor, the DPI scale is left unchanged.
                float dpi = (float)Math.Min(5, viewer.ScaleFactor);
                this.contentCanvas.DpiScale = dpi;
            }
        
            // Clips the layer to the viewport and keeps the rectangle for the Draw handler's
            // layer.
            this.container.Clip = new Microsoft.UI.Xaml.Media.RectangleGeometry() { Rect = context.Viewport };

            this.viewport = context.Viewport;
            this.InvalidateContentCanvas();
        }

        public void Clear()
        {
            // Only the event handlers are removed; cached targets and the context are kept.
            this.UnsubscribeFromCanvasControlEvents();
        }
    }
}
