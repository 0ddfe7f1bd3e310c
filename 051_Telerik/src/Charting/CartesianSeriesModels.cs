using System;
using System.Collections.Generic;
using Telerik.Windows.Controls.Charting;

namespace Telerik.Charting
{
    /// <summary>
    /// The axes of a series of a cartesian chart: those of its own (if any) and those it is plotted against.
    /// </summary>
    internal class SeriesAxes
    {
        internal AxisModel ownFirst;
        internal AxisModel ownSecond;
        internal AxisModel first;
        internal AxisModel second;

        /// <summary>
        /// The categorical and the numerical axis, and whether the values run across (a categorical second axis);
        /// false unless the series has one axis of each kind.
        /// </summary>
        internal bool GetCategoricalAxes(out AxisModel categoryAxis, out AxisModel valueAxis, out bool horizontal)
        {
            horizontal = this.second is CategoricalAxisModel;
            categoryAxis = horizontal ? this.second : this.first;
            valueAxis = horizontal ? this.first : this.second;
            return categoryAxis is CategoricalAxisModel && valueAxis is NumericalAxisModel;
        }
    }

    /// <summary>
    /// A series plotted against a first (horizontal) and a second (vertical) axis.
    /// </summary>
    internal interface ISeriesModelWithAxes
    {
        AxisModel FirstAxis { get; }

        AxisModel SecondAxis { get; }

        SeriesAxes Axes { get; }

        /// <summary>
        /// The values of the points that the axis of the type shows.
        /// </summary>
        IEnumerable<object> GetAxisValues(AxisType type);
    }

    /// <summary>
    /// The place of a value along an axis of a plot rectangle.
    /// </summary>
    internal static class CartesianPlot
    {
        /// <summary>
        /// The place of the value along the axis (0 the start, 1 the end), turned round for an inverse axis.
        /// </summary>
        internal static double GetPosition(AxisModel axis, object value)
        {
            double position = axis.GetNormalizedPosition(value);
            return axis.isInverse ? 1 - position : position;
        }

        /// <summary>
        /// The X of a place along a horizontal axis, or the Y along a vertical one (upwards from the bottom).
        /// </summary>
        internal static double ToPhysical(RadRect plot, double position, bool horizontalAxis)
        {
            return horizontalAxis ? plot.X + position * plot.Width : plot.Bottom - position * plot.Height;
        }

        /// <summary>
        /// The values of categorical points that the axis shows: their categories on a categorical axis, else the
        /// values of those that have one.
        /// </summary>
        internal static IEnumerable<object> GetCategoricalAxisValues(AxisModel axis, IEnumerable<CategoricalDataPoint> points)
        {
            bool categorical = axis is CategoricalAxisModel;
            foreach (CategoricalDataPoint point in points)
            {
                if (categorical)
                {
                    yield return point.Category;
                }
                else if (!point.isEmpty)
                {
                    yield return point.Value.Value;
                }
            }
        }

        /// <summary>
        /// Places each categorical point that has a value at its category and value (arrange gives it its slot); a
        /// point whose value lies outside the value range is out of the plot range. Nothing unless the series has one
        /// axis of each kind.
        /// </summary>
        internal static void ArrangeCategorical(SeriesAxes axes, IEnumerable<CategoricalDataPoint> points, RadRect rect, Action<CategoricalDataPoint, RadRect, double, double, bool> arrange)
        {
            AxisModel categoryAxis;
            AxisModel valueAxis;
            bool horizontal;
            if (!axes.GetCategoricalAxes(out categoryAxis, out valueAxis, out horizontal))
            {
                return;
            }

            foreach (CategoricalDataPoint point in points)
            {
                if (point.isEmpty)
                {
                    continue;
                }

                double categoryPosition = GetPosition(categoryAxis, point.Category);
                double valuePosition = GetPosition(valueAxis, point.Value.Value);
                point.isInPlotRange = !double.IsNaN(categoryPosition) && valuePosition >= 0 && valuePosition <= 1;
                arrange(point, rect, categoryPosition, valuePosition, horizontal);
            }
        }

