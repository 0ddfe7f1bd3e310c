using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// A rectangle of cells: Left/Right are column indices, Top/Bottom row indices, Right and
    /// Bottom inclusive. Width or Height of zero makes it empty.
    /// </summary>
    public struct CellRegion
    {
        private int left;
        private int top;
        private int width;
        private int height;

        public CellRegion(int left, int top, int width, int height)
        {
            this.left = left;
            this.top = top;
            this.width = width;
            this.height = height;
        }

        public static CellRegion Empty
        {
            get { return new CellRegion(0, 0, 0, 0); }
        }

        public int Left
        {
            get { return this.left; }
        }

        public int Top
        {
            get { return this.top; }
        }

        public int Width
        {
            get { return this.width; }
        }

        public int Height
        {
            get { return this.height; }
        }

        /// <summary>
        /// Setting the right edge keeps the left edge and changes the width.
        /// </summary>
        public int Right
        {
            get { return this.left + this.width - 1; }
            set { this.width = value - this.left + 1; }
        }

        /// <summary>
        /// Setting the bottom edge keeps the top edge and changes the height.
        /// </summary>
        public int Bottom
        {
            get { return this.top + this.height - 1; }
            set { this.height = value - this.top + 1; }
        }

        public int Size
        {
            get { return this.IsEmpty ? 0 : this.width * this.height; }
        }

        public bool IsEmpty
        {
            get { return this.width <= 0 || this.height <= 0; }
        }

        /// <summary>
        /// The region between two corner cells, both included.
        /// </summary>
        public static CellRegion CreateFromPoints(int left, int top, int right, int bottom)
        {
            return new CellRegion(left, top, right - left + 1, bottom - top + 1);
        }

        public void UpdateBounds(int left, int top, int width, int height)
        {
            this.left = left;
            this.top = top;
            this.width = width;
            this.height = height;
        }

        public override string ToString()
        {
            return string.Format("({0}, {1}, {2}, {3})", this.left, this.top, this.width, this.height);
        }
    }

    /// <summary>
    /// A cell by its row and column index.
    /// </summary>
    public struct CellLocation
    {
        public CellLocation(int rowIndex, int columnIndex)
            : this()
        {
            this.RowIndex = rowIndex;
            this.ColumnIndex = columnIndex;
        }

        public int RowIndex { get; set; }

        public int ColumnIndex { get; set; }
    }
}
