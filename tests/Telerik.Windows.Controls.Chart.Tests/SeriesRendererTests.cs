using System.Collections.Generic;
using System.Linq;
using Telerik.Charting;
using Xunit;

namespace Telerik.Windows.Controls.Chart.Tests
{
    public class SeriesRendererTests
    {
        /// <summary>
        /// A series in the slot (0, 0, 100, 50) whose points sit at the given places; a null value is an empty point.
        /// </summary>
        private static FunnelSeriesModel Series(params double?[] xy)
        {
            var series = new FunnelSeriesModel(false);
            series.Arrange(new RadRect(0, 0, 100, 50), false);
            for (int i = 0; i < xy.Length; i += 2)
            {
                var point = new FunnelDataPoint { Value = xy[i].HasValue ? 1 : (double?)null };
                point.Arrange(new RadRect(xy[i] ?? 0, xy[i + 1] ?? 0, 0, 0), false);
                series.DataPoints.Add(point);
            }

            return series;
        }

        private static List<RadPoint> Points(RadPathFigure figure)
        {
            var points = new List<RadPoint> { figure.StartPoint };
            points.AddRange(figure.Segments.OfType<RadPolyLineSegment>().SelectMany(segment => segment.Points));
            return points;
        }

        [Fact]
        public void ALineRunsThroughThePointsAndBreaksAtEmptyOnes()
        {
            var renderer = new LineRenderer { model = Series(0, 10, 20, 30, null, null, 60, 40, 80, 20, null, null, 90, 5) };
            renderer.Update();

            Assert.Equal(2, renderer.strokeShapeGeometry.Figures.Count);
            Assert.Equal(new[] { new RadPoint(0, 10), new RadPoint(20, 30) }, Points(renderer.strokeShapeGeometry.Figures[0]));
            Assert.Equal(new[] { new RadPoint(60, 40), new RadPoint(80, 20) }, Points(renderer.strokeShapeGeometry.Figures[1]));
            Assert.False(renderer.strokeShapeGeometry.Figures[0].IsFilled);
        }

        [Fact]
        public void AnAreaFillsDownToThePlotBaseAndStrokesThePartsItsModeNames()
        {
            var renderer = new AreaRenderer { model = Series(10, 10, 50, 30, 90, 20) };
            renderer.Update();

            RadPathFigure area = renderer.filledAreaGeometry.Figures.Single();
            Assert.True(area.IsFilled && area.IsClosed);
            Assert.Equal(new[] { new RadPoint(10, 10), new RadPoint(50, 30), new RadPoint(90, 20), new RadPoint(90, 50), new RadPoint(10, 50) }, Points(area));
            Assert.Equal(new[] { new RadPoint(10, 10), new RadPoint(50, 30), new RadPoint(90, 20) }, Points(renderer.strokeShapeGeometry.Figures.Single()));

            renderer.strokeMode = AreaSeriesStrokeMode.All;
            renderer.Update();
            Assert.Equal(4, renderer.strokeShapeGeometry.Figures.Count);

            renderer.model.SetValue(AxisModel.PlotDirectionPropertyKey, AxisPlotDirection.Horizontal);
            renderer.Update();
            Assert.Equal(new RadPoint(0, 20), Points(renderer.filledAreaGeometry.Figures.Single())[3]);
        }

        [Fact]
        public void ASplinePassesThroughEveryPoint()
        {
            var run = new List<RadPoint> { new RadPoint(0, 10), new RadPoint(20, 30), new RadPoint(40, 0), new RadPoint(60, 20) };
            List<RadPoint> spline = SplineHelper.GetSplinePoints(run);

            Assert.Equal(1 + 3 * SplineHelper.PiecesPerSpan, spline.Count);
            for (int i = 0; i < run.Count; i++)
            {
                RadPoint point = spline[i * SplineHelper.PiecesPerSpan];
                Assert.Equal(run[i].X, point.X, 9);
                Assert.Equal(run[i].Y, point.Y, 9);
            }

            // Half way along the first span the curve has left the straight line (y 20 there).
            Assert.Equal(21.875, spline[SplineHelper.PiecesPerSpan / 2].Y, 9);
        }

        [Fact]
        public void StepsRiseAtTheNextPointOrHalfWayToItAndRunAcrossForHorizontalPlots()
        {
            var renderer = new StepLineRenderer { model = Series(0, 10, 20, 30, 60, 20) };
            renderer.Update();
            Assert.Equal(new[] { new RadPoint(0, 10), new RadPoint(20, 10), new RadPoint(20, 30), new RadPoint(60, 30), new RadPoint(60, 20) }, Points(renderer.strokeShapeGeometry.Figures.Single()));

            renderer.risersPosition = StepSeriesRisersPosition.OnTicks;
            renderer.Update();
            Assert.Equal(new[] { new RadPoint(0, 10), new RadPoint(10, 10), new RadPoint(10, 30), new RadPoint(20, 30), new RadPoint(40, 30), new RadPoint(40, 20), new RadPoint(60, 20) }, Points(renderer.strokeShapeGeometry.Figures.Single()));

            var area = new StepAreaRenderer { model = Series(0, 10, 20, 30) };
            area.model.SetValue(AxisModel.PlotDirectionPropertyKey, AxisPlotDirection.Horizontal);
            area.Update();
            Assert.Equal(new[] { new RadPoint(0, 10), new RadPoint(0, 30), new RadPoint(20, 30), new RadPoint(0, 30), new RadPoint(0, 10) }, Points(area.filledAreaGeometry.Figures.Single()));
        }
    }
}
