/*
 * Draws one OHLC bar into a WriteableBitmap. Draw reads the data point's physical open and close
 * within the layout slot and picks the rising or falling stroke color. It then draws a full-height
 * vertical line, an open tick to the left and a close tick to the right. Stroke brush changes are
 * turned into integer colors and schedule a repaint.
 */
namespace Telerik.Windows.Controls.ChartView
{
    using System.Windows.Media.Imaging;
    using Telerik.Charting;
    using Telerik.Windows.Controls.ChartView.AbstractShapes;
    using Telerik.Windows.Controls.WriteableBitmapExtensions;

    internal class BitmapOhlc : StyleableOhlc, IBitmapShape
    {
        private BitmapRenderTarget renderTarget;

        internal int actualUpStroke;
        internal int actualDownStroke;

        internal BitmapOhlc(BitmapRenderTarget renderTarget)
        {
            this.renderTarget = renderTarget;
        }

        /// <summary>
        /// Example: slot (10,20) size 8x50, zero offset, open 30 and close 12. The vertical line
        /// runs from (14,20) to (14,70), the open tick from (10,50) to (14,50), and the close tick
        /// from (14,32) to (18,32).
        /// </summary>
        void IBitmapShape.Draw(BitmapContext context)
        {
            var ohlc = this.DataPoint as OhlcDataPoint;
            if (ohlc == null)
            {
                return;
            }

            var writeableBitmap = context.WriteableBitmap;

            var plotInfo = ohlc.numericalPlot;
            var slot = this.LayoutSlot;

            int x = (int)(slot.X + this.renderTarget.Offset.X);
            int y = (int)(slot.Y + this.renderTarget.Offset.Y);
            int h = (int)slot.Height;
            int w = (int)slot.Width;

            // Not reordered, unlike the candlestick: open and close keep their own sides of the
            // bar.
            int o1 = (int)plotInfo.PhysicalOpen;
            int o2 = (int)plotInfo.PhysicalClose;
            int x1 = (int)(0.5 * w);

            int colorStroke = ohlc.IsFalling ? this.actualDownStroke : this.actualUpStroke;

            // average line
            writeableBitmap.DrawLine(x1 + x, y, x1 + x, h + y, colorStroke);

            // open
            writeableBitmap.DrawLine(x, o1 + y, x1 + x, o1 + y, colorStroke);

            // close 
            writeableBitmap.DrawLine(x1 + x, o2 + y, w + x, o2 + y, colorStroke);
        }

        protected override void OnPropertyChanged(int propertyKey, object value)
        {
            // Base first, so the UpStroke and DownStroke getters return the new cached brushes.
            base.OnPropertyChanged(propertyKey, value);

            if (propertyKey == ShapePropertyKeys.UpStrokePropertyKey)
            {
                this.actualUpStroke = this.renderTarget.GetColorFromBrush(this.UpStroke);
            }
            else if (propertyKey == ShapePropertyKeys.DownStrokePropertyKey)
            {
                this.actualDownStroke = this.renderTarget.GetColorFromBrush(this.DownStroke);
            }


            if (propertyKey == ShapePropertyKeys.UpStrokePropertyKey ||
                propertyKey == ShapePropertyKeys.DownStrokePropertyKey)
            {
                renderTarget.ScheduleInvalidate();
            }
        }
    }
}
