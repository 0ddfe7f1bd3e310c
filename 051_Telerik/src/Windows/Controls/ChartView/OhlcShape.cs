using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// The XAML element of a financial point: a shape drawn from the point's open, high, low and close, stroked with
    /// <see cref="UpStroke"/> or <see cref="DownStroke"/>.
    /// </summary>
    public abstract class OhlcShape : Shape
    {
        public static readonly DependencyProperty UpStrokeProperty =
            DependencyProperty.Register("UpStroke", typeof(Brush), typeof(OhlcShape), new PropertyMetadata(null));

        public static readonly DependencyProperty DownStrokeProperty =
            DependencyProperty.Register("DownStroke", typeof(Brush), typeof(OhlcShape), new PropertyMetadata(null));

        internal OhlcDataPoint dataPoint;
        internal Geometry definingGeometry = new PathGeometry();
        internal DefiningGeometryContext previousDefiningGeometryContext;

        public Brush UpStroke
        {
            get { return (Brush)this.GetValue(UpStrokeProperty); }
            set { this.SetValue(UpStrokeProperty, value); }
        }

        public Brush DownStroke
        {
            get { return (Brush)this.GetValue(DownStrokeProperty); }
            set { this.SetValue(DownStrokeProperty, value); }
        }

        /// <summary>
        /// The point the shape draws.
        /// </summary>
        public OhlcDataPoint DataPoint
        {
            get { return this.dataPoint; }
            set { this.dataPoint = value; }
        }

        protected override Geometry DefiningGeometry
        {
            get { return this.definingGeometry; }
        }

        /// <summary>
        /// Builds the shape's geometry from its point and its size.
        /// </summary>
        internal abstract void UpdateGeometry();

        /// <summary>
        /// What a geometry was built from: once equal, the geometry needs no rebuild.
        /// </summary>
        internal struct DefiningGeometryContext
        {
            private readonly double width;
            private readonly double height;
            private readonly double low;
            private readonly double high;
            private readonly double open;
            private readonly double close;

            internal DefiningGeometryContext(double width, double height, double low, double high, double open, double close)
            {
                this.width = width;
                this.height = height;
                this.low = low;
                this.high = high;
                this.open = open;
                this.close = close;
            }
        }

        /// <summary>
        /// Offsets (0 or half a pixel) that keep thin lines sharp: Fix1 the centre, Fix2 the open, Fix3 the close,
        /// Fix4 the horizontal and Fix5 the vertical ends.
        /// </summary>
        internal struct BlurryPixelsContext
        {
            internal readonly double Fix1;
            internal readonly double Fix2;
            internal readonly double Fix3;
            internal readonly double Fix4;
            internal readonly double Fix5;

            internal BlurryPixelsContext(double fix1, double fix2, double fix3, double fix4, double fix5)
            {
                this.Fix1 = fix1;
                this.Fix2 = fix2;
                this.Fix3 = fix3;
                this.Fix4 = fix4;
                this.Fix5 = fix5;
            }
        }
    }

    /// <summary>
    /// A candlestick: a body from the open to the close, filled with <see cref="UpFill"/> or <see cref="DownFill"/>,
    /// and wicks up to the high and down to the low (the top and the bottom of its slot).
    /// </summary>
    public class Candlestick : OhlcShape
    {
        public static readonly DependencyProperty UpFillProperty =
            DependencyProperty.Register("UpFill", typeof(Brush), typeof(Candlestick), new PropertyMetadata(null));

        public static readonly DependencyProperty DownFillProperty =
            DependencyProperty.Register("DownFill", typeof(Brush), typeof(Candlestick), new PropertyMetadata(null));

        public Brush UpFill
        {
            get { return (Brush)this.GetValue(UpFillProperty); }
            set { this.SetValue(UpFillProperty, value); }
        }

        public Brush DownFill
        {
            get { return (Brush)this.GetValue(DownFillProperty); }
            set { this.SetValue(DownFillProperty, value); }
        }

        internal override void UpdateGeometry()
        {
            if (this.dataPoint == null || this.dataPoint.numericalPlot == null)
            {
                this.previousDefiningGeometryContext = default(OhlcShape.DefiningGeometryContext);
                this.definingGeometry = new PathGeometry();
                return;
            }

            double height = this.dataPoint.layoutSlot.Height;
            double width = this.dataPoint.layoutSlot.Width;
            var context = new OhlcShape.DefiningGeometryContext(width, height, this.dataPoint.Low, this.dataPoint.High, this.dataPoint.Open, this.dataPoint.Close);
            if (this.previousDefiningGeometryContext.Equals(context))
            {
                return;
            }

            this.previousDefiningGeometryContext = context;
            double bodyTop = Math.Min(this.dataPoint.numericalPlot.PhysicalOpen, this.dataPoint.numericalPlot.PhysicalClose);
            double bodyBottom = Math.Max(this.dataPoint.numericalPlot.PhysicalOpen, this.dataPoint.numericalPlot.PhysicalClose);
            double center = (int)(0.5 * width + 0.5);

            var geometry = new GeometryGroup();
            geometry.Children.Add(new LineGeometry(new Point(center, 0), new Point(center, bodyTop)));
            geometry.Children.Add(new RectangleGeometry(new Rect(0, bodyTop, width, bodyBottom - bodyTop)));
            geometry.Children.Add(new LineGeometry(new Point(center, bodyBottom), new Point(center, height)));

            bool isFalling = this.dataPoint.IsFalling;
            this.Fill = isFalling ? this.DownFill : this.UpFill;
            this.Stroke = isFalling ? this.DownStroke : this.UpStroke;
            this.definingGeometry = geometry;
            this.InvalidateVisual();
        }
    }
}
