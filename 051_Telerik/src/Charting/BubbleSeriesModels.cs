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
    public class BubbleSeriesModel : CartesianSeriesModel<BubbleDataPoint>
    {
        /// <summary>
        /// Turns the bubble sizes of the points into the sizes of their bubbles.
        /// </summary>
        public ChartBubbleSizeSelector BubbleSizeSelector { get; set; }

        internal override IEnumerable<object> GetAxisValues(AxisType type)
        {
            return CartesianPlot.GetCategoricalAxisValues(type == AxisType.First ? this.axes.first : this.axes.second, this.DataPoints);
        }

        internal override void ArrangeDataPoints(RadRect rect)
        {
            CartesianPlot.ArrangeCategorical(this.axes, this.DataPoints, rect, (point, plot, categoryPosition, valuePosition, horizontal) =>
            {
                double category = CartesianPlot.ToPhysical(plot, categoryPosition, !horizontal);
                double value = CartesianPlot.ToPhysical(plot, valuePosition, horizontal);
                BubbleDataPoint bubble = (BubbleDataPoint)point;
                point.Arrange(horizontal ? BubblePlot.GetBubbleSlot(this.BubbleSizeSelector, bubble, value, category) : BubblePlot.GetBubbleSlot(this.BubbleSizeSelector, bubble, category, value), false);
            });
        }
    }

    /// <summary>
    /// A scatter series of bubbles: each point stands at its X and Y, its bubble sized by its bubble size.
    /// </summary>
    public class ScatterBubbleSeriesModel : CartesianSeriesModel<ScatterBubbleDataPoint>
    {
        /// <summary>
        /// Turns the bubble sizes of the points into the sizes of their bubbles.
        /// </summary>
        public ChartBubbleSizeSelector BubbleSizeSelector { get; set; }

        internal override IEnumerable<object> GetAxisValues(AxisType type)
        {
            return CartesianPlot.GetScatterAxisValues(type, this.DataPoints);
        }

        internal override void ArrangeDataPoints(RadRect rect)
        {
            CartesianPlot.ArrangeScatter(this.axes, this.DataPoints, rect, (point, x, y) => BubblePlot.GetBubbleSlot(this.BubbleSizeSelector, (ScatterBubbleDataPoint)point, x, y));
        }
    }
}
