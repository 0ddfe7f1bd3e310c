using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Telerik.Windows.Documents.Selection
{
    /// <summary>
    /// How a selection handle looks: at rest (<see cref="Collapsed"/>) or enlarged while it is dragged.
    /// </summary>
    public enum TouchSelectorState
    {
        Collapsed,
        Expanded
    }

    /// <summary>
    /// A touch selection handle (the selection layer shows one at each end of the selection, or one at the caret):
    /// a round grip hanging below the position it marks, on a short stem. It is placed by the position its stem's
    /// top marks and hidden when the selection has no end on its page. The drag itself is handled by the touch
    /// handler, so the handle takes no input.
    /// </summary>
    public class TouchSelector : Canvas
    {
        private const double CollapsedDiameter = 12;
        private const double ExpandedDiameter = 18;
        private const double StemHeight = 4;

        private static readonly Brush GripBrush = CreateFrozenBrush(Color.FromRgb(0x25, 0xA0, 0xDA));

        private readonly Ellipse grip = new Ellipse();
        private readonly Rectangle stem = new Rectangle();

        public TouchSelector()
        {
            this.IsHitTestVisible = false;
            this.Visibility = Visibility.Collapsed;

            this.grip.Fill = GripBrush;
            this.stem.Fill = GripBrush;
            this.stem.Width = 2;
            this.stem.Height = StemHeight;

            this.Children.Add(this.stem);
            this.Children.Add(this.grip);
            this.SetState(TouchSelectorState.Collapsed);
        }

        public TouchSelectorState State { get; private set; }

        public void SetState(TouchSelectorState state)
        {
            this.State = state;
            double diameter = state == TouchSelectorState.Expanded ? ExpandedDiameter : CollapsedDiameter;
            this.grip.Width = diameter;
            this.grip.Height = diameter;
            this.Width = diameter;
            this.Height = diameter + StemHeight;

            Canvas.SetLeft(this.stem, (diameter - this.stem.Width) / 2);
            Canvas.SetTop(this.stem, 0);
            Canvas.SetLeft(this.grip, 0);
            Canvas.SetTop(this.grip, StemHeight);
        }

        /// <summary>
        /// Shows the handle with its stem's top at the point (in the layer's coordinates).
        /// </summary>
        public void SetPosition(Point position)
        {
            Canvas.SetLeft(this, position.X - (this.Width / 2));
            Canvas.SetTop(this, position.Y);
            this.Visibility = Visibility.Visible;
        }

        public void Hide()
        {
            this.Visibility = Visibility.Collapsed;
        }

        private static Brush CreateFrozenBrush(Color color)
        {
            SolidColorBrush brush = new SolidColorBrush(color);
            brush.Freeze();
            return brush;
        }
    }
}
