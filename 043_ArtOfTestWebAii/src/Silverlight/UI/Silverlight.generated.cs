using System.Collections.Generic;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;

namespace ArtOfTest.WebAii.Silverlight.UI
{
        /// <summary>
        /// DataGridFrozenGrid control of Silverlight type ArtOfTest.WebAii.Silverlight.UI.DataGridFrozenGrid
        ///</summary>
        public class DataGridFrozenGrid : Grid
        {
                                                            /// <summary>
                    /// Constructor
                    /// </summary>
                    public DataGridFrozenGrid() {}

                                        /// <summary>
                    /// OverRide: Used to return the type of the control as defined
                    /// in the XAML file.  Example: System.Windows.Controls.Panel
                    /// </summary>
                    /// <returns></returns>
                    public override string GetRealType()
                    {
                                                // This is the assembly-qualified name of the control
                                                // type, and its assembly must match the one loaded
                                                // by the application. The Primitives namespace is
                                                // part of the name here.
                                                return "System.Windows.Controls.Primitives.DataGridFrozenGrid, System.Windows.Controls.Data, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                                            }

                        }
    
        /// <summary>
        /// DataGridRowGroupHeader control of Silverlight type ArtOfTest.WebAii.Silverlight.UI.DataGridRowGroupHeader
        ///</summary>
        public class DataGridRowGroupHeader : Control
        {
                    /// <summary>
            ///  ItemCountVisibility property of type Visibility.
            /// </summary>
            public static AutomationProperty ItemCountVisibilityProperty = new AutomationProperty("ItemCountVisibility", typeof(Visibility));
            /// <summary>
            ///  PropertyName property of type string.
            /// </summary>
            public static AutomationProperty PropertyNameProperty = new AutomationProperty("PropertyName", typeof(string));
            /// <summary>
            ///  PropertyNameVisibility property of type Visibility.
            /// </summary>
            public static AutomationProperty PropertyNameVisibilityProperty = new AutomationProperty("PropertyNameVisibility", typeof(Visibility));
            /// <summary>
            ///  SublevelIndent property of type double.
            /// </summary>
            public static AutomationProperty SublevelIndentProperty = new AutomationProperty("SublevelIndent", typeof(double));
                                            /// <summary>
                    /// Constructor
                    /// </summary>
                    public DataGridRowGroupHeader() {}
                                        /// <summary>
            /// ItemCountVisibility of type Visibility
            /// </summary>
            public Visibility ItemCountVisibility
            {
                // The cast unboxes the value read from the application. A null result would throw
                // for a value type such as Visibility.
                get {  return (Visibility)GetProperty(ItemCountVisibilityProperty); }
                set { SetProperty(ItemCountVisibilityProperty, value); }
            }
            /// <summary>
            /// PropertyName of type string
            /// </summary>
            public string PropertyName
            {
                get {  return (string)GetProperty(PropertyNameProperty); }
                set { SetProperty(PropertyNameProperty, value); }
            }
            /// <summary>
            /// PropertyNameVisibility of type Visibility
            /// </summary>
            public Visibility PropertyNameVisibility
            {
                get {  return (Visibility)GetProperty(PropertyNameVisibilityProperty); }
                set { SetProperty(PropertyNameVisibilityProperty, value); }
            }
            /// <summary>
            /// SublevelIndent of type double
            /// </summary>
            public double SublevelIndent
            {
                // Unboxing to double needs the stored value to be a double. A null or another
                // numeric type would throw.
                get {  return (double)GetProperty(SublevelIndentProperty); }
                set { SetProperty(SublevelIndentProperty, value); }
            }
                                                                                                                /// <summary>
                    /// OverRide: Used to return the type of the control as defined
                    /// in the XAML file.  Example: System.Windows.Controls.Panel
                    /// </summary>
                    /// <returns></returns>
                    public override string GetRealType()
                    {
                                                // The name uses the System.Windows.Controls
                                                // namespace and the System.Windows.Controls.Data
                                                // assembly. It must stay in this assembly-qualified
                                                // form.
                                                return "System.Windows.Controls.DataGridRowGroupHeader, System.Windows.Controls.Data, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                                            }

                        }
    
        /// <summary>
        /// DataGridCell control of Silverlight type ArtOfTest.WebAii.Silverlight.UI.DataGridCell
        ///</summary>
        public class DataGridCell : ContentControl, IDataGridCell
        {
                    /// <summary>
            ///  IsValid property of type bool.
            /// </summary>
            public static AutomationProperty IsValidProperty = new AutomationProperty("IsValid", typeof(bool));
                                            /// <summary>
                    /// Constructor
                    /// </summary>
                    public DataGridCell() {}
                                        /// <summary>
            /// IsValid of type bool
            /// </summary>
            public bool IsValid
            {
                // Unboxing to bool throws if the read returns null.
                get {  return (bool)GetProperty(IsValidProperty); }
                set { SetProperty(IsValidProperty, value); }
            }
                                                /// <summary>
                    /// OverRide: Used to return the type of the control as defined
                    /// in the XAML file.  Example: System.Windows.Controls.Panel
                    /// </summary>
                    /// <returns></returns>
                    public override string GetRealType()
                    {
                                                return "System.Windows.Controls.DataGridCell, System.Windows.Controls.Data, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                                            }

            public string CellText
            {
                get
                {
                    // The cell's text is its TextBlock content, and RowData and GridData are built
                    // from it.
                    return this.TextBlockContent;
                }
            }
                    
        }
    
