namespace Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders
{
    using System;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Documents.Model;

    /// <summary>
    /// Represents a <see cref="IUnderlineUIDecorationProvider"/> that represents wave.
    /// </summary>
    public class WaveDecoration : IUnderlineUIDecorationProvider
    {
        /// <summary>
        /// Creates <see cref="UIElement"/> that represents the wave decoration.
        /// </summary>
        /// <param name="currentRectangle">Current rectangle where the element should draw the underline.</param>
        /// <param name="color">Color of the underline.</param>
        /// <returns>Element that represents the underline.</returns>
        public UIElement CreateDecorationUI(RectangleF currentRectangle, Color color)
        {
            Path underlineElement = new Path();
            PathGeometry pathGeometry = new PathGeometry();
            PathFigure underlineFigure = new PathFigure();

            underlineElement.Stroke = new SolidColorBrush(color);
            underlineElement.StrokeThickness = 1;

            // The wave's peak-to-peak height is twice the rectangle height, and each segment spans
            // twice the height. Height 2 gives segments 4 wide, centered at Y + 4, reaching Y + 2
            // and Y + 6.
            double amplitude = currentRectangle.Height;
            double width = currentRectangle.Height * 2;
            double currentPositionY = currentRectangle.Y + (2 * amplitude);
            double currentPositionX = currentRectangle.X;

            // The wave starts at the low point, and each segment flips to the opposite extreme.
            underlineFigure.StartPoint = new Point(currentPositionX, currentPositionY + amplitude);
            currentPositionX += width;
            amplitude = -amplitude;

            while (currentPositionX < currentRectangle.Right)
            {
                underlineFigure.Segments.Add(new LineSegment
                {
                    Point = new Point(currentPositionX, currentPositionY + amplitude)
                });

                currentPositionX += width;
                amplitude = -amplitude;
            }

            // Steps back to the last vertex actually added, because the loop exits one step past
            // Right.
            currentPositionX -= width;

            Point lastSegmentPoint = new Point();
            lastSegmentPoint.X = currentRectangle.Right;
            // The final segment ends exactly at Right. Its height scales with the fraction of a
            // segment between the last vertex and Right.
            double relativeError = ((currentRectangle.Right - currentPositionX) / width) - 0.5;
            lastSegmentPoint.Y = currentPositionY + (relativeError * amplitude);

            underlineFigure.Segments.Add(new LineSegment
            {
                Point = lastSegmentPoint
            });

            pathGeometry.Figures.Add(underlineFigure);
            underlineElement.Data = pathGeometry;
            underlineElement.IsHitTestVisible = false;
            return underlineElement;
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            return LocalizationManager.GetString("Documents_WaveDecoration_WaveLine");
        }
    }
}
