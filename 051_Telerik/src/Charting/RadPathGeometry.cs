using System.Collections.Generic;

namespace Telerik.Charting
{
    /// <summary>
    /// A path of the chart's layout (a line or an area of a series), drawn by the XAML and the bitmap render targets.
    /// </summary>
    public class RadPathGeometry
    {
        private readonly List<RadPathFigure> figures = new List<RadPathFigure>();

        public List<RadPathFigure> Figures
        {
            get { return this.figures; }
        }
    }

    /// <summary>
    /// One connected part of a path: a start point and the segments that follow it.
    /// </summary>
    public class RadPathFigure
    {
        private readonly List<RadPathSegment> segments = new List<RadPathSegment>();

        public RadPoint StartPoint { get; set; }

        public bool IsFilled { get; set; }

        public bool IsClosed { get; set; }

        public List<RadPathSegment> Segments
        {
            get { return this.segments; }
        }
    }

    /// <summary>
    /// A segment of a path figure.
    /// </summary>
    public abstract class RadPathSegment
    {
        protected RadPathSegment()
        {
            this.IsStroked = true;
        }

        public bool IsStroked { get; set; }
    }

    /// <summary>
    /// Straight lines through a list of points.
    /// </summary>
    public class RadPolyLineSegment : RadPathSegment
    {
        private readonly List<RadPoint> points = new List<RadPoint>();

        public List<RadPoint> Points
        {
            get { return this.points; }
        }
    }

    /// <summary>
    /// An elliptical arc to a point.
    /// </summary>
    public class RadArcSegment : RadPathSegment
    {
        public RadPoint Point { get; set; }

        public RadSize Size { get; set; }

        public double RotationAngle { get; set; }

        public SweepDirection SweepDirection { get; set; }

        public bool IsLargeArc { get; set; }
    }

    /// <summary>
    /// The direction an arc is drawn in.
    /// </summary>
    public enum SweepDirection
    {
        Counterclockwise,
        Clockwise
    }
}
