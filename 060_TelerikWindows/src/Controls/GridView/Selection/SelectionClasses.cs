using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView.Selection
{
    /// <summary>
    /// Runs the row and cell selection of a grid and keeps them in step.
    /// </summary>
    internal partial class CompositeSelectionHandler
    {
        public CompositeSelectionHandler(GridViewDataControl owner)
        {
            this.Owner = owner;
        }

        public GridViewDataControl Owner { get; private set; }
    }

    /// <summary>
    /// Tracks a mouse drag that extends the selection.
    /// </summary>
    internal partial class SelectionDrag
    {
    }

    public enum DragAction
    {
        None,
        Select,
        ExtendedSelect
    }

    /// <summary>
    /// The indices of the selected items, kept in step with the items.
    /// </summary>
    internal partial class SelectedIndicesHolder
    {
        public SelectedIndicesHolder(GridViewDataControl owner)
        {
            this.Owner = owner;
        }

        public GridViewDataControl Owner { get; private set; }
    }

    internal abstract partial class CellSelectionStateChanger
    {
    }

    /// <summary>
    /// Brings the IsSelected state of the realized rows in step with the selection.
    /// </summary>
    internal abstract partial class RowSelectionStateChanger
    {
        public abstract void UpdateRowSelectionState();
    }

    /// <summary>
    /// The cells a selection change adds and removes.
    /// </summary>
    internal partial class SelectedCellsChange
    {
        public CellInfoCollection SelectedCells { get; set; }

        public CellInfoCollection UnselectedCells { get; set; }

        public bool IsCancelable { get; set; }

        public void Clear()
        {
            this.SelectedCells = null;
            this.UnselectedCells = null;
            this.IsCancelable = false;
        }
    }

    /// <summary>
    /// A batch of cell selection changes that takes effect when committed.
    /// </summary>
    internal partial class CellSelectionChange
    {
        public CellSelectionChange(CellSelectionHandler handler)
        {
            this.Handler = handler;
        }

        public CellSelectionHandler Handler { get; private set; }
    }
}

namespace Telerik.Windows.Data.Selection
{
    /// <summary>
    /// The selected items of a data control.
    /// </summary>
    internal partial class InternalSelectionItemsStorage
    {
    }
}

namespace Telerik.Windows.Controls.GridView
{
    using Telerik.Windows.Controls.GridView.Selection;

    /// <summary>
    /// Cells of the grid kept as rectangular regions of column display indexes and item indexes,
    /// so that a whole block of selected cells costs one entry. Changes are reported through
    /// CellsChanged, except while notifications are suspended.
    /// </summary>
    public partial class CellInfoCollection : IList<GridViewCellInfo>, IList
    {
        private readonly List<CellRegion> regions = new List<CellRegion>();
        private List<GridViewCellInfo> cache;
        private int suspendCount;

        public CellInfoCollection(GridViewDataControl owner)
        {
            this.Owner = owner;
        }

        internal event EventHandler<NotifyCellInfoCollectionChangedEventArgs> CellsChanged;

        public GridViewDataControl Owner { get; private set; }

        internal IEnumerable<CellRegion> Regions
        {
            get { return this.regions; }
        }

        public int Count
        {
            get { return this.regions.Sum(r => r.Size); }
        }

        public bool IsEmpty
        {
            get { return this.regions.All(r => r.IsEmpty); }
        }

        /// <summary>
        /// The top row and the left column of all the cells.
        /// </summary>
        internal CellLocation UpperLeftCellLocation
        {
            get
            {
                var cells = this.regions.Where(r => !r.IsEmpty).ToList();
                return cells.Count == 0 ? new CellLocation(-1, -1) : new CellLocation(cells.Min(r => r.Top), cells.Min(r => r.Left));
            }
        }

        public GridViewCellInfo this[int index]
        {
            get { return this.Cells[index]; }
            set { throw new NotSupportedException(); }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            set { throw new NotSupportedException(); }
        }

        bool ICollection<GridViewCellInfo>.IsReadOnly
        {
            get { return false; }
        }

        bool IList.IsReadOnly
        {
            get { return false; }
        }

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            get { return this; }
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// The cells, region by region, row by row, worked out once until the next change.
        /// </summary>
        private List<GridViewCellInfo> Cells
        {
            get
            {
                if (this.cache == null)
                {
                    this.cache = this.regions.SelectMany(r => Enumerable.Range(0, r.Size).Select(i => this.CellAtLocation(r.ToLocation(i)))).Where(c => c != null).ToList();
                }

                return this.cache;
            }
        }

