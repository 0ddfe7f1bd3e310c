using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.UI.Xaml.Controls;
using SynoNia.Xaml.Controls.PdfViewer.Layout;
using Telerik.Windows.Documents.Fixed.Model;
using Windows.Foundation;

namespace SynoNia.Xaml.Controls.PdfViewer
{
    /// <summary>
    /// Represents a presenter for a pdf document with a continues layout of the pages.
    /// Based on viewport size, pages are served asynchronously (loaded and unloaded if not visible).
    /// </summary>
    public class FixedDocumentPagesPresenter : FixedDocumentPresenterBase
    {
        private readonly FixedPagesLayoutManager pagesLayoutManager;
        private FixedPageLayoutInfo currentPageLayoutInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedDocumentPagesPresenter" /> class.
        /// </summary>
        public FixedDocumentPagesPresenter()
          : base()
        {
            this.pagesLayoutManager = new FixedPagesLayoutManager(this);
        }

        /// <summary>
        /// Gets the pages layouts manager that measures and arrange the pages.
        /// </summary>
        protected override PagesLayoutManagerBase PagesLayoutManager
        {
            get
            {
                return this.pagesLayoutManager;
            }
        }

        /// <summary>
        /// Gets or sets the current page's layout info - the page that has its center closest to the center of the viewport.
        /// </summary>
        protected FixedPageLayoutInfo CurrentPageLayoutInfo
        {
            get
            {
                return this.currentPageLayoutInfo;
            }
            set
            {
                if (this.currentPageLayoutInfo != value)
                {
                    this.currentPageLayoutInfo = value;

                    // CurrentPage changes and the event fires only when the layout info points to
                    // a different page, so swapping info objects for the same page raises nothing;
                    // setting null keeps CurrentPage.
                    if (this.currentPageLayoutInfo != null && this.CurrentPage != this.currentPageLayoutInfo.FixedPage)
                    {
                        this.CurrentPage = this.currentPageLayoutInfo.FixedPage;
                        this.OnCurrentPageChanged(this.CurrentPage);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the number of the current page.
        /// </summary>
        protected override int CurrentPageNo
        {
            get
            {
                return this.CurrentPageLayoutInfo != null ? this.CurrentPageLayoutInfo.FixedPage.PageNumber : 0;
            }
        }

        /// <summary>
        /// Gets the page, in the document, and the location in the page of the given point relative to the presenter.
        /// </summary>
        /// <param name="positionInView">The location in the presenter.</param>
        /// <param name="page">The page in the document.</param>
        /// <param name="location">The location in the page's coordinate system.</param>
        /// <returns>A value indicating whether the operation was successful.</returns>
        public override bool GetLocationFromViewPoint(Point positionInView, out RadFixedPage page, out Point location)
        {
            Point documentPoint = this.GetDocumentPointFromViewPoint(positionInView);
            return this.pagesLayoutManager.GetLocationFromViewPoint(documentPoint, out page, out location);
        }

        /// <summary>
        /// Updates the scroll offset of the presenter based on the specified position.
        /// </summary>
        /// <param name="position">The position.</param>
        protected override void UpdateScrollOffsetFromPosition(Telerik.Windows.Documents.Fixed.Text.TextPosition position)
        {
            Point positionInView;
            if (this.pagesLayoutManager.GetViewPointFromLocation(position.Page, new Point(position.Location.X, position.Location.Y), out positionInView))
            {
                this.UpdateScrollOffsetFromPositionInView(position, positionInView);
            }
        }

        protected override Size MeasureOverride(global::Windows.Foundation.Size constraint)
        {
            // Update the layout for the specified constraint (viewport)!
            // NOTE: This operation is expected to go through all pages, but no to ask for any content!
            this.pagesLayoutManager.UpdateLayout(constraint);

            // The desired size never exceeds the constraint; a document smaller than the viewport
            // requests only its content size.
            double desiredWidth = Math.Min(constraint.Width, this.pagesLayoutManager.ContentSize.Width);
            double desiredHeight = Math.Min(constraint.Height, this.pagesLayoutManager.ContentSize.Height);

            Size desiredSize = new Size(desiredWidth, desiredHeight);
            base.MeasureOverride(constraint);
            return desiredSize;
        }

        /// <summary>
        /// Provides the behavior for the Arrange pass of Silverlight layout. Classes can override this method to define their own Arrange pass behavior.
        /// </summary>
        /// <param name="arrangeBounds">The size that this object should use to arrange its child elements.</param>
        /// <returns>The actual size that is used after the element is arranged in layout.</returns>
        protected override Size ArrangeOverride(global::Windows.Foundation.Size arrangeBounds)
        {
            this.UpdateScrollBars(arrangeBounds);

            this.ViewportSize = arrangeBounds;

            // The visible region in the presenter!
            Rect viewport = new Rect(new Point(this.Owner.HorizontalScrollOffset, this.Owner.VerticalScrollOffset), arrangeBounds);
            // Order matters: pages in view are cached and placed first, and only then are the
            // others released, so a page never leaves the cache while it is still shown.
            this.VisiblePages = this.pagesLayoutManager.GetPagesInView(viewport);
            this.LoadPagesToCache(this.VisiblePages);

            FixedPageLayoutInfo currentPageInfo = this.pagesLayoutManager.GetCurrentPage(viewport, this.VisiblePages);
            this.UpdateVisiblePages(this.VisiblePages, currentPageInfo);

            this.RemoveNonVisiblePagesFromCache(this.VisiblePages);
            return base.ArrangeOverride(arrangeBounds);
        }

        /// <summary>
        /// Implemented in derived classes as a way to specify how to release the resources of the document.
        /// </summary>
        protected override void ReleaseDocumentResourcesOverride()
        {
            this.currentPageLayoutInfo = null;
            this.VisiblePages = null;
        }

        private void UpdateScrollOffsetFromPositionInView(Telerik.Windows.Documents.Fixed.Text.TextPosition position, Point positionInView)
        {
            Rect viewRect = new Rect(this.Owner.HorizontalScrollOffset, this.Owner.VerticalScrollOffset, this.ActualWidth, this.ActualHeight);
            // The line height is scaled from page units into view units so it can be compared with
            // view coordinates.
            float charHeight = (float)(position.GetAssociatedLine().BoundingRect.Height * this.Owner.ScaleFactor);
            Point bottomPosition = new Point(positionInView.X, positionInView.Y + charHeight);

            // Scrolling happens only when the caret's top or bottom edge is outside the viewport.
            if (!viewRect.Contains(positionInView) || !viewRect.Contains(bottomPosition))
            {
                // The offset moves just enough: up to the caret's top when it is above, or down so
                // its bottom meets the viewport's lower edge. Example: viewport Y 0 to 500, caret
                // at 600 with height 20 gives max(0, 620 - 500) = 120.
                double verticalOffset = Math.Min(viewRect.Y, positionInView.Y);
                verticalOffset = Math.Max(verticalOffset, bottomPosition.Y - viewRect.Height);

                double horizontalOffset = Math.Min(viewRect.X, positionInView.X);
                // Horizontally, 8 page units scaled to view units are left clear past the caret on
                // the right.
                horizontalOffset = Math.Max(horizontalOffset, positionInView.X - viewRect.Width + 8 * this.Owner.ScaleFactor);

                this.Owner.ScrollToHorizontalOffset(horizontalOffset);
                this.Owner.ScrollToVerticalOffset(verticalOffset);
            }
        }

        private void UpdateVisiblePages(IEnumerable<FixedPageLayoutInfo> visiblePages, FixedPageLayoutInfo currentPage)
        {
            Telerik.Windows.Documents.Utilities.Guard.ThrowExceptionIfNull(visiblePages, "visiblePages");

            this.CurrentPageLayoutInfo = currentPage;
            Point verticalOffset = new Point(this.Owner.HorizontalScrollOffset, this.Owner.VerticalScrollOffset);

            // Page numbers to remove are collected first so that VisiblePresenters is not changed
            // while its keys are being enumerated.
            List<int> forRemoval = new List<int>();
            foreach (int pageNo in this.VisiblePresenters.Keys)
            {
                if (!visiblePages.Any(info => info.FixedPage.PageNumber == pageNo))
                {
                    forRemoval.Add(pageNo);
                }
            }

            foreach (int page in forRemoval)
            {
                this.ReleasePagePresenter(page);
            }

            foreach (FixedPageLayoutInfo info in visiblePages)
            {
                FixedPagePresenter presenter = this.GetPagePresenter(info);

                if (info.Transformations != null)
                {
                    presenter.RenderTransform = info.Transformations;
                }

                // Each presenter gets only the part of itself that lies in the viewport, so its
                // layers can limit work to that area.
                var viewport = new Rect(verticalOffset, this.ViewportSize);
                var intersection = info.GetViewportIntersectionRect(viewport);
                presenter.UpdateLayers(new Layers.UILayerUpdateContext(intersection)
                {
                    ShouldShowSelectionMarkers = this.ShouldShowSelectionMarkers
                });

                // Presenters are placed relative to the scroll offset, so a page at document Y
                // 1200 with offset 1000 sits at 200 in the presenter.
                Canvas.SetLeft(presenter, info.PositionInView.X - verticalOffset.X);
                Canvas.SetTop(presenter, info.PositionInView.Y - verticalOffset.Y);
            }
        }
    }
}
