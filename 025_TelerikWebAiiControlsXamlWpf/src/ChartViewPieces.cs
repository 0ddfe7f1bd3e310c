using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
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

    /// <summary>
    /// A data point of a chart view series drawn as a shape (a Path, Ellipse, Rectangle or Polygon).
    /// </summary>
    public class ShapePoint<T> where T : Shape
    {
        public ShapePoint(T shape)
        {
            this.Shape = shape;
        }

        public T Shape { get; private set; }
    }

    /// <summary>
    /// A label of a chart view axis: the TextBlock that shows it.
    /// </summary>
    public class ChartViewAxisLabel
    {
        public ChartViewAxisLabel(TextBlock label)
        {
            this.Label = label;
        }

        public TextBlock Label { get; private set; }
    }

    /// <summary>
    /// A tick of a chart view axis: the Rectangle that draws it.
    /// </summary>
    public class ChartViewAxisTick
    {
        public ChartViewAxisTick(Rectangle tick)
        {
            this.Tick = tick;
        }

        public Rectangle Tick { get; private set; }
    }

    /// <summary>
    /// A bar of a chart view bar series: the Border that draws it.
    /// </summary>
    public class ChartViewBarItem
    {
        public ChartViewBarItem(Border bar)
        {
            this.Bar = bar;
        }

        public Border Bar { get; private set; }
    }

    /// <summary>
    /// The content presenter of a chart view element, such as an axis title.
    /// </summary>
    public class ChartViewContentPresenter
    {
        public ChartViewContentPresenter(ContentPresenter presenter)
        {
            this.Presenter = presenter;
        }

        public ContentPresenter Presenter { get; private set; }

        /// <summary>
        /// Reads an attached property (such as Canvas.Left) set on the presenter.
        /// </summary>
        public T GetAttachedProperty<T>(string ownerType, string propertyName)
        {
            return this.Presenter.GetAttachedProperty<T>(ownerType, propertyName);
        }
    }

    /// <summary>
    /// Constants that the WPF wrappers share.
    /// </summary>
    public static class XamlConstants
    {
        /// <summary>
        /// The assembly of the design-time editors that the wrappers' properties name in their Editor attributes.
        /// </summary>
        public const string XamlDesignerNamespace = "Telerik.WebAii.Controls.Xaml.Design";
    }
}