        /// <summary>
        /// DataGrid control of Silverlight type ArtOfTest.WebAii.Silverlight.UI.DataGrid
        ///</summary>
        public class DataGrid : Control, IDataGrid
        {
                    /// <summary>
            ///  AlternatingRowBackground property of type Brush.
            /// </summary>
            public static AutomationProperty AlternatingRowBackgroundProperty = new AutomationProperty("AlternatingRowBackground", typeof(Brush));
            /// <summary>
            ///  AreRowDetailsFrozen property of type bool.
            /// </summary>
            public static AutomationProperty AreRowDetailsFrozenProperty = new AutomationProperty("AreRowDetailsFrozen", typeof(bool));
            /// <summary>
            ///  AreRowGroupHeadersFrozen property of type bool.
            /// </summary>
            public static AutomationProperty AreRowGroupHeadersFrozenProperty = new AutomationProperty("AreRowGroupHeadersFrozen", typeof(bool));
            /// <summary>
            ///  AutoGenerateColumns property of type bool.
            /// </summary>
            public static AutomationProperty AutoGenerateColumnsProperty = new AutomationProperty("AutoGenerateColumns", typeof(bool));
            /// <summary>
            ///  CanUserReorderColumns property of type bool.
            /// </summary>
            public static AutomationProperty CanUserReorderColumnsProperty = new AutomationProperty("CanUserReorderColumns", typeof(bool));
            /// <summary>
            ///  CanUserResizeColumns property of type bool.
            /// </summary>
            public static AutomationProperty CanUserResizeColumnsProperty = new AutomationProperty("CanUserResizeColumns", typeof(bool));
            /// <summary>
            ///  CanUserSortColumns property of type bool.
            /// </summary>
            public static AutomationProperty CanUserSortColumnsProperty = new AutomationProperty("CanUserSortColumns", typeof(bool));
            /// <summary>
            ///  ClipboardCopyMode property of type DataGridClipboardCopyMode.
            /// </summary>
            public static AutomationProperty ClipboardCopyModeProperty = new AutomationProperty("ClipboardCopyMode", typeof(DataGridClipboardCopyMode));
            /// <summary>
            ///  ColumnHeaderHeight property of type double.
            /// </summary>
            public static AutomationProperty ColumnHeaderHeightProperty = new AutomationProperty("ColumnHeaderHeight", typeof(double));
            /// <summary>
            ///  ColumnWidth property of type DataGridLength.
            /// </summary>
            public static AutomationProperty ColumnWidthProperty = new AutomationProperty("ColumnWidth", typeof(DataGridLength));
            /// <summary>
            ///  FrozenColumnCount property of type int.
            /// </summary>
            public static AutomationProperty FrozenColumnCountProperty = new AutomationProperty("FrozenColumnCount", typeof(int));
            /// <summary>
            ///  GridLinesVisibility property of type DataGridGridLinesVisibility.
            /// </summary>
            public static AutomationProperty GridLinesVisibilityProperty = new AutomationProperty("GridLinesVisibility", typeof(DataGridGridLinesVisibility));
            /// <summary>
            ///  HeadersVisibility property of type DataGridHeadersVisibility.
            /// </summary>
            public static AutomationProperty HeadersVisibilityProperty = new AutomationProperty("HeadersVisibility", typeof(DataGridHeadersVisibility));
            /// <summary>
            ///  HorizontalGridLinesBrush property of type Brush.
            /// </summary>
            public static AutomationProperty HorizontalGridLinesBrushProperty = new AutomationProperty("HorizontalGridLinesBrush", typeof(Brush));
            /// <summary>
            ///  HorizontalScrollBarVisibility property of type ScrollBarVisibility.
            /// </summary>
            public static AutomationProperty HorizontalScrollBarVisibilityProperty = new AutomationProperty("HorizontalScrollBarVisibility", typeof(ScrollBarVisibility));
            /// <summary>
            ///  IsReadOnly property of type bool.
            /// </summary>
            public static AutomationProperty IsReadOnlyProperty = new AutomationProperty("IsReadOnly", typeof(bool));
            /// <summary>
            ///  IsValid property of type bool.
            /// </summary>
            public static AutomationProperty IsValidProperty = new AutomationProperty("IsValid", typeof(bool));
            /// <summary>
            ///  MaxColumnWidth property of type double.
            /// </summary>
            public static AutomationProperty MaxColumnWidthProperty = new AutomationProperty("MaxColumnWidth", typeof(double));
            /// <summary>
            ///  MinColumnWidth property of type double.
            /// </summary>
            public static AutomationProperty MinColumnWidthProperty = new AutomationProperty("MinColumnWidth", typeof(double));
            /// <summary>
            ///  RowBackground property of type Brush.
            /// </summary>
            public static AutomationProperty RowBackgroundProperty = new AutomationProperty("RowBackground", typeof(Brush));
            /// <summary>
            ///  RowDetailsVisibilityMode property of type DataGridRowDetailsVisibilityMode.
            /// </summary>
            public static AutomationProperty RowDetailsVisibilityModeProperty = new AutomationProperty("RowDetailsVisibilityMode", typeof(DataGridRowDetailsVisibilityMode));
            /// <summary>
            ///  RowHeight property of type double.
            /// </summary>
            public static AutomationProperty RowHeightProperty = new AutomationProperty("RowHeight", typeof(double));
            /// <summary>
            ///  RowHeaderWidth property of type double.
            /// </summary>
            public static AutomationProperty RowHeaderWidthProperty = new AutomationProperty("RowHeaderWidth", typeof(double));
            /// <summary>
            ///  SelectionMode property of type DataGridSelectionMode.
            /// </summary>
            public static AutomationProperty SelectionModeProperty = new AutomationProperty("SelectionMode", typeof(DataGridSelectionMode));
            /// <summary>
            ///  SelectedIndex property of type int.
            /// </summary>
            public static AutomationProperty SelectedIndexProperty = new AutomationProperty("SelectedIndex", typeof(int));
            /// <summary>
            ///  VerticalGridLinesBrush property of type Brush.
            /// </summary>
            public static AutomationProperty VerticalGridLinesBrushProperty = new AutomationProperty("VerticalGridLinesBrush", typeof(Brush));
            /// <summary>
            ///  VerticalScrollBarVisibility property of type ScrollBarVisibility.
            /// </summary>
            public static AutomationProperty VerticalScrollBarVisibilityProperty = new AutomationProperty("VerticalScrollBarVisibility", typeof(ScrollBarVisibility));
                    /// <summary>
            ///  CurrentColumn property of type DataGridColumn.
            /// </summary>
            public static AutomationProperty CurrentColumnProperty = new AutomationProperty("CurrentColumn", typeof(DataGridColumn));
                                                        /// <summary>
                    /// Constructor
                    /// </summary>
                    public DataGrid() {}
                                        /// <summary>
            /// AlternatingRowBackground of type Brush
            /// </summary>
            public Brush AlternatingRowBackground
            {
                get {  return (Brush)GetProperty(AlternatingRowBackgroundProperty); }
                set { SetProperty(AlternatingRowBackgroundProperty, value); }
            }
            /// <summary>
            /// AreRowDetailsFrozen of type bool
            /// </summary>
            public bool AreRowDetailsFrozen
            {
                get {  return (bool)GetProperty(AreRowDetailsFrozenProperty); }
                set { SetProperty(AreRowDetailsFrozenProperty, value); }
            }
            /// <summary>
            /// AreRowGroupHeadersFrozen of type bool
            /// </summary>
            public bool AreRowGroupHeadersFrozen
            {
                get {  return (bool)GetProperty(AreRowGroupHeadersFrozenProperty); }
                set { SetProperty(AreRowGroupHeadersFrozenProperty, value); }
            }
            /// <summary>
            /// AutoGenerateColumns of type bool
            /// </summary>
            public bool AutoGenerateColumns
            {
                get {  return (bool)GetProperty(AutoGenerateColumnsProperty); }
                set { SetProperty(AutoGenerateColumnsProperty, value); }
            }
            /// <summary>
            /// CanUserReorderColumns of type bool
            /// </summary>
            public bool CanUserReorderColumns
            {
                get {  return (bool)GetProperty(CanUserReorderColumnsProperty); }
                set { SetProperty(CanUserReorderColumnsProperty, value); }
            }
            /// <summary>
            /// CanUserResizeColumns of type bool
            /// </summary>
            public bool CanUserResizeColumns
            {
                get {  return (bool)GetProperty(CanUserResizeColumnsProperty); }
                set { SetProperty(CanUserResizeColumnsProperty, value); }
            }
            /// <summary>
            /// CanUserSortColumns of type bool
            /// </summary>
            public bool CanUserSortColumns
            {
                get {  return (bool)GetProperty(CanUserSortColumnsProperty); }
                set { SetProperty(CanUserSortColumnsProperty, value); }
            }
            /// <summary>
            /// ClipboardCopyMode of type DataGridClipboardCopyMode
            /// </summary>
            public DataGridClipboardCopyMode ClipboardCopyMode
            {
                get {  return (DataGridClipboardCopyMode)GetProperty(ClipboardCopyModeProperty); }
                set { SetProperty(ClipboardCopyModeProperty, value); }
            }
            /// <summary>
            /// ColumnHeaderHeight of type double
            /// </summary>
            public double ColumnHeaderHeight
            {
                get {  return (double)GetProperty(ColumnHeaderHeightProperty); }
                set { SetProperty(ColumnHeaderHeightProperty, value); }
            }
            /// <summary>
            /// ColumnWidth of type DataGridLength
            /// </summary>
            public DataGridLength ColumnWidth
            {
                get {  return (DataGridLength)GetProperty(ColumnWidthProperty); }
                set { SetProperty(ColumnWidthProperty, value); }
            }
            /// <summary>
            /// FrozenColumnCount of type int
            /// </summary>
            public int FrozenColumnCount
            {
                // Unboxing to int throws if the read returns null.
                get {  return (int)GetProperty(FrozenColumnCountProperty); }
                set { SetProperty(FrozenColumnCountProperty, value); }
            }
            /// <summary>
            /// GridLinesVisibility of type DataGridGridLinesVisibility
            /// </summary>
            public DataGridGridLinesVisibility GridLinesVisibility
            {
                get {  return (DataGridGridLinesVisibility)GetProperty(GridLinesVisibilityProperty); }
                set { SetProperty(GridLinesVisibilityProperty, value); }
            }
            /// <summary>
            /// HeadersVisibility of type DataGridHeadersVisibility
            /// </summary>
            public DataGridHeadersVisibility HeadersVisibility
            {
                get {  return (DataGridHeadersVisibility)GetProperty(HeadersVisibilityProperty); }
                set { SetProperty(HeadersVisibilityProperty, value); }
            }
            /// <summary>
            /// HorizontalGridLinesBrush of type Brush
            /// </summary>
            public Brush HorizontalGridLinesBrush
            {
                get {  return (Brush)GetProperty(HorizontalGridLinesBrushProperty); }
                set { SetProperty(HorizontalGridLinesBrushProperty, value); }
            }
            /// <summary>
            /// HorizontalScrollBarVisibility of type ScrollBarVisibility
            /// </summary>
            public ScrollBarVisibility HorizontalScrollBarVisibility
            {
                get {  return (ScrollBarVisibility)GetProperty(HorizontalScrollBarVisibilityProperty); }
                set { SetProperty(HorizontalScrollBarVisibilityProperty, value); }
            }
            /// <summary>
            /// IsReadOnly of type bool
            /// </summary>
            public bool IsReadOnly
            {
                get {  return (bool)GetProperty(IsReadOnlyProperty); }
                set { SetProperty(IsReadOnlyProperty, value); }
            }
            /// <summary>
            /// IsValid of type bool
            /// </summary>
            public bool IsValid
            {
                get {  return (bool)GetProperty(IsValidProperty); }
                set { SetProperty(IsValidProperty, value); }
            }
            /// <summary>
            /// MaxColumnWidth of type double
            /// </summary>
            public double MaxColumnWidth
            {
                get {  return (double)GetProperty(MaxColumnWidthProperty); }
                set { SetProperty(MaxColumnWidthProperty, value); }
            }
            /// <summary>
            /// MinColumnWidth of type double
            /// </summary>
            public double MinColumnWidth
            {
                get {  return (double)GetProperty(MinColumnWidthProperty); }
                set { SetProperty(MinColumnWidthProperty, value); }
            }
            /// <summary>
            /// RowBackground of type Brush
            /// </summary>
            public Brush RowBackground
            {
                get {  return (Brush)GetProperty(RowBackgroundProperty); }
                set { SetProperty(RowBackgroundProperty, value); }
            }
            /// <summary>
            /// RowDetailsVisibilityMode of type DataGridRowDetailsVisibilityMode
            /// </summary>
            public DataGridRowDetailsVisibilityMode RowDetailsVisibilityMode
            {
                get {  return (DataGridRowDetailsVisibilityMode)GetProperty(RowDetailsVisibilityModeProperty); }
                set { SetProperty(RowDetailsVisibilityModeProperty, value); }
            }
            /// <summary>
            /// RowHeight of type double
            /// </summary>
            public double RowHeight
            {
                get {  return (double)GetProperty(RowHeightProperty); }
                set { SetProperty(RowHeightProperty, value); }
            }
            /// <summary>
            /// RowHeaderWidth of type double
            /// </summary>
            public double RowHeaderWidth
            {
                get {  return (double)GetProperty(RowHeaderWidthProperty); }
                set { SetProperty(RowHeaderWidthProperty, value); }
            }
            /// <summary>
            /// SelectionMode of type DataGridSelectionMode
            /// </summary>
            public DataGridSelectionMode SelectionMode
            {
                get {  return (DataGridSelectionMode)GetProperty(SelectionModeProperty); }
                set { SetProperty(SelectionModeProperty, value); }
            }
            /// <summary>
            /// SelectedIndex of type int
            /// </summary>
            public int SelectedIndex
            {
                // Unboxing to int throws on a null result. In Silverlight the grid reports -1 when
                // no row is selected.
                get {  return (int)GetProperty(SelectedIndexProperty); }
                set { SetProperty(SelectedIndexProperty, value); }
            }
            /// <summary>
            /// VerticalGridLinesBrush of type Brush
            /// </summary>
            public Brush VerticalGridLinesBrush
            {
                get {  return (Brush)GetProperty(VerticalGridLinesBrushProperty); }
                set { SetProperty(VerticalGridLinesBrushProperty, value); }
            }
            /// <summary>
            /// VerticalScrollBarVisibility of type ScrollBarVisibility
            /// </summary>
            public ScrollBarVisibility VerticalScrollBarVisibility
            {
                get {  return (ScrollBarVisibility)GetProperty(VerticalScrollBarVisibilityProperty); }
                set { SetProperty(VerticalScrollBarVisibilityProperty, value); }
            }
                                                                                                                                                                                                                                                                                                        /// <summary>
                    /// OverRide: Used to return the type of the control as defined
                    /// in the XAML file.  Example: System.Windows.Controls.Panel
                    /// </summary>
                    /// <returns></returns>
                    public override string GetRealType()
                    {
                                                // This name identifies the grid's type in the
                                                // application. The wrapper binds to the element by
                                                // this string, so its namespace, assembly name and
                                                // version must be exact.
                                                return "System.Windows.Controls.DataGrid, System.Windows.Controls.Data, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                                            }


        
            public DataGridColumn CurrentColumn
            {
                // The reference-type cast lets a null result pass through as null, which is the
                // case when no column is current.
                get {  return (DataGridColumn)GetProperty(CurrentColumnProperty); }
                set { SetProperty(CurrentColumnProperty, value); }
            }
            public virtual FrameworkElement RowContainer
            {
                get{
                    // Looks for a descendant whose type name is DataGridRowsPresenter. The
                    // property is virtual so a grid with a custom template can return its own rows
                    // container. A null result makes RowElements throw.
                    return XamlControlHelper.FindElementByType(this, "DataGridRowsPresenter");
                }
            }

            public virtual FrameworkElement ColumnHeaderContainer
            {
                get{
                    // Looks for a descendant whose type name is DataGridColumnHeadersPresenter.
                    // The property is virtual so custom templates can return another container. A
                    // null result makes ColumnHeaderElements throw.
                    return XamlControlHelper.FindElementByType(this, "DataGridColumnHeadersPresenter");
                }
            }

            public Dictionary<int, string[]> GridData
            {
                get
                {
                    // A new dictionary is built on each call, but the row list behind it is the
                    // cached one. Example: a presenter with 3 row children gives keys 0, 1 and 2.
                    // An empty grid gives an empty dictionary.
                    Dictionary<int, string[]> dataTable = new Dictionary<int, string[]>();
                    IList<IDataGridRow> rows = this.RowElements;
                    for (int i = 0; i < rows.Count; i++)
                    {
                        // Keys come from the loop counter, so Add never meets a duplicate key.
                        dataTable.Add(i, rows [i].RowData);
                    }
                    return dataTable;
                }
            }

            IList<IDataGridRow> rowElements;
            public IList<IDataGridRow> RowElements
            {
                get
                {
                    // Rows are read from the visual tree on first access only and then reused.
                    // Later changes in the grid are not seen until AssignReference clears the
                    // cache.
                    if(rowElements == null)
                    { 
                        rowElements = new List<IDataGridRow>();
                        FrameworkElement rowsPresenter = RowContainer;
                        if (rowsPresenter != null)
                        {
                            // The list follows the order of the presenter's children. That order
                            // sets the integer keys in GridData, so they are positions in the
                            // realized rows, not data item indexes.
                            foreach(FrameworkElement row in rowsPresenter.Children)
                            {
                                // Every child of the presenter is assumed to be a row and is cast
                                // without a type check.
                                rowElements.Add(row.CastAs<IDataGridRow>());
                            }
                        }
                        else
                        {
                            throw new System.InvalidOperationException("Unable to find DataGrid rows container! Please override the .RowContainer property for custom DataGrid template.");
                        }
                    }
                    return rowElements;
                }
            }

            IList<IDataGridColumnHeader> columnHeaderElements;
            public IList<IDataGridColumnHeader> ColumnHeaderElements
            {
                get
                {
                    // Headers are read once and cached in the same way as rows. They are refreshed
                    // only after AssignReference.
                    if(columnHeaderElements == null)
                    { 
                        columnHeaderElements = new List<IDataGridColumnHeader>();
                        FrameworkElement columnHeaderPresenter = ColumnHeaderContainer;
                        if (columnHeaderPresenter != null)
                        {
                            foreach (FrameworkElement column in columnHeaderPresenter.Children)
                            {
                                // Each child of the header presenter is cast to the
                                // DataGridColumnHeader wrapper, and the list keeps the children's
                                // visual order.
                                columnHeaderElements.Add(column.CastAs<DataGridColumnHeader>());
                            }
                        }
                        else
                        {
                            throw new System.InvalidOperationException("Unable to find DataGrid rows container! Please override the .RowContainer property for custom DataGrid template.");
                        }
                    }
                    return columnHeaderElements;
                }
            }

            public override void AssignReference(AutomationReference reference)
            {
                // The base class takes the new reference first. The cached lists are cleared after
                // it, so the next read walks the newly assigned element and not the old one.
                base.AssignReference(reference);
                // Without this reset, RowElements and GridData would keep returning wrappers for
                // the previous element.
                this.rowElements = null;
                this.columnHeaderElements = null;
            }
                    
        }
    
