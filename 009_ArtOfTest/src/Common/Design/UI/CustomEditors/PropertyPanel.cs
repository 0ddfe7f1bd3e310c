using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ArtOfTest.Common.Design.UI.CustomEditors
{
    /// <summary>
    /// Lays children out in rows of equal-width cells. A row takes another element only while
    /// (count + 1) times the widest element so far still fits the width.
    /// </summary>
    internal class PropertyPanel : Panel
    {
        protected override Size MeasureOverride(Size availableSize)
        {
            Size desiredSize = new Size(0, 0);

            // If the available width is unlimited, return the largest size arrangement
            if (availableSize.Width == Double.PositiveInfinity)
            {
                // With unlimited width there is no wrapping, so every child goes in one row:
                // widths add up and the height is the tallest child.
                foreach (UIElement element in this.Children)
                {
                    element.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                    desiredSize.Width += element.DesiredSize.Width;
                    desiredSize.Height = Math.Max(desiredSize.Height, element.DesiredSize.Height);
                }

                // The desired height is never more than the available height.
                desiredSize.Height = Math.Min(desiredSize.Height, availableSize.Height);
                return desiredSize;
            }

            int elementsPerRow = 0;
            double elementsRowMaxHeight = 0;
            double elementsRowMaxWidth = 0;

            // Wrap rule example: with a width of 300 and a widest element of 90, three fit (3 * 90
            // = 270) and a fourth wraps (4 * 90 = 360 > 300). ArrangeOverride must use the same
            // rule, or the measured height will not match the arranged rows.
            foreach (UIElement element in this.Children)
            {
                // measure the element against available size with infinite height
                element.Measure(new Size(availableSize.Width, Double.PositiveInfinity));

                // if there are elements put on this row, check whether the current element will add to this row exceeding available width.

                if ((elementsPerRow != 0) && ((elementsPerRow + 1) * Math.Max(elementsRowMaxWidth, element.DesiredSize.Width) > availableSize.Width))
                {
                    // new line needed
                    desiredSize.Height += elementsRowMaxHeight;

                    // The element that caused the wrap starts the new row, so that row's maxima
                    // begin from it alone.
                    elementsPerRow = 1;
                    elementsRowMaxHeight = element.DesiredSize.Height;
                    elementsRowMaxWidth = element.DesiredSize.Width;
                }
                else
                {
                    // add to current line
                    elementsRowMaxHeight = Math.Max(elementsRowMaxHeight, element.DesiredSize.Height);
                    elementsRowMaxWidth = Math.Max(elementsRowMaxWidth, element.DesiredSize.Width);
                    elementsPerRow++;
                }
            }

            // The last row is never closed inside the loop, so its height is added here. With no
            // children the height stays 0.
            if (elementsPerRow > 0)
                desiredSize.Height += elementsRowMaxHeight;

            desiredSize.Height = Math.Min(desiredSize.Height, availableSize.Height);
            // The panel asks for the full width because arranged cells stretch to fill it.
            desiredSize.Width = availableSize.Width;

            return desiredSize;
        }

        /// <summary>
        /// Uses the same wrap rule as MeasureOverride, based on the DesiredSize values set during
        /// measure.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            int first = 0; // first element yet unpositioned
            int rowElements = 0; // elemnet currently accumanted in the row
            double currheight = 0; // max row size
            double currWidth = 0;
            double currPoint = 0;

            UIElement element; // current element being positioned

            while (first < this.Children.Count)
            {
                // Once past the last child, element is null, which forces the remaining row to be
                // placed.
                if (first + rowElements < this.Children.Count)
                    element = this.Children[first + rowElements];
                else
                    element = null;

                // check whether there is a reason to reposition.
                if (((element != null) && (rowElements != 0) && ((rowElements + 1) * Math.Max(currWidth, element.DesiredSize.Width) > finalSize.Width)) || ((rowElements + first) >= this.Children.Count))
                {
                    // Each cell in a row gets an equal share of the width: 300 wide with 3
                    // elements gives cells 100 wide. Cells are as tall as the row's tallest
                    // element.
                    currWidth = finalSize.Width / rowElements;

                    // reposition elements
                    for (int pos = 0; pos < rowElements; pos++)
                    {
                        element = this.Children[first + pos];
                        element.Arrange(new Rect(currWidth * pos, currPoint, currWidth, currheight));
                    }

                    currPoint += currheight; // update the vertical arrangement point
                    // The next row starts at the first element not yet placed, and its maxima are
                    // reset.
                    first = first + rowElements;
                    rowElements = 0;
                    currWidth = 0;
                    currheight = 0;
                }
                else
                {
                    currWidth = Math.Max(currWidth, element.DesiredSize.Width);
                    currheight = Math.Max(currheight, element.DesiredSize.Height);

                    rowElements++;
                }
            }

            // Height is the sum of the row heights.
            return new Size(finalSize.Width, currPoint); // return the arrange size, although this will probably not be used.
        }
    }
}