        /// <summary>
        /// Takes from <paramref name="target"/> every cell that <paramref name="cells"/> holds.
        /// </summary>
        internal static void RemoveIntersectingRegions(CellInfoCollection target, CellInfoCollection cells)
        {
            if (target != null && cells != null)
            {
                target.RemoveIntersectingRegions(cells);
            }
        }

        internal void RemoveIntersectingRegions(CellInfoCollection cells)
        {
            foreach (CellRegion region in cells.regions.ToList())
            {
                this.RemoveRegion(region);
            }
        }

        /// <summary>
        /// Adds the cells of the other collection that this one does not hold yet.
        /// </summary>
        internal void Unite(CellInfoCollection cells)
        {
            foreach (CellRegion region in cells.regions.ToList())
            {
                this.AddRegion(region);
            }
        }

        internal void AddRegion(CellRegion region)
        {
            if (region.IsEmpty)
            {
                return;
            }

            // Only the parts of the region not held yet are added (and reported).
            var parts = new List<CellRegion> { region };
            foreach (CellRegion existing in this.regions)
            {
                parts = parts.SelectMany(p => p.Intersects(existing) ? p.Remove(existing) : new List<CellRegion> { p }).ToList();
            }

            if (parts.Count == 0)
            {
                return;
            }

            this.regions.AddRange(parts);
            this.OnCellsChanged(this.CreateCollection(parts), this.CreateCollection(null), CellInfoCollectionChangeType.Add);
        }

        internal void RemoveRegion(CellRegion region)
        {
            var removed = new List<CellRegion>();
            var kept = new List<CellRegion>();
            foreach (CellRegion existing in this.regions)
            {
                if (existing.Intersects(region))
                {
                    removed.Add(existing.Intersection(region));
                    kept.AddRange(existing.Remove(region));
                }
                else
                {
                    kept.Add(existing);
                }
            }

            if (removed.Count == 0)
            {
                return;
            }

            this.regions.Clear();
            this.regions.AddRange(kept);
            this.OnCellsChanged(this.CreateCollection(null), this.CreateCollection(removed), CellInfoCollectionChangeType.Remove);
        }

        internal void AddRange(IEnumerable<GridViewCellInfo> cells)
        {
            foreach (GridViewCellInfo cell in cells)
            {
                this.Add(cell);
            }
        }

        /// <summary>
        /// The cell at an item index and a column display index; null outside the grid.
        /// </summary>
        internal GridViewCellInfo CellAtLocation(CellLocation location)
        {
            if (this.Owner == null || location.RowIndex < 0 || location.RowIndex >= this.Owner.Items.Count || location.ColumnIndex < 0 || location.ColumnIndex >= this.Owner.Columns.Count)
            {
                return null;
            }

            return new GridViewCellInfo(this.Owner.Items[location.RowIndex], this.Owner.ColumnFromDisplayIndex(location.ColumnIndex), this.Owner);
        }

        internal void ClearCache()
        {
            this.cache = null;
        }

        internal void ClearNoNotifications()
        {
            this.regions.Clear();
            this.cache = null;
        }

        internal void SuspendNotifications()
        {
            this.suspendCount++;
        }

        internal void ResumeNotifications()
        {
            if (this.suspendCount > 0)
            {
                this.suspendCount--;
            }
        }

        /// <summary>
        /// An item was inserted at the index: the rows from there on move down one.
        /// </summary>
        internal void OnItemAdded(int index)
        {
            this.ShiftRows(index, 1);
        }

        /// <summary>
        /// The item at the index left: its cells go, and the rows below move up one.
        /// </summary>
        internal void OnItemRemoved(int index, object item)
        {
            this.ShiftRows(index, -1);
        }

        internal void OnItemReplaced(int index)
        {
            this.RemoveRegion(new CellRegion(0, index, int.MaxValue / 2, 1));
        }

        /// <summary>
        /// The row keeps its selected cells at its new index.
        /// </summary>
        internal void OnItemMoved(int oldIndex, int newIndex)
        {
            var moved = this.regions.Where(r => r.Intersects(new CellRegion(r.Left, oldIndex, r.Width, 1))).Select(r => new CellRegion(r.Left, newIndex, r.Width, 1)).ToList();
            this.SuspendNotifications();
            this.ShiftRows(oldIndex, -1);
            this.ShiftRows(newIndex, 1);
            foreach (CellRegion region in moved)
            {
                this.AddRegion(region);
            }

            this.ResumeNotifications();
        }

        internal void OnColumnAdded(int displayIndex)
        {
            this.ShiftColumns(displayIndex, 1);
        }

