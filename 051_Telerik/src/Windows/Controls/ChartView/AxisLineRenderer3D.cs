/*
 * Draws every displayed axis line and its tick marks as straight segments in a single WPF Path on
 * the renderer's canvas. Render builds a fresh PathGeometry on each call and swaps it into the
 * Path. An invisible state or axes that are not displayed simply produce an empty geometry. Style
 * changes are applied straight to that same Path.
 */
namespace Telerik.Windows.Controls.ChartView
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using Telerik.Charting;

    internal class AxisLineRenderer3D : RendererBase3D
    {
        /// <summary>
        /// This is the one Path shared by all axes. It is created once and moved between canvases,
        /// never recreated.
        /// </summary>
        private Path axisLine;
        private Style lineStyle;

        internal AxisLineRenderer3D()
        {      
            this.axisLine = new Path();           
            // The default look is a black stroke one unit thick, used until LineStyle is replaced.
            var s = new Style();
            s.Setters.Add(new Setter(Path.StrokeProperty, Brushes.Black));
            s.Setters.Add(new Setter(Path.StrokeThicknessProperty, 1d));
            this.LineStyle = s;
        }

        internal Style LineStyle
        {
            get
            {
                return this.lineStyle;
            }

            set
            {
                if (this.lineStyle != value)
                {
                    this.lineStyle = value;
                    this.axisLine.Style = this.lineStyle;
                }
            }
        }
        
        internal override void OnRenderSurfaceChanged(Canvas oldRenderSurface, Canvas newRenderSurface)
        {
            base.OnRenderSurfaceChanged(oldRenderSurface, newRenderSurface);
            // The Path is removed from the old canvas before being added to the new one, because a
            // WPF element can have only one visual parent.
            if (oldRenderSurface != null)
            {                
                oldRenderSurface.Children.Remove(this.axisLine);                
            }

            if (newRenderSurface != null)
            {
                newRenderSurface.Children.Add(this.axisLine);
            }
        }
        
        internal void Render(List<AxisPresentation3D> axisPresentations, bool isVisible)
        {
            // Because each call creates a new geometry, figures from the previous render never
            // pile up.
            var g = new PathGeometry();
            if (isVisible)
            {
                foreach (var presentation in axisPresentations)
                {
                    if (presentation.ShouldDisplayAxis)
                    {
                        Render(presentation, g);
                    }
                }                
            }

            this.axisLine.Data = g;            
        }

        private static void Render(AxisPresentation3D axisPresentation, PathGeometry pathGeometry)
        {
            // Each axis adds one figure for its main line and then one figure per tick, all in the
            // same geometry, built from two-dimensional start and end points.
            PathFigure pathFigure = CreatePathFigure(axisPresentation.StartPoint, axisPresentation.EndPoint);
            pathGeometry.Figures.Add(pathFigure);

            foreach (AxisTickModel3D tickModel in axisPresentation.ticks)
            {
                pathFigure = CreatePathFigure(tickModel.startPoint, tickModel.endPoint);
                pathGeometry.Figures.Add(pathFigure);
            }
        }

        private static PathFigure CreatePathFigure(RadPoint startPoint, RadPoint endPoint)
        {
            PathFigure pathFigure = new PathFigure() { StartPoint = startPoint.ToPoint() };
            // Passing true makes the segment stroked, which is what makes the line visible.
            pathFigure.Segments.Add(new LineSegment(endPoint.ToPoint(), true));

            return pathFigure;
        }
    }
}
