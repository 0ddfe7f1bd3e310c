using System;
using System.Windows;
using System.Windows.Media;
using Telerik.Charting;
using SweepDirection = System.Windows.Media.SweepDirection;

namespace Telerik.Windows.Controls.ChartView {
    /// <summary>
    /// The ring segment of a doughnut slice: its centre, outer (Radius1) and inner (Radius2) radius, the angle it starts
    /// at and the angle it sweeps (degrees, clockwise on screen from the X axis), and the way its outer arc runs.
    /// </summary>
    internal class DoughnutSegmentData {
        public RadPoint Center;
        public double Radius1;
        public double Radius2;
        public double StartAngle;
        public double SweepAngle;
        public SweepDirection SweepDirection;
    }

    /// <summary>
    /// Draws a doughnut slice: along the outer arc, across to the inner arc and back along it; a whole turn is the
    /// ring between the two circles.
    /// </summary>
    internal static class DoughnutSegmentRenderer {
        internal static Geometry Render(PieDataPoint dataPoint, DoughnutSegmentData data) {
            Point center = new Point(data.Center.X, data.Center.Y);
            if (Math.Abs(data.SweepAngle) >= 360) {
                GeometryGroup ring = new GeometryGroup { FillRule = FillRule.EvenOdd };
                ring.Children.Add(new EllipseGeometry(center, data.Radius1, data.Radius1));
                ring.Children.Add(new EllipseGeometry(center, data.Radius2, data.Radius2));
                return ring;
            }

            double endAngle = data.StartAngle + data.SweepAngle;
            bool isLargeArc = Math.Abs(data.SweepAngle) > 180;
            SweepDirection back = data.SweepDirection == SweepDirection.Clockwise ? SweepDirection.Counterclockwise : SweepDirection.Clockwise;

            PathFigure figure = new PathFigure { StartPoint = PieSegment.CalculateArcPoint(data.StartAngle, center, data.Radius1), IsClosed = true, IsFilled = true };
            figure.Segments.Add(new ArcSegment(PieSegment.CalculateArcPoint(endAngle, center, data.Radius1), new Size(data.Radius1, data.Radius1), 0, isLargeArc, data.SweepDirection, true));
            figure.Segments.Add(new LineSegment(PieSegment.CalculateArcPoint(endAngle, center, data.Radius2), true));
            figure.Segments.Add(new ArcSegment(PieSegment.CalculateArcPoint(data.StartAngle, center, data.Radius2), new Size(data.Radius2, data.Radius2), 0, isLargeArc, back, true));

            PathGeometry geometry = new PathGeometry();
            geometry.Figures.Add(figure);
            return geometry;
        }
    }
}
