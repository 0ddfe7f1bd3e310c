/*
 * Draws one candlestick into a WriteableBitmap for bitmap rendering. Brush changes are turned into
 * integer colors through the render target when they happen, and a repaint is then scheduled. Draw
 * reads the OHLC data point's plot values and the layout slot, picks the rising or falling colors,
 * and draws the wicks and body outline followed by the body fill.
 */
namespace Telerik.Windows.Controls.ChartView
{
    using System.Windows.Media.Imaging;
    using Telerik.Charting;
    using Telerik.Windows.Controls.ChartView.AbstractShapes;
    using Telerik.Windows.Controls.WriteableBitmapExtensions;

    internal class BitmapCandlestick : StyleableCandlestick, IBitmapShape
    {
        private BitmapRenderTarget renderTarget;

        /// <summary>
        /// Integer colors from GetColorFromBrush; Draw treats -1 as "do not draw this part".
        /// </summary>
        internal int actualUpStroke;
        internal int actualDownStroke;

        internal int actualUpFill;
        internal int actualDownFill;

        internal BitmapCandlestick(BitmapRenderTarget renderTarget)
        {
            this.renderTarget = renderTarget;
        }

        /// <summary>
        /// Example: slot (10,20) size 8x50, zero offset, physical open 30 and close 12 give o1=12,
        /// o2=30, x1=4. The top wick runs from (14,20) to (14,32), the bottom wick from (14,50) to
        /// (14,70), and the body spans (10,32) to (18,50).
        /// </summary>
        void IBitmapShape.Draw(BitmapContext context)
        {
            var candlestick = this.DataPoint as OhlcDataPoint;
            if (candlestick == null)
            {
                return;
            }

            var writeableBitmap = context.WriteableBitmap;

            var plotInfo = candlestick.numericalPlot;
            var slot = this.LayoutSlot;

            int x = (int)(slot.X + this.renderTarget.Offset.X);
            int y = (int)(slot.Y + this.renderTarget.Offset.Y);
            int h = (int)slot.Height;
            int w = (int)slot.Width;

            // Min and max order the body edges whichever of open or close lies higher. The values
            // are offsets from the slot top, so y is added below.
            int o1 = (int)System.Math.Min(plotInfo.PhysicalOpen, plotInfo.PhysicalClose);
            int o2 = (int)System.Math.Max(plotInfo.PhysicalOpen, plotInfo.PhysicalClose);
            int x1 = (int)(0.5 * w);

            int colorStroke = this.actualUpStroke;
            int colorFill = this.actualUpFill;

            if (candlestick.IsFalling)
            {
                colorStroke = this.actualDownStroke;
                colorFill = this.actualDownFill;
            }

            if (colorStroke != -1)
            {

                // top line
                writeableBitmap.DrawLine(x1 + x, y, x1 + x, o1 + y, colorStroke);

                // bottom line
                writeableBitmap.DrawLine(x1 + x, o2 + y, x1 + x, h + y, colorStroke);

                // rectangle
                writeableBitmap.DrawRectangle(x, o1 + y, x + w, o2 + y, colorStroke);
            }

            // The fill is drawn after the outline, inside the same rectangle.
            if (colorFill != -1)
            {
                // fill
                int[] points = 
                {
                    x, o1 + y,
                    x + w, o1 + y,
                    x + w, o2 + y,
                    x, o2 + y,
                    x, o1 + y, 
                };

                writeableBitmap.FillPolygon(points, colorFill);
            }
        }

        protected override void OnPropertyChanged(int propertyKey, object value)
        {
            // Base first, because the UpStroke and related getters read caches that the base
            // refreshes here.
            base.OnPropertyChanged(propertyKey, value);

            if (propertyKey == ShapePropertyKeys.UpStrokePropertyKey)
            {
                this.actualUpStroke = this.renderTarget.GetColorFromBrush(this.UpStroke);
            }
            else if (propertyKey == ShapePropertyKeys.DownStrokePropertyKey)
            {
                this.actualDownStroke = this.renderTarget.GetColorFromBrush(this.DownStroke);
            }
            else if (propertyKey == ShapePropertyKeys.UpFillPropertyKey)
            {
                this.actualUpFill = this.renderTarget.GetColorFromBrush(this.UpFill);
            }
            else if (propertyKey == ShapePropertyKeys.DownFillPropertyKey)
            {
                this.actualDownFill = this.renderTarget.GetColorFromBrush(this.DownFill);
            }

            if (propertyKey == ShapePropertyKeys.UpStrokePropertyKey ||
                propertyKey == ShapePropertyKeys.DownStrokePropertyKey ||
                propertyKey == ShapePropertyKeys.UpFillPropertyKey ||
                propertyKey == ShapePropertyKeys.DownFillPropertyKey)
            {
                renderTarget.ScheduleInvalidate();
            }
        }
    }
}
