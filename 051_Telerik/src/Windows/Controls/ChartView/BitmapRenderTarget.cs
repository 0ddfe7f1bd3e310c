/*
 * A render target that draws into a bitmap. Its factory methods create bitmap shapes bound to this
 * target, CreateRenderTarget allocates the WriteableBitmap that the base class presents, and
 * RenderCore clears that bitmap and asks each visible shape of each visible series to draw itself
 * in z-order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls.ChartView.AbstractShapes;
using Telerik.Charting;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls.WriteableBitmapExtensions;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents render target implementation that renders its child shapes on top of a <see cref="WriteableBitmap"/> surface.
    /// </summary>
    partial class BitmapRenderTarget : ImageRenderTarget
    {
        internal WriteableBitmap renderTarget;
        

        public override IEllipse CreateEllipse()
        {
            return new BitmapEllipse(this);
        }

        public override IEllipseBatch CreateEllipseBatch()
        {
            return new BitmapEllipseBatch(this);
        }

        public override IRectangle CreateRectangle()
        {
            return new BitmapRectangle(this);
        }
                
        public override IPath CreatePath()
        {
            return new BitmapPath(this);
        }

        public override IOhlc CreateOhlc()
        {
            return new BitmapOhlc(this);
        }

        public override ICandlestick CreateCandlestick()
        {
            return new BitmapCandlestick(this);
        }

        protected override void DetachImageFromChart(RadChartBase chart)
        {
            base.DetachImageFromChart(chart);
            // The options object caches this target per chart under the BitmapRenderOptions type.
            // Removing the entry lets the next bitmap series get a fresh target, and dropping the
            // bitmap makes RenderCore return early until a new one is created.
            chart.renderTargetCache.Remove(typeof(BitmapRenderOptions));
            renderTarget = null;
        }

        protected override ImageSource CreateRenderTarget(RadSize size)
        {
            // Sizes are truncated and clamped to at least one pixel, so 0.6 x 300.9 becomes 1 x
            // 300.
            int width = (int)size.Width;
            width = Math.Max(1, width);

            int height = (int)size.Height;
            height = Math.Max(1, height);

            this.renderTarget = BitmapFactory.New(width, height);
            return this.renderTarget;
        }

        protected override void RenderCore()
        {
            // No bitmap exists before the first resize or after detaching, so nothing is drawn
            // then.
            if (renderTarget == null) return;

            using (var context = renderTarget.GetBitmapContext())
            {
                context.Clear();

                // Series are drawn in ascending Panel.ZIndex and their shapes in ascending shape
                // ZIndex, so later items paint over earlier ones in the freshly cleared bitmap.
                foreach (var pair in this.SeriesChildrenDict.OrderBy(pair => Panel.GetZIndex(pair.Key)))
                {
                    PointTemplateSeries series = pair.Key;
                    List<IShape> children = pair.Value;

                    if (series.Visibility != Visibility.Visible) continue;

                    foreach (var child in children.OrderBy(child=>child.ZIndex))
                    {
                        if(child.Visibility!= Visibility.Visible)continue;

                       IBitmapShape shape = child as IBitmapShape;
                       shape.Draw(context);
                    }
                }                
            }
        }

        private readonly ReferenceDictionary<Brush, int> colorCache = new ReferenceDictionary<Brush, int>();
    }
}
