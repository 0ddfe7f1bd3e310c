using System.Collections.Generic;

namespace Telerik.Charting
{
    /// <summary>
    /// Turns the bubble size of a point into the size of its bubble on the plot: the bubble size is the diameter, a
    /// point without one gets no bubble. Derived selectors scale the sizes their own way.
    /// </summary>
    public class ChartBubbleSizeSelector
    {
        /// <summary>
        /// The size of the bubble of the point.
        /// </summary>
        public virtual RadSize SelectBubbleSize(IBubbleDataPoint dataPoint)
        {
            double diameter = dataPoint.BubbleSize.HasValue && dataPoint.BubbleSize.Value > 0 ? dataPoint.BubbleSize.Value : 0;
            return new RadSize(diameter, diameter);
        }
    }

    /// <summary>
    /// Places a bubble: its size from the selector of the series (the default selector when none is set), centred on
    /// the place of its point.
    /// </summary>
    internal static class BubblePlot
    {
        internal static readonly ChartBubbleSizeSelector DefaultSelector = new ChartBubbleSizeSelector();

        internal static RadRect GetBubbleSlot(ChartBubbleSizeSelector selector, IBubbleDataPoint point, double x, double y)
        {
            RadSize size = (selector ?? DefaultSelector).SelectBubbleSize(point);
            return new RadRect(x - size.Width / 2, y - size.Height / 2, size.Width, size.Height);
        }
    }

    /// <summary>
    /// A categorical series of bubbles: each point stands at its category and value, its bubble sized by its bubble size.
    /// </summary>
    public class BubbleSeriesModel : ChartSeriesModel<BubbleDataPoint>, ISeriesModelWithAxes
    {
        private readonly SeriesAxes axes = new SeriesAxes();

        /// <summary>
        /// Turns the bubble sizes of the points into the sizes of their bubbles.
        /// </summary>
        public ChartBubbleSizeSelector BubbleSizeSelector { get; set; }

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
            AxisModel axis = type == AxisType.First ? this.axes.first : this.axes.second;
            bool categorical = axis is CategoricalAxisModel;
            foreach (BubbleDataPoint point in this.DataPoints)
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

        internal override void ArrangeDataPoints(RadRect rect)
        {
            AxisModel categoryAxis;
            AxisModel valueAxis;
            bool horizontal;
            if (!this.axes.GetCategoricalAxes(out categoryAxis, out valueAxis, out horizontal))
            {
                return;
            }

            foreach (BubbleDataPoint point in this.DataPoints)
            {
                if (point.isEmpty)
                {
                    continue;
                }

                double categoryPosition = CartesianPlot.GetPosition(categoryAxis, point.Category);
                double valuePosition = CartesianPlot.GetPosition(valueAxis, point.Value.Value);
                point.isInPlotRange = !double.IsNaN(categoryPosition) && valuePosition >= 0 && valuePosition <= 1;
                double category = CartesianPlot.ToPhysical(rect, categoryPosition, !horizontal);
                double value = CartesianPlot.ToPhysical(rect, valuePosition, horizontal);
                point.Arrange(horizontal ? BubblePlot.GetBubbleSlot(this.BubbleSizeSelector, point, value, category) : BubblePlot.GetBubbleSlot(this.BubbleSizeSelector, point, category, value), false);
            }
        }
    }

    /// <summary>
    /// A scatter series of bubbles: each point stands at its X and Y, its bubble sized by its bubble size.
    /// </summary>
    public class ScatterBubbleSeriesModel : ChartSeriesModel<ScatterBubbleDataPoint>, ISeriesModelWithAxes
    {
        private readonly SeriesAxes axes = new SeriesAxes();

        /// <summary>
        /// Turns the bubble sizes of the points into the sizes of their bubbles.
        /// </summary>
        public ChartBubbleSizeSelector BubbleSizeSelector { get; set; }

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
            foreach (ScatterBubbleDataPoint point in this.DataPoints)
            {
                if (!point.isEmpty)
                {
                    yield return type == AxisType.First ? point.XValue.Value : point.YValue.Value;
                }
            }
        }

        internal override void ArrangeDataPoints(RadRect rect)
        {
            if (!(this.axes.first is NumericalAxisModel) || !(this.axes.second is NumericalAxisModel))
            {
                return;
            }

            foreach (ScatterBubbleDataPoint point in this.DataPoints)
            {
                if (point.isEmpty)
                {
                    continue;
                }

                double x = CartesianPlot.GetPosition(this.axes.first, point.XValue.Value);
                double y = CartesianPlot.GetPosition(this.axes.second, point.YValue.Value);
                point.isInPlotRange = x >= 0 && x <= 1 && y >= 0 && y <= 1;
                point.Arrange(BubblePlot.GetBubbleSlot(this.BubbleSizeSelector, point, CartesianPlot.ToPhysical(rect, x, true), CartesianPlot.ToPhysical(rect, y, false)), false);
            }
        }
    }
}