        /// <summary>
        /// DataGridCellsPresenter control of Silverlight type ArtOfTest.WebAii.Silverlight.UI.DataGridCellsPresenter
        ///</summary>
        public class DataGridCellsPresenter : Panel
        {
                                                            /// <summary>
                    /// Constructor
                    /// </summary>
                    public DataGridCellsPresenter() {}

                                        /// <summary>
                    /// OverRide: Used to return the type of the control as defined
                    /// in the XAML file.  Example: System.Windows.Controls.Panel
                    /// </summary>
                    /// <returns></returns>
                    public override string GetRealType()
                    {
                                                // Primitives namespace in the
                                                // System.Windows.Controls.Data assembly, like the
                                                // other presenters.
                                                return "System.Windows.Controls.Primitives.DataGridCellsPresenter, System.Windows.Controls.Data, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                                            }

                        }
    
        /// <summary>
        /// DataGridColumnHeadersPresenter control of Silverlight type ArtOfTest.WebAii.Silverlight.UI.DataGridColumnHeadersPresenter
        ///</summary>
        public class DataGridColumnHeadersPresenter : Panel
        {
                                                            /// <summary>
                    /// Constructor
                    /// </summary>
                    public DataGridColumnHeadersPresenter() {}

                                        /// <summary>
                    /// OverRide: Used to return the type of the control as defined
                    /// in the XAML file.  Example: System.Windows.Controls.Panel
                    /// </summary>
                    /// <returns></returns>
                    public override string GetRealType()
                    {
                                                return "System.Windows.Controls.Primitives.DataGridColumnHeadersPresenter, System.Windows.Controls.Data, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                                            }

                        }
    
