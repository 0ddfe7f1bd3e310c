using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Telerik.Charting
{
    /// <summary>
    /// The corners of the box that bounds a 3D plot area: A-D on the y = 0 face, E-H above them.
    /// </summary>
    internal enum PlotAreaVertex3D
    {
        A,
        B,
        C,
        D,
        E,
        F,
        G,
        H
    }

    /// <summary>
    /// The edges of the 3D plot area's box, named by their two corners.
    /// </summary>
    internal enum PlotAreaEdge3D
    {
        AB,
        DC,
        EF,
        HG,
        AE,
        BF,
        DH,
        CG,
        AD,
        BC,
        EH,
        FG
    }

    /// <summary>
    /// A corner of the plot area's box and where it is projected on the screen.
    /// </summary>
    internal struct PlotAreaVertexProjectionTuple3D
    {
        internal PlotAreaVertex3D Vertex;
        internal RadPoint Point;
    }

    /// <summary>
    /// The WPF side of a 3D chart part (chart, axis or series): it measures labels and redraws.
    /// </summary>
    internal interface IModelOwner3D
    {
        void ScheduleUpdateUI();

        RadSize MeasureLabel(ILabelModel3D labelModel);
    }

    /// <summary>
    /// A part of the 3D chart model (axis, series, grid) that follows its chart and its messages.
    /// </summary>
    internal interface IChart3DModelPart
    {
        void OnChartChanged(CartesianChart3DModel chart3D);

        void ReceiveDispatcherMessage(Chart3DDispatcherMessage message);
    }

    /// <summary>
    /// A label or title of a 3D axis: its content, index and where it was laid out.
    /// </summary>
    internal interface ILabelModel3D
    {
        object Content { get; }

        int Index { get; }

        RadRect LayoutSlot { get; }
    }

    /// <summary>
    /// A data point of a series, whatever its chart.
    /// </summary>
    public interface IDataPoint
    {
        object DataItem { get; set; }
    }

    /// <summary>
    /// The data points of a series as seen by the series' data binding.
    /// </summary>
    public interface IDataPointCollection : IEnumerable<IDataPoint>
    {
        event EventHandler<PropertyChangedEventArgs> DataPointPropertyChanged;

        int Count { get; }

        IDataPoint this[int index] { get; set; }

        void Add(IDataPoint dataPoint);

        void Insert(int index, IDataPoint dataPoint);

        void RemoveAt(int index);

        void Clear();
    }

    /// <summary>
    /// The model of a series as seen by its data binding.
    /// </summary>
    public interface ISeriesModel
    {
        IDataPointCollection DataPoints { get; }

        bool IsDataBound { get; set; }

        bool CanModifyDataPoints { get; set; }
    }

    /// <summary>
    /// A collection that reports each insertion, removal, replacement and clearing.
    /// </summary>
    internal interface ITrackableCollection
    {
        event EventHandler<CollectionModifiedEventArgs> CollectionModified;
    }

    internal enum CollectionModifiedAction
    {
        InsertItem,
        RemoveItem,
        ReplaceItem,
        ClearItems
    }
}
