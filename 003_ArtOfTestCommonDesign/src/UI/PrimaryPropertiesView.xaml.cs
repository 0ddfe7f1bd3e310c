using System;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows;

namespace ArtOfTest.Common.Design.UI
{
    public partial class PrimaryPropertiesView : UserControl
    {
        public PrimaryPropertiesView()
        {
            InitializeComponent();
        }
    }
}

namespace ArtOfTest.Common.Design.UI.CustomEditors
{
    /// <summary>
    /// A wrapping panel in which every item in a row gets the same width. MeasureOverride and
    /// ArrangeOverride apply the same wrap rule and must be changed together.
    /// </summary>
    class PropertyPanel : Panel
    {

        /// <summary>
        /// With unbounded width all children go on one row. Otherwise a child starts a new row when
        /// (items in row + 1) * max(widest so far, its width) exceeds the width. Example: at width
        /// 300, children of 90 and 100 share a row and an 80 still fits, since 3 * 100 = 300. A
        /// fourth child of 50 gives 4 * 100 = 400 and wraps.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            // Will have size 0 in Height for an empty Children collection.

            Size sz = new Size(0, 0);

            if (availableSize.Width == Double.PositiveInfinity)
            {
                // Calculate the size of a single row.
                foreach (UIElement el in Children)
                {
                    el.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                    sz.Width += el.DesiredSize.Width;
                    sz.Height = Math.Max(sz.Height, el.DesiredSize.Height);
                }
                // The height never exceeds what the parent offered.
                sz.Height = Math.Min(sz.Height, availableSize.Height);

                // Size will be exactly the total size of the row.
                return sz;
            }
            else
            {
                // Calculate the number of items in each row and span.
                int numInRow = 0;
                double span = 0, largestInRow = 0;

                // Scan through the Children collection.

                foreach (UIElement el in Children)
                {
                    // Measure elements.
                    el.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                    // The first child of a row is always placed, even when it is wider than the
                    // panel.
                    if (numInRow != 0)
                    {
                        // If element pushes panel over its allowed width, then reset parameters.
                        if ((numInRow + 1) * Math.Max(largestInRow, el.DesiredSize.Width) > availableSize.Width)
                        {
                            sz.Height += span;
                            numInRow = 1;
                            span = el.DesiredSize.Height;
                            largestInRow = el.DesiredSize.Width;
                            continue;
                        }
                    }

                    // Element fits into current row.
                    span = Math.Max(span, el.DesiredSize.Height);
                    largestInRow = Math.Max(largestInRow, el.DesiredSize.Width);
                    numInRow++;
                }

                // Add the span of the last row to the total height.
                if (numInRow > 0)
                    sz.Height += span;

                // Ensure height of panel is not infinity.
                sz.Height = Math.Min(sz.Height, availableSize.Height);
                // Reports the whole available width, because arranging stretches each row to fill
                // it.
                sz.Width = availableSize.Width;

                return sz;
            }
        }




        /// <summary>
        /// Repeats the wrap rule on the measured sizes and splits finalSize.Width evenly; for
        /// example, three items in 300 get 100 each. The returned height is the sum of the row
        /// heights.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // These will contain the number of items in each row and the 
            // height of each row, respectively.
            int numInRow = 0, total = 0;
            double span = 0, largestInRow = 0, y = 0;
            UIElement element;

            // Iterate through all Children in the collection.
            while (total < Children.Count)
            {
                // Allow ourselves to look beyond the last element.
                if (total + numInRow < Children.Count)
                    element = Children[total + numInRow];
                else
                    element = null;

                // A row is flushed when the next child would wrap or no child is left. That child
                // is not consumed here and is looked at again as the first of the next row.
                if ((element != null && numInRow != 0 && (numInRow + 1) *
                   Math.Max(largestInRow, element.DesiredSize.Width) > finalSize.Width) ||
                   total + numInRow >= Children.Count)
                {
                    // Arrange the element
                    largestInRow = finalSize.Width / numInRow;

                    for (int i = 0; i < numInRow; i++)
                    {
                        element = Children[total + i];
                        element.Arrange(new Rect(largestInRow * i, y, largestInRow, span));
                    }

                    // Add up the y-axis for arrangement purposes.
                    y += span;
                    total += numInRow;
                    numInRow = 0;
                    largestInRow = 0;
                    span = 0;
                }
                else
                {
                    // Element does fit into row, update parameters.
                    largestInRow = Math.Max(largestInRow, element.DesiredSize.Width);
                    span = Math.Max(span, element.DesiredSize.Height);
                    numInRow++;
                }
            }
            return new Size(finalSize.Width, y);
        }
        
    }
}