        /// <summary>
        /// DataGridRow control of Silverlight type ArtOfTest.WebAii.Silverlight.UI.DataGridRow
        ///</summary>
        public class DataGridRow : Control, IDataGridRow
        {
                    /// <summary>
            ///  DetailsVisibility property of type Visibility.
            /// </summary>
            public static AutomationProperty DetailsVisibilityProperty = new AutomationProperty("DetailsVisibility", typeof(Visibility));
            /// <summary>
            ///  IsValid property of type bool.
            /// </summary>
            public static AutomationProperty IsValidProperty = new AutomationProperty("IsValid", typeof(bool));
                                            /// <summary>
                    /// Constructor
                    /// </summary>
                    public DataGridRow() {}
                                        /// <summary>
            /// DetailsVisibility of type Visibility
            /// </summary>
            public Visibility DetailsVisibility
            {
                get {  return (Visibility)GetProperty(DetailsVisibilityProperty); }
                set { SetProperty(DetailsVisibilityProperty, value); }
            }
            /// <summary>
            /// IsValid of type bool
            /// </summary>
            public bool IsValid
            {
                get {  return (bool)GetProperty(IsValidProperty); }
                set { SetProperty(IsValidProperty, value); }
            }
                                                                /// <summary>
                    /// OverRide: Used to return the type of the control as defined
                    /// in the XAML file.  Example: System.Windows.Controls.Panel
                    /// </summary>
                    /// <returns></returns>
                    public override string GetRealType()
                    {
                                                return "System.Windows.Controls.DataGridRow, System.Windows.Controls.Data, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                                            }


        
            public virtual FrameworkElement DataGridCellsPresenter
            {
                get{
                    // Looks for a descendant whose type name is DataGridCellsPresenter. The
                    // property is virtual so custom row templates can return their own cell
                    // container.
                    return XamlControlHelper.FindElementByType(this, "DataGridCellsPresenter");
                }
            }

            IList<IDataGridCell> cellElements;
            public IList<IDataGridCell> CellElements
            {
                get
                {
                    // Cells are read once per reference and reused. AssignReference clears them.
                    if (this.cellElements == null)
                    { 
                        cellElements = new List<IDataGridCell>();
                        // A precondition is that the row template holds a cell container. The
                        // result of DataGridCellsPresenter is used here without a null check.
                        foreach (FrameworkElement cell in this.DataGridCellsPresenter.Children)
                        {
                            // Each child is cast to the DataGridCell wrapper, which supplies
                            // CellText.
                            cellElements.Add(cell.CastAs<DataGridCell>());
                        }
                    }
                    return this.cellElements;
                }
            }

            public string[] RowData
            {
                get
                {
                    List<string> retVal = new List<string>();
                    // The array has one entry per cell, in visual cell order. Rows with a
                    // different number of cells give arrays of different length. Example: a row
                    // with cells "A" and "B" yields ["A", "B"].
                    foreach (IDataGridCell cell in this.CellElements)
                    {
                        retVal.Add(cell.CellText);
                    }
                return retVal.ToArray();
                }
            }

            public override void AssignReference(AutomationReference reference)
            {
                // The base class takes the new reference before the cell cache is cleared. This
                // keeps the next CellElements read in line with the new row element.
                base.AssignReference(reference);
                this.cellElements = null;
            }
                    
        }
    
