/*
 * Lays out the cells of a column group row, where each header cell can span several grid columns
 * (its HorizontalSpan). Every index getter inherited from the base panel is passed through
 * CalculateCellNextIndex, which turns a grid column index into the position of the header that
 * covers it. With those converted indices, the virtualized path recycles cells that are out of
 * view, realizes the visible headers and then rebuilds the row's Cells list in display order.
 * EnsureCells creates one cell per visible header, and UpdateCellClipping trims headers that are
 * partly scrolled under the left frozen area.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls.GridView
{
    public class CommonColumnHeadersPanel : GridViewCellsPanel
    {
        GridViewColumnGroupRow columnGropuRow;

        /// <summary>
        /// Recycling runs before realizing, so cells that have left the viewport can be reused for
        /// the headers coming into view.
        /// </summary>
        internal override void UpdateVirtualizedCells()
        {
            this.UpdateLeftFrozenCells(this.GetCurrentLastFrozenColumnDisplayIndex(), true);

            this.InitializeMeasureData();
            this.MarkForRecycleLeftCellsNotInViewPort(this.GetCurrentFrozenColumnAwareLeftMostIndex());
            this.MarkForRecycleRightCellsNotInViewPort(this.GetCurrentRightMostIndex());

            this.MarkForRecycleCellsOfHiddenColumns(0, this.GetCurrentRightMostIndex());
            // Each time this runs it reads the right viewport edge again as a column index, stores
            // it as the new right-most index, and returns the header after the one covering that
            // column.
            Func<int, int> nextIndexFunc = delegate(int c)
            {
                int rightMostIndex = ParentDataGrid.InternalColumns.IndexStorage.IndexFromOffset(this.AbsoluteRightViewPortPosition) + 1;
                this.CurrentMeasureIndices.RightMostIndex = rightMostIndex;
                return this.GetCurrentRightMostIndex() + 1;
            };

            this.RealizeAndMeasureCells(this.GetCurrentFrozenColumnAwareLeftMostIndex(), this.GetCurrentRightMostIndex(),
                                          nextIndexFunc);

            // This rebuild happens only while ShouldUpdateCellsCollection is set.
            this.UpdateParentRowCellsCollection();

            this.ShouldUpdateCellsContent = false;
        }

        internal override void UpdateCellClipping(GridViewCellBase cell, IColumnElement column, Size finalSize, int index)
        {
            var headerInfo = cell.ColumnElement as CommonColumnHeaderInfo;

            if (headerInfo == null)
            {
                this.Clip = null;
                return;
            }

            // A non-frozen header that ends before the frozen-aware left-most index gets an empty
            // clip rectangle, which hides it entirely.
            if ((index + headerInfo.HorizontalSpan) < this.CurrentMeasureIndices.FrozenColumnAwareLeftMostIndex
                && !column.IsFrozen)
            {
                cell.Clip = new RectangleGeometry() { Rect = Rect.Empty };
                return;
            }

            if (this.CoerceIndexIfNeeded(index) <= this.GetCurrentFrozenColumnAwareLeftMostIndex() && !column.IsFrozen)
            {
                // The clip is computed only once the cell has a size, either already arranged or
                // measured with a column width.
                if ((cell.ActualHeight > 0d && cell.ActualWidth > 0d
                     || (column.ActualWidth > 0d && cell.DesiredSize.Height > 0d && cell.ColumnElement != null)))
                {
                    // Worked example: left = 300 (viewport start plus frozen width) and right =
                    // 250 (start of the first related column) give width 50, so the clip begins 50
                    // pixels into the cell and hides the part under the frozen area.
                    double left = this.AbsoluteLeftViewPortPosition + this.CurrentMeasureIndices.LeftFrozenAreaWidth;
                    double right = this.ParentDataGrid.InternalColumns.IndexStorage.OffsetFromIndex(column.DisplayIndex) - headerInfo.FirstRelatedColumn.Width.DisplayValue;
                    double width = left - right;
                    if (width > 0)
                    {
                        double finalWidth = column.ActualWidth;
                        double finalHeight = finalSize.Height;

                        cell.Clip = new RectangleGeometry { Rect = new Rect(width, 0, finalWidth, finalHeight) };
                    }
                    else
                    {
                        cell.Clip = null;
                    }

                    return;
                }
            }

            cell.Clip = null;
        }

        /// <summary>
        /// Cached on first read; the value stays null when RadRowItem is not a
        /// GridViewColumnGroupRow.
        /// </summary>
        internal GridViewColumnGroupRow ColumnGroupRow
        {
            get
            {
                if (this.columnGropuRow == null)
                {
                    this.columnGropuRow = this.RadRowItem as GridViewColumnGroupRow;
                }

                return this.columnGropuRow;
            }
        }

        /// <summary>
        /// Always virtualizing, whatever the column count.
        /// </summary>
        internal override void DetermineVirtualizationState()
        {
            this.IsVirtualizing = true;
        }

        internal override void ArrangeNonVirtualizedCells(Size finalSize)
        {
            var columns = this.ColumnGroupRow.Level.CommonColumnHeaderInfos;

            this.ArrangeNonVirtualizedCellsByColumn(finalSize, columns);
        }

        internal override void EnsureCells()
        {
            // The number of visible grid columns is compared with the row's cell count, and that
            // difference alone can trigger the full rebuild below.
            int count = ParentDataGrid.InternalColumns.OfType<GridViewColumn>().Where(c => c.IsVisible).Count();
            int rowCells = RadRowItem.Cells.Count;

            if (rowCells != count || this.ShouldUpdateCellsCollection == true)
            {
                this.OverrideChildrenCollectionAccess();

                // Realized cells are cleared from the row before the collections are emptied, so
                // none is left attached to a stale column.
                foreach (var cell in this.CellsInViewPort.Values)
                {
                    this.RadRowItem.ClearCell(cell, cell.Column);
                }

                this.Children.Clear();
                this.RadRowItem.Cells.Clear();
                this.CellsInViewPort.Clear();

                // Cells are added in display order, and hidden header infos are skipped.
                var orderedColumns = ColumnGroupRow.Level.CommonColumnHeaderInfos.OrderBy(c => c.DisplayIndex).ToList();

                for (int i = 0; i < ColumnGroupRow.Level.CommonColumnHeaderInfos.Count; i++)
                {
                    var column = orderedColumns[i];
                    if (column != null && column.IsVisible)
                    {
                        this.AddNewCell(RadRowItem, column);
                    }
                }

                this.ShouldUpdateCellsCollection = false;
            }
        }

        /// <summary>
        /// Here the index is a header's DisplayIndex, not a grid column index. The result is null
        /// for a negative index or when that header has no realized cell.
        /// </summary>
        internal override GridViewCellBase CellFromIndex(int index)
        {
            GridViewCellBase cell = null;

            if (index >= 0)
            {
                var column = this.ColumnGroupRow.Level.CommonColumnHeaderInfos.FirstOrDefault(c => c.DisplayIndex == index);

                if (column != null && this.CellsInViewPort.ContainsKey(column))
                {
                    cell = this.CellsInViewPort[column];
                }
            }

            return cell;
        }

        internal override void UpdateNonVirtualizedCells()
        {
            if (ParentDataGrid.InternalColumns.Count == 0)
            {
                return;
            }

            this.EnsureCells();

            this.UpdateFrozenNonVirtualizedCells();

            this.InitializeMeasureData();
            // The column count lies past the last column, so the conversion yields the last
            // header's position (count minus one).
            int index = this.CoerceIndexIfNeeded(ParentDataGrid.InternalColumns.Count);

            this.UpdateNonFrozenNonVirtualizedCells(index);
        }

        internal override void UpdateParentRowCellsCollection()
        {
            if (this.RadRowItem != null && this.ShouldUpdateCellsCollection)
            {
                this.RadRowItem.Cells.Clear();

                foreach (var cell in this.CellsInViewPort.OrderBy(c => c.Key.DisplayIndex).Select(c => c.Value))
                {
                    this.RadRowItem.Cells.Add(cell);
                }
            }
        }

        /// <summary>
        /// The index is converted to a header position first, so base logic that coerces indices
        /// works in header units.
        /// </summary>
        internal override int CoerceIndexIfNeeded(int index)
        {
            return this.CalculateCellNextIndex(index);
        }

        internal override int GetCurrentLastFrozenColumnDisplayIndex()
        {
            return this.CalculateCellNextIndex(base.GetCurrentLastFrozenColumnDisplayIndex());
        }

        internal override int GetPreviousLastFrozenColumnDisplayIndex()
        {
            return this.CalculateCellNextIndex(base.GetPreviousLastFrozenColumnDisplayIndex());
        }

        internal override int GetCurrentFrozenColumnAwareLeftMostIndex()
        {
            return this.CalculateCellNextIndex(base.GetCurrentFrozenColumnAwareLeftMostIndex());
        }

        internal override int GetPreviousFrozenColumnAwareLeftMostIndex()
        {
            return this.CalculateCellNextIndex(base.GetPreviousFrozenColumnAwareLeftMostIndex());
        }

        internal override int GetCurrentLeftMostIndex()
        {
            return this.CalculateCellNextIndex(base.GetCurrentLeftMostIndex());
        }

        internal override int GetCurrentRightMostIndex()
        {
            return this.CalculateCellNextIndex(base.GetCurrentRightMostIndex());
        }

        internal override int GetPreviousLeftMostIndex()
        {
            return this.CalculateCellNextIndex(base.GetPreviousLeftMostIndex());
        }

        internal override int GetPreviousRightMostIndex()
        {
            return this.CalculateCellNextIndex(base.GetPreviousRightMostIndex());
        }

        /// <summary>
        /// The offset starts at -1 and each header's span is added, so the offset becomes that
        /// header's last covered column. The first header whose last column reaches i is returned.
        /// Example: spans 2, 3, 1 give offsets 1, 4, 5, and i = 3 maps to 1.
        /// </summary>
        internal int CalculateCellNextIndex(int i)
        {
            int offset = -1;

            int level = 0;
            if (i >= 0)
            {
                for (; level < this.ColumnGroupRow.Level.CommonColumnHeaderInfos.Count(); level++)
                {
                    offset += this.ColumnGroupRow.Level.CommonColumnHeaderInfos[level].HorizontalSpan;
                    if (offset >= i)
                    {
                        return level;
                    }
                }
            }

            // For a negative i the loop never runs and -1 is returned. When i is past every span,
            // the loop ends at the header count and the last header's position is returned.
            return --level;
        }
    }
}
