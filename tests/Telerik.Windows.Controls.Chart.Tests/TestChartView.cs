using Telerik.Charting;

namespace Telerik.Windows.Controls.Chart.Tests
{
    /// <summary>
    /// The chart control as the chart's model sees it: a viewport, zoomed and panned as given.
    /// </summary>
    internal class TestChartView : IChartView
    {
        private readonly StackedAreaSeriesContext stackedContext = new StackedAreaSeriesContext();

        public TestChartView(double width, double height)
        {
            this.ViewportWidth = width;
            this.ViewportHeight = height;
            this.ZoomWidth = 1;
            this.ZoomHeight = 1;
        }

        public double ZoomWidth { get; set; }

        public double ZoomHeight { get; set; }

        public double PanOffsetX { get; set; }

        public double PanOffsetY { get; set; }

        public ValueRange<decimal> HorizontalZoomRange { get { return new ValueRange<decimal>(0, 1); } }

        public ValueRange<decimal> VerticalZoomRange { get { return new ValueRange<decimal>(0, 1); } }

        public double ViewportWidth { get; private set; }

        public double ViewportHeight { get; private set; }

        public StackedAreaSeriesContext GetStackedAreaSeriesContext()
        {
            return this.stackedContext;
        }
    }
}
