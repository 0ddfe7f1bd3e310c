using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SynoNia.Xaml.Documents.Fixed.UI;
using Telerik.Windows.Documents.Fixed.Model;
using Windows.Foundation;
using Windows.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;


namespace SynoNia.Xaml.Controls.PdfViewer.Utilities
{
    /// <summary>
    /// This class provides all of services needed to create, store and optimize UIElements.
    /// </summary>
    class UIElementsHelper
    {
        private readonly ObjectPool objectPool;
        /// <summary>
        /// Keyed by exact runtime type. A Canvas subclass takes the generic pool path.
        /// </summary>
        private readonly Dictionary<Type, Action<UIElement>> releaseElementHandlers;

        /// <summary>
        /// Initializes a new instance of the <see cref="UIElementsHelper"/> class.
        /// </summary>
        public UIElementsHelper()
        {
            this.objectPool = new ObjectPool();
            this.releaseElementHandlers = new Dictionary<Type, Action<UIElement>>();
            this.InitializeReleaseElementsHandlers();
        }

        /// <summary>
        /// Gets the object pool.
        /// </summary>
        /// <value>The object pool.</value>
        public ObjectPool ObjectPool
        {
            get
            {
                return this.objectPool;
            }
        }

        #region Element creation

        /// <summary>
        /// Creates the layout root canvas.
        /// </summary>
        public static Canvas CreateLayoutRootCanvas()
        {
            Canvas canvas = new Canvas();
            // Keeps clicks on page content from moving keyboard focus onto the canvas.
            canvas.AllowFocusOnInteraction = false;
            return canvas;
        }

        public void ClearResourceCache()
        {
        }

        public void ClearResourceCache(RadFixedPage page)
        {

        }
        /// <summary>
        /// Creates and returns a new page, based on the bounding rectangle passed as an argument.
        /// The page is reused from the object pool if not, a new object is created.
        /// </summary>
        /// <param name="rect">The bounding rectangle for the new page.</param>
        /// <returns>A page for the particular bounding rectangle </returns>
        public SynoNia.Xaml.Documents.Fixed.UI.Page CreatePageFromRadFixedPage(Rect rect)
        {
            // A pooled page may keep an earlier size and position, so all four are set every time.
            SynoNia.Xaml.Documents.Fixed.UI.Page newPage = this.ObjectPool.CreateObject<SynoNia.Xaml.Documents.Fixed.UI.Page>();
            newPage.Width = rect.Width;
            newPage.Height = rect.Height;
            Canvas.SetLeft(newPage, rect.Left);
            Canvas.SetTop(newPage, rect.Top);
            return newPage;
        }

        /// <summary>
        /// Releases the UI element.
        /// </summary>
        /// <param name="element">The element.</param>
        public void ReleaseUIElement(UIElement element)
        {
            Type currType = element.GetType();
            Action<UIElement> action;
            if (this.releaseElementHandlers.TryGetValue(currType, out action))
            {
                action(element);
            }
            else
            {
                this.ObjectPool.ReleaseObject(element);
            }
        }

        /// <summary>
        /// Creates the annotation border.
        /// </summary>
        public Path CreateAnnotationBorder(Rect boundingRectangle)
        {
            Path element = this.ObjectPool.CreateObject<Path>();
            // The geometry comes from the pool separately from the Path.
            RectangleGeometry geometry = this.ObjectPool.CreateObject<RectangleGeometry>();
            geometry.Rect = boundingRectangle;
            element.Data = geometry;
            if (!this.HasEmptyBounds(geometry))
            {
                // A transparent fill makes the interior hit-testable, where a null fill would not
                // be.
                element.Fill = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
            }

            // A pooled Path may still carry an earlier clip or stroke.
            element.Clip = null;
            element.Stroke = null;
            return element;
        }

        #endregion Element creation

        private void InitializeReleaseElementsHandlers()
        {
            this.releaseElementHandlers.Add(typeof(Canvas), this.ReleaseCanvasUIElement);
        }

        private void ReleaseCanvasUIElement(UIElement uiElement)
        {
            Canvas canvas = (Canvas)uiElement;

            // Each child is detached before release, because an element can have only one parent
            // at a time. Nested canvases are released recursively, depth first.
            while (canvas.Children.Count > 0)
            {
                UIElement currUIElement = canvas.Children[0];
                canvas.Children.RemoveAt(0);
                this.ReleaseUIElement(currUIElement);
            }

            canvas.Children.Clear();
            ClearCanvasProperties(canvas);
            this.ObjectPool.ReleaseObject(canvas);
        }

        private static void ClearCanvasProperties(Canvas canvas)
        {
            // Reset so the next user of this canvas starts without an old clip, transform or
            // z-order.
            canvas.ClearValue(UIElement.ClipProperty);
            canvas.ClearValue(UIElement.RenderTransformProperty);
            Canvas.SetZIndex(canvas, 0);
        }

        private bool HasEmptyBounds(Geometry g)
        {
            // Only both zero counts as empty. A zero-width rectangle with non-zero height does
            // not.
            return g.Bounds.Width == 0 && g.Bounds.Height == 0;
        }

        internal static Microsoft.UI.Xaml.HorizontalAlignment GetHorizontalAlignment(Telerik.Windows.Documents.Fixed.Model.Editing.Flow.HorizontalAlignment horizontalAlignment)
        {
            // Maps by member name. A name missing from the target enum makes Enum.Parse throw
            // ArgumentException.
            return (Microsoft.UI.Xaml.HorizontalAlignment)Enum.Parse(typeof(Microsoft.UI.Xaml.HorizontalAlignment), horizontalAlignment.ToString());
        }
    }
}
