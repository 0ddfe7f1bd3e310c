using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class PositionOnCanvas
    {
        private readonly double top;
        private readonly double left;
        private readonly double right;
        private readonly double bottom;

        /// <summary>
        /// Gets the position of the top horizontal line of this PositionOnCanvas.
        /// </summary>
        public double Top
        {
            get
            {
                return this.top;
            }
        }

        /// <summary>
        /// Gets the position of the left vertical line of this PositionOnCanvas.
        /// </summary>
        public double Left
        {
            get
            {
                return this.left;
            }
        }

        /// <summary>
        /// Gets the position of the right vertical line of this PositionOnCanvas.
        /// </summary>
        public double Right
        {
            get
            {
                return this.right;
            }
        }

        /// <summary>
        /// Gets the position of the bottom horizontal line of this PositionOnCanvas.
        /// </summary>
        public double Bottom
        {
            get
            {
                return this.bottom;
            }
        }

        /// <summary>
        /// The width of this PositionOnCanvas.
        /// </summary>
        public double Width
        {
            get
            {
                return this.Right - this.Left;
            }
        }

        /// <summary>
        /// The height of this PositionOnCanvas.
        /// </summary>
        public double Height
        {
            get
            {
                return this.Bottom - this.Top;
            }
        }

        /// <summary>
        /// Halves are truncated. Left 0 and right 25 give X = 12.
        /// </summary>
        public Point Center
        {
            get
            {
                return new Point
                    {
                        X = (int)(this.left + ((this.right - this.left) / 2)),
                        Y = (int)(this.top + ((this.bottom - this.top) / 2))
                    };
            }
        }

        /// <summary>
        /// Walks the heading lists and adds up scaled heights and widths to find the cell's edges.
        /// For example, with rows 20 high and scale 1.5, row 2 gives top = 60 and bottom = 90.
        /// </summary>
        private PositionOnCanvas(int row, int column, IList<FrameworkElement> rowHeadings, IList<FrameworkElement> columnHeadings, double scaleFactor)
        {
            this.top = 0;
            this.left = 0;
            this.right = 0;
            this.bottom = 0;
            // Create passes only headings with children, so the row index refers to the nth
            // populated heading. This is not necessarily the nth element found.
            int rowIndex = 0;
            // The loop stops at row before adding its height, so top is the sum of the heights of
            // the rows before it.
            for (int i = 0; i <= row; i++)
            {
                double height = rowHeadings[i].ActualHeight * scaleFactor;
                if (i == row)
                {               
                 rowIndex = i;
                 break;
                }
                top += height;
            }
            // Create checks the index against the populated headings only, so this index stays
            // within the filtered list.
            bottom = top + (rowHeadings[rowIndex].ActualHeight * scaleFactor);
           
            int columnIndex = 0;
            for (int i = 0; i <= column; i++)
            {
                double width = columnHeadings[i].ActualWidth * scaleFactor;
              if (i == column)
                {
                    columnIndex = i;
                    break;
                }
                left += width;
            }
            right = left + (columnHeadings[columnIndex].ActualWidth * scaleFactor);           
        }

        /// <summary>
        /// Returns a PositionOnCanvas relative to the given panels, which should contain the column and row headings panels.
        /// </summary>
        public static PositionOnCanvas Create(int row, int column, FrameworkElement leftMarginsPanel, FrameworkElement topMarginsPanel, double scaleFactor)
        {
            // Returns null instead of throwing for a negative row or a row beyond the headings.
            // Callers have to check for null.
            IList<FrameworkElement> rowHeadings = leftMarginsPanel.Find.AllByType("RowHeading").Where(item => item.Children.Count > 0).ToList();
            if (row < 0 || row >= rowHeadings.Count)
            {
                return null;
            }
            IList<FrameworkElement> columnHeadings = topMarginsPanel.Find.AllByType("ColumnHeading").Where(item => item.Children.Count > 0).ToList();
            if (column < 0 || column >= columnHeadings.Count)
            {
                return null;
            }

            // The constructor is private, so range checks always go through Create first.
            return new PositionOnCanvas(row, column, rowHeadings, columnHeadings, scaleFactor);
        }

        /// <summary>
        /// Returns true if this PositionOnCanvas is contained within the given bounds.
        /// </summary>
        public bool IsInElement(double left, double top, double right, double bottom, int tolerance)
        {
            // The bounds given must lie inside this position, with each edge allowed tolerance
            // pixels of overshoot after truncation.
            bool isInElement = false;
            if (IsGreaterThan(left, this.left, tolerance) && IsGreaterThan(top, this.top, tolerance) && IsGreaterThan(this.right, right, tolerance) && IsGreaterThan(this.bottom, bottom, tolerance))
            {
                isInElement = true;
            }
            return isInElement;

        }

        /// <summary>
        /// Returns true if the given bounds contain this PositionOnCanvas.
        /// </summary>
        public bool Contains(double left, double top, double right, double bottom, int tolerance)
        {
            bool contains = false;
            // This is the reverse of IsInElement: this position must lie inside the given bounds.
            if (IsGreaterThan(this.left, left, tolerance) && IsGreaterThan(this.top, top, tolerance) && IsGreaterThan(right, this.right, tolerance) && IsGreaterThan(bottom, this.bottom, tolerance))
            {
                contains = true;
            }
            return contains;
        }

        /// <summary>
        /// Despite the name, this returns true when operand2 is at least operand1, or when operand1
        /// exceeds it by less than tolerance. Both operands are truncated to int first. With
        /// tolerance 2, (10.9, 9.1) gives 10 and 9, which returns true.
        /// </summary>
        private static bool IsGreaterThan(double operand1, double operand2, int tolerance)
        {
            bool isGreaterThan = false;
            int truncatedOperand1 = (int)(Math.Truncate(operand1));
            int truncatedOperand2 = (int)(Math.Truncate(operand2));
            if (truncatedOperand2 >= truncatedOperand1 || truncatedOperand1 - truncatedOperand2 < tolerance)
            {
                isGreaterThan = true;
            }
            return isGreaterThan;
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("Left: ");
            builder.Append(this.Left);
            builder.Append("\n");
            builder.Append("Top: ");
            builder.Append(this.Top);
            builder.Append("\n");

            builder.Append("Right: ");
            builder.Append(this.Right);
            builder.Append("\n");
            builder.Append("Bottom: ");
            builder.Append(this.Bottom);
            builder.Append("\n");
            return builder.ToString();
        }
    }
}
