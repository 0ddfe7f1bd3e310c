/*
 * Lays out all document pages in one vertical column, storing each page's rectangle in view and
 * its scale-and-rotate transform. It then answers queries against that list: which pages a
 * viewport touches, which visible page fills most of it, and which page and page-local point lie
 * under a view point. UpdateLayout must run first, because every query reads the list it rebuilds.
 */
using System;
using System.Collections.Generic;
using Windows.Foundation;
using Telerik.Windows.Documents.Fixed.Model;
using System.Linq;
using winmedia = Microsoft.UI.Xaml.Media;

namespace SynoNia.Xaml.Controls.PdfViewer.Layout
{
    internal class FixedPagesLayoutManager : PagesLayoutManagerBase
    {
        /// <summary>
        /// Reused across calls: GetPagesInView and Release both clear it, so a sequence returned
        /// earlier changes underneath its holder.
        /// </summary>
        private readonly List<FixedPageLayoutInfo> visiblePages;
        private readonly List<FixedPageLayoutInfo> pageLayoutInfos;

        public FixedPagesLayoutManager(IFixedDocumentPresenter presenter)
            : base(presenter)
        {
            this.pageLayoutInfos = new List<FixedPageLayoutInfo>();
            this.visiblePages = new List<FixedPageLayoutInfo>();
        }

        public override void UpdateLayout(Size viewportSize)
        {
            var rotationAngle = this.Presenter.Owner.RotationAngle;

            this.pageLayoutInfos.Clear();

            if (this.Document == null)
            {
                this.ContentSize = new Size(0, 0);
                return;
            }

            // Running top edge of the next page: it starts one margin down and grows by each
            // page's height plus one margin.
            var position = this.PageMargins.Height;

            var maxPageWidth = 0.0;
            List<FixedPageLayoutInfo> originalRectsWithTransformations = new List<FixedPageLayoutInfo>();
            foreach (var page in this.Document.Pages)
            {
                var pageSize = this.GetScaledPageSize(page);
                var rotatedPageSize = this.RotateSize(pageSize, rotationAngle);

                // Width carries a margin on both sides, height only the margin below. For example,
                // a rotated 600x800 page becomes 620x810.
                var pageSizeWithMargins = new Size(rotatedPageSize.Width + 2 * this.PageMargins.Width, rotatedPageSize.Height + this.PageMargins.Height);

                if (pageSizeWithMargins.Width > maxPageWidth)
                {
                    maxPageWidth = pageSizeWithMargins.Width;
                }

                // center align horizontally
                var offset = (viewportSize.Width - pageSizeWithMargins.Width) / 2;
                // A page wider than the viewport would get a negative offset; clamping it to 0
                // pins the page to the left margin so the content scrolls.
                offset = Math.Max(0, offset);
                // An unbounded viewport width yields an infinite offset, which is reset to 0.
                if (double.IsInfinity(offset))
                {
                    offset = 0;
                }

                // Example: viewport width 1000 and a 620-wide page give offset 190, so the rect
                // starts at X 200 with width 600.
                var rect = new Rect(this.PageMargins.Width + offset, position, rotatedPageSize.Width, rotatedPageSize.Height);

                // Maps the scaled, unrotated page coordinates into the rotated rectangle; its
                // inverse is used to map view points back to the page.
                var tc = this.CreateTransformations(pageSize, rotationAngle);

                var v = new FixedPageLayoutInfo(page, rect, tc);

                originalRectsWithTransformations.Add(v);

                position += pageSizeWithMargins.Height;
            }

            var verticalOffset = 0.0;
            // When all pages together are shorter than a finite viewport, the whole column is
            // centered vertically. For example, viewport height 1000 and a total of 820 shift
            // every page down by 90.
            if (!double.IsInfinity(viewportSize.Height) && viewportSize.Height > position)
            {
                verticalOffset = (viewportSize.Height - position) / 2;
            }

            foreach (var coordinates in originalRectsWithTransformations)
            {
                // Each entry is rebuilt because its position is read-only; the page and transform
                // carry over unchanged.
                this.pageLayoutInfos.Add(new FixedPageLayoutInfo(coordinates.FixedPage, new Rect(coordinates.PositionInView.X, coordinates.PositionInView.Y + verticalOffset, coordinates.PositionInView.Width, coordinates.PositionInView.Height), coordinates.Transformations));
            }

            // ContentSize uses the unshifted total height, so the centering shift is not part of
            // it.
            this.ContentSize = new Size(maxPageWidth, position);
        }

        public IEnumerable<FixedPageLayoutInfo> GetPagesInView(Rect viewport)
        {
            this.visiblePages.Clear();

            foreach (var page in this.pageLayoutInfos)
            {
                if (viewport.IntersectsWith(page.PositionInView))
                {
                    this.visiblePages.Add(page);
                }
            }

            return this.visiblePages;
        }

        public FixedPageLayoutInfo GetCurrentPage(Rect viewport, IEnumerable<FixedPageLayoutInfo> visiblePages)
        {
            FixedPageLayoutInfo currentPage = null;
            // Starting at MinValue lets the first page win; the result is null when no visible
            // pages are passed.
            var maxIntersectionHeight = Double.MinValue;

            foreach (FixedPageLayoutInfo pageLayoutInfo in visiblePages)
            {
                var intersection = viewport;
                intersection.Intersect(pageLayoutInfo.PositionInView);
                // Rounding to five places means a later page must overlap strictly more, so on a
                // tie the earlier, upper page stays current.
                if (Math.Round(intersection.Height, 5) > Math.Round(maxIntersectionHeight, 5))
                {
                    currentPage = pageLayoutInfo;
                    maxIntersectionHeight = intersection.Height;
                }
            }

            return currentPage;
        }

        public bool GetLocationFromViewPoint(Point viewPoint, out RadFixedPage page, out Point location)
        {
            location = new Point();
            page = null;

            // Without a laid-out document the method returns false, leaving page null and location
            // at the origin.
            if (this.ContentSize.Width == 0 || this.ContentSize.Height == 0 ||
                this.pageLayoutInfos == null || this.pageLayoutInfos.Count == 0)
            {
                return false;
            }

            // Binary search on Y over the top-to-bottom page list. A point in a gap between pages
            // or past either end still resolves to a neighbouring page, so the resulting location
            // may lie outside that page's bounds.
            var layoutInfo = this.GetNearestPageLayoutInfo(viewPoint);

            if (layoutInfo == null)
            {
                return false;
            }

            page = layoutInfo.FixedPage;
            // Makes the point relative to the page's top-left corner in view; the inverse
            // transform then removes scale and rotation. Example: view point (250, 70) on a page
            // at (200, 10) gives (50, 60), which becomes (25, 30) at scale 2 without rotation.
            location = new Point(viewPoint.X - layoutInfo.PositionInView.X, viewPoint.Y - layoutInfo.PositionInView.Y);

            if (layoutInfo.InverseTransformations != null)
            {
                location = layoutInfo.InverseTransformations.TransformPoint(location);
            }

            return true;
        }

        public override void Release()
        {
            // Only the visible-page list is emptied; the full layout is kept until the next
            // UpdateLayout.
            this.visiblePages.Clear();
        }

        protected override List<FixedPageLayoutInfo> GetPagesLayoutInfos()
        {
            // The base class reads this same list for page offsets, view-point conversion and the
            // nearest-page search.
            return this.pageLayoutInfos;
        }
    }
}
