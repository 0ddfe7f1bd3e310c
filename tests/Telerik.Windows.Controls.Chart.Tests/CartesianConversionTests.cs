using System.Collections.Generic;
using System.Windows;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView;
using Xunit;

namespace Telerik.Windows.Controls.Chart.Tests
{
    public class CartesianConversionTests
    {
        private static CartesianChartAreaModel Area(TestChartView view)
        {
            var area = new CartesianChartAreaModel();
            area.LoadElementTree(view);
            area.Arrange();
            return area;
        }

        private static CategoricalAxisModel Categories()
        {
            var axis = new CategoricalAxisModel();
            axis.Update(new object[] { "A", "B", "C", "D" });
            return axis;
        }

        private static LinearAxisModel Values()
        {
            var axis = new LinearAxisModel();
            axis.Update(0, 100);
            return axis;
        }

        [Fact]
        public void APlaceOfThePlotAreaReadsAsTheValuesOfTheAxesAndBack()
        {
            var view = new TestChartView(200, 100);
            CartesianChartAreaModel area = Area(view);

            DataTuple data = area.ConvertPointToData(new RadPoint(75, 25), Categories(), Values());
            Assert.Equal("B", data.FirstValue);
            Assert.Equal(75d, data.SecondValue);

            Point point = area.ConvertDataToPoint(view, new DataTuple("C", 50d), Categories(), Values());
            Assert.Equal(new Point(125, 50), point);
        }

        [Fact]
        public void ZoomAndPanStretchAndMoveTheAxesOverThePlotArea()
        {
            var view = new TestChartView(200, 100) { ZoomWidth = 2, PanOffsetX = -200 };
            CartesianChartAreaModel area = Area(view);

            Assert.Equal("C", area.ConvertPointToData(new RadPoint(0, 50), Categories(), Values()).FirstValue);
            Assert.Equal(new Point(50, 50), area.ConvertDataToPoint(view, new DataTuple("C", 50d), Categories(), Values()));
        }

        [Fact]
        public void AMissingAxisOrAValueTheAxisDoesNotHoldGivesNoPlaceOrValue()
        {
            var view = new TestChartView(200, 100);
            CartesianChartAreaModel area = Area(view);

            DataTuple data = area.ConvertPointToData(new RadPoint(75, 25), null, Values());
            Assert.Null(data.FirstValue);
            Assert.Null(area.ConvertPointToData(new RadPoint(250, 25), Categories(), null).FirstValue);

            Point point = area.ConvertDataToPoint(view, new DataTuple("E", 50d), Categories(), null);
            Assert.True(double.IsNaN(point.X));
            Assert.True(double.IsNaN(point.Y));
        }

        [Fact]
        public void OverlappingLabelsAreStackedWithinTheirRange()
        {
            var slots = new List<OverlapResolver.PositionLengthTuple>
            {
                new OverlapResolver.PositionLengthTuple(90, 10),
                new OverlapResolver.PositionLengthTuple(85, 10),
                new OverlapResolver.PositionLengthTuple(0, 10),
            };

            Assert.Equal(new List<double> { 90, 80, 0 }, OverlapResolver.ResolveConflictsByStacking(slots, 0, 100));
        }

        [Fact]
        public void OverlappingLabelsGatherAroundTheMiddleOfTheirGroup()
        {
            var slots = new List<OverlapResolver.PositionLengthTuple>
            {
                new OverlapResolver.PositionLengthTuple(45, 10),
                new OverlapResolver.PositionLengthTuple(40, 10),
                new OverlapResolver.PositionLengthTuple(70, 10),
                new OverlapResolver.PositionLengthTuple(95, 10),
            };

            Assert.Equal(new List<double> { 47.5, 37.5, 70, 90 }, OverlapResolver.ResolveConflictsByCenteringConflictGroups(slots, 0, 100));
        }
    }
}
