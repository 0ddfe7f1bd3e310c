using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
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
}
