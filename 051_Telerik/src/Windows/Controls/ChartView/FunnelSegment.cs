/*
 * Holds the visual for one funnel segment: a closed, filled Path that is built on first use, plus
 * a LegendItem kept in step with the same data point. Update reads Path before anything else,
 * which creates the figure, and then rebuilds the figure's outline from the point's vertex array.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Controls.Legend;

namespace Telerik.Windows.Controls.ChartView
{
    using Charting = global::Telerik.Charting;

    internal class FunnelSegment
    {
        internal readonly LegendItem LegendItem;
        internal Charting.FunnelDataPoint point;

        /// <summary>
        /// A single transform shifts the path half a pixel in each direction and is set as the
        /// path's RenderTransform.
        /// </summary>
        TranslateTransform singlePixelFix;
        Path path;
        PathFigure figure;

        /// <summary>
        /// Initializes a new instance of the FunnelSegment class.
        /// </summary>
        public FunnelSegment()
        {
            singlePixelFix = new TranslateTransform();
            singlePixelFix.X = 0.5;
            singlePixelFix.Y = 0.5;

            this.LegendItem = new LegendItem();
        }

        /// <summary>
        /// When overridden in a derived class, gets the visual element that
        /// represents this segment.
        /// </summary>
        public virtual Path Path
        {
            get
            {
                // The figure field is assigned only here, so a derived class that overrides Path
                // leaves it null, and Update then skips the geometry.
                if (path == null)
                {
                    figure = new PathFigure();
                    figure.IsClosed = true;
                    figure.IsFilled = true;

                    PathGeometry geometry = new PathGeometry();
                    geometry.Figures.Add(figure);

                    this.path = new Path();
                    this.path.Data = geometry;
                    this.path.RenderTransform = singlePixelFix;
                    this.path.UseLayoutRounding = true;
                }
                return path;
            }
        }

        internal void Update(Charting.FunnelDataPoint dataPoint, DataPointBinding legendTitleBinding)
        {
            this.point = dataPoint;

            this.LegendItem.Presenter = dataPoint;
            LegendHelper.UpdateLegendTitle(this.LegendItem, dataPoint, legendTitleBinding);

            Path.DataContext = dataPoint;
            Path.Tag = dataPoint;

            // With no points, the data context, tag and legend are still updated, but the previous
            // outline stays in place.
            if (figure == null || dataPoint.points.Length ==0)
                return;

            figure.Segments.Clear();
            figure.StartPoint = dataPoint.points[0];

            // Example: four points give a start point and three line segments, and IsClosed adds
            // the fourth edge back to the start.
            for (int i = 1; i < dataPoint.points.Length; i++)
            {
                LineSegment segment = new LineSegment() { Point = dataPoint.points[i] };
                figure.Segments.Add(segment);
            }
        }
    }
}
