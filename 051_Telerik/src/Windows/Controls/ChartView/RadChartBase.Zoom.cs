using System;
using System.Windows;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    public abstract partial class RadChartBase : IChartView
    {
        #region Non-Public Fields

        internal Size maxZoomCache = new Size(100, 100);
        internal Size minZoomCache = new Size(1, 1);
        internal Size zoomCache = new Size(1, 1);
        internal Point panOffsetCache;
        internal RadRect plotAreaLayoutSlot = new RadRect();
        internal ValueRange<decimal> horizontalZoomRange = new ValueRange<decimal>(0, 1);
        internal ValueRange<decimal> verticalZoomRange = new ValueRange<decimal>(0, 1);
        #endregion

        private bool suppressZoomRangeUpdates;

        #region Events

        /// <summary>
        /// Represents the method that handles the <see cref="ZoomChanged"/>
        /// event of the <see cref="RadChart"/>.
        /// </summary>
        public event EventHandler<ChartZoomChangedEventArgs> ZoomChanged;

        /// <summary>
        /// Represents the method that handles the <see cref="PanOffsetChanged"/>
        /// event of the <see cref="RadChart"/>.
        /// </summary>
        public event EventHandler<ChartPanOffsetChangedEventArgs> PanOffsetChanged;
        #endregion

        #region Non Public Methods
        /// <summary>
        /// The pan offset is rounded the same way the visuals are positioned, so that hit tests
        /// line up with the drawn pixels.
        /// </summary>
        internal Point TransformToActualViewportCoordinates(Point point)
        {
            return new Point(point.X - RadMath.RoundPanOffset(this.panOffsetCache.X), point.Y - RadMath.RoundPanOffset(this.panOffsetCache.Y));
        }

        /// <summary>
        /// The pan offset moves by half of the growth in the zoomed size, which keeps the viewport
        /// centre fixed; for example a width of 400 going from zoom 1 to 2 gives dx = (800 - 400) /
        /// 2 = 200, so X drops by 200.
        /// </summary>
        internal Point TranslateAfterZoom(Size newZoom, Size oldZoom)
        {
            double oldWidth = oldZoom.Width * this.chartArea.plotArea.layoutSlot.Width;
            double oldHeight = oldZoom.Height * this.chartArea.plotArea.layoutSlot.Height;
            double newWidth = newZoom.Width * this.chartArea.plotArea.layoutSlot.Width;
            double newHeight = newZoom.Height * this.chartArea.plotArea.layoutSlot.Height;
            double dx = (newWidth - oldWidth) / 2d;
            double dy = (newHeight - oldHeight) / 2d;

            return new Point(this.panOffsetCache.X - dx, this.panOffsetCache.Y - dy);
        }

        /// <summary>
        /// When the plot area changes size, the offset is rebuilt from the stored zoom range, so
        /// the same part of the data stays visible. An axis whose size did not change keeps its
        /// current offset.
        /// </summary>
        internal void UpdatePlotAreaLayoutSlot(RadRect previousLayoutSlot, RadRect newLayoutSlot)
        {
            this.plotAreaLayoutSlot = newLayoutSlot;
            double xOffset = this.panOffsetCache.X;
            if (previousLayoutSlot.Width != newLayoutSlot.Width)
            {
                double xWidth = newLayoutSlot.Width * this.zoomCache.Width;
                xOffset = -(double)this.horizontalZoomRange.minimum * xWidth;
            }

            double yOffset = this.panOffsetCache.Y;
            if (previousLayoutSlot.Height != newLayoutSlot.Height)
            {
                double yHeight = newLayoutSlot.Height * this.zoomCache.Height;
                yOffset = -(double)(1 - this.verticalZoomRange.maximum) * yHeight;
            }

            // PanOffset is assigned only on a real change, which avoids coercion and a
            // PanOffsetChanged event when nothing moved.
            if (this.panOffsetCache.X != xOffset || this.panOffsetCache.Y != yOffset)
            {
                Point newPanOffset = new Point(xOffset, yOffset);

                this.PanOffset = newPanOffset;
            }
        }

        /// <summary>
        /// Updates the horizontal range of the <see cref="RadChart" /> without invoking zoom or 
        /// pan offset changed events.
        /// </summary>
        /// <param name="start">Start of the horizontal range. Valid values are from 0 to 1.</param>
        /// <param name="end">End of the horizontal range. Valid values are from 0 to 1.</param>
        internal void UpdateHorizontalRange(decimal start, decimal end)
        {
            this.horizontalZoomRange.minimum = start;
            this.horizontalZoomRange.maximum = end;
            this.Invalidate();
        }

        /// <summary>
        /// Updates the vertical range of the <see cref="RadChart" /> without invoking zoom or 
        /// pan offset changed events.
        /// </summary>
        /// <param name="start">Start of the vertical range. Valid values are from 0 to 1.</param>
        /// <param name="end">End of the vertical range. Valid values are from 0 to 1.</param>
        internal void UpdateVerticalRange(decimal start, decimal end)
        {
            this.verticalZoomRange.minimum = start;
            this.verticalZoomRange.maximum = end;
            this.Invalidate();
        }

        internal void OnPanOffsetChangedCore(ChartPanOffsetChangedEventArgs args)
        {
            this.chartArea.OnPanOffsetChanged();
            this.OnPanOffsetChanged(args);
        }

        internal void OnZoomChangedCore(ChartZoomChangedEventArgs args)
        {
            this.chartArea.OnZoomChanged();
            this.OnZoomChanged(args);
        }

        /// <summary>
        /// Raises the <see cref="E:PanOffsetChanged"/> event.
        /// </summary>
        /// <param name="args">The <see cref="Telerik.Windows.Controls.ChartView.ChartPanOffsetChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnPanOffsetChanged(ChartPanOffsetChangedEventArgs args)
        {
            if (this.PanOffsetChanged != null && args.NewPanOffset != args.PreviousPanOffset)
            {
                this.PanOffsetChanged(this, args);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:ZoomChanged"/> event.
        /// </summary>
        /// <param name="args">The <see cref="Telerik.Windows.Controls.ChartView.ChartZoomChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnZoomChanged(ChartZoomChangedEventArgs args)
        {
            if (this.ZoomChanged != null && args.NewZoom != args.PreviousZoom)
            {
                this.ZoomChanged(this, args);
            }
        }
        #endregion

        #region Dependency Properties

        /// <summary>
        /// Identifies the <see cref="Zoom"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ZoomProperty = DependencyPropertyExtensions.Register(
            "Zoom",
            typeof(Size),
            typeof(RadChartBase),
            new PropertyMetadata(new Size(1, 1), OnZoomPropertyChanged, CoerceZoom));

        /// <summary>
        /// Identifies the <see cref="MaxZoom"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxZoomProperty = DependencyProperty.Register(
            "MaxZoom",
            typeof(Size),
            typeof(RadChartBase),
            new PropertyMetadata(new Size(100, 100), OnMaxZoomPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="MinZoom"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinZoomProperty = DependencyProperty.Register(
            RadChartBase.MinZoomPropertyName,
            typeof(Size),
            typeof(RadChartBase),
            new PropertyMetadata(new Size(1, 1), OnMinZoomPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="PanOffset"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PanOffsetProperty = DependencyPropertyExtensions.Register(
            "PanOffset",
            typeof(Point),
            typeof(RadChartBase),
            new PropertyMetadata(new Point(), OnPanOffsetChanged, CoercePanOffset));

        /// <summary>
        /// Gets or sets the current zoom of the chart.
        /// </summary>
        /// <value>A <see cref="Size"/> instance representing the current zoom of the chart.</value>
        public Size Zoom
        {
            get { return this.zoomCache; }
            set { this.SetValue(RadChartBase.ZoomProperty, value); }
        }

        /// <summary>
        /// Gets or sets the maximum zoom of the chart.
        /// </summary>
        /// <value>A <see cref="Size"/> instance representing the maximum zoom of the chart.</value>
        public Size MaxZoom
        {
            get { return this.maxZoomCache; }
            set { this.SetValue(RadChartBase.MaxZoomProperty, value); }
        }

        /// <summary>
        /// Gets or sets the minimum zoom of the chart.
        /// </summary>
        /// <value>A <see cref="Size"/> instance representing the minimum zoom of the chart.</value>
        public Size MinZoom
        {
            get { return this.minZoomCache; }
            set { this.SetValue(RadChartBase.MinZoomProperty, value); }
        }

        /// <summary>
        /// Gets or sets the current pan offset of the chart.
        /// </summary>
        /// <value>A <see cref="Point"/> instance representing pan offset of the chart.</value>
        public Point PanOffset
        {
            get { return this.panOffsetCache; }
            set { this.SetValue(RadChartBase.PanOffsetProperty, value); }
        }

        double IChartView.ZoomWidth
        {
            get { return (double)(1m / (horizontalZoomRange.maximum - horizontalZoomRange.minimum)); }
        }

        double IChartView.ZoomHeight
        {
            get { return (double)(1m / (verticalZoomRange.maximum - verticalZoomRange.minimum)); }
        }

        double IChartView.PanOffsetX
        {
            get { return this.panOffsetCache.X; }
        }

        double IChartView.PanOffsetY
        {
            get { return this.panOffsetCache.Y; }
        }

        ValueRange<decimal> IChartView.HorizontalZoomRange
        {
            get { return this.horizontalZoomRange; }
        }

        ValueRange<decimal> IChartView.VerticalZoomRange
        {
            get { return this.verticalZoomRange; }
        }

        #endregion

        /// <summary>
        /// Gets the clipping rectangle that is used to clip chart series and axis elements.
        /// </summary>
        /// <value>A <see cref="RadRect"/> that represents chart series and axis clipping.</value>
        public virtual RadRect PlotAreaClip
        {
            get
            {
                return new RadRect(-this.panOffsetCache.X, -this.panOffsetCache.Y, this.availableSize.Width, this.availableSize.Height);
            }
        }

        /// <summary>
        /// Coerces the value of the <see cref="ZoomProperty"/> property.
        /// </summary>
        private static object CoerceZoom(DependencyObject target, object value)
        {
            RadChartBase chartView = (RadChartBase)target;
            Size newValue = (Size)value;
            // Zoom is clamped to the cached min and max, and those caches are updated in the
            // property-changed callbacks before this runs.
            newValue.Width = RadMath.Coerce(newValue.Width, chartView.minZoomCache.Width, chartView.maxZoomCache.Width);
            newValue.Height = RadMath.Coerce(newValue.Height, chartView.minZoomCache.Height, chartView.maxZoomCache.Height);

            return newValue;
        }

        /// <summary>
        /// This method is invoked when the <see cref="ZoomProperty"/> property is changed.
        /// </summary>
        private static void OnZoomPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            // Zoom range bookkeeping applies only to cartesian charts; for any other chart type
            // the change is ignored and zoomCache is not updated.
            RadCartesianChart chart = target as RadCartesianChart;
            if (chart == null)
            {
                return;
            }

            Size newValue = (Size)args.NewValue;
            Size previousZoom = chart.zoomCache;

            chart.zoomCache = newValue;

            if (!chart.suppressZoomRangeUpdates)
            {
                // The range start is kept and the end is derived from the new zoom. If the end
                // would pass 1, the window is slid back so that it ends at 1; for example a start
                // of 0.8 with zoom 2 gives an end of 1.3, which becomes the range 0.5 to 1.
                double hStart = (double)chart.horizontalZoomRange.minimum;
                double hEnd = hStart + 1 / newValue.Width;
                if (hEnd > 1)
                {
                    hEnd = 1;
                    hStart = 1 - 1 / newValue.Width;
                }

                chart.HorizontalZoomRangeStart = hStart;
                chart.HorizontalZoomRangeEnd = hEnd;

                // Vertically the range maximum is kept, because the vertical pan is measured from
                // the top. If the start would fall below 0, the window is anchored at 0 instead.
                double vEnd = (double)chart.verticalZoomRange.maximum;
                double vStart = vEnd - 1 / newValue.Height;

                if (vStart < 0)
                {
                    vStart = 0;
                    vEnd = 1 / newValue.Height;
                }

                chart.VerticalZoomRangeStart = vStart;
                chart.VerticalZoomRangeEnd = vEnd;
            }

            chart.OnZoomChangedCore(new ChartZoomChangedEventArgs(previousZoom, newValue));
        }

        /// <summary>
        /// Coerces the value of the <see cref="PanOffsetProperty"/> property.
        /// </summary>
        private static object CoercePanOffset(DependencyObject target, object value)
        {
            RadCartesianChart chart = target as RadCartesianChart;
            // Without a laid-out plot area the offset cannot be converted to a range, so the value
            // passes through unchanged.
            if (chart == null || (chart.plotAreaLayoutSlot.Width == 0 || chart.plotAreaLayoutSlot.Height == 0))
            {
                return value;
            }

            Point coercedValue = new Point();
            Point newValue = (Point)value;
            // Offsets are never positive, because a positive offset would pan beyond the start of
            // the data.
            newValue.X = Math.Min(0, newValue.X);
            newValue.Y = Math.Min(0, newValue.Y);

            // The pixel offset is converted to a range start as a fraction of the zoomed width;
            // for example -200 / (2 * 400) = 0.25.
            decimal xStart = (decimal)(-newValue.X / (chart.zoomCache.Width * chart.plotAreaLayoutSlot.Width));
            xStart = Math.Max(0, xStart);

            decimal xDiff = xStart - chart.horizontalZoomRange.minimum;
            // Changes smaller than 0.0001 are treated as rounding noise. Larger changes are
            // clamped so that the window of unchanged length does not end past 1.
            if (Math.Abs(xDiff) > 0.0001m)
            {
                decimal lengthH = chart.horizontalZoomRange.maximum - chart.horizontalZoomRange.minimum;
                decimal xEnd = xStart + lengthH;
                if (xEnd > 1)
                {
                    xEnd = 1;
                    xStart = 1 - lengthH;
                }
            }
            
            coercedValue.X = -(double)xStart * chart.plotAreaLayoutSlot.Width * chart.zoomCache.Width;
            // A value within rounding distance of the request is returned as the caller gave it,
            // so that the coerced value matches the requested one exactly.
            if (RadMath.AreClose(newValue.X, coercedValue.X))
            {
                coercedValue.X = newValue.X;
            }

            double height = chart.zoomCache.Height * chart.plotAreaLayoutSlot.Height;
            // The vertical offset is not allowed to go below plot height minus zoomed height,
            // which is the furthest downward pan; for example 300 - 600 = -300.
            coercedValue.Y = Math.Max(newValue.Y, chart.plotAreaLayoutSlot.Height - height);
            decimal yEnd = (decimal)((coercedValue.Y + height) / height);
            yEnd = Math.Min(1, yEnd);

            decimal yDiff = yEnd - chart.verticalZoomRange.maximum;
            if (Math.Abs(yDiff) > 0.0001m)
            {
                if (yEnd > 1)
                {
                    yEnd = 1;
                }
                coercedValue.Y = -(double)(1 - yEnd) * chart.plotAreaLayoutSlot.Height * chart.zoomCache.Height;
            }

            if (RadMath.AreClose(newValue.Y, coercedValue.Y))
            {
                coercedValue.Y = newValue.Y;
            }

            return coercedValue;
        }

        /// <summary>
        /// This method is invoked when the <see cref="PanOffsetProperty"/> property is changed.
        /// </summary>
        private static void OnPanOffsetChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            RadCartesianChart chart = target as RadCartesianChart;
            if (chart == null || chart.plotAreaLayoutSlot.Width == 0 || chart.plotAreaLayoutSlot.Height == 0)
            {
                return;
            }

            // This uses the same conversion from offset to range as CoercePanOffset and writes the
            // result into the zoom range properties, unless CallUpdateUI is rebuilding the offset
            // from those ranges.
            Point newValue = (Point)args.NewValue;
            Point previousValue = chart.panOffsetCache;
            chart.panOffsetCache = newValue;

            if (!chart.suppressZoomRangeUpdates)
        {
            decimal xStart = (decimal)(-newValue.X / (chart.zoomCache.Width * chart.plotAreaLayoutSlot.Width));
            xStart = Math.Max(0, xStart);

            decimal xDiff = xStart - chart.horizontalZoomRange.minimum;
            if (Math.Abs(xDiff) > 0.0001m)
            {
                decimal lengthH = chart.horizontalZoomRange.maximum - chart.horizontalZoomRange.minimum;
                decimal xEnd = xStart + lengthH;
                if (xEnd > 1)
                {
                    xEnd = 1;
                    xStart = 1 - lengthH;
                }

                chart.HorizontalZoomRangeStart = (double)xStart;
                chart.HorizontalZoomRangeEnd = (double)xEnd;
            }

            double height = chart.zoomCache.Height * chart.plotAreaLayoutSlot.Height;
            decimal yEnd = (decimal)((newValue.Y + height) / height);
            yEnd = Math.Min(1, yEnd);

            decimal yDiff = yEnd - chart.verticalZoomRange.maximum;
            if (Math.Abs(yDiff) > 0.0001m)
            {
                decimal lengthV = chart.verticalZoomRange.maximum - chart.verticalZoomRange.minimum;
                decimal yStart = yEnd - lengthV;

                if (yEnd > 1)
                {
                    yEnd = 1;
                    yStart = 1 - lengthV;
                }

                chart.VerticalZoomRangeStart = (double)yStart;
                chart.VerticalZoomRangeEnd = (double)yEnd;
            }
            }

            // The event is raised even while suppression is active; OnPanOffsetChanged filters out
            // values that did not change.
            chart.OnPanOffsetChangedCore(new ChartPanOffsetChangedEventArgs(previousValue, newValue));
        }

        /// <summary>
        /// This method is invoked when the <see cref="MaxZoomProperty"/> property is changed.
        /// </summary>
        private static void OnMaxZoomPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            RadChartBase owner = (RadChartBase)target;
            owner.maxZoomCache = (Size)args.NewValue;

            // Re-coercing Zoom clamps the current zoom into the new limits.
            owner.CoerceValue(ZoomProperty);
        }

        /// <summary>
        /// Method invoked when the <see cref="MinZoomProperty"/> is changed.
        /// </summary>
        /// <param name="target">The property owner.</param>
        /// <param name="args">The event arguments.</param>
        private static void OnMinZoomPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            RadChartBase owner = (RadChartBase)target;
            owner.minZoomCache = (Size)args.NewValue;

            // The new value is stored before this check, so a value that throws here stays in
            // minZoomCache.
            if (owner.minZoomCache.Width < 1 || owner.minZoomCache.Height < 1)
            {
                throw new ArgumentException("MinZoom must be greater than (1, 1).", RadChartBase.MinZoomPropertyName);
            }

            owner.CoerceValue(ZoomProperty);
        }
    }
}
