using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    public partial class GridViewColumn
    {
        /// <summary>
        /// An export gives the column its shown width (none before it is laid out).
        /// </summary>
        public double ExportedElementWidth
        {
            get { return double.IsNaN(this.ActualWidth) ? 0 : this.ActualWidth; }
        }
    }

    public abstract partial class GridViewBoundColumnBase
    {
        public static readonly DependencyProperty EditorStyleProperty =
            DependencyProperty.Register("EditorStyle", typeof(Style), typeof(GridViewBoundColumnBase), new PropertyMetadata(null));

        /// <summary>
        /// The style of the editor the column makes for edit mode.
        /// </summary>
        public Style EditorStyle
        {
            get { return (Style)this.GetValue(EditorStyleProperty); }
            set { this.SetValue(EditorStyleProperty, value); }
        }

        /// <summary>
        /// The search panel of the grid the column belongs to.
        /// </summary>
        internal GridViewSearchPanel SearchPanel { get; set; }

        /// <summary>
        /// The editor's property that the column's binding writes back from.
        /// </summary>
        internal DependencyProperty BindingTarget { get; set; }

        /// <summary>
        /// Reads the column's member of an item without a binding.
        /// </summary>
        internal Func<object, object> MemberAccessFunc
        {
            get { return this.DataMemberBinding != null ? new Func<object, object>(this.GetValueForItem) : null; }
        }

        /// <summary>
        /// A binding is needed when the member is read through a converter or an indexer, which
        /// the plain member reader does not apply.
        /// </summary>
        internal bool ShouldUseBinding
        {
            get
            {
                Binding binding = this.DataMemberBinding;
                return binding != null && (binding.Converter != null || (binding.Path != null && binding.Path.Path.Contains("[")));
            }
        }

        /// <summary>
        /// Orders distinct values by the text the column shows for them.
        /// </summary>
        protected IQueryable SortDistinctValuesByFilteringDisplay(IQueryable source)
        {
            return source.Cast<object>()
                .OrderBy(value => Convert.ToString(this.PrepareValue(value), CultureInfo.CurrentCulture), StringComparer.CurrentCulture)
                .AsQueryable();
        }
    }

    public partial class GridViewDataColumn
    {
        /// <summary>
        /// The column takes the grid's column width again (when it has none of its own) and
        /// keeps its shown width within its limits.
        /// </summary>
        internal void UpdateWidth()
        {
            this.UpdateProperties();
        }
    }

    /// <summary>
    /// The clipboard of the system.
    /// </summary>
    internal class SystemClipboardProvider : IClipboardProvider
    {
        public IDataObject GetDataObject()
        {
            return Clipboard.GetDataObject();
        }

        public void SetDataObject(IDataObject dataObject)
        {
            Clipboard.SetDataObject(dataObject);
        }

        public bool GetIsEnabled()
        {
            return true;
        }
    }

    public partial class GridViewCellInfo
    {
        /// <summary>
        /// A cell info names an item and a column.
        /// </summary>
        public bool IsValid
        {
            get { return this.Item != null && this.Column != null; }
        }

        /// <summary>
        /// The column is one of the grid's and the item one of its items.
        /// </summary>
        internal bool IsValidForDataControl(GridViewDataControl dataControl)
        {
            return dataControl != null && this.Column != null && dataControl.Columns.Contains(this.Column) && (this.Item == null || dataControl.Items.Contains(this.Item));
        }

        /// <summary>
        /// Raises PastingCellClipboardContent, then, unless a handler cancels it, gives the
        /// (possibly changed) value to the column for the item.
        /// </summary>
        internal void SetPastedValue(object value)
        {
            if (!this.IsValid)
            {
                return;
            }

            var args = new GridViewCellClipboardEventArgs(this, value);
            GridViewDataControl grid = this.DataControl ?? this.Column.DataControl;
            if (grid != null)
            {
                grid.OnPastingCellClipboardContent(args);
            }

            if (!args.Cancel)
            {
                this.Column.OnPastingCellClipboardContent(this.Item, args.Value);
            }
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    using Telerik.Windows.Controls.GridView.Selection;

    public partial class GridViewDataControl
    {
        /// <summary>
        /// The groups of the items (none when the items are not grouped).
        /// </summary>
        internal IEnumerable<IGroup> Groups
        {
            get { return this.Items.Groups != null ? this.Items.Groups.OfType<IGroup>() : Enumerable.Empty<IGroup>(); }
        }

        /// <summary>
        /// The items are read from the source again.
        /// </summary>
        public void Rebind()
        {
            this.Items.SetItemsSource(this.ItemsSource as IEnumerable, this.Items.CollectionView != null ? this.Items.ItemType : null);
        }

        /// <summary>
        /// The elements that hold the grid, from its parent up.
        /// </summary>
        internal IEnumerable<DependencyObject> GetParents()
        {
            DependencyObject parent = VisualTreeHelper.GetParent(this) ?? LogicalTreeHelper.GetParent(this);
            while (parent != null)
            {
                yield return parent;
                parent = (parent is Visual ? VisualTreeHelper.GetParent(parent) : null) ?? LogicalTreeHelper.GetParent(parent);
            }
        }

        /// <summary>
        /// The transform to the element, or none when the two are not in one visual tree.
        /// </summary>
        internal GeneralTransform TransformToVisualSafe(Visual visual)
        {
            try
            {
                return this.TransformToVisual(visual);
            }
            catch (InvalidOperationException)
            {
                return Transform.Identity;
            }
        }

        internal void PersistIsSelectedProperty(GridViewRow row, object item)
        {
            row.IsSelected = this.ItemSelection != null && this.ItemSelection.GetIsItemSelected(item);
        }

        internal void PersistIsCurrentPropertry(GridViewRow row, object item)
        {
            row.IsCurrent = item != null && object.Equals(item, this.CurrentItem);
        }

        /// <summary>
        /// Without inserting new rows, only the rows and columns from the location to the last
        /// item and column are pasted.
        /// </summary>
        private List<List<string>> GetAddableItems(CellLocation location, List<List<string>> values)
        {
            int rows = this.ClipboardPasteMode.HasFlag(GridViewClipboardPasteMode.InsertNewRows) ? values.Count : Math.Max(0, this.Items.Count - location.RowIndex);
            int columns = Math.Max(0, this.Columns.Count - location.ColumnIndex);
            return values.Take(rows).Select(row => row.Take(columns).ToList()).ToList();
        }

        /// <summary>
        /// The display index of the last column the widest pasted row reaches.
        /// </summary>
        private int GetRightBoundaryForPasteOperation(CellLocation location, List<List<string>> values)
        {
            int width = values.Count > 0 ? values.Max(row => row.Count) : 0;
            return Math.Min(this.Columns.Count - 1, location.ColumnIndex + width - 1);
        }

        /// <summary>
        /// Each pasted row goes into the item rows from the location on, one value per column.
        /// </summary>
        private void InsertFromClipboardValuesCollection(List<List<string>> values, CellLocation location, int rightBoundary)
        {
            for (int row = 0; row < values.Count; row++)
            {
                this.PasteRow(values[row], location.RowIndex + row, location.ColumnIndex, rightBoundary);
            }
        }

        /// <summary>
        /// Every selected row takes the pasted rows in turn, from the location's column on.
        /// </summary>
        private void InsertFromClipboardValuesCollectionToAllSelectedCells(List<List<string>> values, CellLocation location, int rightBoundary)
        {
            var rows = this.SelectedCells.Select(c => this.Items.IndexOf(c.Item)).Where(i => i >= 0).Distinct().OrderBy(i => i).ToList();
            for (int i = 0; i < rows.Count && values.Count > 0; i++)
            {
                this.PasteRow(values[i % values.Count], rows[i], location.ColumnIndex, rightBoundary);
            }
        }

        /// <summary>
        /// Each pasted row becomes a new item; the cells it filled are given back.
        /// </summary>
        private IEnumerable<GridViewCellInfo> InsertNewRowsFromClipboardValuesCollection(List<List<string>> values, CellLocation location, int rightBoundary)
        {
            var cells = new List<GridViewCellInfo>();
            foreach (List<string> row in values)
            {
                object item = this.Items.AddNew();
                if (item == null)
                {
                    break;
                }

                for (int column = location.ColumnIndex; column <= rightBoundary && column - location.ColumnIndex < row.Count; column++)
                {
                    var cell = new GridViewCellInfo(item, this.ColumnFromDisplayIndex(column), this);
                    cell.SetPastedValue(row[column - location.ColumnIndex]);
                    cells.Add(cell);
                }

                this.Items.CommitNew();
            }

            return cells;
        }

        private void PasteRow(List<string> row, int rowIndex, int firstColumn, int rightBoundary)
        {
            if (rowIndex < 0 || rowIndex >= this.Items.Count)
            {
                return;
            }

            object item = this.Items[rowIndex];
            for (int column = firstColumn; column <= rightBoundary && column - firstColumn < row.Count; column++)
            {
                new GridViewCellInfo(item, this.ColumnFromDisplayIndex(column), this).SetPastedValue(row[column - firstColumn]);
            }
        }
    }
}
