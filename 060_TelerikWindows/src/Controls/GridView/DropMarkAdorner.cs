/*
 * Draws a vertical drop line, as wide as the pen and as tall as the adorned element, over a grid
 * element. Its horizontal place is applied as a translation in GetDesiredTransform, not by layout.
 * SetHorizontalPosition and UpdateAlignment store their values and ask the parent AdornerLayer to
 * update the adorned element, which recomputes the transform. The adorner is not hit-test visible,
 * so mouse input passes through it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Telerik.Windows.Controls.GridView
{
    internal class DropMarkAdorner : Adorner
    {
        private DropMarkAlignment alignment;
        private double horizontalPosition;
        private readonly Pen pen;

        public DropMarkAdorner(UIElement adornedElement, Pen pen)
            : base(adornedElement)
        {
            this.pen = pen;
            this.IsHitTestVisible = false;
        }

        /// <summary>
        /// Shifts left by half the pen thickness so the line is centred on the position. Far
        /// alignment adds the element width. For example, position 10, thickness 2, width 100 and
        /// Far give an offset of 109. Without a pen the raw position is used.
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            double adjustedX = this.horizontalPosition;
            if (this.pen != null)
            {
                adjustedX -= this.pen.Thickness / 2;
                if (this.alignment == DropMarkAlignment.Far)
                {
                    adjustedX += this.AdornedElement.RenderSize.Width;
                }
            }

            return new GeneralTransformGroup
            {
                Children = 
                {
                    base.GetDesiredTransform(transform),
                    new TranslateTransform(adjustedX, 0)
                }
            };
        }

        /// <summary>
        /// The adorner is pen-thickness wide and as tall as the adorned element, or Size.Empty when
        /// there is no pen.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            this.AdornedElement.Measure(constraint);

            Size size = Size.Empty;

            if (this.pen == null)
            {
                return size;
            }

            return new Size(this.pen.Thickness, this.AdornedElement.RenderSize.Height);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (this.pen != null)
            {
                Size size = RenderSize;

                // Because the adorner is one pen thickness wide, a line drawn down its centre
                // fills it exactly.
                Point topPoint = new Point(size.Width / 2, 0);
                Point bottomPoint = new Point(topPoint.X, size.Height);

                drawingContext.DrawLine(this.pen, topPoint, bottomPoint);
            }

            base.OnRender(drawingContext);
        }

        public void SetHorizontalPosition(double x)
        {
            this.horizontalPosition = x;
            this.UpdatePosition();
        }

        /// <summary>
        /// An update is requested only when the alignment actually changes.
        /// </summary>
        public void UpdateAlignment(DropMarkAlignment newAlignment)
        {
            if (this.alignment != newAlignment)
            {
                this.alignment = newAlignment;
                this.UpdatePosition();
            }
        }

        /// <summary>
        /// Before the adorner is in an AdornerLayer, no update is requested.
        /// </summary>
        private void UpdatePosition()
        {
            var layer = this.Parent as AdornerLayer;
            if (layer != null)
            {
                layer.Update(this.AdornedElement);
            }
        }
    }
}
