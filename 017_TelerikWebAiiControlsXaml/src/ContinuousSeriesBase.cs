using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Base of the chart view series drawn as connected lines or areas: the series' paths and the
    /// points of their figures.
    /// </summary>
    public class ContinuousSeriesBase : Control
    {
        public ContinuousSeriesBase()
            : base()
        {
        }

        /// <summary>
        /// Gets the paths that draw the series; a new search runs on every read.
        /// </summary>
        public IList<Path> Paths
        {
            get { return this.Find.AllByType<Path>(); }
        }

        /// <summary>
        /// Gets the figures of the series' line, the first path.
        /// </summary>
        public List<PathFigure> Figures
        {
            get { return (this.Paths[0].Data as PathGeometry).Figures; }
        }

        /// <summary>
        /// Gets the points of a figure: its start point, then the points of its polyline segments.
        /// </summary>
        protected IEnumerable<Point> GetPoints(PathFigure figure)
        {
            yield return figure.StartPoint;

            foreach (PathSegment pathSegment in figure.Segments)
            {
                PolyLineSegment polyLineSegment = (PolyLineSegment)pathSegment;

                foreach (Point point in polyLineSegment.Points)
                {
                    yield return point;
                }
            }
        }
    }
}
