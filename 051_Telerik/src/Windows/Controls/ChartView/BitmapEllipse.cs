/*
 * Draws one ellipse into a WriteableBitmap. Center and radii are taken from the layout slot when
 * it changes, and brushes are turned into integer colors when they change. Draw adds the render
 * target offset, then fills and outlines the ellipse.
 */
namespace Telerik.Windows.Controls.ChartView
{
    using System.Windows.Media.Imaging;
    using Telerik.Charting;
    using Telerik.Windows.Controls.ChartView.AbstractShapes;
    using Telerik.Windows.Controls.WriteableBitmapExtensions;

    internal class BitmapEllipse : StyleableEllipse, IBitmapShape
    {
        internal int actualFill;
        internal int actualStroke;
        internal int xc;
        internal int yc;
        internal int xr;
        internal int yr;

        private BitmapRenderTarget renderTarget;

        internal BitmapEllipse(BitmapRenderTarget renderTarget)
        {
            this.renderTarget = renderTarget;
        }

        /// <summary>
        /// A color of 0 skips that part. The outline also needs a positive StrokeThickness, but the
        /// thickness does not change the outline width.
        /// </summary>
        void IBitmapShape.Draw(BitmapContext context)
        {
            var target = context.WriteableBitmap;
            int x = this.xc + (int)this.renderTarget.Offset.X;
            int y = this.yc + (int)this.renderTarget.Offset.Y;

            if (this.actualFill != 0)
            {
                target.FillEllipseCentered(x, y, this.xr, this.yr, this.actualFill);
            }

            if (this.actualStroke != 0 && this.StrokeThickness > 0)
            {
                target.DrawEllipseCentered(x, y, this.xr, this.yr, this.actualStroke);
            }
        }

        /// <summary>
        /// Truncated to integers. Example: slot (10,20) size 7x5 has center (13.5,22.5), giving
        /// xc=13, yc=22, xr=3 and yr=2.
        /// </summary>
        protected override void OnLayoutSlotChanged(RadRect newLayoutSlot)
        {
            var center = newLayoutSlot.Center;
            this.xc  = (int)center.X;
            this.yc = (int)center.Y;
            this.xr = (int)(newLayoutSlot.Width / 2);
            this.yr = (int)(newLayoutSlot.Height / 2);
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


            // Thickness changes only trigger a repaint, because Draw reads StrokeThickness
            // directly.
            if (propertyKey == ShapePropertyKeys.StrokePropertyKey ||
                propertyKey == ShapePropertyKeys.FillPropertyKey ||
                propertyKey == ShapePropertyKeys.StrokeThicknessPropertyKey)
            {
                this.renderTarget.ScheduleInvalidate();
            }
        }
    }
}
