/*
 * Lets the user drag the bottom edge of each table row to change that row's height. On the first
 * pass it makes one thin thumb per row from pooled objects. Later passes yield the stored thumbs
 * again, and a mark line is always yielded after them. During a drag the mark line is shown and
 * the thumb moves vertically, kept at least RowMinHeight below the row's top. On release the total
 * movement becomes a new row height, which is handed to the document editor. Drag handlers are
 * attached when a thumb is created and detached when it is released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.Layers;
using Telerik.Windows.Documents.UI.Layers.TableDecorationLayers;

namespace Telerik.Windows.Documents.UI.UIProviders
{
    internal class TableRowBordersResizeUIProvider : TableBordersResizeUIProviderBase
    {
        /// <summary>
        /// Smallest gap, in layout units, kept between a row's top and its dragged thumb; it also
        /// sets the highest point the mark line may reach.
        /// </summary>
        private const double RowMinHeight = 20;
        /// <summary>
        /// Canvas top of the thumb when the current drag began; DragDelta uses it to find how high
        /// the mark line may go.
        /// </summary>
        private double marklineTopOffset;

        public TableRowBordersResizeUIProvider( TableLayoutBox layoutBox )
            : base( layoutBox )
        {

        }

        /// <summary>
        /// Takes a thumb from the update context's object pool and makes it a 2-high strip as wide
        /// as the row. It ties the thumb to the row's first cell, which the drag handlers use to
        /// reach the TableRow, and records it in ResizeThumbs so later passes reuse it.
        /// </summary>
        private UIElement CreateRowResizeThumb( TableRowLayoutBox layoutBox )
        {
            ResizeThumb resizeThumb = this.CurrentUpdateContext.ObjectPool.CreateObject<ResizeThumb>();
            resizeThumb.CellBox = this.GetFirstTableCellLayoutBox( layoutBox );

            resizeThumb.Height = 2;
            resizeThumb.Width = layoutBox.ControlBoundingRectangle.Width;
            resizeThumb.CursorType = Cursors.SizeNS;
            resizeThumb.IsLeftBorder = false;
            resizeThumb.Clip = null;
            this.AttachToThumbEvents( resizeThumb );
            resizeThumb.SetAssociatedLayoutBox( layoutBox );

            this.ResizeThumbs.Add( resizeThumb );

            return resizeThumb;
        }

        /// <summary>
        /// Returns the first child cell box whose IsFirstChild is set, skipping children that are
        /// not cell boxes. Returns null for a null row or when no child qualifies.
        /// </summary>
        private TableCellLayoutBox GetFirstTableCellLayoutBox( TableRowLayoutBox rowLayoutBox )
        {
            if( rowLayoutBox == null )
            {
                return null;
            }

            foreach( LayoutBox childLayoutBox in rowLayoutBox.ChildLayoutBoxes )
            {
                TableCellLayoutBox tableCellLayoutBox = childLayoutBox as TableCellLayoutBox;
                if( tableCellLayoutBox != null )
                {
                    if (tableCellLayoutBox.IsFirstChild)
                    {
                        return tableCellLayoutBox;
                    }
                }
            }

            return null;
        }

        protected override IEnumerable<UIElement> GetUIElementsOverride( UILayerUpdateContext context )
        {
            // Thumbs are built only while none exist; after that the stored ones are yielded
            // again, so each row keeps a single thumb across updates.
            if( this.ResizeThumbs == null || this.ResizeThumbs.Count == 0 )
            {
                foreach( LayoutBox layoutBox in this.TableLayoutBox.ChildLayoutBoxes )
                {
                    // The cast requires every child of the table box to be a row box; any other
                    // child type throws InvalidCastException.
                    TableRowLayoutBox tableRowLayoutBox = ( TableRowLayoutBox )layoutBox;
                    UIElement ui = this.CreateRowResizeThumb( tableRowLayoutBox );
                    yield return ui;
                }
            }
            else
            {
                foreach( ResizeThumb resizeThumb in this.ResizeThumbs )
                {
                    UIElement ui = resizeThumb;
                    yield return ui;
                }
            }

            // The mark line is created on first use, sized from the current section's bounds, and
            // yielded after all thumbs.
            if( this.MarkLine == null )
            {
                yield return this.CreateMarkLine(context.CurrentSectionBox.BoundingRectangle);
            }
            else
            {
                yield return this.MarkLine;
            }
        }

        /// <summary>
        /// Puts the thumb on the row's bottom edge, shifted up by the vertical view offset.
        /// Example: row top 100, height 30 and offset 40 give a canvas top of 90.
        /// </summary>
        protected override void ArrangeThumb( ResizeThumb resizeThumb )
        {
            TableRowLayoutBox layoutBox = resizeThumb.GetAssociatedLayoutBox() as TableRowLayoutBox;
            RectangleF boundingRectangle = layoutBox.BoundingRectangle;

            resizeThumb.Width = boundingRectangle.Width;

            double canvasLeft = boundingRectangle.Left;
            double canvasTop = boundingRectangle.Top + boundingRectangle.Height;

            // The last row's thumb is lifted by half the table's cell spacing and left unclipped;
            // a spacing of 4 moves it 2 units up.
            if( layoutBox.IsLastChild )
            {
                double halfCellSpacing = this.TableLayoutBox.AssociatedTable.CellSpacing / 2;

                UIHelper.SetCanvasPosition( resizeThumb, canvasLeft, canvasTop - this.CurrentUpdateContext.ViewOffset.Y - halfCellSpacing );
                resizeThumb.Clip = null;
            }
            else
            {
                UIHelper.SetCanvasPosition( resizeThumb, canvasLeft, canvasTop - this.CurrentUpdateContext.ViewOffset.Y );
            }
        }

        /// <summary>
        /// Makes only X relative to this provider's bounding rectangle; Y and size are unchanged.
        /// Example: X 150 with a bounding X of 100 becomes 50.
        /// </summary>
        protected override List<RectangleF> TransformOffsetRelativeToParentLayoutBox( List<RectangleF> mergedCellsBoundingRectangles )
        {
            List<RectangleF> rectanglesRelativeToParentLayoutBox = new List<RectangleF>();
            foreach( RectangleF mergedCellBoundingRectangle in mergedCellsBoundingRectangles )
            {
                RectangleF rectangleRelativeToParentLayoutBox = mergedCellBoundingRectangle;
                rectangleRelativeToParentLayoutBox.X = rectangleRelativeToParentLayoutBox.X - this.BoundingRectangle.X;
                rectanglesRelativeToParentLayoutBox.Add( rectangleRelativeToParentLayoutBox );
            }

            return rectanglesRelativeToParentLayoutBox;
        }

        protected override bool IsResizeThumbInteresectsWith( RectangleF resizeThumbBoundingRectangle, RectangleF mergedCellBoundingRectangle )
        {
            // True only when the thumb's bottom lies strictly inside the cell's vertical span. The
            // ceiling/floor comparison rejects a thumb sitting on the cell's bottom edge: a thumb
            // bottom of 49.2 rounds up to 50 and a cell bottom of 50.7 rounds down to 50, and 50 <
            // 50 is false.
            return Math.Ceiling( resizeThumbBoundingRectangle.Bottom ) < Math.Floor( mergedCellBoundingRectangle.Bottom ) && resizeThumbBoundingRectangle.Bottom > mergedCellBoundingRectangle.Y;
        }

        protected override RectangleGeometry BuildClippingRectangle( RectangleF rect, double cellSpacingOffset, ResizeThumb thumb )
        {
            RectangleGeometry rectangleGeometry = new RectangleGeometry();
            // Clip in thumb-local coordinates, widened by the offset on both sides and reaching 3
            // units above the thumb. Example: rect X 10, width 80, offset 2 and thumb height 2
            // give (8, -3, 84, 5).
            rectangleGeometry.Rect = new Rect( rect.X - cellSpacingOffset, -3, rect.Width + cellSpacingOffset * 2, thumb.Height + 3 );
            return rectangleGeometry;
        }

        protected override void ReleaseThumb( ResizeThumb resizeThumb )
        {
            // Handlers are removed before the base release so the released thumb no longer calls
            // into this provider.
            this.DetachFromThumbEvents( resizeThumb );
            base.ReleaseThumb( resizeThumb );
        }

        protected override void AttachToThumbEvents( ResizeThumb thumb )
        {
            thumb.DragStarted += new DragStartedEventHandler( this.RowResizeThumb_DragStarted );
            thumb.DragDelta += new DragDeltaEventHandler( this.RowResizeThumb_DragDelta );
            thumb.DragCompleted += new DragCompletedEventHandler( this.RowResizeThumb_DragCompleted );
            thumb.CursorType = Cursors.SizeNS;
        }

        protected override void DetachFromThumbEvents( ResizeThumb thumb )
        {
            // Removing freshly built delegates works because delegates compare equal by target and
            // method.
            thumb.DragStarted -= new DragStartedEventHandler( this.RowResizeThumb_DragStarted );
            thumb.DragDelta -= new DragDeltaEventHandler( this.RowResizeThumb_DragDelta );
            thumb.DragCompleted -= new DragCompletedEventHandler( this.RowResizeThumb_DragCompleted );
            thumb.CursorType = Cursors.Arrow;
        }

        /// <summary>
        /// Needs MarkLine, which GetUIElementsOverride creates, and the thumb's CellBox to be set.
        /// Spans the mark line from VerticalResizeX1 to VerticalResizeX2 at the thumb's current
        /// top. It records the row's top as the lower bound and the start position, and resets the
        /// accumulated movement.
        /// </summary>
        private void RowResizeThumb_DragStarted( object sender, DragStartedEventArgs e )
        {
            ResizeThumb thumb = ( ResizeThumb )sender;

            TableCell cell = thumb.CellBox.AssociatedTableCell;

            TableRow row = cell.Row;
            RectangleF firstRowBoundingRectangle = row.FirstLayoutBox.ControlBoundingRectangle;

            this.MarkLine.X1 = this.VerticalResizeX1;
            this.MarkLine.X2 = this.VerticalResizeX2;

            this.marklineTopOffset = ( double )thumb.GetValue( Canvas.TopProperty );

            this.MarkLine.Y1 = this.MarkLine.Y2 = this.marklineTopOffset;
            this.MarkLine.Visibility = Visibility.Visible;

            thumb.MinCanvasTop = firstRowBoundingRectangle.Top;
            thumb.StartDragValue = Canvas.GetTop( thumb );
            thumb.ResizeThumbDrag = Canvas.GetTop( thumb );
            thumb.AccumulatedDelta = 0;
        }

        private void RowResizeThumb_DragDelta( object sender, DragDeltaEventArgs e )
        {
            ResizeThumb thumb = ( ResizeThumb )sender;

            thumb.AccumulatedDelta += e.VerticalChange;
            // The view offset is added once per delta on top of the accumulated movement, so it
            // is not folded into the accumulated value.
            double newTop = thumb.StartDragValue + thumb.AccumulatedDelta + this.CurrentUpdateContext.ViewOffset.Y;
            // Clamps in control coordinates before the offset is removed. Example: MinCanvasTop
            // 100, offset 0, start 150 and accumulated -60 give 90, which is raised to 120.
            newTop = Math.Max( thumb.MinCanvasTop + RowMinHeight, newTop );
            newTop -= this.CurrentUpdateContext.ViewOffset.Y;

            thumb.SetValue( Canvas.TopProperty, newTop );

            thumb.ResizeThumbDrag = newTop;

            // Keeps the mark line no higher than the row's top plus RowMinHeight, measured from
            // the drag start. Example: start 130 and row height 30 give a floor of 120.
            this.MarkLine.Y1 = this.MarkLine.Y2 = Math.Max( this.marklineTopOffset - thumb.CellBox.AssociatedTableCell.Row.FirstLayoutBox.ControlBoundingRectangle.Height + RowMinHeight, newTop );
        }

        private void RowResizeThumb_DragCompleted( object sender, DragCompletedEventArgs e )
        {
            ResizeThumb thumb = ( ResizeThumb )sender;
            this.MarkLine.Visibility = Visibility.Collapsed;

            // Positive when the thumb ended above where it started; a start of 150 and a final top
            // of 130 give 20.
            double delta = thumb.StartDragValue - thumb.ResizeThumbDrag;

            TableRow row = thumb.CellBox.AssociatedTableCell.Row;
            double cellSpacing = row.Table.CellSpacing;

            // Rows at either end of the table use one and a half times the cell spacing.
            if( row.GridRowIndex == 0 || row.GridRowIndex == row.Table.Rows.Count - 1 )
            {
                cellSpacing *= 1.5;
            }

            // Example: height 50, spacing 4 on the first row (scaled to 6) and delta 20 give a new
            // height of 24.
            float rowHeight = row.FirstLayoutBox.ControlBoundingRectangle.Height - float.Parse( ( cellSpacing + delta ).ToString() );

            this.ResizeRow( row, rowHeight );
        }

        private void ResizeRow( TableRow row, float newHeight )
        {
            // Passes the change to the document editor reached through the presenter's owner.
            this.CurrentUpdateContext.Presenter.Owner.DocumentEditor.ChangeTableRowHeight( row, newHeight );
        }
    }
}
