using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Charting;
using Telerik.Windows.Controls.Legend;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// The slice of a pie that shows a point: a path from the centre (moved out by the point's offset) along the
    /// point's arc, and the legend item of the point.
    /// </summary>
    internal class PieSegment
    {
        internal DataPoint point;

        private Path path;
        private LegendItem legendItem;

        public virtual Path Path
        {
            get
            {
                if (this.path == null)
                {
                    this.path = new Path();
                }

                return this.path;
            }
        }

        internal LegendItem LegendItem
        {
            get
            {
                if (this.legendItem == null)
                {
                    this.legendItem = new LegendItem();
                }

                return this.legendItem;
            }
        }

        /// <summary>
        /// The point on the circle around the centre at the angle (degrees, clockwise on screen from the X axis).
        /// </summary>
        internal static Point CalculateArcPoint(double angle, Point center, double radius)
        {
            double radians = angle * Math.PI / 180;
            return new Point(center.X + radius * Math.Cos(radians), center.Y + radius * Math.Sin(radians));
        }

        /// <summary>
        /// The centre of the slice: the pie's centre moved out along the middle of the slice by the point's offset (a
        /// part of the radius).
        /// </summary>
        internal static Point GetCenterPointWithOffset(PieDataPoint dataPoint, Point center, double radius, double startAngle)
        {
            if (dataPoint.OffsetFromCenter == 0)
            {
                return center;
            }

            return CalculateArcPoint(startAngle + dataPoint.SweepAngle / 2, center, radius * dataPoint.OffsetFromCenter);
        }

        /// <summary>
        /// Shows the point from the start angle of the context, which then moves on past the slice.
        /// </summary>
        internal void Update(PieDataPoint dataPoint, PieUpdateContext context)
        {
            this.point = dataPoint;
            dataPoint.startAngle = context.StartAngle;

            this.LegendItem.Presenter = dataPoint;
            this.LegendItem.MarkerGeometry = context.MarkerGeometry;
            LegendHelper.UpdateLegendTitle(this.LegendItem, dataPoint, context.LegendTitleBinding);

            this.UpdateCore(dataPoint, context);
        }

        protected virtual void UpdateCore(PieDataPoint dataPoint, PieUpdateContext context)
        {
            double startAngle = context.StartAngle;
            double sweepAngle = dataPoint.SweepAngle;
            Point center = GetCenterPointWithOffset(dataPoint, context.Center, context.Radius, startAngle);
            context.StartAngle += sweepAngle;

            if (Math.Abs(sweepAngle) >= 360)
            {
                this.Path.Data = new EllipseGeometry(center, context.Radius, context.Radius);
                return;
            }

            PathFigure figure = new PathFigure { StartPoint = center, IsClosed = true, IsFilled = true };
            figure.Segments.Add(new LineSegment(CalculateArcPoint(startAngle, center, context.Radius), true));
            figure.Segments.Add(new ArcSegment(
                CalculateArcPoint(startAngle + sweepAngle, center, context.Radius),
                new Size(context.Radius, context.Radius),
                0,
                Math.Abs(sweepAngle) > 180,
                sweepAngle >= 0 ? System.Windows.Media.SweepDirection.Clockwise : System.Windows.Media.SweepDirection.Counterclockwise,
                true));

            PathGeometry geometry = new PathGeometry();
            geometry.Figures.Add(figure);
            this.Path.Data = geometry;
        }
    }

    /// <summary>
    /// Binds the items of a pie series to slices; the series' legend follows the titles of the items.
    /// </summary>
    internal class PieSeriesDataSource : SingleValuePointDataSource
    {
        protected override IDataPoint CreateDataPoint()
        {
            return new PieDataPoint();
        }

        protected override void InitializeBinding(DataPointBindingEntry binding)
        {
            base.InitializeBinding(binding);

            PieSeries series = this.Owner as PieSeries;
            if (series != null)
            {
                PieDataPoint point = binding.DataPoint as PieDataPoint;
                if (point != null)
                {
                    series.UpdateLegendTitle(point);
                }
                else
                {
                    series.UpdateLegendTitles();
                }
            }
        }
    }
}
