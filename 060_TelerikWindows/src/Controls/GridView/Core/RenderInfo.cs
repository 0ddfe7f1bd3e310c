using System;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The heights of a panel's row slots. A slot that was never measured has the default height.
    /// OffsetFromIndex(i) is the bottom of slot i, so OffsetFromIndex(Count - 1) is the whole
    /// height.
    /// </summary>
    internal class IndexStorage : IRenderInfo
    {
        private readonly List<double> heights;
        private readonly double defaultHeight;

        public IndexStorage(int count, double defaultHeight)
        {
            this.defaultHeight = defaultHeight;
            this.heights = new List<double>(Math.Max(0, count));
            for (int i = 0; i < count; i++)
            {
                this.heights.Add(defaultHeight);
            }
        }

        public int Count
        {
            get { return this.heights.Count; }
        }

        public double OffsetFromIndex(int index)
        {
            double offset = 0;
            int last = Math.Min(index, this.heights.Count - 1);
            for (int i = 0; i <= last; i++)
            {
                offset += this.heights[i];
            }

            return offset;
        }

        /// <summary>
        /// The slot that holds the offset; offsets past the end give the last slot.
        /// </summary>
        public int IndexFromOffset(double offset)
        {
            double bottom = 0;
            for (int i = 0; i < this.heights.Count; i++)
            {
                bottom += this.heights[i];
                if (offset < bottom)
                {
                    return i;
                }
            }

            return this.heights.Count - 1;
        }

        public double ValueForIndex(int index)
        {
            return index >= 0 && index < this.heights.Count ? this.heights[index] : this.defaultHeight;
        }

        public void Update(int index, double value)
        {
            if (index >= 0 && index < this.heights.Count)
            {
                this.heights[index] = value;
            }
        }

        public void Insert(int index, double value)
        {
            this.heights.Insert(Math.Min(Math.Max(0, index), this.heights.Count), value);
        }

        public void InsertRange(int index, double value, int count)
        {
            for (int i = 0; i < count; i++)
            {
                this.Insert(index, value);
            }
        }

        public void RemoveAt(int index)
        {
            if (index >= 0 && index < this.heights.Count)
            {
                this.heights.RemoveAt(index);
            }
        }

        public void RemoveRange(int index, int count)
        {
            if (index >= 0 && index < this.heights.Count)
            {
                this.heights.RemoveRange(index, Math.Min(count, this.heights.Count - index));
            }
        }

        /// <summary>
        /// Grows or shrinks the storage to the row count; new slots get the default height.
        /// </summary>
        public void UpdateIndexStorage(int rowCount)
        {
            if (rowCount < this.heights.Count)
            {
                this.heights.RemoveRange(rowCount, this.heights.Count - rowCount);
            }

            while (this.heights.Count < rowCount)
            {
                this.heights.Add(this.defaultHeight);
            }
        }

    }
}

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// The row slots of a layout strategy, the panel that holds their rows and the window of
    /// slots in view.
    /// </summary>
    internal partial class RenderInfo : IndexStorage
    {
        private int previousStartIndex = -1;
        private int previousEndIndex = -1;

        public RenderInfo(GridViewVirtualizingPanel panel, int rowCount, double defaultHeight)
            : base(rowCount, defaultHeight)
        {
            this.Panel = panel;
            this.CurrentStartIndex = -1;
            this.CurrentEndIndex = -1;
        }

        public GridViewVirtualizingPanel Panel { get; private set; }

        public double DesiredWidth { get; set; }

        public double DesiredHeight { get; set; }

        /// <summary>
        /// The first and last slots in view after the last UpdateFrom.
        /// </summary>
        public int CurrentStartIndex { get; private set; }

        public int CurrentEndIndex { get; private set; }

        /// <summary>
        /// The window that covers both the previous and the current slots in view.
        /// </summary>
        public int MinStartIndex
        {
            get { return this.previousStartIndex < 0 ? this.CurrentStartIndex : Math.Min(this.previousStartIndex, this.CurrentStartIndex); }
        }

        public int MaxEndIndex
        {
            get { return Math.Max(this.previousEndIndex, this.CurrentEndIndex); }
        }

        public void UpdateFrom(IScrollInfo scrollInfo)
        {
            this.UpdateFrom(scrollInfo.VerticalOffset, scrollInfo.ViewportHeight);
        }

        /// <summary>
        /// Works out the slots between the offset and the offset plus the viewport height,
        /// remembering the previous window.
        /// </summary>
        public void UpdateFrom(double verticalOffset, double viewportHeight)
        {
            this.previousStartIndex = this.CurrentStartIndex;
            this.previousEndIndex = this.CurrentEndIndex;

            if (this.Count == 0)
            {
                this.CurrentStartIndex = -1;
                this.CurrentEndIndex = -1;
                return;
            }

            this.CurrentStartIndex = this.IndexFromOffset(Math.Max(0, verticalOffset));
            double bottom = verticalOffset + (double.IsInfinity(viewportHeight) || double.IsNaN(viewportHeight) ? this.OffsetFromIndex(this.Count - 1) : viewportHeight);
            this.CurrentEndIndex = this.IndexFromOffset(bottom);
        }

        /// <summary>
        /// True when the window moved past the previous one entirely, so none of its rows stay.
        /// </summary>
        public bool ShouldRecycleWholeViewPort()
        {
            return this.previousStartIndex >= 0 && (this.CurrentStartIndex > this.previousEndIndex || this.CurrentEndIndex < this.previousStartIndex);
        }
    }
}
