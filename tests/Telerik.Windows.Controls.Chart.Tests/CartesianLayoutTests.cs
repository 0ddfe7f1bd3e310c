using System.Linq;
using Telerik.Charting;
using Xunit;

namespace Telerik.Windows.Controls.Chart.Tests
{
    public class CartesianLayoutTests
    {
        private static CartesianChartAreaModel Area(AxisModel first, AxisModel second, params ChartSeriesModel[] series)
        {
            var area = new CartesianChartAreaModel { primaryFirstAxis = first, primarySecondAxis = second };
            foreach (ChartSeriesModel model in series)
            {
                area.Series.Add(model);
            }

            area.LoadElementTree(new TestChartView(300, 100));
            area.Arrange();
            return area;
        }

        private static T Categorical<T>(params object[] categoryValuePairs) where T : CategoricalSeriesModel, new()
        {
            var series = new T();
            for (int i = 0; i < categoryValuePairs.Length; i += 2)
            {
                series.DataPoints.Add(new CategoricalDataPoint { Category = categoryValuePairs[i], Value = (double?)categoryValuePairs[i + 1] });
            }

            return series;
        }

        [Fact]
        public void ALineSeriesSetsItsAxesAndPlacesItsPointsInTheMiddlesOfTheCategorySlots()
        {
            var categories = new CategoricalAxisModel();
            var values = new LinearAxisModel();
            var line = Categorical<CategoricalStrokedSeriesModel>("A", 0d, "B", 50d, "C", 100d);
            Area(categories, values, line);

            Assert.Equal(new object[] { "A", "B", "C" }, categories.categories.ToArray());
            Assert.Equal(new ValueRange<double>(0, 100), values.actualRange);
            Assert.Equal(AxisPlotDirection.Vertical, line.GetTypedValue(AxisModel.PlotDirectionPropertyKey, AxisPlotDirection.Horizontal));
            Assert.Equal(new[] { new RadPoint(50, 100), new RadPoint(150, 50), new RadPoint(250, 0) }, line.DataPoints.OfType<CategoricalDataPoint>().Select(p => p.layoutSlot.Center).ToArray());
        }

        [Fact]
        public void ClusteredBarsShareTheirCategorySlotAndGrowFromTheOrigin()
        {
            var values = new LinearAxisModel();
            var first = Categorical<BarSeriesModel>("A", 50d, "B", 100d);
            var second = Categorical<BarSeriesModel>("A", 100d, "B", 0d);
            first.CombineMode = ChartSeriesCombineMode.Cluster;
            second.CombineMode = ChartSeriesCombineMode.Cluster;
            Area(new CategoricalAxisModel(), values, first, second);

            Assert.Equal(new RadRect(15, 50, 60, 50), first.DataPoints[0].layoutSlot);
            Assert.Equal(new RadRect(75, 0, 60, 100), second.DataPoints[0].layoutSlot);
            Assert.Equal(new RadRect(225, 100, 60, 0), second.DataPoints[1].layoutSlot);

            first.CombineMode = ChartSeriesCombineMode.None;
            Area(new CategoricalAxisModel(), new LinearAxisModel(), first, Categorical<BarSeriesModel>("A", 0d));
            Assert.Equal(new RadRect(15, 50, 120, 50), first.DataPoints[0].layoutSlot);
        }

        [Fact]
        public void ACategoricalSecondAxisLaysTheBarsAcross()
        {
            var bars = Categorical<BarSeriesModel>("A", 50d, "B", 0d);
            Area(new LinearAxisModel(), new CategoricalAxisModel(), bars);

            Assert.Equal(AxisPlotDirection.Horizontal, bars.GetTypedValue(AxisModel.PlotDirectionPropertyKey, AxisPlotDirection.Vertical));
            Assert.Equal(new RadRect(0, 55, 300, 40), bars.DataPoints[0].layoutSlot);
        }

        [Fact]
        public void ScatterPointsArePlacedByBothNumericalAxesAndInverseAxesRunBackwards()
        {
            var scatter = new ScatterSeriesModel();
            scatter.DataPoints.Add(new ScatterDataPoint { XValue = 0, YValue = 100 });
            scatter.DataPoints.Add(new ScatterDataPoint { XValue = 50, YValue = 0 });
            var horizontal = new LinearAxisModel();
            Area(horizontal, new LinearAxisModel(), scatter);

            Assert.Equal(new RadPoint(0, 0), scatter.DataPoints[0].layoutSlot.Center);
            Assert.Equal(new RadPoint(300, 100), scatter.DataPoints[1].layoutSlot.Center);

            horizontal.isInverse = true;
            Area(horizontal, new LinearAxisModel(), scatter);
            Assert.Equal(new RadPoint(300, 0), scatter.DataPoints[0].layoutSlot.Center);
        }

