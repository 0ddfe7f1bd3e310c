/*
 * Locates one spreadsheet cell as a rectangle on the canvas from the sizes of the row and column
 * headings, and compares that rectangle with other bounds. Create gathers the headings with
 * children from the two margin panels and returns null for an out-of-range index. Otherwise it
 * hands the lists to the private constructor, which fixes the four edges once; every other member
 * only reads them.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using ArtOfTest.WebAii.Controls.Xaml;

#endregion // Using Directives

namespace Telerik.WebAii.Controls.Xaml
{
    public class PositionOnCanvas
    {
        #region Fields

        /// <summary>
        /// Edges in canvas units after scaling, measured from the start of the first filtered
        /// heading.
        /// </summary>
        private readonly double top;
        private readonly double left;
        private readonly double right;
        private readonly double bottom;

        #endregion // Fields

        #region Properties

        public double Top
        {
            get { return this.top; }
        }

        public double Left
        {
            get { return this.left; }
        }

        public double Right
        {
            get { return this.right; }
        }

        public double Bottom
        {
            get { return this.bottom; }
        }

        /// <summary>
        /// Width and Height are derived from the edges, so Left 40 and Right 65 give a width of 25.
        /// </summary>
        public double Width
        {
            get { return this.Right - this.Left; }
        }

        public double Height
        {
            get { return this.Bottom - this.Top; }
        }

        public System.Drawing.Point Center
        {
            get
            {
                // The midpoint of each axis is truncated toward zero by the int cast, so Left 40
                // and Right 65 give X = 52, not 53.
                return new System.Drawing.Point
                {
                    X = (int)(this.left + ((this.right - this.left) / 2)),
                    Y = (int)(this.top + ((this.bottom - this.top) / 2))
                };
            }
        }

        #endregion // Properties

        #region Constructor

        /// <summary>
        /// Expects row and column already checked by Create; an index at or past the list size
        /// would throw from the list indexer.
        /// </summary>
        private PositionOnCanvas(int row, int column, IList<ArtOfTest.WebAii.Silverlight.FrameworkElement> rowHeadings, IList<ArtOfTest.WebAii.Silverlight.FrameworkElement> columnHeadings, double scaleFactor)
        {
            this.top = 0;
            this.left = 0;
            this.right = 0;
            this.bottom = 0;

            // Create passes only headings with children, so the row and column indexes refer to
            // this filtered list and not the raw one.

            int rowIndex = 0;
            // Sums the scaled heights of the rows before row, because the loop breaks at row
            // before adding it. With heights 20, 20, 25, row 2 and scale 1, the top is 40.
            for (int i = 0; i <= row; i++)
            {
                 double currentTop = rowHeadings[i].ActualHeight * scaleFactor;

                if (i == row)
                {
                    rowIndex = i;
                    break;
                }

                this.top += currentTop;
            }

            // rowIndex equals row here, so in the example above the bottom is 40 + 25 = 65.
            this.bottom = this.top + (rowHeadings[rowIndex].ActualHeight * scaleFactor);

            int columnIndex = 0;
            // Same walk over the column widths: the left edge is the scaled width of all earlier
            // columns, and the right edge adds the width of the column itself.
            for (int i = 0; i <= column; i++)
            {
                double currentLeftMargin = columnHeadings[i].ActualWidth * scaleFactor;
                if (i == column)
                {
                    columnIndex = i;
                    break;
                }

                this.left += currentLeftMargin;
            }

            this.right = this.left + (columnHeadings[columnIndex].ActualWidth * scaleFactor);
        }

        #endregion // Constructor

        #region Methods

        public static PositionOnCanvas Create(int row, int column, ArtOfTest.WebAii.Silverlight.FrameworkElement leftMarginsPanel, ArtOfTest.WebAii.Silverlight.FrameworkElement topMarginsPanel, double scaleFactor)
        {
            // Only headings with children are kept; the bounds are checked against this filtered
            // list, the one the constructor indexes.
            IList<ArtOfTest.WebAii.Silverlight.FrameworkElement> rowHeadings = leftMarginsPanel.Find.AllByType("RowHeading").Where(item => item.Children.Count > 0).ToList();
            // A negative index, or one at or past the filtered count, yields null instead of a
            // position.
            if (row < 0 /*header row always visible*/ || row >= rowHeadings.Count)
            {
                return null;
            }

            IList<ArtOfTest.WebAii.Silverlight.FrameworkElement> columnHeadings = topMarginsPanel.Find.AllByType("ColumnHeading").Where(item => item.Children.Count > 0).ToList();
            if(column < 0 /*header column always visible*/ || column >= columnHeadings.Count)
            {
                return null;
            }
          
            return new PositionOnCanvas(row, column, rowHeadings, columnHeadings, scaleFactor);
        }

        /// <summary>
        /// True when this rectangle lies inside the given bounds. The given left and top must not
        /// exceed this rectangle's, and this right and bottom must not exceed the given ones, each
        /// within the slack allowed by IsGreaterThan.
        /// </summary>
        public bool IsInElement(double left, double top, double right, double bottom, int tolerance)
        {
            bool isIn = false;

            if (IsGreaterThan(left, this.left, tolerance) &&
                IsGreaterThan(top, this.top, tolerance) &&
                IsGreaterThan(this.right, right, tolerance) &&
                IsGreaterThan(this.bottom, bottom, tolerance))
            {
                isIn = true;
            }

            return isIn;
        }

        /// <summary>
        /// The reverse of IsInElement: true when the given bounds lie inside this rectangle, within
        /// the same tolerance.
        /// </summary>
        public bool Contains(double left, double top, double right, double bottom, int tolerance)
        {
            bool contains = false;

            if (IsGreaterThan(this.left, left, tolerance) &&
                IsGreaterThan(this.top, top, tolerance) &&
                IsGreaterThan(right, this.right, tolerance) &&
                IsGreaterThan(bottom, this.bottom, tolerance))
            {
                contains = true;
            }

            return contains;
        }

        /// <summary>
        /// Returns true when truncated operand1 is at most truncated operand2, or exceeds it by
        /// less than tolerance. For example, 10.7 and 8.2 with tolerance 3 give 10 - 8 = 2 &lt; 3,
        /// so true; with tolerance 2 the result is false.
        /// </summary>
        private static bool IsGreaterThan(double operand1, double operand2, int tolerance)
        {            
            bool result = false;
            // Fractions are dropped before comparing, so 8.9 and 8.1 both count as 8.
            int x = (int)Math.Truncate(operand1);
            int y = (int)Math.Truncate(operand2);
            
            if (y >= x || (x - y) < tolerance)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Lists the four edges, each on its own line ended by a newline character.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            
            stringBuilder.Append("Left: ");
            stringBuilder.Append(this.Left);
            stringBuilder.Append("\n");
            stringBuilder.Append("Top: ");
            stringBuilder.Append(this.Top);
            stringBuilder.Append("\n");
            stringBuilder.Append("Right: ");
            stringBuilder.Append(this.Right);
            stringBuilder.Append("\n");
            stringBuilder.Append("Bottom: ");
            stringBuilder.Append(this.Bottom);
            stringBuilder.Append("\n");

            return stringBuilder.ToString();
        }

        #endregion //Methods
    }
}