        /// <summary>
        /// The X (first axis) or Y (second axis) values of the scatter points that have them.
        /// </summary>
        internal static IEnumerable<object> GetScatterAxisValues(AxisType type, IEnumerable<ScatterDataPoint> points)
        {
            foreach (ScatterDataPoint point in points)
            {
                if (!point.isEmpty)
                {
                    yield return type == AxisType.First ? point.XValue.Value : point.YValue.Value;
                }
            }
        }

        /// <summary>
        /// Places each scatter point at its X along the first axis and its Y up the second (slot gives its slot from
        /// that place); nothing unless both axes are numerical.
        /// </summary>
        internal static void ArrangeScatter(SeriesAxes axes, IEnumerable<ScatterDataPoint> points, RadRect rect, Func<ScatterDataPoint, double, double, RadRect> slot)
        {
            if (!(axes.first is NumericalAxisModel) || !(axes.second is NumericalAxisModel))
            {
                return;
            }

            foreach (ScatterDataPoint point in points)
            {
                if (point.isEmpty)
                {
                    continue;
                }

                double x = GetPosition(axes.first, point.XValue.Value);
                double y = GetPosition(axes.second, point.YValue.Value);
                point.isInPlotRange = x >= 0 && x <= 1 && y >= 0 && y <= 1;
                point.Arrange(slot(point, ToPhysical(rect, x, true), ToPhysical(rect, y, false)), false);
            }
        }
    }

    /// <summary>
    /// Base of the series plotted against the two axes of a cartesian chart.
    /// </summary>
    public abstract class CartesianSeriesModel<T> : ChartSeriesModel<T>, ISeriesModelWithAxes where T : DataPoint
    {
        internal readonly SeriesAxes axes = new SeriesAxes();

        AxisModel ISeriesModelWithAxes.FirstAxis
        {
            get { return this.axes.first; }
        }

        AxisModel ISeriesModelWithAxes.SecondAxis
        {
            get { return this.axes.second; }
        }

        SeriesAxes ISeriesModelWithAxes.Axes
        {
            get { return this.axes; }
        }

        IEnumerable<object> ISeriesModelWithAxes.GetAxisValues(AxisType type)
        {
            return this.GetAxisValues(type);
        }

        /// <summary>
        /// The values of the points that the axis of the type shows.
        /// </summary>
        internal abstract IEnumerable<object> GetAxisValues(AxisType type);
    }

    /// <summary>
    /// A series of points with a category and a value: the categories lie along the categorical axis, each in a
    /// slot of its own, the values along the numerical axis.
    /// </summary>
    public class CategoricalSeriesModel : CartesianSeriesModel<CategoricalDataPoint>
    {
        public CategoricalSeriesModel()
        {
            this.OriginValue = double.NaN;
        }

        /// <summary>
        /// How series of the same kind share a category's slot.
        /// </summary>
        public ChartSeriesCombineMode CombineMode { get; set; }

        /// <summary>
        /// The key of the stack group of the series.
        /// </summary>
        public object StackGroupKey { get; set; }

        /// <summary>
        /// The value from which bars grow; NaN for zero, or the nearest end of the value range when zero lies outside it.
        /// </summary>
        public double OriginValue { get; set; }

        internal override IEnumerable<object> GetAxisValues(AxisType type)
        {
            return CartesianPlot.GetCategoricalAxisValues(type == AxisType.First ? this.axes.first : this.axes.second, this.DataPoints);
        }

        /// <summary>
        /// Each point gets the place of its category (the middle of the category's slot) and of its value; a point
        /// whose value lies outside the value range is out of the plot range.
        /// </summary>
        internal override void ArrangeDataPoints(RadRect rect)
        {
            CartesianPlot.ArrangeCategorical(this.axes, this.DataPoints, rect, this.ArrangePoint);
        }

