/*
 * Supplies the shared logic for the drag thumbs that resize the borders of one laid-out table.
 * GetUIElements records the update context, subscribes once to the table's border-grid change
 * event, and then lets the subclass build the elements. Arrange positions every thumb, rewires its
 * handlers to match the read-only state, and clips it around merged cells. IsInvalidated asks for
 * a rebuild when the table is split across layout boxes, the document is not paged, the border
 * grid has changed, or the table runs right to left. Subclasses supply the orientation-specific
 * parts: arranging thumbs, intersection tests, clipping rectangles, coordinate shifts and event
 * wiring.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.Layers;
using Telerik.Windows.Documents.UI.Layers.TableDecorationLayers;

namespace Telerik.Windows.Documents.UI.UIProviders {
    abstract class TableBordersResizeUIProviderBase : IUIProvider {
        /// <summary>
        /// Amount by which the base clip rectangle reaches past the thumb's top-left corner, so the
        /// thumb keeps a small margin on those sides.
        /// </summary>
        protected const double ResizeThumbClippingRectangleOffset = 4.0;
        protected const double ResizeThumbInnerControlMargin = -3;
        /// <summary>
        /// Set by the grid-changed handler and cleared only during first initialization. Once the
        /// grid changes, the provider stays invalidated for the rest of its life.
        /// </summary>
        bool isTableBorderGridInvalidated;
        /// <summary>
        /// Makes sure the grid-changed handler is attached at most once, however many times
        /// GetUIElements runs.
        /// </summary>
        bool isInitialized;

        /// <summary>
        /// The HorizontalResize and VerticalResize pairs are filled only by CreateMarkLine from the
        /// viewport. The Y pair is shifted by the view offset, while the X pair is taken unshifted.
        /// </summary>
        protected double HorizontalResizeY1 { get; private set; }

        protected double HorizontalResizeY2 { get; private set; }

        protected double VerticalResizeX1 { get; private set; }

        protected double VerticalResizeX2 { get; private set; }

        protected List<ResizeThumb> ResizeThumbs { get; private set; }

        protected Line MarkLine { get; set; }

        /// <summary>
        /// Replaced on every GetUIElements call. Arrange, ReleaseThumb and IsFlowLayoutMode read
        /// it, so GetUIElements must run before them.
        /// </summary>
        protected UILayerUpdateContext CurrentUpdateContext { get; set; }

        public TableLayoutBox TableLayoutBox { get; protected set; }

        public RectangleF BoundingRectangle {
            get {
                return this.TableLayoutBox.BoundingRectangle;
            }
        }

        public bool IsRemoved {
            get {
                return this.TableLayoutBox.IsRemoved;
            }
        }

        public virtual IUILayer ContainingLayer {
            get;
            set;
        }

        /// <summary>
        /// Recomputed on each read rather than cached, so it reflects the current layout mode and
        /// table state.
        /// </summary>
        public virtual bool IsInvalidated {
            get {
                return this.ShouldInvalidate();
            }
        }

        protected TableBordersResizeUIProviderBase(TableLayoutBox layoutBox) {
            this.TableLayoutBox = layoutBox;
            this.ResizeThumbs = new List<ResizeThumb>();
        }

        /// <summary>
        /// A row count that differs from the number of row boxes means the table is split. For
        /// example, 5 rows with only 3 row boxes here gives true.
        /// </summary>
        bool HasMultipleTableLayoutBoxes() {
            int tableRowsCount = this.TableLayoutBox.AssociatedTable.Rows.Count;
            if (tableRowsCount != this.TableLayoutBox.ChildLayoutBoxes.Count) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Any layout mode other than Paged counts as flow, which always forces invalidation.
        /// </summary>
        bool IsFlowLayoutMode() {
            if (this.CurrentUpdateContext.Presenter.Owner.Document.LayoutMode != DocumentLayoutMode.Paged) {
                return true;
            }

            return false;
        }

        bool IsFlowDirectionUnsupported() {
            return this.TableLayoutBox.AssociatedTable.FlowDirection == FlowDirection.RightToLeft;
        }

        bool ShouldInvalidate() {
            return this.HasMultipleTableLayoutBoxes() || this.IsFlowLayoutMode() || this.isTableBorderGridInvalidated || this.IsFlowDirectionUnsupported();
        }

        public virtual IEnumerable<UIElement> GetUIElements(UILayerUpdateContext context) {
            this.CurrentUpdateContext = context;

            if (!this.isInitialized) {
                TableBorderGrid grid = this.TableLayoutBox.AssociatedTable.GetTableBorderGrid(false);
                grid.TableBordersGridChanged += this.TableBordersResizeUIProvider_TableBordersGridChanged;
                // Clears the flag so that grid changes made before this subscription existed do
                // not count.
                this.isTableBorderGridInvalidated = false;
                this.isInitialized = true;
            }

            return this.GetUIElementsOverride(context);
        }

        protected abstract IEnumerable<UIElement> GetUIElementsOverride(UILayerUpdateContext context);

        /// <summary>
        /// Each thumb is detached before it is attached, so repeated Arrange calls never stack
        /// duplicate handlers. In read-only mode the thumb is only detached, which leaves it inert.
        /// </summary>
        public virtual void Arrange(UILayerUpdateContext uiLayerUpdateContext) {
            foreach (var resizeThumb in this.ResizeThumbs) {
                this.ArrangeThumb(resizeThumb);

                if (this.CurrentUpdateContext.Presenter.Owner.IsReadOnly) {
                    this.DetachFromThumbEvents(resizeThumb);
                } else {
                    this.DetachFromThumbEvents(resizeThumb);
                    this.AttachToThumbEvents(resizeThumb);
                }

                this.SetThumbClipping(resizeThumb);
            }
        }

        /// <summary>
        /// Left-border thumbs return early, so their existing Clip is left untouched.
        /// </summary>
        void SetThumbClipping(ResizeThumb resizeThumb) {
            if (resizeThumb.IsLeftBorder) {
                return;
            }
            List<RectangleF> mergedCellsBoundingRectangles;
            if (this.TryGetMergedCellsBoundingRectangles(out mergedCellsBoundingRectangles)) {
                List<RectangleF> boundingRectanglesRelativeToParent = this.TransformOffsetRelativeToParentLayoutBox(mergedCellsBoundingRectangles);
                this.ClipThumb(resizeThumb, this.GetIntersectedBoundingRectangles(resizeThumb, boundingRectanglesRelativeToParent));
            } else {
                // With no merged cells in the table, any earlier clip is removed.
                resizeThumb.Clip = null;
            }
        }

        protected abstract List<RectangleF> TransformOffsetRelativeToParentLayoutBox(List<RectangleF> mergedCellsBoundingRectangles);

        /// <summary>
        /// Walks every cell box of every row box in this table box and keeps the rectangles of
        /// cells with RowSpan or ColumnSpan above 1. The method returns true only if at least one
        /// such cell was found.
        /// </summary>
        bool TryGetMergedCellsBoundingRectangles(out List<RectangleF> mergedCellsBoundingRectangles) {
            mergedCellsBoundingRectangles = new List<RectangleF>();

            foreach (TableRowLayoutBox layoutBox in this.TableLayoutBox.ChildLayoutBoxes) {
                foreach (TableCellLayoutBox cellBox in layoutBox.ChildLayoutBoxes) {
                    if (cellBox.AssociatedTableCell.RowSpan > 1 || cellBox.AssociatedTableCell.ColumnSpan > 1) {
                        mergedCellsBoundingRectangles.Add(cellBox.BoundingRectangle);
                    }
                }
            }

            return mergedCellsBoundingRectangles.Count > 0;
        }

        /// <summary>
        /// Evaluated lazily when ClipThumb's geometry is built. The thumb's layout-box rectangle is
        /// fetched again for each merged cell.
        /// </summary>
        IEnumerable<RectangleF> GetIntersectedBoundingRectangles(ResizeThumb thumb, List<RectangleF> mergedCellsBoundingRectangles) {
            foreach (var item in mergedCellsBoundingRectangles) {
                RectangleF thumbBoundingRectangle = thumb.GetAssociatedLayoutBox().BoundingRectangle;

                if (this.IsResizeThumbInteresectsWith(thumbBoundingRectangle, item)) {
                    yield return item;
                }
            }
        }

        protected abstract bool IsResizeThumbInteresectsWith(RectangleF resizeThumbBoundingRectangle, RectangleF mergedCellBoundingRectangle);

        void ClipThumb(ResizeThumb thumb, IEnumerable<RectangleF> mergedCellsBoundingRectangles) {
            GeometryGroup clippingGeometry = this.BuildClippingGeometry(thumb, mergedCellsBoundingRectangles);
            // The group always holds the base rectangle, so a count above 1 means at least one
            // merged cell intersects the thumb. Otherwise no clip is applied.
            thumb.Clip = clippingGeometry.Children.Count > 1 ? clippingGeometry : null;
        }

        /// <summary>
        /// A GeometryGroup uses the EvenOdd fill rule by default. Where a merged-cell rectangle
        /// overlaps the base rectangle, that area is covered twice and is cut out of the thumb's
        /// visible region.
        /// </summary>
        GeometryGroup BuildClippingGeometry(ResizeThumb thumb, IEnumerable<RectangleF> mergedCellsBoundingRectangles) {
            GeometryGroup clippingGroup = new GeometryGroup();
            RectangleGeometry rectangleGeometry = new RectangleGeometry();

            // For a thumb 6 wide and 100 high, this gives Rect(-4, -4, 10, 104). That spans x from
            // -4 to 6 and y from -4 to 100, so the margin is added only above and to the left.
            rectangleGeometry.Rect = new Rect(-ResizeThumbClippingRectangleOffset, -ResizeThumbClippingRectangleOffset, thumb.Width + ResizeThumbClippingRectangleOffset, thumb.Height + ResizeThumbClippingRectangleOffset);

            clippingGroup.Children.Add(rectangleGeometry);

            // Cell spacing is passed to the subclass so each clipping rectangle can account for
            // the gap between cells.
            double cellSpacingOffset = this.TableLayoutBox.AssociatedTable.CellSpacing;

            foreach (RectangleF boundingRectangle in mergedCellsBoundingRectangles) {
                RectangleGeometry clippingRectangle = BuildClippingRectangle(boundingRectangle, cellSpacingOffset, thumb);

                clippingGroup.Children.Add(clippingRectangle);
            }

            return clippingGroup;
        }

        protected abstract RectangleGeometry BuildClippingRectangle(RectangleF rect, double cellSpacingOffset, ResizeThumb thumb);

        protected abstract void ArrangeThumb(ResizeThumb resizeThumb);

        public virtual void UpdateUI(UILayerUpdateContext uiLayerUpdateContext) {

        }

        /// <summary>
        /// Sets ResizeThumbs to null, so Arrange or a second ReleaseElements must not follow.
        /// ReleaseThumb also needs CurrentUpdateContext to be set.
        /// </summary>
        public virtual void ReleaseElements() {
            for (int i = 0; i < this.ResizeThumbs.Count; i++) {
                this.ReleaseThumb(this.ResizeThumbs[i]);
            }

            this.ResizeThumbs = null;
            this.MarkLine = null;

            this.TableLayoutBox.AssociatedTable.GetTableBorderGrid(false).TableBordersGridChanged -= this.TableBordersResizeUIProvider_TableBordersGridChanged;
        }

        protected virtual void ReleaseThumb(ResizeThumb resizeThumb) {
            this.CurrentUpdateContext.ObjectPool.ReleaseObject(resizeThumb);
            resizeThumb.CellBox = null;
            resizeThumb.SetAssociatedLayoutBox(null);
            resizeThumb.Clip = null;
            resizeThumb = null;
        }

        /// <summary>
        /// Returns double.MaxValue when the cell ends at the last grid column. Otherwise it takes,
        /// over every cell that starts in the next column, the smallest of its right edge minus its
        /// horizontal padding. For example, a cell at column 1 with span 2 in a 4-column grid
        /// checks cells at column 3. One at left 200, width 100 and padding 10 yields 290.
        /// </summary>
        protected double CalculateMaxCanvasLeft(TableCell cell) {
            if (cell.GridColumnIndex + cell.ColumnSpan == cell.Row.Table.Grid.Columns.Count) {
                return double.MaxValue;
            }

            int columnIndex = cell.GridColumnIndex + cell.ColumnSpan;
            double result = double.MaxValue;
            foreach (TableRow row in cell.Row.Table.Rows) {
                foreach (TableCell currentCell in row.Cells) {
                    if (currentCell.GridColumnIndex == columnIndex) {
                        // Only the first layout box of each cell is measured.
                        RectangleF currentCellBounds = currentCell.FirstLayoutBox.BoundingRectangle;
                        double left = currentCellBounds.Left;
                        double width = currentCell.FirstLayoutBox.BoundingRectangle.Width;

                        double currentLeft = left + width - currentCell.Padding.Horizontal;
                        result = Math.Min(result, currentLeft);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Starts from the cell's own left edge plus its padding. It then takes the largest such
        /// value over every cell whose last column matches this one. For example, a cell at column
        /// 0 with span 2 has last column 1: its own left 50 and padding 10 give 60, and a column-1
        /// cell at left 150 and padding 10 raises the result to 160.
        /// </summary>
        protected double CalculateMinCanvasLeft(TableCell cell) {
            int columnIndex = cell.GridColumnIndex + cell.ColumnSpan - 1;

            RectangleF cellBounds = cell.FirstLayoutBox.BoundingRectangle;
            double left = cellBounds.Left;
            double formatBoxLeft = left + cell.Padding.Horizontal;

            double result = formatBoxLeft;

            foreach (TableRow row in cell.Row.Table.Rows) {
                foreach (TableCell currentCell in row.Cells) {
                    if (currentCell.GridColumnIndex + currentCell.ColumnSpan - 1 == columnIndex) {
                        double currentCellLeft = currentCell.FirstLayoutBox.BoundingRectangle.Left;
                        double currentFormatBoxLeft = currentCellLeft + currentCell.Padding.Horizontal;
                        result = Math.Max(result, currentFormatBoxLeft);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The line starts collapsed with a fine dash pattern and is shown later by drag logic.
        /// CurrentUpdateContext must already be set, because the view offset is read here.
        /// </summary>
        protected Line CreateMarkLine(RectangleF viewPort) {
            this.MarkLine = new Line();
            this.MarkLine.Stroke = new SolidColorBrush(Colors.Black);
            this.MarkLine.StrokeThickness = 1;
            this.MarkLine.Visibility = Visibility.Collapsed;
            this.MarkLine.StrokeDashArray = new DoubleCollection() { 1, 1, 1, 1, 1, 3 };

            this.HorizontalResizeY1 = viewPort.Top - this.CurrentUpdateContext.ViewOffset.Y;
            this.HorizontalResizeY2 = viewPort.Bottom - this.CurrentUpdateContext.ViewOffset.Y;

            this.VerticalResizeX1 = viewPort.Left;
            this.VerticalResizeX2 = viewPort.Right;

            return this.MarkLine;
        }

        protected abstract void AttachToThumbEvents(ResizeThumb resizeThumb);

        protected abstract void DetachFromThumbEvents(ResizeThumb resizeThumb);

        /// <summary>
        /// Only raises the flag; the next read of IsInvalidated reports it.
        /// </summary>
        void TableBordersResizeUIProvider_TableBordersGridChanged(object sender, EventArgs e) {
            this.isTableBorderGridInvalidated = true;
        }
    }
}
