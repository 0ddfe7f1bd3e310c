/*
 * Horizontal double table border: two rectangles filled with the border colour over a white
 * background. A negative margin centres the element on the border line. UpdateSize scales only the
 * height and passes the width through.
 */
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Documents.UI.Layers.TableDecorationLayers.TableBorders.DoubleBorder
{
    public partial class DoubleHorizontalBorder : HorizontalTableBorderUIElement
    {
        public DoubleHorizontalBorder()
        {
            this.InitializeComponent();
        }

        protected override void UpdateUIOverride()
        {
            if(this.AssociatedBorderGridItem != null)
            {
                float currentSize = 0f;
                if (this.AssociatedBorderGridItem.Border.Thickness > 0)
                {
                    currentSize = System.Math.Max(1, this.AssociatedBorderGridItem.Border.Thickness);
                }
                // Each side moves out by half the scaled width: thickness 2 gives -(2*3)/2 = -3.
                // Unlike the cross element, no half-thickness term is added.
                this.Margin = new Thickness(-(currentSize * DoubleBorderHelper.GetBorderThicknessCoefficient(currentSize)) / 2);

                this.TopRectangle.Fill = new SolidColorBrush(AssociatedBorderGridItem.Border.Color);
                this.LayoutRoot.Background = new SolidColorBrush(Colors.White);

                this.BottomRectangle.Fill = new SolidColorBrush(AssociatedBorderGridItem.Border.Color);
                this.Visibility = Visibility.Visible;
            }
            else
            {
                this.Visibility = Visibility.Hidden;
            }
        }

        public override void UpdateSize(float width, float height)
        {
            float adjustedHeight = height;
            if (height > 0)
            {
                // Same scaling as the cross element, applied to height alone; for height 4 the
                // result is max(4*2.5, 3) = 10.
                adjustedHeight = System.Math.Max(height * DoubleBorderHelper.GetBorderThicknessCoefficient(height), DoubleBorderHelper.DefaultBorderSize);
            }

            base.UpdateSize(width, adjustedHeight);
        }
    }
}
