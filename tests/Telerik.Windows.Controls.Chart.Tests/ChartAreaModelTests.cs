using Telerik.Charting;
using Xunit;

namespace Telerik.Windows.Controls.Chart.Tests
{
    public class ChartAreaModelTests
    {
        private static FunnelSeriesModel Series(params double[] values)
        {
            var series = new FunnelSeriesModel(false);
            foreach (double value in values)
            {
                series.DataPoints.Add(new FunnelDataPoint { Value = value });
            }

            return series;
        }

        [Fact]
        public void TheAreaLaysItsVisibleSeriesOverTheViewportAndCountsTheirPoints()
        {
            var area = new ChartAreaModel();
            FunnelSeriesModel first = Series(1, 2);
            FunnelSeriesModel hidden = Series(3);
            hidden.IsVisible = false;
            area.Series.Add(first);
            area.Series.Add(hidden);

            area.Arrange();
            Assert.False(area.IsTreeLoaded);
            Assert.Equal(0, area.plotArea.dataPointCount);

            area.LoadElementTree(new TestChartView(200, 100));
            area.Arrange();

            Assert.Equal(new RadRect(0, 0, 200, 100), area.plotArea.layoutSlot);
            Assert.Equal(new RadRect(0, 0, 200, 100), first.layoutSlot);
            Assert.Equal(RadRect.Empty, hidden.layoutSlot);
            Assert.Equal(2, area.plotArea.dataPointCount);
            Assert.Equal(new[] { 0, 1 }, new[] { first.Index, hidden.Index });
            Assert.Equal(1, first.DataPoints[1].CollectionIndex);

            hidden.IsVisible = true;
            area.Invalidate(ChartAreaInvalidateFlags.InvalidateSeries);
            Assert.Equal(3, area.plotArea.dataPointCount);

            area.Series.Remove(first);
            Assert.Equal(-1, first.Index);
        }

        [Theory]
        [InlineData(-0.5, false)]
        [InlineData(0d, true)]
        [InlineData(null, true)]
        public void APointBelowZeroLiesOnTheNegativeSideOfItsSeriesOrigin(double? value, bool positive)
        {
            Assert.Equal(positive, new CategoricalDataPoint { Value = value }.IsPositiveAgainstSeriesOrigin());
        }

        [Fact]
        public void AModelValueIsReadAsItsTypeOrElseTheDefault()
        {
            var series = Series();
            Assert.Equal(AxisPlotDirection.Vertical, series.GetTypedValue(AxisModel.PlotDirectionPropertyKey, AxisPlotDirection.Vertical));

            series.SetValue(AxisModel.PlotDirectionPropertyKey, AxisPlotDirection.Horizontal);
            Assert.Equal(AxisPlotDirection.Horizontal, series.GetTypedValue(AxisModel.PlotDirectionPropertyKey, AxisPlotDirection.Vertical));
            Assert.Equal(5, series.GetTypedValue(AxisModel.PlotDirectionPropertyKey, 5));
        }

        [Fact]
        public void FunnelSegmentsShareTheHeightByValueAndNarrowToTheNeck()
        {
            FunnelSeriesModel funnel = Series(50, 30, 20);
            funnel.NeckRatio = 0.5f;
            var area = new ChartAreaModel();
            area.Series.Add(funnel);
            area.LoadElementTree(new TestChartView(100, 100));
            area.Arrange();

            Assert.Equal(0.5, funnel.DataPoints[0].ValueToTotalRatio);
            Assert.Equal(new[] { new System.Windows.Point(0, 0), new System.Windows.Point(100, 0), new System.Windows.Point(87.5, 50), new System.Windows.Point(12.5, 50) }, funnel.DataPoints[0].Points);
            Assert.Equal(new System.Windows.Point(25, 100), funnel.DataPoints[2].Points[3]);

            funnel.IsDynamicSlope = true;
            funnel.DynamicHeight = false;
            funnel.SegmentSpacing = 5;
            area.Arrange();

            Assert.Equal(new[] { new System.Windows.Point(20, 35), new System.Windows.Point(80, 35), new System.Windows.Point(70, 65), new System.Windows.Point(30, 65) }, funnel.DataPoints[1].Points);
            Assert.Equal(new System.Windows.Point(25, 100), funnel.DataPoints[2].Points[3]);
        }
    }
}
