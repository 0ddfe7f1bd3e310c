/*
 * Provides draggable vertical thumbs for resizing a table's grid columns, plus a mark line that
 * follows the drag. Thumbs are built once from the lowest cell box that closes each grid column.
 * They are pooled and kept in ResizeThumbs, then positioned at the cell edges and clipped against
 * merged cells through the base class's overrides. DragStarted records the limits and the current
 * column widths on the thumb, and DragDelta clamps and moves it. DragCompleted turns the total
 * movement into new widths for the resized column and its right neighbour, applied through the
 * document editor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.Layers;
using Telerik.Windows.Documents.UI.Layers.TableDecorationLayers;

namespace Telerik.Windows.Documents.UI.UIProviders
{
    internal class TableColumnBordersResizeUIProvider : TableBordersResizeUIProviderBase
    {
        public TableColumnBordersResizeUIProvider(TableLayoutBox layoutBox) :
            base(layoutBox)
        {

        }

        protected override IEnumerable<UIElement> GetUIElementsOverride(UILayerUpdateContext context)
        {
            // Thumbs are created only on the first call, and later calls yield the stored ones
            // again. A cell starting at grid column 0 also gets a left-border thumb.
            if (this.ResizeThumbs.Count == 0)
            {
                foreach (TableCellLayoutBox cellLayoutBox in this.GetTableCellLayoutBoxes())
                {
                    if (cellLayoutBox.AssociatedTableCell.GridColumnIndex == 0)
                    {
                        yield return this.CreateColumnResizeThumb(cellLayoutBox, true);
                    }

                    yield return this.CreateColumnResizeThumb(cellLayoutBox, false);
                }
            }
            else
            {
                foreach (ResizeThumb resizeThumb in this.ResizeThumbs)
                {
                    yield return resizeThumb;
                }
            }

            // The mark line is created once, from the current section's bounding rectangle, and
            // reused afterwards.
            if (this.MarkLine == null)
            {
                yield return this.CreateMarkLine(context.CurrentSectionBox.BoundingRectangle);
            }
            else
            {
                yield return this.MarkLine;
            }
        }

        private IEnumerable<TableCellLayoutBox> GetTableCellLayoutBoxes()
        {
            foreach (TableCellLayoutBox cell in this.GetTableCellLayoutBoxesToAssociate())
            {
                yield return cell;
            }
        }

        /// <summary>
        /// Takes the last cell of each group, which after OrderByColumn's sort is the lowest cell
        /// closing that column, giving one right-border thumb per closing column.
        /// </summary>
        private IEnumerable<TableCellLayoutBox> GetTableCellLayoutBoxesToAssociate()
        {
            List<List<TableCellLayoutBox>> orderedCellsByColumn = this.OrderByColumn();

            foreach (List<TableCellLayoutBox> column in orderedCellsByColumn)
            {
                TableCellLayoutBox cell = column[column.Count - 1];

                yield return cell;
            }
        }

        /// <summary>
        /// The table box's cell boxes by the grid column their right border closes (a spanning cell by its last
        /// column), left to right, each column's cells top to bottom.
        /// </summary>
        private List<List<TableCellLayoutBox>> OrderByColumn()
        {
            SortedDictionary<int, List<TableCellLayoutBox>> columns = new SortedDictionary<int, List<TableCellLayoutBox>>();
            foreach (LayoutBox rowBox in this.TableLayoutBox.ChildLayoutBoxes)
            {
                foreach (LayoutBox childBox in rowBox.ChildLayoutBoxes)
                {
                    TableCellLayoutBox cellBox = childBox as TableCellLayoutBox;
                    // Child boxes that are not cells, and cell boxes without an associated table
                    // cell, are skipped.
                    if (cellBox == null || cellBox.AssociatedTableCell == null)
                    {
                        continue;
                    }

                    TableCell cell = cellBox.AssociatedTableCell;
                    // Closing column example: GridColumnIndex 1 with ColumnSpan 3 gives 1 + 3 - 1
                    // = 3. A span of 0 or less counts as 1.
                    int column = cell.GridColumnIndex + Math.Max(1, cell.ColumnSpan) - 1;
                    List<TableCellLayoutBox> cells;
                    if (!columns.TryGetValue(column, out cells))
                    {
                        cells = new List<TableCellLayoutBox>();
                        columns[column] = cells;
                    }

                    cells.Add(cellBox);
                }
            }

            foreach (List<TableCellLayoutBox> cells in columns.Values)
            {
                // Sorting by Top puts the lowest cell last, which
                // GetTableCellLayoutBoxesToAssociate relies on.
                cells.Sort((first, second) => first.BoundingRectangle.Top.CompareTo(second.BoundingRectangle.Top));
            }

            return columns.Values.ToList();
        }

        private UIElement CreateColumnResizeThumb(TableCellLayoutBox cellLayoutBox, bool isLeft)
        {
            ResizeThumb thumb = this.CurrentUpdateContext.ObjectPool.CreateObject<ResizeThumb>();

            thumb.CellBox = cellLayoutBox;
            // The thumb spans the table's full height and is 2 units wide. ArrangeThumb refreshes
            // the height and sets the position.
            thumb.Height = this.BoundingRectangle.Height;
            thumb.Width = 2;
            thumb.CursorType = Cursors.SizeWE;
            thumb.IsLeftBorder = isLeft;
            thumb.Clip = null;

            this.AttachToThumbEvents(thumb);

            thumb.SetAssociatedLayoutBox(cellLayoutBox);
            // Storing the thumb makes later GetUIElementsOverride calls reuse it instead of
            // creating another.
            this.ResizeThumbs.Add(thumb);

            return thumb;
        }

        protected override void ArrangeThumb(ResizeThumb resizeThumb)
        {
            resizeThumb.Height = this.BoundingRectangle.Height;

            RectangleF resizeThumbCellBoundingRect = resizeThumb.GetAssociatedLayoutBox().ControlBoundingRectangle;

            double halfOfCellSpacing = this.TableLayoutBox.AssociatedTable.CellSpacing / 2;
            // Thumbs sit in the middle of the cell spacing. For example, a cell at Left 100 with
            // Width 50 and CellSpacing 4 puts a right thumb at 152 and a left thumb at 98.
            double xOffset = resizeThumb.IsLeftBorder ? resizeThumbCellBoundingRect.Left - halfOfCellSpacing : resizeThumbCellBoundingRect.Left + resizeThumbCellBoundingRect.Width + halfOfCellSpacing;
            double yOffset = this.BoundingRectangle.Top;

            // The vertical position is the table's top shifted by the view's vertical offset.
            UIHelper.SetCanvasPosition(resizeThumb, xOffset, yOffset - this.CurrentUpdateContext.ViewOffset.Y);
        }

        protected override List<RectangleF> TransformOffsetRelativeToParentLayoutBox(List<RectangleF> mergedCellsBoundingRectangles)
        {
            List<RectangleF> transformed = new List<RectangleF>();
            foreach (var cellsBoundingRect in mergedCellsBoundingRectangles)
            {
                var transformedRect = cellsBoundingRect;

                // Only Y is made relative to the table's top; X is kept as it is.
                transformedRect.Y = transformedRect.Y - this.BoundingRectangle.Y;

                transformed.Add(transformedRect);
            }

            return transformed;
        }

        protected override bool IsResizeThumbInteresectsWith(RectangleF resizeThumbBoundingRectangle, RectangleF mergedCellBoundingRectangle)
        {
            // True when the thumb's right edge lies strictly inside the merged cell horizontally.
            // Rounding outward keeps an edge on the cell's right border from counting: a thumb
            // right of 150.2 (ceiling 151) against a cell right of 150.9 (floor 150) gives false.
            return Math.Ceiling(resizeThumbBoundingRectangle.Right) < Math.Floor(mergedCellBoundingRectangle.Right) &&
                resizeThumbBoundingRectangle.Right > mergedCellBoundingRectangle.Left;
        }

        protected override RectangleGeometry BuildClippingRectangle(RectangleF rect, double cellSpacingOffset, ResizeThumb thumb)
        {
            double clippingRectHeightOffset = cellSpacingOffset;
            // The clip reaches 3 units left of the thumb, so a 2-wide thumb is clipped from -3 to
            // 2. Vertically it extends the rectangle by cellSpacingOffset above and below.
            int depthThumbCanOverlap = 3;

            RectangleGeometry clippingRect = new RectangleGeometry();
            clippingRect.Rect = new Rect(
                                        -depthThumbCanOverlap,
                                        rect.Y - cellSpacingOffset,
                                        thumb.Width + depthThumbCanOverlap,
                                        rect.Height + clippingRectHeightOffset * 2);

            return clippingRect;
        }

        protected override void ReleaseThumb(ResizeThumb resizeThumb)
        {
            // Handlers are removed before the base release, so this provider's drag handlers stop
            // running for that thumb.
            this.DetachFromThumbEvents(resizeThumb);

            base.ReleaseThumb(resizeThumb);
        }

        #region AttachDetach

        protected override void AttachToThumbEvents(ResizeThumb thumb)
        {
            thumb.DragStarted += this.ColumnResizeThumb_DragStarted;
            thumb.DragDelta += this.ColumnResizeThumb_DragDelta;
            thumb.DragCompleted += this.ColumnResizeThumb_DragCompleted;
            // The resize cursor is set while attached and reset to Arrow on detach.
            thumb.CursorType = Cursors.SizeWE;
        }

        protected override void DetachFromThumbEvents(ResizeThumb thumb)
        {
            thumb.DragStarted -= this.ColumnResizeThumb_DragStarted;
            thumb.DragDelta -= this.ColumnResizeThumb_DragDelta;
            thumb.DragCompleted -= this.ColumnResizeThumb_DragCompleted;
            thumb.CursorType = Cursors.Arrow;
        }
        #endregion

        #region SetResizeData

        private void ColumnResizeThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            ResizeThumb thumb = (ResizeThumb)sender;

            // The mark line starts at the thumb's current left and spans the base class's vertical
            // resize range.
            this.MarkLine.X1 = this.MarkLine.X2 = (double)thumb.GetValue(Canvas.LeftProperty);
            this.MarkLine.Y1 = HorizontalResizeY1;
            this.MarkLine.Y2 = HorizontalResizeY2;
            this.MarkLine.Visibility = Visibility.Visible;

            RectangleF thumbCellBoundingRect = thumb.CellBox.BoundingRectangle;
            TableCell thumbCell = thumb.CellBox.AssociatedTableCell;

            int associatedColumnIndex = thumbCell.GridColumnIndex;
            int endColumnIndex = associatedColumnIndex + thumbCell.ColumnSpan - 1;

            // Sums the widths of every spanned column but the last; a cell over columns 2 to 4
            // adds columns 2 and 3. The left limit is therefore the left edge of column 4, which
            // is the column this thumb resizes.
            double accumulatedColumnWidth = 0;

            for (int i = associatedColumnIndex; i < endColumnIndex; i++)
            {
                accumulatedColumnWidth += thumbCell.Row.Table.Grid.Columns[i].Width;
            }

            double leftBorder;
            if (thumb.IsLeftBorder)
            {
                //the resize thumb of the first column does not have a resize option (you can't travel on the left from this thumb)
                //therefore, assign the min value to below calculation
                leftBorder = double.MinValue;
            }
            else
            {
                // The base class's minimum canvas left may push this limit further right.
                leftBorder = Math.Max(thumbCellBoundingRect.Left + accumulatedColumnWidth, this.CalculateMinCanvasLeft(thumbCell));
            }
            double rightBorder;

            if (thumb.IsLeftBorder)
            {
                // A left-border thumb may move right up to the cell's right edge minus its
                // horizontal padding, and it resizes column 0.
                rightBorder = thumbCellBoundingRect.Left + thumbCellBoundingRect.Width - thumbCell.Padding.Horizontal;
                endColumnIndex = 0;
            }
            else if (endColumnIndex + 1 < thumbCell.Row.Table.Grid.Columns.Count)
            {
                // The thumb may not move right past the end of the neighbouring column.
                rightBorder = Math.Min(thumbCellBoundingRect.Left + thumbCellBoundingRect.Width + thumbCell.Row.Table.Grid.Columns[endColumnIndex + 1].Width, this.CalculateMaxCanvasLeft(thumbCell));
            }
            else
            {
                // With no neighbour there is no right limit.
                rightBorder = double.MaxValue;
            }

            // DragDelta clamps the thumb's left against these limits.
            thumb.MinCanvasLeft = leftBorder;
            thumb.MaxCanvasLeft = rightBorder;
            // LeftColumnIndex is the column that will be resized: the last spanned column, or 0
            // for a left-border thumb.
            thumb.LeftColumnIndex = endColumnIndex;

            thumb.StartDragValue = Canvas.GetLeft(thumb);
            thumb.ResizeThumbDrag = Canvas.GetLeft(thumb);
            thumb.LeftColumnWidth = thumbCell.Row.Table.Grid.Columns[endColumnIndex].Width;
            // Start value and drag position both begin at the current left. AccumulatedDelta is
            // reset so each drag is measured from this point.
            thumb.AccumulatedDelta = 0;

            // RightColumnWidth is only refreshed when a right neighbour exists. When there is
            // none, ResizeColumns ignores the second width because its index is null.
            if (endColumnIndex < thumbCell.Row.Table.Grid.Columns.Count - 1)
            {
                thumb.RightColumnWidth = thumbCell.Row.Table.Grid.Columns[endColumnIndex + 1].Width;
            }
        }

        private static int GetColumnSpan(TableCellLayoutBox c)
        {
            return c.AssociatedTableCell.ColumnSpan;
        }

        private void ColumnResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            ResizeThumb thumb = (ResizeThumb)sender;
            
            // Changes are summed and added to the start value rather than to the current left, so
            // a clamp on one event loses no movement for the next.
            thumb.AccumulatedDelta += e.HorizontalChange;

            double begin = thumb.StartDragValue + thumb.AccumulatedDelta;

            // Keeps at least the minimum cell width from each limit. With StartDragValue 200,
            // accumulated -50 and MinCanvasLeft 180, the thumb stops at 180 plus MinWidth instead
            // of at 150. A limit of double.MinValue or double.MaxValue leaves that side
            // effectively unclamped.
            begin = Math.Max(thumb.MinCanvasLeft + TableGridMeasurer.DefaultCellMinMaxWidths.MinWidth, begin);
            begin = Math.Min(begin, thumb.MaxCanvasLeft - TableGridMeasurer.DefaultCellMinMaxWidths.MinWidth);

            thumb.SetValue(Canvas.LeftProperty, begin);

            thumb.ResizeThumbDrag = begin;
            this.MarkLine.X1 = this.MarkLine.X2 = thumb.ResizeThumbDrag;
        }

        private void ColumnResizeThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            ResizeThumb thumb = (ResizeThumb)sender;
            
            this.MarkLine.Visibility = Visibility.Collapsed;

            // Positive when the thumb moved left. For example, a start of 200 and an end of 170
            // give 30, so the resized column shrinks by 30 and its neighbour grows by 30.
            double horizontalChange = (thumb.StartDragValue - thumb.ResizeThumbDrag);

            if (thumb.IsLeftBorder)
            {
                // For a left-border thumb the sign is flipped, so moving it left widens column 0
                // and moving it right narrows it.
                horizontalChange = -horizontalChange;
            }

            // The first width falls by the change and the second rises by it, so their sum is
            // unchanged when a neighbour is resized too.
            float firstColumnWidth = thumb.LeftColumnWidth - float.Parse(horizontalChange.ToString());
            float secondColumnWidth = thumb.RightColumnWidth + float.Parse(horizontalChange.ToString());

            Table table = thumb.CellBox.AssociatedTableCell.Row.Table;

            int? secondColumnIndex;

            //if it's the last column, it does not have a right neightbour, therefore we do not need a secondColumnIndex
            if (thumb.LeftColumnIndex + 1 >= table.Grid.Columns.Count || thumb.IsLeftBorder)
            {
                secondColumnIndex = null;
            }
            else
            {
                secondColumnIndex = thumb.LeftColumnIndex + 1;
            }

            this.ResizeColumns(table, thumb.LeftColumnIndex, firstColumnWidth, secondColumnIndex, secondColumnWidth);
        }

        private void ResizeColumns(Table table, int firstColIndex, float firstColWidth, int? secondColIndex, float secondColWidth)
        {
            // A RadRichTextBox resizes through its own single- or two-column methods. Any other
            // editor gets one or two ResizeTableColumn calls.
            IDocumentEditorPresenterContainer editor = this.CurrentUpdateContext.Presenter.Owner;

            RadRichTextBox telerikRichTextBox = editor.DocumentEditor as RadRichTextBox;

            if (telerikRichTextBox != null)
            {
                // Without a neighbour, only the first column changes.
                if (!secondColIndex.HasValue)
                {
                    telerikRichTextBox.ResizeTableColumn(table, firstColIndex, firstColWidth);
                    return;
                }

                telerikRichTextBox.ResizeTableColumns(table, firstColIndex, firstColWidth, secondColIndex.Value, secondColWidth);
            }
            else
            {
                // The scope groups both column changes under the localized command name, so they
                // are undone as one step.
                using (UndoGroupScope undoGroup = new UndoGroupScope(editor.Document, LocalizationManager.GetString("Documents_Commands_ChangeTableGridColumnWidthCommand_Name")))
                {
                    editor.DocumentEditor.ResizeTableColumn(table, firstColIndex, firstColWidth);

                    if (secondColIndex.HasValue)
                    {
                        editor.DocumentEditor.ResizeTableColumn(table, secondColIndex.Value, secondColWidth);
                    }
                }
            }
        }
        #endregion
    }
}
