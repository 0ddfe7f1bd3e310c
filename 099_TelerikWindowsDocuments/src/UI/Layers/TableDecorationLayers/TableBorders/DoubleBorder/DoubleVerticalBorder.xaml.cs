/*
 * Vertical double table border, mirroring the horizontal one: left and right rectangles are filled
 * with the border colour over a white background. A negative margin centres it on the line.
 * UpdateSize scales only the width and leaves the height unchanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.Windows.Documents.UI.Layers.TableDecorationLayers.TableBorders.DoubleBorder
{
    public partial class DoubleVerticalBorder : VerticalTableBorderUIElement
    {
        public DoubleVerticalBorder()
        {
            this.InitializeComponent();
        }

        protected override void UpdateUIOverride()
        {
            if (this.AssociatedBorderGridItem != null)
            {
                float currentSize = 0f;
                if (this.AssociatedBorderGridItem.Border.Thickness > 0)
                {
                    currentSize = System.Math.Max(1, this.AssociatedBorderGridItem.Border.Thickness);
                }
                // Every side gets -(thickness*multiplier)/2 except the top, which is 1 larger.
                // Thickness 2 gives left -3, top -2, right -3, bottom -3. A zero thickness gives a
                // margin of 0, 1, 0, 0.
                this.Margin = new Thickness(-(currentSize * DoubleBorderHelper.GetBorderThicknessCoefficient(currentSize)) / 2, -(currentSize * DoubleBorderHelper.GetBorderThicknessCoefficient(currentSize)) / 2 + 1, -(currentSize * DoubleBorderHelper.GetBorderThicknessCoefficient(currentSize)) / 2, -(currentSize * DoubleBorderHelper.GetBorderThicknessCoefficient(currentSize)) / 2);

                this.LeftRectangle.Fill = new SolidColorBrush(AssociatedBorderGridItem.Border.Color);
                this.LayoutRoot.Background = new SolidColorBrush(Colors.White);

                this.RightRectangle.Fill = new SolidColorBrush(AssociatedBorderGridItem.Border.Color);
                this.Visibility = Visibility.Visible;
            }
            else
            {
                this.Visibility = Visibility.Hidden;
            }
        }

        public override void UpdateSize(float width, float height)
        {
            float adjustedWidth = width;
            if(width > 0)
            {
                // Nonpositive widths pass through unchanged. Otherwise the width is scaled with a
                // minimum of 3: width 1 gives 3, width 4 gives 10.
                adjustedWidth = System.Math.Max(width * DoubleBorderHelper.GetBorderThicknessCoefficient(width), DoubleBorderHelper.DefaultBorderSize);
            }

            base.UpdateSize(adjustedWidth, height);
        }
    }
}