        /// <summary>
        /// The slot of a point: the place itself (no size).
        /// </summary>
        internal virtual void ArrangePoint(CategoricalDataPoint point, RadRect rect, double categoryPosition, double valuePosition, bool horizontal)
        {
            double category = CartesianPlot.ToPhysical(rect, categoryPosition, !horizontal);
            double value = CartesianPlot.ToPhysical(rect, valuePosition, horizontal);
            point.Arrange(horizontal ? new RadRect(value, category, 0, 0) : new RadRect(category, value, 0, 0), false);
        }

        internal bool GetAxes(out AxisModel categoryAxis, out AxisModel valueAxis, out bool horizontal)
        {
            return this.axes.GetCategoricalAxes(out categoryAxis, out valueAxis, out horizontal);
        }
    }

    /// <summary>
    /// A point with a low and a high value against a category: a band or a bar from the low to the high.
    /// </summary>
    public class RangeDataPoint : CategoricalDataPointBase
    {
        internal static readonly int HighPropertyKey = PropertyKeys.Register(typeof(RangeDataPoint), "High", ChartAreaInvalidateFlags.All);
        internal static readonly int LowPropertyKey = PropertyKeys.Register(typeof(RangeDataPoint), "Low", ChartAreaInvalidateFlags.All);

        private double? high;
        private double? low;

        public RangeDataPoint()
        {
            this.isEmpty = true;
        }

        public double? High
        {
            get { return this.high; }
            set { this.SetValue(HighPropertyKey, value); }
        }

        public double? Low
        {
            get { return this.low; }
            set { this.SetValue(LowPropertyKey, value); }
        }

        internal override void OnPropertyChanged(RadPropertyEventArgs e)
        {
            if (e.Key == HighPropertyKey)
            {
                this.high = (double?)e.NewValue;
            }
            else if (e.Key == LowPropertyKey)
            {
                this.low = (double?)e.NewValue;
            }

            this.isEmpty = CheckIsEmpty(this.high) || CheckIsEmpty(this.low);
            base.OnPropertyChanged(e);
        }
    }

    /// <summary>
    /// A series of range points: each spans its low to its high value in the middle of its category's slot.
    /// </summary>
    public class RangeSeriesBaseModel : CartesianSeriesModel<RangeDataPoint>
    {
        internal override IEnumerable<object> GetAxisValues(AxisType type)
        {
            AxisModel axis = type == AxisType.First ? this.axes.first : this.axes.second;
            bool categorical = axis is CategoricalAxisModel;
            foreach (RangeDataPoint point in this.DataPoints)
            {
                if (categorical)
                {
                    yield return point.Category;
                }
                else if (!point.isEmpty)
                {
                    yield return point.Low.Value;
                    yield return point.High.Value;
                }
            }
        }

        internal override void ArrangeDataPoints(RadRect rect)
        {
            AxisModel categoryAxis;
            AxisModel valueAxis;
            bool horizontal;
            if (!this.axes.GetCategoricalAxes(out categoryAxis, out valueAxis, out horizontal))
            {
                return;
            }

            foreach (RangeDataPoint point in this.DataPoints)
            {
                if (point.isEmpty)
                {
                    continue;
                }

                double categoryPosition = CartesianPlot.GetPosition(categoryAxis, point.Category);
                double low = CartesianPlot.ToPhysical(rect, CartesianPlot.GetPosition(valueAxis, point.Low.Value), horizontal);
                double high = CartesianPlot.ToPhysical(rect, CartesianPlot.GetPosition(valueAxis, point.High.Value), horizontal);
                point.isInPlotRange = !double.IsNaN(categoryPosition);

                double start;
                double length;
                this.GetCategoryExtent(rect, categoryPosition, horizontal, (CategoricalAxisModel)categoryAxis, out start, out length);
                point.Arrange(horizontal
                    ? new RadRect(Math.Min(low, high), start, Math.Abs(high - low), length)
                    : new RadRect(start, Math.Min(low, high), length, Math.Abs(high - low)), false);
            }
        }

