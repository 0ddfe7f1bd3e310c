namespace Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders
{
    using System;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Documents.Model;

    /// <summary>
    /// Represents a <see cref="IUnderlineUIDecorationProvider"/> that represents thick line.
    /// </summary>
    public class ThickLineDecoration : IUnderlineUIDecorationProvider
    {
        private DoubleCollection strokeDashArray;

        /// <summary>
        /// Gets the stoke dash array for the line decoration.
        /// </summary>
        public DoubleCollection StrokeDashArray
        {
            get
            {
                if (this.strokeDashArray == null)
                {
                    return null;
                }

                return new DoubleCollection(new System.Collections.Generic.List<double>(this.strokeDashArray));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ThickLineDecoration"/> class.
        /// </summary>
        public ThickLineDecoration()
        {
            this.strokeDashArray = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ThickLineDecoration"/> class.
        /// </summary>
        /// <param name="strokeDashArray">The stroke dash array.</param>
        public ThickLineDecoration(DoubleCollection strokeDashArray)
        {
            // Unlike LineDecoration, this constructor does not freeze the collection; the getter
            // still hands out copies.
            this.strokeDashArray = strokeDashArray;
        }

        /// <summary>
        /// Creates <see cref="UIElement"/> that represents the thick line decoration.
        /// </summary>
        /// <param name="currentRectangle">Current rectangle where the element should draw the underline.</param>
        /// <param name="color">Color of the underline.</param>
        /// <returns>Element that represents the underline.</returns>
        public UIElement CreateDecorationUI(RectangleF currentRectangle, Color color)
        {
            Line element = new Line();
            element.Stroke = new SolidColorBrush(color);

            double strokeY;
            if (currentRectangle.Height > 0.5)
            {
                // The stroke is 1.5 times the rectangle height. Height 2 gives thickness 3 and y =
                // ceil(Top) + 4.5.
                element.StrokeThickness = Math.Round(currentRectangle.Height * 1.5f);
                strokeY = Math.Ceiling(currentRectangle.Top) + ((element.StrokeThickness * 3) / 2);
            }
            else
            {
                // Heights of 0.5 or less are not scaled, so a thin thick line is as thin as a
                // plain one.
                element.StrokeThickness = currentRectangle.Height;
                strokeY = currentRectangle.Top + ((element.StrokeThickness * 3) / 2);
            }

            element.X1 = currentRectangle.Left;
            element.Y1 = strokeY;

            element.X2 = currentRectangle.Right;
            element.Y2 = strokeY;
            element.IsHitTestVisible = false;
            element.StrokeDashArray = this.StrokeDashArray;
            return element;
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            return LocalizationManager.GetString("Documents_ThickLineDecoration_ThickLine");
        }
    }
}
