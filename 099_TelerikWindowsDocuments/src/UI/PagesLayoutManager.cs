/*
 * Arranges a document's section layout boxes into rows of scaled pages for the print-layout
 * presenter and converts points between view and document coordinates. UpdateLayout rebuilds the
 * shared PageLayoutInfoCollection and sets ContentSize. The conversion methods and
 * GetVisiblePageInfos read that collection, so their results follow the last layout. Scale factors
 * and scroll offsets are read from the owner at each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Size = System.Windows.Size;

namespace Telerik.Windows.Documents.UI
{
    internal class PagesLayoutManager
    {
        private readonly PageLayoutInfoCollection pageLayoutInfos;

        /// <summary>
        /// Width is the gap after each page and also every row's left margin; height is the top
        /// margin and the gap between rows.
        /// </summary>
        private SizeF pagePresentersMargin = new SizeF(20, 20);
        private double presentersLeftMargin = 20;

        public DocumentPrintLayoutPresenter Owner { get; private set; }
        public Size ContentSize { get; private set; }

        public SizeF PagePresentersMargin
        {
            get
            {
                return this.pagePresentersMargin;
            }
            set
            {
                this.pagePresentersMargin = value;
            }
        }

        private RadDocument Document
        {
            get
            {
                return this.Owner.Owner.Document;
            }
        }

        public PagesLayoutManager(DocumentPrintLayoutPresenter owner)
        {
            this.Owner = owner;
            this.pageLayoutInfos = new PageLayoutInfoCollection();
        }

        public Size UpdateLayout(Size viewportSize)
        {
            int totalRows = 0;
            int numberOfPresentersInTheFirstRow = 0;

            this.pageLayoutInfos.Clear();
            int pageCount = this.GetPageCount();

            // With no pages, the collection stays empty after Clear and an empty size is returned.
            if (pageCount == 0)
            {
                return Size.Empty;
            }

            this.presentersLeftMargin = pagePresentersMargin.Width;

            List<SectionLayoutBox> sections = new List<SectionLayoutBox>();

            foreach (SectionLayoutBox child in this.Document.DocumentLayoutBox.ChildLayoutBoxes)
            {
                sections.Add(child);
            }

            double left = presentersLeftMargin;
            double top = pagePresentersMargin.Height;
            double right = left;
            double bottom = 0;
            double currentSliceOffset = 0;

            double width = 0;

            this.pageLayoutInfos.AddRow(pagePresentersMargin.Height);

            // The index advances only after a section is placed; when a page overflows, the row is
            // closed and the same section is retried on the new row.
            for (int index = 0; index < sections.Count; )
            {
                SectionLayoutBox child = sections[index];

                Size child2DesiredSize = this.GetScaledPageSize(child);

                // Slices get no top margin and take the previous page's left edge, so they stack
                // beneath it in the same column.
                float topMarginFactor = child.IsSlice ? 0 : this.pagePresentersMargin.Height;
                Size sectionWithMargin = new Size(child2DesiredSize.Width + this.pagePresentersMargin.Width, child2DesiredSize.Height + topMarginFactor);

                Rect viewSizeInViewport = new Rect();
                viewSizeInViewport.X = child.IsSlice ? left : right;
                viewSizeInViewport.Width = child2DesiredSize.Width;
                viewSizeInViewport.Height = child2DesiredSize.Height;

                // A row is closed only before a whole page that follows another page in the row
                // and whose right edge plus the margin passes the viewport width, so a page wider
                // than the viewport still gets a row of its own. Example: margin 20, 400-wide
                // pages, viewport 1000: pages go at X 20 and 440 (440 + 400 + 20 = 860 fits); the
                // third page would reach 1280, so it wraps.
                bool shouldFinishRow = !child.IsSlice && numberOfPresentersInTheFirstRow > 0 && viewSizeInViewport.X + viewSizeInViewport.Width + presentersLeftMargin > viewportSize.Width;
                if (shouldFinishRow)
                {
                    numberOfPresentersInTheFirstRow = 0;
                    // The row height passed is the tallest page without its margin; the next row
                    // starts that height plus one margin lower.
                    this.pageLayoutInfos.FinishRow(viewportSize, top, bottom - pagePresentersMargin.Height);
                    totalRows++;
                    width = Math.Max(width, right);
                    right = presentersLeftMargin;
                    numberOfPresentersInTheFirstRow = 0;
                    currentSliceOffset = 0;
                    top += bottom;
                    bottom = 0;
                    this.pageLayoutInfos.AddRow(top);
                    continue;
                }
                else
                {
                    if (!child.IsSlice)
                    {
                        // After a whole page, right moves past it and its gap, bottom keeps the
                        // tallest page plus margin, and the slice offset restarts at zero for the
                        // slices that follow it.
                        left = right;
                        currentSliceOffset = 0;
                        right += sectionWithMargin.Width;
                        bottom = Math.Max(bottom, sectionWithMargin.Height);
                        numberOfPresentersInTheFirstRow++;
                    }
                }

                // FinishRow later rewrites this Y from the row top, centring whole pages and
                // placing slices by their offset.
                viewSizeInViewport.Y = top + pagePresentersMargin.Height;

                if (child.IsSlice)
                {
                    viewSizeInViewport.Y += top + currentSliceOffset;
                }

                this.pageLayoutInfos.AppendPageToCurrentRow(new PageLayoutInfo(child, viewSizeInViewport, currentSliceOffset));

                // Each following slice gets as OffsetY the unscaled DesiredSize heights of the
                // page and of the slices before it.
                currentSliceOffset += child.DesiredSize.Height;
                index++;
            }

            this.pageLayoutInfos.FinishRow(viewportSize, top, bottom - pagePresentersMargin.Height);
            width = Math.Max(width, right);
            // The content height is where a next row would start; the width is the largest right
            // edge of any row, including its trailing gap.
            top += bottom;

            this.ContentSize = new Size(width, top);
            this.Owner.AdjustScrollOffsets();

            return this.ContentSize;
        }

        public bool GetDocumentPointFromViewPoint(Point point, out PointF positionInDocument, bool addScrollOffsets = false)
        {
            positionInDocument = PointF.Empty;
            if (this.GetPageCount() == 0)
            {
                return false;
            }

            // ContentSize is still zero before any layout has set it, and the row list may then be
            // empty, which GetNearestPageLayoutInfo cannot handle.
            if (this.ContentSize.Width == 0)
            {
                return false;
            }

            if (addScrollOffsets)
            {
                Point scrollOffset = this.Owner.GetCurrentScrollOffsets();
                point.X += scrollOffset.X;
                point.Y += scrollOffset.Y;
            }

            Size scaleFactor = this.Owner.ScaleFactor;
            PageLayoutInfo pageInfo = pageLayoutInfos.GetNearestPageLayoutInfo(point, scaleFactor);

            // The point's offset from the page is clamped to the page's extent, divided by the
            // scale, and added to the section's document rectangle. Example: scale 2, page X 100,
            // point X 300 gives 100 document units right of the section's left edge.
            double rectangleOffsetX = Math.Min(Math.Max(0, point.X - pageInfo.SectionViewBounds.X), pageInfo.SectionViewBounds.Width) / scaleFactor.Width;
            double rectangleOffsetY = Math.Min(Math.Max(0, point.Y - pageInfo.SectionViewBounds.Y), pageInfo.SectionViewBounds.Height) / scaleFactor.Height;

            positionInDocument.X = (float)(pageInfo.SectionBox.ControlBoundingRectangle.Left + rectangleOffsetX);
            positionInDocument.Y = (float)(pageInfo.SectionBox.ControlBoundingRectangle.Top + rectangleOffsetY);

            return true;
        }

        public bool GetViewPointFromDocumentPoint(DocumentPosition position, out Point positionInView, bool substractScrollOffsets)
        {
            positionInView = new Point();
            SectionLayoutBox sectionLayoutBox = position.GetCurrentSectionBox();

            if (sectionLayoutBox == null)
            {
                return false;
            }

            var documentPosition = position.Location;
            var sectionRect = sectionLayoutBox.ControlBoundingRectangle;
            // The position becomes an offset from its section's top-left corner, in document
            // units.
            var offset = new Point(documentPosition.X - sectionRect.Left, documentPosition.Y - sectionRect.Top);
            bool result = this.GetViewPointFromPointInSection(offset, sectionLayoutBox, substractScrollOffsets, out positionInView);
            return result;
        }

        internal bool GetViewPointFromPointInSection(Point locationOffsetInPage, SectionLayoutBox sectionLayoutBox, bool substractScrollOffsets, out Point positionInView)
        {
            positionInView = new Point();
            if (sectionLayoutBox == null)
            {
                return false;
            }

            if (this.GetPageCount() == 0)
            {
                return false;
            }

            Size contentSize = this.ContentSize;
            if (contentSize.Width == 0)
            {
                return false;
            }

            var pageInfo = this.pageLayoutInfos.GetPageLayoutInfoFromSectionBox(sectionLayoutBox);
            if (pageInfo == null)
            {
                return false;
            }

            var pageRectangle = pageInfo.SectionViewBounds;

            double verticalOffset = pageRectangle.Top;
            double horizontalOffset = pageInfo.SectionViewBounds.Left;

            if (substractScrollOffsets)
            {
                Point scrollOffset = this.Owner.GetCurrentScrollOffsets();
                horizontalOffset -= scrollOffset.X;
                verticalOffset -= scrollOffset.Y;
            }

            // This reverses GetDocumentPointFromViewPoint without clamping: the offset is scaled
            // up and added to the page's view position, minus the scroll offset when requested.
            var transform = new ScaleTransform { ScaleX = this.Owner.ScaleFactor.Width, ScaleY = this.Owner.ScaleFactor.Height };

            locationOffsetInPage = transform.Transform(locationOffsetInPage);

            positionInView = new Point(horizontalOffset + locationOffsetInPage.X, verticalOffset + locationOffsetInPage.Y);
            return true;
        }

        private int GetPageCount()
        {
            // The page count is the last box's ChildIndex plus one rather than a count of boxes;
            // with no last box it is 0.
            var lastBox = this.Document.DocumentLayoutBox.ChildLayoutBoxes.Last;

            if (lastBox != null)
            {
                int res = lastBox.ChildIndex + 1;
                return res;
            }

            return 0;
        }

        private Size GetScaledPageSize(SectionLayoutBox sectionBox)
        {
            // Whole pages use the section's page size and slices their own bounding size; the
            // width is then replaced by CalculatePageRectangleWidth, which receives the comment
            // pane minimum width and the ShowComments flag, and both dimensions are scaled.
            SizeF child2DesiredSize = !sectionBox.IsSlice ? sectionBox.AssociatedSection.ActualPageSize : sectionBox.ControlBoundingRectangle.Size;
            if (child2DesiredSize == SizeF.Empty)
            {
                return Size.Empty;
            }

            float newWidth = DocumentPrintLayoutPresenter.CalculatePageRectangleWidth(this.Document, sectionBox, child2DesiredSize.Width, (float)this.Owner.Owner.CommentPaneMinWidth, this.Owner.Owner.ShowComments);

            child2DesiredSize.Width = newWidth;

            var result = new Size(child2DesiredSize.Width * this.Owner.ScaleFactor.Width, child2DesiredSize.Height * this.Owner.ScaleFactor.Height);

            return result;
        }

        public IEnumerable<PageLayoutInfo> GetVisiblePageInfos(RectangleF viewport)
        {
            // Viewport rectangles are refreshed first, so the pages that are yielded carry
            // rectangles for this viewport.
            this.pageLayoutInfos.UpdateViewPortRectangles(viewport, this.Owner.ScaleFactor);
            return this.pageLayoutInfos.GetVisiblePageLayoutInfos(viewport.ToRect(), this.Owner.ScaleFactor);
        }
    }
}
