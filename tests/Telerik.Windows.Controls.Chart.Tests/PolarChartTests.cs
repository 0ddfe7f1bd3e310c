using System.Collections.Generic;
using System.Linq;
using Telerik.Charting;
using Xunit;

namespace Telerik.Windows.Controls.Chart.Tests
{
    public class PolarChartTests
    {
        private static PolarChartAreaModel Area(AxisModel radial, double startAngle, ChartSeriesModel series)
        {
            var area = new PolarChartAreaModel { polarAxis = new PolarAxisModel(), radialAxis = radial, StartAngle = startAngle };
            area.Series.Add(series);
            area.LoadElementTree(new TestChartView(200, 200));
            area.Arrange();
            return area;
        }

        private static PolarSeriesModel Polar(params double[] valueAnglePairs)
        {
            var series = new PolarSeriesModel();
            for (int i = 0; i < valueAnglePairs.Length; i += 2)
            {
                series.DataPoints.Add(new PolarDataPoint { Value = valueAnglePairs[i], Angle = valueAnglePairs[i + 1] });
            }

            return series;
        }

        private static void AssertNear(RadPoint expected, RadPoint actual)
        {
            Assert.Equal(expected.X, actual.X, 6);
            Assert.Equal(expected.Y, actual.Y, 6);
        }

        [Fact]
        public void PolarPointsStandAtTheirAngleAndTheirValuesDistanceFromTheCenter()
        {
            var series = Polar(10, 90, 5, 180);
            PolarChartAreaModel area = Area(new NumericRadialAxisModel(), 0, series);

            AssertNear(new RadPoint(100, 0), series.DataPoints[0].layoutSlot.Center);
            AssertNear(new RadPoint(50, 100), series.DataPoints[1].layoutSlot.Center);

            DataTuple data = area.ConvertPointToData(new RadPoint(100, 0), area.polarAxis, area.radialAxis);
            Assert.Equal(10, (double)data.FirstValue, 6);
            Assert.Equal(90, (double)data.SecondValue, 6);

            area.StartAngle = 90;
            area.Arrange();
            AssertNear(new RadPoint(0, 100), series.DataPoints[0].layoutSlot.Center);
            AssertNear(area.ConvertDataToPoint(new DataTuple(10d, 90d), area.polarAxis, area.radialAxis), series.DataPoints[0].layoutSlot.Center);
        }

        [Fact]
        public void RadarCategoriesStandOnSpokesRoundTheCircle()
        {
            var series = new RadarSeriesModel();
            foreach (string category in new[] { "A", "B", "C", "D" })
            {
                series.DataPoints.Add(new CategoricalDataPoint { Category = category, Value = 10 });
            }

            Area(new CategoricalRadialAxisModel(), 0, series);

            var expected = new[] { new RadPoint(200, 100), new RadPoint(100, 0), new RadPoint(0, 100), new RadPoint(100, 200) };
            for (int i = 0; i < expected.Length; i++)
            {
                AssertNear(expected[i], series.DataPoints[i].layoutSlot.Center);
            }
        }

        [Fact]
        public void RadialLinesSortThePointsByAngleAndCloseBackToTheFirst()
        {
            var series = Polar(10, 180, 10, 0, 10, 90);
            Area(new NumericRadialAxisModel(), 0, series);

            var line = new RadialLineRenderer { model = series, autoSortPoints = true, isClosed = true, comparer = AngleComparer.Instance };
            line.Update();
            RadPathFigure figure = line.strokeShapeGeometry.Figures.Single();
            var points = new List<RadPoint> { figure.StartPoint };
            points.AddRange(figure.Segments.OfType<RadPolyLineSegment>().SelectMany(s => s.Points));
            var expected = new[] { new RadPoint(200, 100), new RadPoint(100, 0), new RadPoint(0, 100), new RadPoint(200, 100) };
            Assert.Equal(expected.Length, points.Count);
            for (int i = 0; i < expected.Length; i++)
            {
                AssertNear(expected[i], points[i]);
            }

            Assert.False(figure.IsFilled);

            var area = new RadialAreaRenderer { model = series };
            area.Update();
            Assert.True(area.strokeShapeGeometry.Figures.Single().IsFilled);
        }
    }
}
