/*
 * Draws a rectangle into the shared bitmap. Its pixel corners are cached when the layout slot
 * changes, and its colours are cached when Fill or Stroke change; those property changes also ask
 * the render target for a deferred redraw. Draw shifts the corners by the target offset, then
 * fills and outlines them.
 */
using Telerik.Windows.Controls.ChartView.AbstractShapes;
using System.Windows.Controls;
using Telerik.Windows.Controls.WriteableBitmapExtensions;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents the <see cref="Border"/> control rendered in <see cref="Telerik.Windows.Controls.ChartView.DefaultVisualsRenderMode"/>.
    /// </summary>
    class BitmapRectangle : StyleableRectangle, IBitmapShape
    {
        internal int actualFill, actualStroke;
        internal int x1, x2, y1, y2;
        private BitmapRenderTarget renderTarget;

        internal BitmapRectangle(BitmapRenderTarget renderTarget)
        {
            this.renderTarget = renderTarget;
        }

        void IBitmapShape.Draw(BitmapContext context)
        {
            // A zero-sized slot draws nothing, even when a stroke is set.
            if(this.LayoutSlot.Height == 0 || this.LayoutSlot.Width == 0)
                return;

            var target = context.WriteableBitmap;

            // Corners are stored in chart coordinates and shifted by the current offset only at
            // draw time, so panning does not require recomputing the shape.
            var ax = this.x1 + (int)this.renderTarget.Offset.X;
            var ay = this.y1 + (int)this.renderTarget.Offset.Y;

            var bx = this.x2 + (int)this.renderTarget.Offset.X;
            var by = this.y2 + (int)this.renderTarget.Offset.Y;

            if (this.actualFill != 0)
            {
                target.FillRectangle(ax, ay, bx, by, this.actualFill);
            }

            //stroke
            if (this.actualStroke != 0 && this.StrokeThickness > 0)
            {
                target.DrawRectangle(ax, ay, bx, by, this.actualStroke);
            }
        }

        protected override void OnLayoutSlotChanged(Telerik.Charting.RadRect newLayoutSlot)
        {
            // Each edge is truncated separately: for example, X=10.7 and Width=5.6 give
            // Right=16.3, so x1=10 and x2=16.
            this.x1 = (int)newLayoutSlot.X;
            this.y1 = (int)newLayoutSlot.Y;

            this.x2 = (int)newLayoutSlot.Right;
            this.y2 = (int)newLayoutSlot.Bottom;
        }

        protected override void OnPropertyChanged(int propertyKey, object value)
        {
            base.OnPropertyChanged(propertyKey, value);

            if (propertyKey == ShapePropertyKeys.FillPropertyKey)
            {
                this.actualFill = renderTarget.GetColorFromBrush(this.Fill);
            }
            else if (propertyKey == ShapePropertyKeys.StrokePropertyKey)
            {
                this.actualStroke = renderTarget.GetColorFromBrush(this.Stroke);
            }

            if (propertyKey == ShapePropertyKeys.StrokePropertyKey ||
                propertyKey == ShapePropertyKeys.FillPropertyKey ||
                propertyKey == ShapePropertyKeys.StrokeThicknessPropertyKey)
            {
                this.renderTarget.ScheduleInvalidate();
            }
        }
    }
}
