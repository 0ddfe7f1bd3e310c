namespace Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Documents.Model;

    /// <summary>
    /// Represents a <see cref="IUnderlineUIDecorationProvider"/> that represents default line.
    /// </summary>
    public class LineDecoration : IUnderlineUIDecorationProvider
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

                // A fresh copy is returned each time, so every Line gets its own collection. The
                // stored frozen one is never handed out.
                return new DoubleCollection(new List<double>(this.strokeDashArray));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LineDecoration"/> class.
        /// </summary>
        public LineDecoration()
        {
            this.strokeDashArray = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LineDecoration"/> class.
        /// </summary>
        /// <param name="strokeDashArray">The stroke dash array.</param>
        public LineDecoration(DoubleCollection strokeDashArray)
        {
            // The caller's collection is frozen in place, so later changes to it throw. Passing
            // null throws at Freeze.
            this.strokeDashArray = strokeDashArray;
            this.strokeDashArray.Freeze();
        }

        /// <summary>
        /// Creates <see cref="UIElement"/> that represents the line decoration.
        /// </summary>
        /// <param name="currentRectangle">Current rectangle where the element should draw the underline.</param>
        /// <param name="color">Color of the underline.</param>
        /// <returns>Element that represents the underline.</returns>
        public UIElement CreateDecorationUI(RectangleF currentRectangle, Color color)
        {
            Line element = new Line();
            element.Stroke = new SolidColorBrush(color);

            double strokeY;
            // Heights above 0.5 are rounded to whole units. Height 1.4 at Top 10.2 gives thickness
            // 1 and y = 11 + 1.5 = 12.5.
            if (currentRectangle.Height > 0.5)
            {
                // Math.Round rounds halves to even, so a height of 2.5 gives a thickness of 2.
                element.StrokeThickness = Math.Round(currentRectangle.Height);
                strokeY = Math.Ceiling(currentRectangle.Top) + ((element.StrokeThickness * 3) / 2);
            }
            else
            {
                element.StrokeThickness = currentRectangle.Height;
                // The line's center sits 1.5 thicknesses below Top.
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
            if (this.strokeDashArray != null)
            {
                // A dashed instance returns its dash pattern text, not a localized name.
                return this.strokeDashArray.ToString();
            }

            return LocalizationManager.GetString("Documents_LineDecoration_SingleLine");
        }
    }
}
