using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Telerik.Charting
{
    /// <summary>
    /// The direction in which the points of a series are plotted.
    /// </summary>
    public enum AxisPlotDirection
    {
        Vertical,
        Horizontal
    }

    /// <summary>
    /// How the series of one kind share the place of a category.
    /// </summary>
    public enum ChartSeriesCombineMode
    {
        None,
        Cluster
    }

    /// <summary>
    /// The axis of a cartesian chart: the first (horizontal) or the second (vertical).
    /// </summary>
    public enum AxisType
    {
        First,
        Second
    }

    /// <summary>
    /// The series control as the chart model sees it.
    /// </summary>
    internal interface IChartSeries : IChartElementPresenter
    {
        bool IsVisible { get; }

        void OnDataPointIsSelectedChanged(DataPoint point);
    }

    /// <summary>
    /// The points of the stacked areas laid out so far in one layout pass; each pass starts empty.
    /// </summary>
    internal class StackedAreaSeriesContext
    {
        internal readonly List<DataPoint> previousStackedArea = new List<DataPoint>();

        internal void Clear()
        {
            this.previousStackedArea.Clear();
        }
    }

    /// <summary>
    /// The plot area of a chart: its series and the number of their points that are shown.
    /// </summary>
    public class ChartPlotAreaModel : ChartElement
    {
        internal readonly ElementCollection<ChartSeriesModel> series;
        internal int dataPointCount;

        internal ChartPlotAreaModel()
        {
            this.series = new ElementCollection<ChartSeriesModel>(this);
        }

        /// <summary>
        /// Counts the points of the visible series.
        /// </summary>
        internal void UpdateDataPointCount()
        {
            int count = 0;
            foreach (ChartSeriesModel model in this.series)
            {
                if (model.IsVisible)
                {
                    count += model.DataPointsInternal.Count;
                }
            }

            this.dataPointCount = count;
        }
    }

    /// <summary>
    /// The model of the chart's area: the view that shows it and its plot area with the series.
    /// </summary>
    public class ChartAreaModel : ChartElement
    {
        internal IChartView view;
        internal readonly ChartPlotAreaModel plotArea;

        private bool isTreeLoaded;

        public ChartAreaModel()
        {
            this.plotArea = new ChartPlotAreaModel();
            this.plotArea.parent = this;
        }

        /// <summary>
        /// The series of the plot area, in the order of the chart's series.
        /// </summary>
        public ElementCollection<ChartSeriesModel> Series
        {
            get
            {
                return this.plotArea.series;
            }
        }

        /// <summary>
        /// True once the area knows the view it is laid out for.
        /// </summary>
        public bool IsTreeLoaded
        {
            get
            {
                return this.isTreeLoaded;
            }
        }

        internal void LoadElementTree(IChartView view)
        {
            this.view = view;
            this.isTreeLoaded = true;
            this.Invalidate(ChartAreaInvalidateFlags.All);
        }

        /// <summary>
        /// Why the area cannot be laid out (keys of localized messages); none for a plain area.
        /// </summary>
        internal IEnumerable<string> GetNotLoadedReasons()
        {
            yield break;
        }

        /// <summary>
        /// Lays the area out over the view's viewport: the plot area fills it, each visible series gets the plot area.
        /// </summary>
        internal void Arrange()
        {
            if (!this.isTreeLoaded)
            {
                return;
            }

            this.UpdateAxes();

            RadRect rect = this.Arrange(new RadRect(0, 0, this.view.ViewportWidth, this.view.ViewportHeight), true);
            RadRect plotRect = this.plotArea.Arrange(rect, true);
            RadRect pointsRect = this.GetDataPointsRect(plotRect);
            foreach (ChartSeriesModel model in this.plotArea.series)
            {
                if (model.IsVisible)
                {
                    model.Arrange(plotRect, true);
                    model.ArrangeDataPoints(pointsRect);
                }
            }

            this.plotArea.UpdateDataPointCount();
        }

        /// <summary>
        /// Takes the values of the series into the axes, before the layout; a plain area has no axes.
        /// </summary>
        internal virtual void UpdateAxes()
        {
        }

        /// <summary>
        /// The rectangle over which the series lay out their points: the plot area.
        /// </summary>
        internal virtual RadRect GetDataPointsRect(RadRect plotRect)
        {
            return plotRect;
        }

        /// <summary>
        /// A change of series (points added, removed or hidden) updates the count of shown points.
        /// </summary>
        internal void Invalidate(ChartAreaInvalidateFlags flags)
        {
            if ((flags & ChartAreaInvalidateFlags.InvalidateSeries) == ChartAreaInvalidateFlags.InvalidateSeries)
            {
                this.plotArea.UpdateDataPointCount();
            }
        }

        internal void OnZoomChanged()
        {
            this.Invalidate(ChartAreaInvalidateFlags.All);
        }

        internal void OnPanOffsetChanged()
        {
            this.Invalidate(ChartAreaInvalidateFlags.InvalidateAxes);
        }
    }
    /// <summary>
    /// The values of a place in a cartesian chart: the value on the first (horizontal) axis and on the second
    /// (vertical) axis.
    /// </summary>
    public class DataTuple
    {
        public DataTuple(object firstValue, object secondValue)
        {
            this.FirstValue = firstValue;
            this.SecondValue = secondValue;
        }

        public object FirstValue { get; set; }

        public object SecondValue { get; set; }
    }

    /// <summary>
    /// A data point near a place of the chart: the point and its distance from the place.
    /// </summary>
    public partial class DataPointInfo
    {
        internal DataPointInfo(DataPoint dataPoint, double distanceToTouchLocation)
        {
            this.DataPoint = dataPoint;
            this.DistanceToTouchLocation = distanceToTouchLocation;
        }

        public DataPoint DataPoint { get; private set; }

        public double DistanceToTouchLocation { get; private set; }
    }

    /// <summary>
    /// The area of a cartesian chart: converts between places of its plot area and the values of its axes.
    /// </summary>
    internal class CartesianChartAreaModel : ChartAreaModel
    {
        /// <summary>
        /// The chart's own first (horizontal) and second (vertical) axes; series without axes of their own use them.
        /// </summary>
        internal AxisModel primaryFirstAxis;
        internal AxisModel primarySecondAxis;

        /// <summary>
        /// Each series takes its axes (its own, else the chart's); each axis takes the range of the values, or the
        /// categories, of the points plotted on it; the series learn whether their points are plotted up (a
        /// category axis across) or across (a category axis upwards).
        /// </summary>
        internal override void UpdateAxes()
        {
            Dictionary<AxisModel, List<object>> axisValues = new Dictionary<AxisModel, List<object>>();
            foreach (ChartSeriesModel series in this.Series)
            {
                ISeriesModelWithAxes cartesian = series as ISeriesModelWithAxes;
                if (cartesian == null || !series.IsVisible)
                {
                    continue;
                }

                SeriesAxes axes = cartesian.Axes;
                axes.first = axes.ownFirst ?? this.primaryFirstAxis;
                axes.second = axes.ownSecond ?? this.primarySecondAxis;
                if (axes.first == null || axes.second == null)
                {
                    continue;
                }

                bool horizontal = axes.second is CategoricalAxisModel;
                series.SetValue(AxisModel.PlotDirectionPropertyKey, horizontal ? AxisPlotDirection.Horizontal : AxisPlotDirection.Vertical);
                AddValues(axisValues, axes.first, cartesian.GetAxisValues(AxisType.First));
                AddValues(axisValues, axes.second, cartesian.GetAxisValues(AxisType.Second));
            }

            foreach (KeyValuePair<AxisModel, List<object>> pair in axisValues)
            {
                CategoricalAxisModel categoricalAxis = pair.Key as CategoricalAxisModel;
                NumericalAxisModel numericalAxis = pair.Key as NumericalAxisModel;
                if (categoricalAxis != null)
                {
                    categoricalAxis.Update(pair.Value);
                }
                else if (numericalAxis != null)
                {
                    List<double> numbers = new List<double>();
                    foreach (object value in pair.Value)
                    {
                        double number;
                        if (NumericConverter.TryConvertToDouble(value, out number))
                        {
                            numbers.Add(number);
                        }
                    }

                    if (numbers.Count > 0)
                    {
                        numericalAxis.Update(numbers.Min(), numbers.Max());
                    }
                }
            }
        }

        internal override RadRect GetDataPointsRect(RadRect plotRect)
        {
            return this.GetZoomedPlotRect(this.view);
        }

        /// <summary>
        /// The second (vertical) axes that series of the area are plotted against: the chart's and their own.
        /// </summary>
        internal IEnumerable<AxisModel> SecondAxes
        {
            get
            {
                List<AxisModel> axes = new List<AxisModel>();
                if (this.primarySecondAxis != null)
                {
                    axes.Add(this.primarySecondAxis);
                }

                foreach (ChartSeriesModel series in this.Series)
                {
                    ISeriesModelWithAxes cartesian = series as ISeriesModelWithAxes;
                    AxisModel axis = cartesian == null ? null : cartesian.Axes.ownSecond;
                    if (axis != null && !axes.Contains(axis))
                    {
                        axes.Add(axis);
                    }
                }

                return axes;
            }
        }

        private static void AddValues(Dictionary<AxisModel, List<object>> axisValues, AxisModel axis, IEnumerable<object> values)
        {
            List<object> valuesOfAxis;
            if (!axisValues.TryGetValue(axis, out valuesOfAxis))
            {
                valuesOfAxis = new List<object>();
                axisValues.Add(axis, valuesOfAxis);
            }

            valuesOfAxis.AddRange(values);
        }

        /// <summary>
        /// The values of the axes at a place of the plot area: the first axis read across, the second upwards, over
        /// the zoomed and panned extent of the plot area; a missing axis gives no value.
        /// </summary>
        internal DataTuple ConvertPointToData(RadPoint point, AxisModel firstAxis, AxisModel secondAxis)
        {
            RadRect plot = this.GetZoomedPlotRect(this.view);
            object first = firstAxis == null || plot.Width == 0 ? null : firstAxis.GetValueAt((point.X - plot.X) / plot.Width);
            object second = secondAxis == null || plot.Height == 0 ? null : secondAxis.GetValueAt((plot.Bottom - point.Y) / plot.Height);
            return new DataTuple(first, second);
        }

        /// <summary>
        /// The place of the plot area that the values of the axes stand for; NaN where an axis is missing or does not
        /// hold the value.
        /// </summary>
        internal Point ConvertDataToPoint(IChartView view, DataTuple dataTuple, AxisModel firstAxis, AxisModel secondAxis)
        {
            RadRect plot = this.GetZoomedPlotRect(view);
            double x = firstAxis == null ? double.NaN : plot.X + firstAxis.GetNormalizedPosition(dataTuple.FirstValue) * plot.Width;
            double y = secondAxis == null ? double.NaN : plot.Bottom - secondAxis.GetNormalizedPosition(dataTuple.SecondValue) * plot.Height;
            return new Point(x, y);
        }

        /// <summary>
        /// The plot area as wide and high as the zoom makes it, moved by the pan offset.
        /// </summary>
        internal RadRect GetZoomedPlotRect(IChartView view)
        {
            RadRect plot = this.plotArea.layoutSlot;
            if (view == null)
            {
                return plot;
            }

            return new RadRect(plot.X + view.PanOffsetX, plot.Y + view.PanOffsetY, plot.Width * view.ZoomWidth, plot.Height * view.ZoomHeight);
        }
    }
}