        /// <summary>
        /// Where a point starts across its category and how wide it is: a line through the slot's middle.
        /// </summary>
        internal virtual void GetCategoryExtent(RadRect rect, double categoryPosition, bool horizontal, CategoricalAxisModel categoryAxis, out double start, out double length)
        {
            start = CartesianPlot.ToPhysical(rect, categoryPosition, !horizontal);
            length = 0;
        }
    }

    /// <summary>
    /// Range points drawn as bars across the part of the category's slot that bars take.
    /// </summary>
    public class RangeBarSeriesModel : RangeSeriesBaseModel
    {
        public ChartSeriesCombineMode CombineMode { get; set; }

        internal override void GetCategoryExtent(RadRect rect, double categoryPosition, bool horizontal, CategoricalAxisModel categoryAxis, out double start, out double length)
        {
            double slotLength = (horizontal ? rect.Height : rect.Width) / Math.Max(1, categoryAxis.categories.Count);
            length = slotLength * BarSeriesModel.BarsWidthFactor;
            start = CartesianPlot.ToPhysical(rect, categoryPosition, !horizontal) - length / 2;
        }
    }

    /// <summary>
    /// A series of financial points: each spans its low to its high across the bar part of its category's slot;
    /// its open and close lie at distances from the top of its slot.
    /// </summary>
    public class OhlcSeriesModel : CartesianSeriesModel<OhlcDataPoint>
    {
        internal override IEnumerable<object> GetAxisValues(AxisType type)
        {
            AxisModel axis = type == AxisType.First ? this.axes.first : this.axes.second;
            bool categorical = axis is CategoricalAxisModel;
            foreach (OhlcDataPoint point in this.DataPoints)
            {
                if (categorical)
                {
                    yield return point.Category;
                }
                else
                {
                    yield return point.Low;
                    yield return point.High;
                }
            }
        }

        internal override void ArrangeDataPoints(RadRect rect)
        {
            AxisModel categoryAxis;
            AxisModel valueAxis;
            bool horizontal;
            if (!this.axes.GetCategoricalAxes(out categoryAxis, out valueAxis, out horizontal) || horizontal)
            {
                return;
            }

            double slotLength = rect.Width / Math.Max(1, ((CategoricalAxisModel)categoryAxis).categories.Count);
            double width = slotLength * BarSeriesModel.BarsWidthFactor;
            foreach (OhlcDataPoint point in this.DataPoints)
            {
                double categoryPosition = CartesianPlot.GetPosition(categoryAxis, point.Category);
                double high = CartesianPlot.ToPhysical(rect, CartesianPlot.GetPosition(valueAxis, point.High), false);
                double low = CartesianPlot.ToPhysical(rect, CartesianPlot.GetPosition(valueAxis, point.Low), false);
                double top = Math.Min(high, low);
                point.isInPlotRange = !double.IsNaN(categoryPosition);
                point.Arrange(new RadRect(CartesianPlot.ToPhysical(rect, categoryPosition, true) - width / 2, top, width, Math.Abs(low - high)), false);
                point.numericalPlot = new NumericalAxisOhlcPlotInfo
                {
                    PhysicalOpen = CartesianPlot.ToPhysical(rect, CartesianPlot.GetPosition(valueAxis, point.Open), false) - top,
                    PhysicalClose = CartesianPlot.ToPhysical(rect, CartesianPlot.GetPosition(valueAxis, point.Close), false) - top
                };
            }
        }
    }

    /// <summary>
    /// A categorical series drawn as a line or an area through its points.
    /// </summary>
    public class CategoricalStrokedSeriesModel : CategoricalSeriesModel
    {
    }