        /// <summary>
        /// DataGridRowsPresenter control of Silverlight type ArtOfTest.WebAii.Silverlight.UI.DataGridRowsPresenter
        ///</summary>
        public class DataGridRowsPresenter : Panel
        {
                                                            /// <summary>
                    /// Constructor
                    /// </summary>
                    public DataGridRowsPresenter() {}

                                        /// <summary>
                    /// OverRide: Used to return the type of the control as defined
                    /// in the XAML file.  Example: System.Windows.Controls.Panel
                    /// </summary>
                    /// <returns></returns>
                    public override string GetRealType()
                    {
                                                return "System.Windows.Controls.Primitives.DataGridRowsPresenter, System.Windows.Controls.Data, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                                            }

                        }
    
        /// <summary>
        /// DataGridRowHeader control of Silverlight type ArtOfTest.WebAii.Silverlight.UI.DataGridRowHeader
        ///</summary>
        public class DataGridRowHeader : ContentControl
        {
                    /// <summary>
            ///  SeparatorBrush property of type Brush.
            /// </summary>
            public static AutomationProperty SeparatorBrushProperty = new AutomationProperty("SeparatorBrush", typeof(Brush));
            /// <summary>
            ///  SeparatorVisibility property of type Visibility.
            /// </summary>
            public static AutomationProperty SeparatorVisibilityProperty = new AutomationProperty("SeparatorVisibility", typeof(Visibility));
                                            /// <summary>
                    /// Constructor
                    /// </summary>
                    public DataGridRowHeader() {}
                                        /// <summary>
            /// SeparatorBrush of type Brush
            /// </summary>
            public Brush SeparatorBrush
            {
                get {  return (Brush)GetProperty(SeparatorBrushProperty); }
                set { SetProperty(SeparatorBrushProperty, value); }
            }
            /// <summary>
            /// SeparatorVisibility of type Visibility
            /// </summary>
            public Visibility SeparatorVisibility
            {
                get {  return (Visibility)GetProperty(SeparatorVisibilityProperty); }
                set { SetProperty(SeparatorVisibilityProperty, value); }
            }
                                                                /// <summary>
                    /// OverRide: Used to return the type of the control as defined
                    /// in the XAML file.  Example: System.Windows.Controls.Panel
                    /// </summary>
                    /// <returns></returns>
                    public override string GetRealType()
                    {
                                                return "System.Windows.Controls.Primitives.DataGridRowHeader, System.Windows.Controls.Data, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                                            }

                        }
    
