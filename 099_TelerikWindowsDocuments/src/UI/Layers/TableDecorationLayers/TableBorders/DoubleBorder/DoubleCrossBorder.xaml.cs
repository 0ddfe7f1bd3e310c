/*
 * Draws the point where double table borders meet. UpdateUIOverride paints the line rectangles in
 * the border colour over a white background. It hides each arm whose direction flag is set,
 * keeping the top and bottom arms on the first and last row box respectively. It shows a corner
 * square wherever two neighbouring arms are both hidden. UpdateSize enlarges both dimensions with
 * the double-border multiplier.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI.Layers.TableDecorationLayers.TableBorders.DoubleBorder
{
    public partial class DoubleCrossBorder : CrossTableBorderUIElement
    {
        public DoubleCrossBorder()
        {
            this.InitializeComponent();
        }

        protected override void UpdateUIOverride()
        {
            if (this.AssociatedBorderGridItem != null)
            {
                var cross = this.AssociatedCrossBorderGridItem;
                float currentSize = 0f;
                // A thickness of zero or less leaves the size at 0, and a positive thickness below
                // 1 is raised to 1.
                if(this.AssociatedBorderGridItem.Border.Thickness > 0)
                {
                    currentSize = System.Math.Max(1, this.AssociatedBorderGridItem.Border.Thickness);
                }
                
                // The element is pulled outward on every side by half its scaled width plus half
                // the raw thickness. For thickness 2 the multiplier is 3, so the margin is
                // -(2*3/2) - 1 = -4; for thickness 4 it is -(4*2.5/2) - 2 = -7.
                this.Margin = new Thickness(-(currentSize * DoubleBorderHelper.GetBorderThicknessCoefficient(currentSize) / 2f) - currentSize / 2f);

                SolidColorBrush lineColor = new SolidColorBrush(cross.Border.Color);
                SolidColorBrush white = new SolidColorBrush(Colors.White);

                // The white background fills the space between the two lines of the double border.
                this.LayoutRoot.Background = white;

                this.TLRect.Fill = lineColor;
                this.TRRect.Fill = lineColor;
                this.BLRect.Fill = lineColor;
                this.BRRect.Fill = lineColor;

                this.LeftRect.Fill = lineColor;
                this.TopRect.Fill = lineColor;
                this.RightRect.Fill = lineColor;
                this.BottomRect.Fill = lineColor;

                // A set flag hides that arm. Top and bottom stay visible on the first or last row
                // box, where no neighbouring border continues the line.
                bool hideLeft = cross.CrossBorderDirection.HasFlag(CrossBorderDirection.Left);
                bool hideTop = cross.CrossBorderDirection.HasFlag(CrossBorderDirection.Top) && !this.IsOnFirstRowBox;
                bool hideRight = cross.CrossBorderDirection.HasFlag(CrossBorderDirection.Right);
                bool hideBottom = cross.CrossBorderDirection.HasFlag(CrossBorderDirection.Bottom) && !this.IsOnLastRowBox;

                this.LeftRect.Visibility = hideLeft ? Visibility.Collapsed : Visibility.Visible;
                this.TopRect.Visibility = hideTop ? Visibility.Collapsed : Visibility.Visible;
                this.RightRect.Visibility = hideRight ? Visibility.Collapsed : Visibility.Visible;
                this.BottomRect.Visibility = hideBottom ? Visibility.Collapsed : Visibility.Visible;

                // A corner square appears only when both arms next to it are hidden. For example,
                // with Top and Left set off the first row, only TLRect shows.
                this.TLRect.Visibility = hideTop && hideLeft ? Visibility.Visible : Visibility.Collapsed;
                this.TRRect.Visibility = hideTop && hideRight ? Visibility.Visible : Visibility.Collapsed;
                this.BLRect.Visibility = hideBottom && hideLeft ? Visibility.Visible : Visibility.Collapsed;
                this.BRRect.Visibility = hideBottom && hideRight ? Visibility.Visible : Visibility.Collapsed;

                this.Visibility = Visibility.Visible;
            }
            else
            {
                // Hidden, unlike Collapsed, makes the element invisible but still lets it take up
                // layout space.
                this.Visibility = Visibility.Hidden;
            }
        }

        public override void UpdateSize(float width, float height)
        {
            float adjustedHeight = height;
            if(height > 0)
            {
                // Nonpositive sizes pass through unchanged. Otherwise the size is scaled and at
                // least 3: 0.5 gives max(1.5, 3) = 3, 2 gives 6, and 5 gives 11.25.
                adjustedHeight = System.Math.Max(height * DoubleBorderHelper.GetBorderThicknessCoefficient(height), DoubleBorderHelper.DefaultBorderSize);
            }
            float adjustedWidth = width;
            if (width > 0)
            {
                adjustedWidth = System.Math.Max(width * DoubleBorderHelper.GetBorderThicknessCoefficient(width), DoubleBorderHelper.DefaultBorderSize);
            }

            base.UpdateSize(adjustedWidth, adjustedHeight);
        }
    }
}
