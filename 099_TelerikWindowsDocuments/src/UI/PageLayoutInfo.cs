/*
 * Records where each section layout box (a whole page or a slice of one) sits in the scaled view,
 * grouped into rows, and finds pages by point, by section box or by visibility. A layout pass
 * calls Clear, then AddRow to open each row, AppendPageToCurrentRow for each of its pages, and
 * FinishRow once the row is complete. FinishRow rewrites the bounds of that row's pages to centre
 * them. The row list serves hit testing and visibility, and a dictionary keyed by section box
 * gives direct lookup; both are filled together and emptied together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// A page's placement: SectionViewBounds is in scaled view coordinates, ViewportRectangle is
    /// its visible part in unscaled page units, and OffsetY is zero for a whole page and, for a
    /// slice, the summed heights of the boxes placed above it in the same column.
    /// </summary>
    internal class PageLayoutInfo
    {
        public int PageIndex { get { return this.SectionBox.ChildIndex; } }
        public bool IsPageSlice { get { return this.SectionBox.IsSlice; } }
        public Rect SectionViewBounds { get; internal set; }
        public Rect ViewportRectangle { get; internal set; }
        public SectionLayoutBox SectionBox { get; private set; }
        public double RowBottom { get; private set; }
        public double OffsetY { get; private set; }

        public PageLayoutInfo(SectionLayoutBox sectionBox, Rect sectionViewBounds, double offsetY)
        {
            this.SectionBox = sectionBox;
            this.SectionViewBounds = sectionViewBounds;
            this.OffsetY = offsetY;
        }
    }

    internal class PageLayoutInfoCollection
    {
        private readonly Dictionary<SectionLayoutBox, PageLayoutInfo> sectionsToPageLayoutInfos;
        private readonly List<PageLayoutRowInfo> rowInfos;

        public PageLayoutInfoCollection()
        {
            this.rowInfos = new List<PageLayoutRowInfo>();
            this.sectionsToPageLayoutInfos = new Dictionary<SectionLayoutBox, PageLayoutInfo>();
        }

        public void AddRow(double rowTop)
        {
            this.rowInfos.Add(new PageLayoutRowInfo(rowTop));
        }

        public void AppendPageToCurrentRow(PageLayoutInfo info)
        {
            // AddRow must have been called first, since Last throws on an empty row list, and
            // Dictionary.Add throws if the same section box is appended twice.
            this.rowInfos.Last().Add(info);
            sectionsToPageLayoutInfos.Add(info.SectionBox, info);
        }

        public void Clear()
        {
            this.sectionsToPageLayoutInfos.Clear();
            this.rowInfos.Clear();
        }

        public PageLayoutInfo GetNearestPageLayoutInfo(Point point, Size scaleFactor)
        {
            PageLayoutRowInfo layoutRowInfo = null;

            // Rows are scanned from the bottom for the lowest one whose top is above the point.
            // With rows at tops 20 and 600, Y 700 picks the second row, and Y 10 matches none and
            // falls back to the first row; First throws if there are no rows.
            for (int i = this.rowInfos.Count - 1; i >= 0; i--)
            {
                if (this.rowInfos[i].RowTop < point.Y)
                {
                    layoutRowInfo = this.rowInfos[i];
                    break;
                }
            }

            if (layoutRowInfo == null)
            {
                layoutRowInfo = this.rowInfos.First();
            }

            PageLayoutInfo result = null;
            // Pages are scanned right to left for the last one whose left edge is left of the
            // point and whose top, multiplied by the vertical scale, is above it; if none
            // qualifies, the row's first page is used, so a point in a margin still maps to a
            // page.
            for (int i = layoutRowInfo.PageLayoutInfos.Count - 1; i >= 0; i--)
            {
                var cacheBox = layoutRowInfo.PageLayoutInfos[i];
                Rect copy = cacheBox.SectionViewBounds;
    
                if (copy.Left < point.X)
                {
                    if (cacheBox.SectionViewBounds.Top * scaleFactor.Height < point.Y)

                    {
                        result = cacheBox;
                        break;
                    }
                }
            }

            if (result == null)
            {
                result = layoutRowInfo.PageLayoutInfos.First();
            }

            return result;
        }

        /// <summary>
        /// The page of the section box; null when the box has no page in the layout.
        /// </summary>
        public PageLayoutInfo GetPageLayoutInfoFromSectionBox(SectionLayoutBox sectionBox)
        {
            PageLayoutInfo info;
            if (sectionBox != null && this.sectionsToPageLayoutInfos.TryGetValue(sectionBox, out info))
            {
                return info;
            }

            return null;
        }

        public IEnumerable<PageLayoutInfo> GetVisiblePageLayoutInfos(Rect viewPort, Size scaleFactor)
        {
            foreach (var row in this.rowInfos)
            {
                foreach (var page in row.PageLayoutInfos)
                {
                    if (page.SectionViewBounds.IntersectsWith(viewPort))
                    {
                        yield return page;
                    }
                    else if (page.IsPageSlice)
                    {
                        // A slice that misses the viewport is tried again with its top multiplied
                        // by the vertical scale factor.
                        var rect = page.SectionViewBounds;
                        var tmpRect = new Rect(rect.X, rect.Y * scaleFactor.Height, rect.Width, rect.Height);
                        if (tmpRect.IntersectsWith(viewPort))
                        {
                            yield return page;
                        }
                    }
                }
            }
        }

        public void UpdateViewPortRectangles(RectangleF lastVisibleDocumentRect, Size scaleFactor)
        {
            RectangleF visibleRectBackup = lastVisibleDocumentRect;
            foreach (PageLayoutRowInfo row in this.rowInfos)
            {
                foreach (PageLayoutInfo page in row.PageLayoutInfos)
                {
                    Rect sectionViewBounds = page.SectionViewBounds;

                    if (page.IsPageSlice)
                    {
                        // For a slice, the visible rectangle is moved up by the slice's scaled
                        // offset, clamped at 0, and grown by that offset. Example: vertical scale
                        // 2, OffsetY 100, visible Y 150: the offset is 200, Y becomes 0, and the
                        // height grows by 200.
                        float documentSliceOffset = (float)(page.OffsetY * scaleFactor.Height);
                        float documentOffset = lastVisibleDocumentRect.Y - documentSliceOffset;
                        lastVisibleDocumentRect.Y = Math.Max(0, documentOffset);

                        // when the Y position of lastVisibleDocumentRect is truncated, we need to add more height to the rectangle so that it has the same visible height
                        float desiredHeightIncrease = documentSliceOffset;
                        lastVisibleDocumentRect.Height += desiredHeightIncrease;
                    }

                    // The overlap is made relative to the page's top-left corner and divided by
                    // the scale factors, giving unscaled page units; at scale 2, a page at X 100
                    // overlapping from X 300 gets X 100.
                    Rect intersection = RectangleF.Intersect(sectionViewBounds.ToRectangleF(), lastVisibleDocumentRect).ToRect();
                    intersection.X -= sectionViewBounds.Left;
                    intersection.Y -= sectionViewBounds.Top;

                    intersection.X = intersection.X / scaleFactor.Width;
                    intersection.Y = intersection.Y / scaleFactor.Height;
                    intersection.Width = intersection.Width / scaleFactor.Width;
                    intersection.Height = intersection.Height / scaleFactor.Height;

                    page.ViewportRectangle = intersection;

                    // Restoring the rectangle keeps a slice's adjustment from carrying over to the
                    // next page.
                    lastVisibleDocumentRect = visibleRectBackup;
                }
            }
        }

        internal void FinishRow(Size viewportSize, double currentRowY, double currentRowHeight)
        {
            PageLayoutRowInfo currentRow = this.rowInfos.Last();

            PageLayoutInfo firstCache = currentRow.PageLayoutInfos.FirstOrDefault();
            PageLayoutInfo lastCache = currentRow.PageLayoutInfos.LastOrDefault();
            if (firstCache == null)
            {
                return;
            }

            // The whole row moves right by half the width left beside it, measured from the first
            // page's left edge, and is never moved left. Example: viewport 1000, first left 20,
            // last right 620: (1000 - 600) / 2 - 20 = 180.
            double rowHorizontalOffset = (viewportSize.Width - (lastCache.SectionViewBounds.Right - firstCache.SectionViewBounds.Left)) / 2 - firstCache.SectionViewBounds.Left;
            rowHorizontalOffset = Math.Max(0, rowHorizontalOffset);
            foreach (var pageInfo in currentRow.PageLayoutInfos)
            {
                // Whole pages are centred vertically within the row height; slices are placed at
                // the row top plus their OffsetY, which stacks them under the earlier boxes in
                // their column.
                double top = currentRowY + (currentRowHeight - pageInfo.SectionViewBounds.Height) / 2;

                if (pageInfo.IsPageSlice)
                {
                    top = pageInfo.OffsetY + currentRowY;
                }

                pageInfo.SectionViewBounds = new Rect(
                    pageInfo.SectionViewBounds.Left + rowHorizontalOffset,
                    top,
                    pageInfo.SectionViewBounds.Width,
                    pageInfo.SectionViewBounds.Height);
            }
        }

        private class PageLayoutRowInfo
        {
            public List<PageLayoutInfo> PageLayoutInfos { get; private set; }
            public double RowTop { get; private set; }

            public PageLayoutRowInfo(double rowTop)
            {
                this.PageLayoutInfos = new List<PageLayoutInfo>();
                this.RowTop = rowTop;
            }

            public void Add(PageLayoutInfo info)
            {
                this.PageLayoutInfos.Add(info);
            }
        }
    }
}