        /// <summary>
        /// DataGridDetailsPresenter control of Silverlight type ArtOfTest.WebAii.Silverlight.UI.DataGridDetailsPresenter
        ///</summary>
        public class DataGridDetailsPresenter : Panel
        {
                    /// <summary>
            ///  ContentHeight property of type double.
            /// </summary>
            public static AutomationProperty ContentHeightProperty = new AutomationProperty("ContentHeight", typeof(double));
                                            /// <summary>
                    /// Constructor
                    /// </summary>
                    public DataGridDetailsPresenter() {}
                                        /// <summary>
            /// ContentHeight of type double
            /// </summary>
            public double ContentHeight
            {
                get {  return (double)GetProperty(ContentHeightProperty); }
                set { SetProperty(ContentHeightProperty, value); }
            }
                                                                /// <summary>
                    /// OverRide: Used to return the type of the control as defined
                    /// in the XAML file.  Example: System.Windows.Controls.Panel
                    /// </summary>
                    /// <returns></returns>
                    public override string GetRealType()
                    {
                                                return "System.Windows.Controls.Primitives.DataGridDetailsPresenter, System.Windows.Controls.Data, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                                            }

                        }
    
        /// <summary>
        /// DataPager control of Silverlight type ArtOfTest.WebAii.Silverlight.UI.DataPager
        ///</summary>
        public class DataPager : Control
        {
                    /// <summary>
            ///  AutoEllipsis property of type bool.
            /// </summary>
            public static AutomationProperty AutoEllipsisProperty = new AutomationProperty("AutoEllipsis", typeof(bool));
            /// <summary>
            ///  CanChangePage property of type bool.
            /// </summary>
            public static AutomationProperty CanChangePageProperty = new AutomationProperty("CanChangePage", typeof(bool));
            /// <summary>
            ///  CanMoveToFirstPage property of type bool.
            /// </summary>
            public static AutomationProperty CanMoveToFirstPageProperty = new AutomationProperty("CanMoveToFirstPage", typeof(bool));
            /// <summary>
            ///  CanMoveToLastPage property of type bool.
            /// </summary>
            public static AutomationProperty CanMoveToLastPageProperty = new AutomationProperty("CanMoveToLastPage", typeof(bool));
            /// <summary>
            ///  CanMoveToNextPage property of type bool.
            /// </summary>
            public static AutomationProperty CanMoveToNextPageProperty = new AutomationProperty("CanMoveToNextPage", typeof(bool));
            /// <summary>
            ///  CanMoveToPreviousPage property of type bool.
            /// </summary>
            public static AutomationProperty CanMoveToPreviousPageProperty = new AutomationProperty("CanMoveToPreviousPage", typeof(bool));
            /// <summary>
            ///  DisplayMode property of type PagerDisplayMode.
            /// </summary>
            public static AutomationProperty DisplayModeProperty = new AutomationProperty("DisplayMode", typeof(PagerDisplayMode));
            /// <summary>
            ///  IsTotalItemCountFixed property of type bool.
            /// </summary>
            public static AutomationProperty IsTotalItemCountFixedProperty = new AutomationProperty("IsTotalItemCountFixed", typeof(bool));
            /// <summary>
            ///  ItemCount property of type int.
            /// </summary>
            public static AutomationProperty ItemCountProperty = new AutomationProperty("ItemCount", typeof(int));
            /// <summary>
            ///  NumericButtonCount property of type int.
            /// </summary>
            public static AutomationProperty NumericButtonCountProperty = new AutomationProperty("NumericButtonCount", typeof(int));
            /// <summary>
            ///  PageCount property of type int.
            /// </summary>
            public static AutomationProperty PageCountProperty = new AutomationProperty("PageCount", typeof(int));
            /// <summary>
            ///  PageIndex property of type int.
            /// </summary>
            public static AutomationProperty PageIndexProperty = new AutomationProperty("PageIndex", typeof(int));
            /// <summary>
            ///  PageSize property of type int.
            /// </summary>
            public static AutomationProperty PageSizeProperty = new AutomationProperty("PageSize", typeof(int));
                                            /// <summary>
                    /// Constructor
                    /// </summary>
                    public DataPager() {}
                                        /// <summary>
            /// AutoEllipsis of type bool
            /// </summary>
            public bool AutoEllipsis
            {
                get {  return (bool)GetProperty(AutoEllipsisProperty); }
                set { SetProperty(AutoEllipsisProperty, value); }
            }
            /// <summary>
            /// CanChangePage of type bool
            /// </summary>
            public bool CanChangePage
            {
                get {  return (bool)GetProperty(CanChangePageProperty); }
                set { SetProperty(CanChangePageProperty, value); }
            }
            /// <summary>
            /// CanMoveToFirstPage of type bool
            /// </summary>
            public bool CanMoveToFirstPage
            {
                get {  return (bool)GetProperty(CanMoveToFirstPageProperty); }
                set { SetProperty(CanMoveToFirstPageProperty, value); }
            }
            /// <summary>
            /// CanMoveToLastPage of type bool
            /// </summary>
            public bool CanMoveToLastPage
            {
                get {  return (bool)GetProperty(CanMoveToLastPageProperty); }
                set { SetProperty(CanMoveToLastPageProperty, value); }
            }
            /// <summary>
            /// CanMoveToNextPage of type bool
            /// </summary>
            public bool CanMoveToNextPage
            {
                get {  return (bool)GetProperty(CanMoveToNextPageProperty); }
                set { SetProperty(CanMoveToNextPageProperty, value); }
            }
            /// <summary>
            /// CanMoveToPreviousPage of type bool
            /// </summary>
            public bool CanMoveToPreviousPage
            {
                get {  return (bool)GetProperty(CanMoveToPreviousPageProperty); }
                set { SetProperty(CanMoveToPreviousPageProperty, value); }
            }
            /// <summary>
            /// DisplayMode of type PagerDisplayMode
            /// </summary>
            public PagerDisplayMode DisplayMode
            {
                get {  return (PagerDisplayMode)GetProperty(DisplayModeProperty); }
                set { SetProperty(DisplayModeProperty, value); }
            }
            /// <summary>
            /// IsTotalItemCountFixed of type bool
            /// </summary>
            public bool IsTotalItemCountFixed
            {
                get {  return (bool)GetProperty(IsTotalItemCountFixedProperty); }
                set { SetProperty(IsTotalItemCountFixedProperty, value); }
            }
            /// <summary>
            /// ItemCount of type int
            /// </summary>
            public int ItemCount
            {
                get {  return (int)GetProperty(ItemCountProperty); }
                set { SetProperty(ItemCountProperty, value); }
            }
            /// <summary>
            /// NumericButtonCount of type int
            /// </summary>
            public int NumericButtonCount
            {
                get {  return (int)GetProperty(NumericButtonCountProperty); }
                set { SetProperty(NumericButtonCountProperty, value); }
            }
            /// <summary>
            /// PageCount of type int
            /// </summary>
            public int PageCount
            {
                get {  return (int)GetProperty(PageCountProperty); }
                set { SetProperty(PageCountProperty, value); }
            }
            /// <summary>
            /// PageIndex of type int
            /// </summary>
            public int PageIndex
            {
                // This is a zero-based page index read from the pager. Unboxing to int throws on a
                // null result.
                get {  return (int)GetProperty(PageIndexProperty); }
                set { SetProperty(PageIndexProperty, value); }
            }
            /// <summary>
            /// PageSize of type int
            /// </summary>
            public int PageSize
            {
                // Unboxing to int throws if the read returns null.
                get {  return (int)GetProperty(PageSizeProperty); }
                set { SetProperty(PageSizeProperty, value); }
            }
                                                                                                                                                                                                                                                                                /// <summary>
                    /// OverRide: Used to return the type of the control as defined
                    /// in the XAML file.  Example: System.Windows.Controls.Panel
                    /// </summary>
                    /// <returns></returns>
                    public override string GetRealType()
                    {
                                                return "System.Windows.Controls.DataPager, System.Windows.Controls.Data, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                                            }

                        }
    
