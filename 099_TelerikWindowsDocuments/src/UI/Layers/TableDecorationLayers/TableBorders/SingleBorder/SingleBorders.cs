using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Telerik.Windows.Documents.UI.Layers.TableDecorationLayers.TableBorders.SingleBorder
{
    /// <summary>
    /// What the single border pieces share: a rectangle filled with the border's colour, at least one unit thick,
    /// centred on the border line and reaching half its thickness past both ends, so that the pieces of a table
    /// meet at the corners. No item hides the piece.
    /// </summary>
    internal static class SingleBorderHelper
    {
        internal static Rectangle CreateContent()
        {
            Rectangle rectangle = new Rectangle();
            rectangle.Stretch = Stretch.Fill;
            return rectangle;
        }

        internal static void Update(TableBorderUIElement element, Rectangle rectangle)
        {
            if (element.AssociatedBorderGridItem != null)
            {
                rectangle.Fill = new SolidColorBrush(element.AssociatedBorderGridItem.Border.Color);
                element.Visibility = Visibility.Visible;
            }
            else
            {
                element.Visibility = Visibility.Hidden;
            }
        }

        internal static float Thickness(float size)
        {
            return Math.Max(1f, size);
        }
    }

    /// <summary>
    /// A single vertical border line: its width is the border's thickness.
    /// </summary>
    public class SingleVerticalBorder : VerticalTableBorderUIElement
    {
        private readonly Rectangle rectangle = SingleBorderHelper.CreateContent();

        public SingleVerticalBorder()
        {
            this.Content = this.rectangle;
        }

        protected override void UpdateUIOverride()
        {
            SingleBorderHelper.Update(this, this.rectangle);
        }

        public override void UpdateSize(float width, float height)
        {
            float thickness = SingleBorderHelper.Thickness(width);
            this.Margin = new Thickness(-thickness / 2, -thickness / 2, 0, 0);
            base.UpdateSize(thickness, height + thickness);
        }
    }

    /// <summary>
    /// A single horizontal border line: its height is the border's thickness.
    /// </summary>
    public class SingleHorizontalBorder : HorizontalTableBorderUIElement
    {
        private readonly Rectangle rectangle = SingleBorderHelper.CreateContent();

        public SingleHorizontalBorder()
        {
            this.Content = this.rectangle;
        }

        protected override void UpdateUIOverride()
        {
            SingleBorderHelper.Update(this, this.rectangle);
        }

        public override void UpdateSize(float width, float height)
        {
            float thickness = SingleBorderHelper.Thickness(height);
            this.Margin = new Thickness(-thickness / 2, -thickness / 2, 0, 0);
            base.UpdateSize(width + thickness, thickness);
        }
    }

    /// <summary>
    /// A single border's crossing: a square of the border's thickness on the crossing point.
    /// </summary>
    public class SingleCrossBorder : CrossTableBorderUIElement
    {
        private readonly Rectangle rectangle = SingleBorderHelper.CreateContent();

        public SingleCrossBorder()
        {
            this.Content = this.rectangle;
        }

        protected override void UpdateUIOverride()
        {
            SingleBorderHelper.Update(this, this.rectangle);
        }

        public override void UpdateSize(float width, float height)
        {
            float horizontal = SingleBorderHelper.Thickness(width);
            float vertical = SingleBorderHelper.Thickness(height);
            this.Margin = new Thickness(-horizontal / 2, -vertical / 2, 0, 0);
            base.UpdateSize(horizontal, vertical);
        }
    }
}
