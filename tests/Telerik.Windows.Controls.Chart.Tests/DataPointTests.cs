using Telerik.Charting;
using Xunit;

namespace Telerik.Windows.Controls.Chart.Tests
{
    public class DataPointTests
    {
        [Fact]
        public void FunnelPointsCompareTheirValueWithTheFirstPointOfTheirSeries()
        {
            var series = new FunnelSeriesModel(false);
            series.DataPoints.Add(new FunnelDataPoint { Value = 120 });
            series.DataPoints.Add(new FunnelDataPoint { Value = 30 });

            Assert.Equal(0.25, series.DataPoints[1].ValueToFirstRatio);
            Assert.True(double.IsNaN(new FunnelDataPoint { Value = 30 }.ValueToFirstRatio));
        }

        [Fact]
        public void ABubbleIsEmptyWhenItsValueOrItsSizeIsMissing()
        {
            var bubble = new BubbleDataPoint { Value = 3 };
            Assert.True(bubble.isEmpty);

            bubble.BubbleSize = 2;
            Assert.False(bubble.isEmpty);
            Assert.Equal(2d, bubble.Label);
        }

        [Fact]
        public void AScatterBubbleIsEmptyWhenItsYValueOrItsSizeIsMissing()
        {
            Assert.True(new ScatterBubbleDataPoint { XValue = 1, YValue = 3 }.isEmpty);
            Assert.True(new ScatterBubbleDataPoint { XValue = 1, BubbleSize = 2 }.isEmpty);
            Assert.False(new ScatterBubbleDataPoint { XValue = 1, YValue = 3, BubbleSize = 2 }.isEmpty);
        }
    }
}