        /// <summary>
        /// DescriptionViewer control of Silverlight type ArtOfTest.WebAii.Silverlight.UI.DescriptionViewer
        ///</summary>
        public class DescriptionViewer : Control
        {
                    /// <summary>
            ///  Description property of type string.
            /// </summary>
            public static AutomationProperty DescriptionProperty = new AutomationProperty("Description", typeof(string));
            /// <summary>
            ///  IsValid property of type bool.
            /// </summary>
            public static AutomationProperty IsValidProperty = new AutomationProperty("IsValid", typeof(bool));
            /// <summary>
            ///  PropertyPath property of type string.
            /// </summary>
            public static AutomationProperty PropertyPathProperty = new AutomationProperty("PropertyPath", typeof(string));
                                            /// <summary>
                    /// Constructor
                    /// </summary>
                    public DescriptionViewer() {}
                                        /// <summary>
            /// Description of type string
            /// </summary>
            public string Description
            {
                get {  return (string)GetProperty(DescriptionProperty); }
                set { SetProperty(DescriptionProperty, value); }
            }
            /// <summary>
            /// IsValid of type bool
            /// </summary>
            public bool IsValid
            {
                get {  return (bool)GetProperty(IsValidProperty); }
                set { SetProperty(IsValidProperty, value); }
            }
            /// <summary>
            /// PropertyPath of type string
            /// </summary>
            public string PropertyPath
            {
                get {  return (string)GetProperty(PropertyPathProperty); }
                set { SetProperty(PropertyPathProperty, value); }
            }
                                                                /// <summary>
                    /// OverRide: Used to return the type of the control as defined
                    /// in the XAML file.  Example: System.Windows.Controls.Panel
                    /// </summary>
                    /// <returns></returns>
                    public override string GetRealType()
                    {
                                                // This control lives in
                                                // System.Windows.Controls.Data.Input, not in
                                                // System.Windows.Controls.Data like the grid types.
                                                return "System.Windows.Controls.DescriptionViewer, System.Windows.Controls.Data.Input, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                                            }

                        }
    
