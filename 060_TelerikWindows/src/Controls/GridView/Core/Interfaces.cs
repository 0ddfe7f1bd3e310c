using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// A column or column-group header laid out by the cells panels.
    /// </summary>
    public interface IColumnElement
    {
        int DisplayIndex { get; }

        bool IsFrozen { get; }

        bool IsVisible { get; }

        double ActualWidth { get; }

        GridViewLength Width { get; }

        double MinWidth { get; }

        double MaxWidth { get; }
    }

    /// <summary>
    /// What an export writer reads from a column.
    /// </summary>
    public interface IExportableColumn
    {
        object Header { get; }

        object Footer { get; }

        string DataFormatString { get; }

        double ActualWidth { get; }

        /// <summary>
        /// The width an export gives the column.
        /// </summary>
        double ExportedElementWidth { get; }

        TextAlignment TextAlignment { get; }

        object GetCellContent(object item);
    }

    /// <summary>
    /// A header element that spans exported columns.
    /// </summary>
    public interface IExportableElement
    {
        object Content { get; }

        int ExportedElementColumnSpan { get; }
    }

    /// <summary>
    /// An element that belongs to one column (cells, headers).
    /// </summary>
    public interface IProvideGridViewColumn
    {
        GridViewColumn Column { get; }
    }

    /// <summary>
    /// A container that the virtualizing panel prepares, positions and recycles.
    /// </summary>
    public interface IVirtualizedContainer
    {
        void Prepare(object item, GridViewDataControl owner);

        void Clear(GridViewDataControl owner);

        bool ShouldNotRecycle { get; }

        bool ShouldPrepare { get; set; }

        object Item { get; }

        UIElement Container { get; }

        Type ContainerType { get; }

        Point ArrangeLocation { get; set; }
    }

    /// <summary>
    /// An element that runs actions after its next measure or arrange pass.
    /// </summary>
    public interface ILayoutObserver
    {
        void SubscribeToMeasure(Action action);

        void SubscribeToArrange(Action action);
    }

    /// <summary>
    /// A row that shows a group.
    /// </summary>
    public interface IGroupRow
    {
        IGroup Group { get; }

        bool IsExpanded { get; set; }

        int Level { get; }
    }

    public interface ICellLocator
    {
        GridViewCell FindCell(GridViewCellInfo info);
    }

    public interface IClipboardProvider
    {
        IDataObject GetDataObject();

        void SetDataObject(IDataObject dataObject);

        bool GetIsEnabled();
    }

    /// <summary>
    /// Maps a key to the grid commands that run for it.
    /// </summary>
    public interface IKeyboardCommandProvider
    {
        IEnumerable<System.Windows.Input.ICommand> ProvideCommandsForKey(System.Windows.Input.Key key);
    }

    public interface IControlPanelItem
    {
        object Content { get; }
    }

    /// <summary>
    /// What a details presenter shows: a template over a data context, and whether it is shown;
    /// the presenter reports the details element it loads and unloads.
    /// </summary>
    public interface IDetailsProvider : System.ComponentModel.INotifyPropertyChanged
    {
        DataTemplate Template { get; }

        object DataContext { get; }

        Visibility Visibility { get; }

        void OnDetailsLoading(FrameworkElement detailsElement);

        void OnDetailsUnloading(FrameworkElement detailsElement);

        bool OnVisibilityChanging(Visibility? newVisibility);

        void OnVisibilityChanged(FrameworkElement detailsElement);
    }

    public interface IContainerGenerator
    {
        DependencyObject ContainerFromItem(object item);

        object ItemFromContainer(DependencyObject container);

        DependencyObject ContainerFromIndex(int index);

        int IndexFromContainer(DependencyObject container);
    }

    internal interface IContainerGeneratorInternal : IContainerGenerator
    {
        void Release();

        void Refresh();

        void ChangeAlternationCount();

        /// <summary>
        /// Whether the generator holds any containers.
        /// </summary>
        bool ContainersAreGenerated { get; }
    }
}

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Offsets of laid-out items, found by index and back.
    /// </summary>
    public interface IRenderInfo
    {
        double OffsetFromIndex(int index);

        int IndexFromOffset(double offset);

        double ValueForIndex(int index);

        int Count { get; }

        void Update(int index, double value);

        void Insert(int index, double value);

        void InsertRange(int index, double value, int count);

        void RemoveAt(int index);

        void RemoveRange(int index, int count);
    }
}

namespace Telerik.Windows.Controls.TreeListView
{
    /// <summary>
    /// Sizes of the lines that join a tree list row to its parent.
    /// </summary>
    public interface ITreeLinesMetricsProvider
    {
    }
}

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The state a data control tells its containers about.
    /// </summary>
    public interface IDataControl
    {
        bool CanUserSelect { get; }

        bool IsInEditMode { get; }
    }
}
