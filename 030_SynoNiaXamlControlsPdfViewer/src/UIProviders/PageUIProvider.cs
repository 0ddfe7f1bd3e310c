/*
 * Supplies the single page element of a UI layer, sized from the PDF page's bounding rectangle.
 * The rectangle is computed once in the constructor. GetUIElements creates the page element on
 * first use through the context's UIHelper, and ReleaseElements hands it back and clears the
 * reference, so the next GetUIElements call builds a new one.
 */
using System.Collections.Generic;
using SynoNia.Xaml.Controls.PdfViewer.Layers;
using SynoNia.Xaml.Documents.Fixed.UI;
using Telerik.Windows.Documents.Fixed.Utilities.Rendering;
using Rect = Windows.Foundation.Rect;
using RadRect = Telerik.Documents.Primitives.Rect;
using UIElement = Microsoft.UI.Xaml.UIElement;

namespace SynoNia.Xaml.Controls.PdfViewer.UIProviders
{
    class PageUIProvider : IUIProvider
    {
        private readonly UILayerInitializeContext context;

        private readonly Rect boundingRect;

        private Page pageUI;

        public PageUIProvider(UILayerInitializeContext context)
        {
            this.context = context;

            RadRect radBoundingRect = PageLayoutHelper.CalculatePageBoundingRectangle(context.Page);
            Rect pdfBoundingRect = new Rect(radBoundingRect.X, radBoundingRect.Y, radBoundingRect.Width, radBoundingRect.Height);

            // The rectangle grows by one unit on every side; a page at (0, 0, 612, 792) becomes
            // (-1, -1, 614, 794).
            this.boundingRect = new Rect(
                pdfBoundingRect.X - 1,
                pdfBoundingRect.Y - 1,
                pdfBoundingRect.Width + 2,
                pdfBoundingRect.Height + 2);
        }

        public Rect BoundingRectangle
        {
            get { return this.boundingRect; }
        }

        public IEnumerable<UIElement> UIElements
        {
            get
            {
                yield return this.pageUI;
            }
        }

        /// <summary>
        /// The page is created on the first call only; repeated calls return the same element until
        /// it is released.
        /// </summary>
        public IEnumerable<UIElement> GetUIElements(UILayerUpdateContext context)
        {
            if (this.pageUI == null)
            {
                this.pageUI = this.context.UIHelper.CreatePageFromRadFixedPage(this.BoundingRectangle);
            }

            yield return this.pageUI;
        }

        public void UpdateUI(UILayerUpdateContext uiLayerUpdateContext)
        {
        }

        public void ReleaseElements()
        {
            if (this.pageUI == null)
            {
                return;
            }

            this.context.UIHelper.ReleaseUIElement(this.pageUI);

            this.pageUI = null;
        }
    }
}
