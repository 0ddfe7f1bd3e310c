/*
 * Draws many ellipses with one fill and stroke into a WriteableBitmap. Each data point in
 * DataPoints gives a center and radii from its own layout slot. Brushes are turned into integer
 * colors when they change, and a repaint is then scheduled.
 */
namespace Telerik.Windows.Controls.ChartView
{
    using System.Windows.Media.Imaging;
    using Telerik.Charting;
    using Telerik.Windows.Controls.ChartView.AbstractShapes;
    using Telerik.Windows.Controls.WriteableBitmapExtensions;

    internal class BitmapEllipseBatch : StyleableEllipseBatch, IBitmapShape
    {
        private BitmapRenderTarget renderTarget;

        internal int actualFill;
        internal int actualStroke;

        internal BitmapEllipseBatch(BitmapRenderTarget renderTarget)
        {
            this.renderTarget = renderTarget;
        }

        void IBitmapShape.Draw(BitmapContext context)
        {
            WriteableBitmap target = context.WriteableBitmap;

            // Each point's geometry is computed on every draw from its own layout slot, since
            // nothing is cached per point.
            foreach (DataPoint point in this.DataPoints)
            {
                var layoutSlot = point.layoutSlot;
                var center = layoutSlot.Center;
                // Center and offset are truncated separately before adding. Example: center X 13.6
                // with offset X 2.7 gives 13+2=15.
                int x = (int)center.X + (int)this.renderTarget.Offset.X;
                int y = (int)center.Y + (int)this.renderTarget.Offset.Y;
                int xr = (int)(layoutSlot.Width / 2);
                int yr = (int)(layoutSlot.Height / 2);

                // A color of 0 skips that part for every point; the stroke also needs a positive
                // StrokeThickness.
                if (this.actualFill != 0)
                {
                    target.FillEllipseCentered(x, y, xr, yr, this.actualFill);
                }

                if (this.actualStroke != 0 && this.StrokeThickness > 0)
                {
                    target.DrawEllipseCentered(x, y, xr, yr, this.actualStroke);
                }
            }
        }

        protected override void OnPropertyChanged(int propertyKey, object value)
        {
            base.OnPropertyChanged(propertyKey, value);

            if (propertyKey == ShapePropertyKeys.FillPropertyKey)
            {
                this.actualFill = this.renderTarget.GetColorFromBrush(this.Fill);
            }
            else if (propertyKey == ShapePropertyKeys.StrokePropertyKey)
            {
                this.actualStroke = this.renderTarget.GetColorFromBrush(this.Stroke);
            }


            // Thickness has no stored color; it only triggers a repaint because Draw checks it.
            if (propertyKey == ShapePropertyKeys.StrokePropertyKey ||
                propertyKey == ShapePropertyKeys.FillPropertyKey ||
                propertyKey == ShapePropertyKeys.StrokeThicknessPropertyKey)
            {
                this.renderTarget.ScheduleInvalidate();
            }
        }
    }
}
