using System;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Charting
{
    /// <summary>
    /// Which parts of the outline of an area are stroked: the line through the points, the sides at the first and
    /// the last point, the line along the plot's base.
    /// </summary>
    [Flags]
    public enum AreaSeriesStrokeMode
    {
        None = 0,
        Points = 1,
        LeftLine = 2,
        RightLine = 4,
        PlotLine = 8,
        LeftAndPoints = LeftLine | Points,
        RightAndPoints = RightLine | Points,
        AllButPlotLine = LeftLine | Points | RightLine,
        All = LeftLine | Points | RightLine | PlotLine
    }

    /// <summary>
    /// Which lines of a range band are stroked: along the low values, along the high values, or both.
    /// </summary>
    public enum RangeSeriesStrokeMode
    {
        LowAndHighPoints,
        LowPoints,
        HighPoints
    }

    /// <summary>
    /// Builds the line of a series through the middles of the slots of its points; an empty point breaks the line.
    /// </summary>
    internal class StrokedSeriesRenderer
    {
        internal ChartSeriesModel model;
        internal RadPathGeometry strokeShapeGeometry = new RadPathGeometry();

        /// <summary>
        /// Builds the geometry again from the points of the model.
        /// </summary>
        internal void Update()
        {
            this.strokeShapeGeometry = new RadPathGeometry();
            List<List<RadPoint>> runs = this.GetPointRuns();
            this.UpdateCore(runs);
        }

        /// <summary>
        /// The places of the points, in runs of points that are not empty.
        /// </summary>
        internal List<List<RadPoint>> GetPointRuns()
        {
            List<List<RadPoint>> runs = new List<List<RadPoint>>();
            List<RadPoint> run = null;
            if (this.model == null)
            {
                return runs;
            }

            foreach (DataPoint point in this.model.DataPointsInternal)
            {
                if (point.isEmpty)
                {
                    run = null;
                    continue;
                }

                if (run == null)
                {
                    run = new List<RadPoint>();
                    runs.Add(run);
                }

                run.Add(point.layoutSlot.Center);
            }

            return runs;
        }

        /// <summary>
        /// The points of a run as the line passes them (straight lines: the points themselves).
        /// </summary>
        internal virtual List<RadPoint> GetLinePoints(List<RadPoint> run)
        {
            return run;
        }

        protected virtual void UpdateCore(List<List<RadPoint>> runs)
        {
            foreach (List<RadPoint> run in runs)
            {
                RadPathFigure figure = CreateFigure(this.GetLinePoints(run), false);
                if (figure != null)
                {
                    this.strokeShapeGeometry.Figures.Add(figure);
                }
            }
        }

        /// <summary>
        /// A figure through the points; none for fewer than two points.
        /// </summary>
        internal static RadPathFigure CreateFigure(List<RadPoint> points, bool isFilled)
        {
            if (points.Count < 2)
            {
                return null;
            }

            RadPathFigure figure = new RadPathFigure { StartPoint = points[0], IsFilled = isFilled, IsClosed = isFilled };
            RadPolyLineSegment segment = new RadPolyLineSegment();
            segment.Points.AddRange(points.GetRange(1, points.Count - 1));
            figure.Segments.Add(segment);
            return figure;
        }
    }

    /// <summary>
    /// Straight lines between the points.
    /// </summary>
    internal class LineRenderer : StrokedSeriesRenderer
    {
    }

    /// <summary>
    /// A smooth line through the points: a cardinal spline, drawn as short straight pieces.
    /// </summary>
    internal class SplineRenderer : StrokedSeriesRenderer
    {
        internal override List<RadPoint> GetLinePoints(List<RadPoint> run)
        {
            return SplineHelper.GetSplinePoints(run);
        }
    }

    /// <summary>
    /// The line of the points and the area between it and the plot's base (the bottom of the series' slot, or its
    /// left side when the points are plotted horizontally); the stroke mode picks the stroked parts of the outline.
    /// </summary>
    internal class AreaRenderer : StrokedSeriesRenderer
    {
        internal AreaSeriesStrokeMode strokeMode = AreaSeriesStrokeMode.Points;
        internal RadPathGeometry filledAreaGeometry = new RadPathGeometry();

        protected override void UpdateCore(List<List<RadPoint>> runs)
        {
            this.filledAreaGeometry = new RadPathGeometry();
            bool horizontal = this.model.GetTypedValue(AxisModel.PlotDirectionPropertyKey, AxisPlotDirection.Vertical) == AxisPlotDirection.Horizontal;
            RadRect slot = this.model.layoutSlot;

            foreach (List<RadPoint> run in runs)
            {
                List<RadPoint> line = this.GetLinePoints(run);
                if (line.Count < 2)
                {
                    continue;
                }

                RadPoint first = line[0];
                RadPoint last = line[line.Count - 1];
                RadPoint lastBase = horizontal ? new RadPoint(slot.X, last.Y) : new RadPoint(last.X, slot.Bottom);
                RadPoint firstBase = horizontal ? new RadPoint(slot.X, first.Y) : new RadPoint(first.X, slot.Bottom);

                List<RadPoint> outline = new List<RadPoint>(line);
                outline.Add(lastBase);
                outline.Add(firstBase);
                this.filledAreaGeometry.Figures.Add(CreateFigure(outline, true));

                this.AddStroke(AreaSeriesStrokeMode.Points, line);
                this.AddStroke(AreaSeriesStrokeMode.RightLine, new List<RadPoint> { last, lastBase });
                this.AddStroke(AreaSeriesStrokeMode.PlotLine, new List<RadPoint> { lastBase, firstBase });
                this.AddStroke(AreaSeriesStrokeMode.LeftLine, new List<RadPoint> { firstBase, first });
            }
        }

        private void AddStroke(AreaSeriesStrokeMode part, List<RadPoint> points)
        {
            if ((this.strokeMode & part) == part)
            {
                this.strokeShapeGeometry.Figures.Add(CreateFigure(points, false));
            }
        }
    }

    /// <summary>
    /// An area under a smooth line through the points.
    /// </summary>
    internal class SplineAreaRenderer : AreaRenderer
    {
        internal override List<RadPoint> GetLinePoints(List<RadPoint> run)
        {
            return SplineHelper.GetSplinePoints(run);
        }
    }

    /// <summary>
    /// The line of a polar series through its points (empty ones left out), in the order of the comparer when the
    /// points are sorted, back to the first point when the line is closed.
    /// </summary>
    internal class RadialLineRenderer : StrokedSeriesRenderer
    {
        internal bool autoSortPoints;
        internal bool isClosed;
        internal IComparer<DataPoint> comparer;

        protected virtual bool IsFilled
        {
            get
            {
                return false;
            }
        }

        protected override void UpdateCore(List<List<RadPoint>> runs)
        {
            List<DataPoint> points = new List<DataPoint>();
            foreach (DataPoint point in this.model.DataPointsInternal)
            {
                if (!point.isEmpty)
                {
                    points.Add(point);
                }
            }

            if (this.autoSortPoints && this.comparer != null)
            {
                // A stable sort: points the comparer finds equal keep their order.
                points = points.Select((point, index) => new KeyValuePair<int, DataPoint>(index, point))
                    .OrderBy(pair => pair.Value, this.comparer).ThenBy(pair => pair.Key).Select(pair => pair.Value).ToList();
            }

            List<RadPoint> line = points.Select(point => point.layoutSlot.Center).ToList();
            if ((this.isClosed || this.IsFilled) && line.Count > 2)
            {
                line.Add(line[0]);
            }

            RadPathFigure figure = CreateFigure(line, this.IsFilled);
            if (figure != null)
            {
                this.strokeShapeGeometry.Figures.Add(figure);
            }
        }
    }

    /// <summary>
    /// The area of a polar series: the shape its line closes, filled.
    /// </summary>
    internal class RadialAreaRenderer : RadialLineRenderer
    {
        protected override bool IsFilled
        {
            get
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Where the risers of a step line stand: at the points (a step runs from a point to the place of the next one,
    /// then rises to it), or on the ticks halfway between the neighbouring points.
    /// </summary>
    public enum StepSeriesRisersPosition
    {
        Default,
        OnTicks
    }

    /// <summary>
    /// A line of steps through the points: flat along the categories, rising or falling at the risers.
    /// </summary>
    internal class StepLineRenderer : StrokedSeriesRenderer
    {
        internal StepSeriesRisersPosition risersPosition;

        internal override List<RadPoint> GetLinePoints(List<RadPoint> run)
        {
            return StepHelper.GetStepPoints(run, this.model, this.risersPosition);
        }
    }

    /// <summary>
    /// An area under a line of steps.
    /// </summary>
    internal class StepAreaRenderer : AreaRenderer
    {
        internal StepSeriesRisersPosition risersPosition;

        internal override List<RadPoint> GetLinePoints(List<RadPoint> run)
        {
            return StepHelper.GetStepPoints(run, this.model, this.risersPosition);
        }
    }

    /// <summary>
    /// The corners of a line of steps; the steps run along the categories (across when the points are plotted
    /// horizontally).
    /// </summary>
    internal static class StepHelper
    {
        internal static List<RadPoint> GetStepPoints(List<RadPoint> points, ChartSeriesModel model, StepSeriesRisersPosition risersPosition)
        {
            bool horizontal = model != null && model.GetTypedValue(AxisModel.PlotDirectionPropertyKey, AxisPlotDirection.Vertical) == AxisPlotDirection.Horizontal;
            List<RadPoint> result = new List<RadPoint>();
            for (int i = 0; i < points.Count; i++)
            {
                RadPoint point = points[i];
                result.Add(point);
                if (i + 1 == points.Count)
                {
                    break;
                }

                RadPoint next = points[i + 1];
                if (risersPosition == StepSeriesRisersPosition.OnTicks)
                {
                    // The riser stands halfway to the next point.
                    double middle = horizontal ? (point.Y + next.Y) / 2 : (point.X + next.X) / 2;
                    result.Add(horizontal ? new RadPoint(point.X, middle) : new RadPoint(middle, point.Y));
                    result.Add(horizontal ? new RadPoint(next.X, middle) : new RadPoint(middle, next.Y));
                }
                else
                {
                    result.Add(horizontal ? new RadPoint(point.X, next.Y) : new RadPoint(next.X, point.Y));
                }
            }

            return result;
        }
    }

    /// <summary>
    /// The points of a cardinal spline (tension one half) through given points, each span cut into straight pieces.
    /// </summary>
    internal static class SplineHelper
    {
        internal const int PiecesPerSpan = 10;
        internal const double Tension = 0.5;

        internal static List<RadPoint> GetSplinePoints(List<RadPoint> points)
        {
            if (points.Count < 3)
            {
                return points;
            }

            List<RadPoint> result = new List<RadPoint> { points[0] };
            for (int i = 0; i + 1 < points.Count; i++)
            {
                RadPoint p0 = points[Math.Max(0, i - 1)];
                RadPoint p1 = points[i];
                RadPoint p2 = points[i + 1];
                RadPoint p3 = points[Math.Min(points.Count - 1, i + 2)];

                // The tangents at the ends of the span, as a cardinal spline takes them.
                double t1x = Tension * (p2.X - p0.X);
                double t1y = Tension * (p2.Y - p0.Y);
                double t2x = Tension * (p3.X - p1.X);
                double t2y = Tension * (p3.Y - p1.Y);

                for (int step = 1; step <= PiecesPerSpan; step++)
                {
                    double t = (double)step / PiecesPerSpan;
                    double t2 = t * t;
                    double t3 = t2 * t;
                    double h1 = 2 * t3 - 3 * t2 + 1;
                    double h2 = -2 * t3 + 3 * t2;
                    double h3 = t3 - 2 * t2 + t;
                    double h4 = t3 - t2;
                    result.Add(new RadPoint(
                        h1 * p1.X + h2 * p2.X + h3 * t1x + h4 * t2x,
                        h1 * p1.Y + h2 * p2.Y + h3 * t1y + h4 * t2y));
                }
            }

            return result;
        }
    }

    /// <summary>
    /// The band of a range series: the area between the line through the high values and the line through the low
    /// values (the ends of the point slots), broken at empty points; the stroke mode picks the stroked lines.
    /// </summary>
    internal class RangeRenderer
    {
        internal ChartSeriesModel model;
        internal RangeSeriesStrokeMode rangeStrokeMode = RangeSeriesStrokeMode.LowAndHighPoints;
        internal RadPathGeometry strokeShapeGeometry = new RadPathGeometry();
        internal RadPathGeometry filledAreaGeometry = new RadPathGeometry();

        internal void Update()
        {
            this.strokeShapeGeometry = new RadPathGeometry();
            this.filledAreaGeometry = new RadPathGeometry();
            if (this.model == null)
            {
                return;
            }

            bool horizontal = this.model.GetTypedValue(AxisModel.PlotDirectionPropertyKey, AxisPlotDirection.Vertical) == AxisPlotDirection.Horizontal;
            List<RadPoint> highs = new List<RadPoint>();
            List<RadPoint> lows = new List<RadPoint>();
            foreach (DataPoint point in this.model.DataPointsInternal)
            {
                if (point.isEmpty)
                {
                    this.AddRun(highs, lows);
                    highs = new List<RadPoint>();
                    lows = new List<RadPoint>();
                    continue;
                }

                RadRect slot = point.layoutSlot;
                RangeDataPoint range = point as RangeDataPoint;
                bool highFirst = range == null || range.High.Value >= range.Low.Value;
                RadPoint start = horizontal ? new RadPoint(slot.Right, slot.Center.Y) : new RadPoint(slot.Center.X, slot.Y);
                RadPoint end = horizontal ? new RadPoint(slot.X, slot.Center.Y) : new RadPoint(slot.Center.X, slot.Bottom);
                highs.Add(highFirst ? start : end);
                lows.Add(highFirst ? end : start);
            }

            this.AddRun(highs, lows);
        }

        internal virtual List<RadPoint> GetLinePoints(List<RadPoint> run)
        {
            return run;
        }

        private void AddRun(List<RadPoint> highs, List<RadPoint> lows)
        {
            if (highs.Count < 2)
            {
                return;
            }

            List<RadPoint> highLine = this.GetLinePoints(highs);
            List<RadPoint> lowLine = this.GetLinePoints(lows);

            List<RadPoint> outline = new List<RadPoint>(highLine);
            for (int i = lowLine.Count - 1; i >= 0; i--)
            {
                outline.Add(lowLine[i]);
            }

            this.filledAreaGeometry.Figures.Add(StrokedSeriesRenderer.CreateFigure(outline, true));
            if (this.rangeStrokeMode != RangeSeriesStrokeMode.LowPoints)
            {
                this.strokeShapeGeometry.Figures.Add(StrokedSeriesRenderer.CreateFigure(highLine, false));
            }

            if (this.rangeStrokeMode != RangeSeriesStrokeMode.HighPoints)
            {
                this.strokeShapeGeometry.Figures.Add(StrokedSeriesRenderer.CreateFigure(lowLine, false));
            }
        }
    }

    /// <summary>
    /// A range band between smooth lines.
    /// </summary>
    internal class RangeSplineRenderer : RangeRenderer
    {
        internal override List<RadPoint> GetLinePoints(List<RadPoint> run)
        {
            return SplineHelper.GetSplinePoints(run);
        }
    }
}