        internal void OnColumnRemoved(int displayIndex, GridViewColumn column)
        {
            this.ShiftColumns(displayIndex, -1);
        }

        internal void OnColumnReplaced(int displayIndex, GridViewColumn column)
        {
            this.RemoveRegion(new CellRegion(displayIndex, 0, 1, int.MaxValue / 2));
        }

        internal void OnColumnMoved(int oldDisplayIndex, int newDisplayIndex)
        {
            var moved = this.regions.Where(r => r.ContainsColumn(oldDisplayIndex)).Select(r => new CellRegion(newDisplayIndex, r.Top, 1, r.Height)).ToList();
            this.SuspendNotifications();
            this.ShiftColumns(oldDisplayIndex, -1);
            this.ShiftColumns(newDisplayIndex, 1);
            foreach (CellRegion region in moved)
            {
                this.AddRegion(region);
            }

            this.ResumeNotifications();
        }

        public void Add(GridViewCellInfo item)
        {
            CellLocation location = this.LocationOf(item);
            if (location.RowIndex >= 0 && location.ColumnIndex >= 0)
            {
                this.AddRegion(new CellRegion(location.ColumnIndex, location.RowIndex, 1, 1));
            }
        }

        public bool Remove(GridViewCellInfo item)
        {
            CellLocation location = this.LocationOf(item);
            bool contained = this.Contains(item);
            if (contained)
            {
                this.RemoveRegion(new CellRegion(location.ColumnIndex, location.RowIndex, 1, 1));
            }

            return contained;
        }

        public bool Contains(GridViewCellInfo item)
        {
            CellLocation location = this.LocationOf(item);
            return location.RowIndex >= 0 && location.ColumnIndex >= 0 && this.regions.Any(r => r.Contains(location));
        }

        public void Clear()
        {
            var removed = this.regions.ToList();
            this.regions.Clear();
            this.OnCellsChanged(this.CreateCollection(null), this.CreateCollection(removed), CellInfoCollectionChangeType.Clear);
        }

        public int IndexOf(GridViewCellInfo item)
        {
            return this.Cells.IndexOf(item);
        }

        public void Insert(int index, GridViewCellInfo item)
        {
            this.Add(item);
        }

        public void RemoveAt(int index)
        {
            this.Remove(this[index]);
        }

        public void CopyTo(GridViewCellInfo[] array, int arrayIndex)
        {
            this.Cells.CopyTo(array, arrayIndex);
        }

        public IEnumerator<GridViewCellInfo> GetEnumerator()
        {
            return this.Cells.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        int IList.Add(object value)
        {
            this.Add((GridViewCellInfo)value);
            return this.IndexOf((GridViewCellInfo)value);
        }

        bool IList.Contains(object value)
        {
            return value is GridViewCellInfo && this.Contains((GridViewCellInfo)value);
        }

        int IList.IndexOf(object value)
        {
            return value is GridViewCellInfo ? this.IndexOf((GridViewCellInfo)value) : -1;
        }

        void IList.Insert(int index, object value)
        {
            this.Insert(index, (GridViewCellInfo)value);
        }

        void IList.Remove(object value)
        {
            if (value is GridViewCellInfo)
            {
                this.Remove((GridViewCellInfo)value);
            }
        }

        void ICollection.CopyTo(Array array, int index)
        {
            ((ICollection)this.Cells).CopyTo(array, index);
        }

        private CellLocation LocationOf(GridViewCellInfo cell)
        {
            if (cell == null || cell.Column == null || this.Owner == null)
            {
                return new CellLocation(-1, -1);
            }

            return new CellLocation(this.Owner.Items.IndexOf(cell.Item), cell.Column.DisplayIndex);
        }

        private CellInfoCollection CreateCollection(IEnumerable<CellRegion> cellRegions)
        {
            var collection = new CellInfoCollection(this.Owner);
            if (cellRegions != null)
            {
                collection.regions.AddRange(cellRegions);
            }

            return collection;
        }

        /// <summary>
        /// Rows from <paramref name="index"/> on move by <paramref name="delta"/>; a removed row
        /// (negative delta) leaves its cells.
        /// </summary>
        private void ShiftRows(int index, int delta)
        {
            var shifted = new List<CellRegion>();
            foreach (CellRegion region in this.regions)
            {
                foreach (CellRegion part in SplitRows(region, index, delta < 0))
                {
                    shifted.Add(part.Top >= index ? new CellRegion(part.Left, part.Top + delta, part.Width, part.Height) : part);
                }
            }

            this.regions.Clear();
            this.regions.AddRange(shifted.Where(r => !r.IsEmpty && r.Top >= 0));
            this.cache = null;
        }

        private void ShiftColumns(int index, int delta)
        {
            var shifted = new List<CellRegion>();
            foreach (CellRegion region in this.regions)
            {
                var above = new CellRegion(region.Left, region.Top, Math.Min(region.Width, index - region.Left), region.Height);
                int from = delta < 0 ? index + 1 : index;
                var below = new CellRegion(Math.Max(region.Left, from), region.Top, region.Right - Math.Max(region.Left, from) + 1, region.Height);
                if (!above.IsEmpty)
                {
                    shifted.Add(above);
                }

                if (!below.IsEmpty)
                {
                    shifted.Add(new CellRegion(below.Left + delta, below.Top, below.Width, below.Height));
                }
            }

            this.regions.Clear();
            this.regions.AddRange(shifted.Where(r => r.Left >= 0));
            this.cache = null;
        }

        /// <summary>
        /// The part of the region above the row and the part from it on (without the row itself
        /// when it is removed).
        /// </summary>
        private static IEnumerable<CellRegion> SplitRows(CellRegion region, int index, bool dropRow)
        {
            var above = new CellRegion(region.Left, region.Top, region.Width, Math.Min(region.Height, index - region.Top));
            int from = dropRow ? index + 1 : index;
            int top = Math.Max(region.Top, from);
            var below = new CellRegion(region.Left, top, region.Width, region.Bottom - top + 1);
            if (!above.IsEmpty)
            {
                yield return above;
            }

            if (!below.IsEmpty)
            {
                yield return below;
            }
        }

        private void OnCellsChanged(CellInfoCollection added, CellInfoCollection removed, CellInfoCollectionChangeType changeType)
        {
            this.cache = null;
            var handler = this.CellsChanged;
            if (this.suspendCount == 0 && handler != null)
            {
                handler(this, new NotifyCellInfoCollectionChangedEventArgs(added, removed, changeType));
            }
        }
    }