        [Fact]
        public void ASeriesWithoutAxesIsNotLaidOut()
        {
            var line = Categorical<CategoricalStrokedSeriesModel>("A", 1d);
            Area(null, new LinearAxisModel(), line);

            Assert.Equal(RadRect.Empty, line.DataPoints[0].layoutSlot);
        }

        [Fact]
        public void RangePointsSpanTheirLowToTheirHighAndTheBandRunsBetweenThem()
        {
            var range = new RangeSeriesBaseModel();
            range.DataPoints.Add(new RangeDataPoint { Category = "A", Low = 0, High = 50 });
            range.DataPoints.Add(new RangeDataPoint { Category = "B", Low = 20, High = 100 });
            range.DataPoints.Add(new RangeDataPoint { Category = "C", Low = 10 });
            var values = new LinearAxisModel();
            Area(new CategoricalAxisModel(), values, range);

            Assert.Equal(new ValueRange<double>(0, 100), values.actualRange);
            Assert.Equal(new RadRect(50, 50, 0, 50), range.DataPoints[0].layoutSlot);
            Assert.Equal(new RadRect(150, 0, 0, 80), range.DataPoints[1].layoutSlot);
            Assert.True(range.DataPoints[2].isEmpty);

            var renderer = new RangeRenderer { model = range, rangeStrokeMode = RangeSeriesStrokeMode.HighPoints };
            renderer.Update();
            RadPathFigure band = renderer.filledAreaGeometry.Figures.Single();
            Assert.Equal(new RadPoint(50, 50), band.StartPoint);
            Assert.Equal(new[] { new RadPoint(150, 0), new RadPoint(150, 80), new RadPoint(50, 100) }, ((RadPolyLineSegment)band.Segments.Single()).Points.ToArray());
            Assert.Equal(new RadPoint(50, 50), renderer.strokeShapeGeometry.Figures.Single().StartPoint);

            var bars = new RangeBarSeriesModel();
            bars.DataPoints.Add(new RangeDataPoint { Category = "A", Low = 0, High = 50 });
            bars.DataPoints.Add(new RangeDataPoint { Category = "B", Low = 50, High = 100 });
            Area(new CategoricalAxisModel(), new LinearAxisModel(), bars);
            Assert.Equal(new RadRect(15, 50, 120, 50), bars.DataPoints[0].layoutSlot);
        }

        [Fact]
        public void AnOhlcPointSpansItsLowToItsHighWithItsOpenAndCloseFromTheTop()
        {
            var ohlc = new OhlcSeriesModel();
            int modifications = 0;
            ohlc.DataPointsModified += (sender, e) => modifications++;
            var point = new OhlcDataPoint { Category = "A", Low = 10, High = 90, Open = 30, Close = 70 };
            ohlc.DataPoints.Add(point);
            Area(new CategoricalAxisModel(), new LinearAxisModel(), ohlc);

            Assert.Equal(1, modifications);
            Assert.Equal(new RadRect(30, 10, 240, 80), point.layoutSlot);
            Assert.Equal(60, point.numericalPlot.PhysicalOpen);
            Assert.Equal(20, point.numericalPlot.PhysicalClose);
        }

        private class HalfSizeSelector : ChartBubbleSizeSelector
        {
            public override RadSize SelectBubbleSize(IBubbleDataPoint dataPoint)
            {
                return new RadSize(dataPoint.BubbleSize.Value / 2, dataPoint.BubbleSize.Value / 2);
            }
        }

        [Fact]
        public void BubblesAreCentredOnTheirPointsAndSizedByTheirSelector()
        {
            var bubbles = new BubbleSeriesModel();
            bubbles.DataPoints.Add(new BubbleDataPoint { Category = "A", Value = 0, BubbleSize = 20 });
            bubbles.DataPoints.Add(new BubbleDataPoint { Category = "B", Value = 100, BubbleSize = 10 });
            Area(new CategoricalAxisModel(), new LinearAxisModel(), bubbles);

            Assert.Equal(new RadRect(65, 90, 20, 20), bubbles.DataPoints[0].layoutSlot);
            Assert.Equal(new RadRect(220, -5, 10, 10), bubbles.DataPoints[1].layoutSlot);

            var scatter = new ScatterBubbleSeriesModel { BubbleSizeSelector = new HalfSizeSelector() };
            scatter.DataPoints.Add(new ScatterBubbleDataPoint { XValue = 0, YValue = 0, BubbleSize = 40 });
            scatter.DataPoints.Add(new ScatterBubbleDataPoint { XValue = 10, YValue = 10, BubbleSize = 8 });
            Area(new LinearAxisModel(), new LinearAxisModel(), scatter);

            Assert.Equal(new RadRect(-10, 90, 20, 20), scatter.DataPoints[0].layoutSlot);
            Assert.Equal(new RadRect(298, -2, 4, 4), scatter.DataPoints[1].layoutSlot);
        }
    }
}
