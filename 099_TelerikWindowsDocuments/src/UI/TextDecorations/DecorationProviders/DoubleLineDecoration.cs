/*
 * Draws a double underline as one Path holding two horizontal line figures that run from the
 * rectangle's left edge to its right edge. Stroke thickness and spacing are derived from the
 * rectangle height. Taller rectangles are snapped to whole units, while very thin ones are scaled
 * directly from the height.
 */
namespace Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders
{
    using System;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Documents.Model;

    /// <summary>
    /// Represents <see cref="IUnderlineUIDecorationProvider"/> that represent double line.
    /// </summary>
    public class DoubleLineDecoration : IUnderlineUIDecorationProvider
    {
        /// <summary>
        /// Creates <see cref="UIElement"/> that represents the double line.
        /// </summary>
        /// <param name="currentRectangle">Current rectangle where the element should draw the strikethrough.</param>
        /// <param name="color">Color of the underline.</param>
        /// <returns>Element that represents the underline.</returns>
        public UIElement CreateDecorationUI(RectangleF currentRectangle, Color color)
        {
            Path underlineElement = new Path();
            PathGeometry strikethroughPathGeometry = new PathGeometry();
            PathFigure strikethroughFirstLineFigure = new PathFigure();
            PathFigure strikethroughSecondLineFigure = new PathFigure();
            LineSegment strikethroughFirstLine = new LineSegment();
            LineSegment strikethroughSecondLine = new LineSegment();
            underlineElement.Stroke = new SolidColorBrush(color);

            double strokeYCoordinateFirstLine;
            double strokeYCoordinateSecondLine;

            // Above 0.7, the thickness is a third of the height rounded up, with a minimum of 1,
            // and the first line's upper edge sits on the whole number floor(Top + 1). For
            // example, Top 10.3 and Height 4 give thickness 2, a first line center of 11 + 1 = 12
            // and a second center of 12 + floor(4 / 3) + 2 = 15, leaving a 1 unit gap between the
            // two strokes.
            if (currentRectangle.Height > 0.7)
            {
                underlineElement.StrokeThickness = Math.Max(Math.Ceiling((double)(currentRectangle.Height / 3)), 1d);

                strokeYCoordinateFirstLine = Math.Floor(currentRectangle.Top + 1) + (underlineElement.StrokeThickness / 2);
                strokeYCoordinateSecondLine = strokeYCoordinateFirstLine + Math.Max(Math.Floor((double)(currentRectangle.Height / 3)), 1d) + underlineElement.StrokeThickness;
            }
            else
            {
                // At 0.7 or less, the stroke is as thick as the rectangle is high and the second
                // center lies two thicknesses lower, leaving one thickness of space. For example,
                // Height 0.5 and Top 10 give centers of 10.25 and 11.25.
                underlineElement.StrokeThickness = currentRectangle.Height;
                strokeYCoordinateFirstLine = currentRectangle.Top + (underlineElement.StrokeThickness / 2);
                strokeYCoordinateSecondLine = strokeYCoordinateFirstLine + (2 * underlineElement.StrokeThickness);
            }

            strikethroughFirstLineFigure.StartPoint = new Point(currentRectangle.Left, strokeYCoordinateFirstLine);
            strikethroughFirstLine.Point = new Point(currentRectangle.Right, strokeYCoordinateFirstLine);

            strikethroughSecondLineFigure.StartPoint = new Point(currentRectangle.Left, strokeYCoordinateSecondLine);
            strikethroughSecondLine.Point = new Point(currentRectangle.Right, strokeYCoordinateSecondLine);

            strikethroughFirstLineFigure.Segments.Add(strikethroughFirstLine);
            strikethroughSecondLineFigure.Segments.Add(strikethroughSecondLine);
            // Both figures live in a single geometry, so the one Stroke brush and StrokeThickness
            // set above apply to both lines.
            strikethroughPathGeometry.Figures.Add(strikethroughFirstLineFigure);
            strikethroughPathGeometry.Figures.Add(strikethroughSecondLineFigure);

            underlineElement.Data = strikethroughPathGeometry;
            // The Path is excluded from hit testing, so pointer input passes through it to
            // whatever lies below.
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
            return LocalizationManager.GetString("Documents_DoubleLineDecoration_DoubleLine");
        }
    }
}