    internal enum CellInfoCollectionChangeType
    {
        Add,
        Remove,
        Clear
    }

    /// <summary>
    /// The cells a change of a cell collection added and removed.
    /// </summary>
    public partial class NotifyCellInfoCollectionChangedEventArgs : EventArgs
    {
        internal NotifyCellInfoCollectionChangedEventArgs(CellInfoCollection addedCells, CellInfoCollection removedCells, CellInfoCollectionChangeType changeType)
        {
            this.AddedCells = addedCells;
            this.RemovedCells = removedCells;
            this.ChangeType = changeType;
        }

        internal CellInfoCollection AddedCells { get; private set; }

        internal CellInfoCollection RemovedCells { get; private set; }

        internal CellInfoCollectionChangeType ChangeType { get; private set; }
    }

    /// <summary>
    /// A cell to move to: its item index and column.
    /// </summary>
    internal class NavigationCellInfo
    {
        public int ItemIndex { get; set; }

        public GridViewColumn Column { get; set; }
    }

    /// <summary>
    /// A run of equal cells merged into one: first row and column, row and column span, value.
    /// </summary>
    public partial class MergedCellInfo
    {
        public MergedCellInfo(int horizontalStart, int verticalStart, int height, int width, object value)
        {
            this.HorizontalStart = horizontalStart;
            this.VerticalStart = verticalStart;
            this.Height = height;
            this.Width = width;
            this.Value = value;
        }

        /// <summary>
        /// The display index of the first column.
        /// </summary>
        public int HorizontalStart { get; private set; }

        /// <summary>
        /// The index of the first row.
        /// </summary>
        public int VerticalStart { get; private set; }

        public int Height { get; private set; }

        public int Width { get; private set; }

        public object Value { get; private set; }

        public bool IsCurrent { get; set; }

        public bool IsInEditMode { get; set; }

        public bool IntersectWithCell(int columnIndex, int rowIndex)
        {
            return columnIndex >= this.HorizontalStart && columnIndex < this.HorizontalStart + this.Width
                && rowIndex >= this.VerticalStart && rowIndex < this.VerticalStart + this.Height;
        }

        public bool IntersectWithCellInfo(MergedCellInfo other)
        {
            return other != null
                && this.HorizontalStart < other.HorizontalStart + other.Width && other.HorizontalStart < this.HorizontalStart + this.Width
                && this.VerticalStart < other.VerticalStart + other.Height && other.VerticalStart < this.VerticalStart + this.Height;
        }
    }

}