    /// <summary>
    /// A categorical series drawn as a mark at each point.
    /// </summary>
    public class PointSeriesModel : CategoricalSeriesModel
    {
    }

    /// <summary>
    /// A categorical series drawn as bars: each grows from the origin to its value, within its category's slot
    /// (shared with the other clustered bar series of the plot area).
    /// </summary>
    public class BarSeriesModel : CategoricalSeriesModel
    {
        /// <summary>
        /// The part of a category's slot that its bars take.
        /// </summary>
        internal const double BarsWidthFactor = 0.8;

        internal override void ArrangePoint(CategoricalDataPoint point, RadRect rect, double categoryPosition, double valuePosition, bool horizontal)
        {
            AxisModel categoryAxis;
            AxisModel valueAxis;
            this.GetAxes(out categoryAxis, out valueAxis, out horizontal);

            int categoryCount = Math.Max(1, ((CategoricalAxisModel)categoryAxis).categories.Count);
            double slotLength = (horizontal ? rect.Height : rect.Width) / categoryCount;

            int clusterIndex;
            int clusterCount;
            this.GetCluster(out clusterIndex, out clusterCount);
            double barLength = slotLength * BarsWidthFactor / clusterCount;
            double slotStart = CartesianPlot.ToPhysical(rect, categoryPosition, !horizontal) + (horizontal ? 1 : -1) * slotLength * BarsWidthFactor / 2;
            double barStart = horizontal ? slotStart - (clusterIndex + 1) * barLength : slotStart + clusterIndex * barLength;

            double value = CartesianPlot.ToPhysical(rect, valuePosition, horizontal);
            double origin = CartesianPlot.ToPhysical(rect, this.GetOriginPosition((NumericalAxisModel)valueAxis), horizontal);
            RadRect slot = horizontal
                ? new RadRect(Math.Min(origin, value), barStart, Math.Abs(value - origin), barLength)
                : new RadRect(barStart, Math.Min(origin, value), barLength, Math.Abs(value - origin));
            point.Arrange(slot, false);
        }

        /// <summary>
        /// The place of the origin along the value axis, kept within the axis.
        /// </summary>
        private double GetOriginPosition(NumericalAxisModel valueAxis)
        {
            double origin = double.IsNaN(this.OriginValue) ? 0 : this.OriginValue;
            double position = CartesianPlot.GetPosition(valueAxis, origin);
            return Math.Max(0, Math.Min(1, position));
        }

        /// <summary>
        /// The place of the series among the visible clustered bar series of its plot area, and their count.
        /// </summary>
        private void GetCluster(out int index, out int count)
        {
            index = 0;
            count = 1;
            ChartPlotAreaModel plotArea = this.parent as ChartPlotAreaModel;
            if (plotArea == null || this.CombineMode != ChartSeriesCombineMode.Cluster)
            {
                return;
            }

            count = 0;
            foreach (ChartSeriesModel series in plotArea.series)
            {
                BarSeriesModel bars = series as BarSeriesModel;
                if (bars != null && bars.IsVisible && bars.CombineMode == ChartSeriesCombineMode.Cluster)
                {
                    if (bars == this)
                    {
                        index = count;
                    }

                    count++;
                }
            }
        }
    }

    /// <summary>
    /// A series of points with an X and a Y value, plotted against two numerical axes.
    /// </summary>
    public class ScatterSeriesModel : CartesianSeriesModel<ScatterDataPoint>
    {
        internal override IEnumerable<object> GetAxisValues(AxisType type)
        {
            return CartesianPlot.GetScatterAxisValues(type, this.DataPoints);
        }

        /// <summary>
        /// Each point gets the place of its X along the first axis and of its Y up the second.
        /// </summary>
        internal override void ArrangeDataPoints(RadRect rect)
        {
            CartesianPlot.ArrangeScatter(this.axes, this.DataPoints, rect, (point, x, y) => new RadRect(x, y, 0, 0));
        }
    }
}