        /// <summary>
        /// ValidationSummary control of Silverlight type ArtOfTest.WebAii.Silverlight.UI.ValidationSummary
        ///</summary>
        public class ValidationSummary : Control
        {
                    /// <summary>
            ///  Filter property of type ValidationSummaryFilters.
            /// </summary>
            public static AutomationProperty FilterProperty = new AutomationProperty("Filter", typeof(ValidationSummaryFilters));
            /// <summary>
            ///  FocusControlsOnClick property of type bool.
            /// </summary>
            public static AutomationProperty FocusControlsOnClickProperty = new AutomationProperty("FocusControlsOnClick", typeof(bool));
            /// <summary>
            ///  HasErrors property of type bool.
            /// </summary>
            public static AutomationProperty HasErrorsProperty = new AutomationProperty("HasErrors", typeof(bool));
            /// <summary>
            ///  HasDisplayedErrors property of type bool.
            /// </summary>
            public static AutomationProperty HasDisplayedErrorsProperty = new AutomationProperty("HasDisplayedErrors", typeof(bool));
                                            /// <summary>
                    /// Constructor
                    /// </summary>
                    public ValidationSummary() {}
                                        /// <summary>
            /// Filter of type ValidationSummaryFilters
            /// </summary>
            public ValidationSummaryFilters Filter
            {
                get {  return (ValidationSummaryFilters)GetProperty(FilterProperty); }
                set { SetProperty(FilterProperty, value); }
            }
            /// <summary>
            /// FocusControlsOnClick of type bool
            /// </summary>
            public bool FocusControlsOnClick
            {
                get {  return (bool)GetProperty(FocusControlsOnClickProperty); }
                set { SetProperty(FocusControlsOnClickProperty, value); }
            }
            /// <summary>
            /// HasErrors of type bool
            /// </summary>
            public bool HasErrors
            {
                // Unboxing to bool throws if the read returns null.
                get {  return (bool)GetProperty(HasErrorsProperty); }
                set { SetProperty(HasErrorsProperty, value); }
            }
            /// <summary>
            /// HasDisplayedErrors of type bool
            /// </summary>
            public bool HasDisplayedErrors
            {
                get {  return (bool)GetProperty(HasDisplayedErrorsProperty); }
                set { SetProperty(HasDisplayedErrorsProperty, value); }
            }
                                                                                /// <summary>
                    /// OverRide: Used to return the type of the control as defined
                    /// in the XAML file.  Example: System.Windows.Controls.Panel
                    /// </summary>
                    /// <returns></returns>
                    public override string GetRealType()
                    {
                                                // Same Data.Input assembly as DescriptionViewer and
                                                // Label.
                                                return "System.Windows.Controls.ValidationSummary, System.Windows.Controls.Data.Input, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                                            }

                        }
    
        /// <summary>
        /// Label control of Silverlight type ArtOfTest.WebAii.Silverlight.UI.Label
        ///</summary>
        public class Label : ContentControl
        {
                    /// <summary>
            ///  IsRequired property of type bool.
            /// </summary>
            public static AutomationProperty IsRequiredProperty = new AutomationProperty("IsRequired", typeof(bool));
            /// <summary>
            ///  IsValid property of type bool.
            /// </summary>
            public static AutomationProperty IsValidProperty = new AutomationProperty("IsValid", typeof(bool));
            /// <summary>
            ///  PropertyPath property of type string.
            /// </summary>
            public static AutomationProperty PropertyPathProperty = new AutomationProperty("PropertyPath", typeof(string));
                                            /// <summary>
                    /// Constructor
                    /// </summary>
                    public Label() {}
                                        /// <summary>
            /// IsRequired of type bool
            /// </summary>
            public bool IsRequired
            {
                get {  return (bool)GetProperty(IsRequiredProperty); }
                set { SetProperty(IsRequiredProperty, value); }
            }
            /// <summary>
            /// IsValid of type bool
            /// </summary>
            public bool IsValid
            {
                get {  return (bool)GetProperty(IsValidProperty); }
                set { SetProperty(IsValidProperty, value); }
            }
            /// <summary>
            /// PropertyPath of type string
            /// </summary>
            public string PropertyPath
            {
                get {  return (string)GetProperty(PropertyPathProperty); }
                set { SetProperty(PropertyPathProperty, value); }
            }
                                                                /// <summary>
                    /// OverRide: Used to return the type of the control as defined
                    /// in the XAML file.  Example: System.Windows.Controls.Panel
                    /// </summary>
                    /// <returns></returns>
                    public override string GetRealType()
                    {
                                                // Same Data.Input assembly as DescriptionViewer and
                                                // ValidationSummary.
                                                return "System.Windows.Controls.Label, System.Windows.Controls.Data.Input, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
                                            }

                        }
    }
