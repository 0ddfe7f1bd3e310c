namespace Telerik.Windows.Controls.ChartView.AbstractShapes
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using Telerik.Charting;

    /// <summary>
    /// An object whose properties are read and written by key (the keys of ShapePropertyKeys).
    /// </summary>
    internal interface IDependencyObject
    {
        bool IsLocalValue(int key);

        object GetValue(int key);

        bool SetValue(int key, object value);

        bool ClearValue(int key);
    }

    /// <summary>
    /// A shape that a render target draws for a series: its slot, its point and its stroke and fill.
    /// </summary>
    internal interface IShape : IDependencyObject
    {
        RadRect LayoutSlot { get; set; }

        DataPoint DataPoint { get; set; }

        Brush Stroke { get; set; }

        DoubleCollection StrokeDashArray { get; set; }

        PenLineCap StrokeDashCap { get; set; }

        double StrokeDashOffset { get; set; }

        double StrokeMiterLimit { get; set; }

        PenLineCap StrokeEndLineCap { get; set; }

        PenLineJoin StrokeLineJoin { get; set; }

        PenLineCap StrokeStartLineCap { get; set; }

        double StrokeThickness { get; set; }

        Brush Fill { get; set; }

        Style Style { get; set; }

        Visibility Visibility { get; set; }

        int ZIndex { get; set; }

        void PrepareForArrange();
    }

    internal interface IEllipse : IShape
    {
    }

    internal interface IRectangle : IShape
    {
    }

    /// <summary>
    /// Many points drawn as ellipses by one shape.
    /// </summary>
    internal interface IEllipseBatch : IShape
    {
        IList<DataPoint> DataPoints { get; }
    }

    internal interface IPath : IShape
    {
        RadPathGeometry Data { get; set; }

        void UpdateStrokeDashArray(DoubleCollection dashArray);
    }

    /// <summary>
    /// A financial bar, stroked in one brush when its price rose and in another when it fell.
    /// </summary>
    internal interface IOhlc : IShape
    {
        Brush UpStroke { get; set; }

        Brush DownStroke { get; set; }
    }

    /// <summary>
    /// A shape drawn by a WPF element.
    /// </summary>
    internal interface ICandlestick : IOhlc
    {
        Brush UpFill { get; set; }

        Brush DownFill { get; set; }
    }
}

namespace Telerik.Charting
{
    using System.Collections.Generic;

    /// <summary>
    /// The entries of a FastDependencyObject's properties, by key.
    /// </summary>
    internal class FastPropertyStore
    {
        private readonly Dictionary<int, object> entries = new Dictionary<int, object>();

        /// <summary>
        /// The entry of the key; <paramref name="found"/> tells whether there is one.
        /// </summary>
        internal object GetEntry(int key, out bool found)
        {
            object entry;
            found = this.entries.TryGetValue(key, out entry);
            return entry;
        }

        internal void SetEntry(int key, object entry)
        {
            this.entries[key] = entry;
        }

        internal void RemoveEntry(int key)
        {
            this.entries.Remove(key);
        }
    }
}

namespace Telerik.Windows.Controls.ChartView
{
    using System.Windows;

    /// <summary>
    /// A shape drawn by a WPF element: the element.
    /// </summary>
    internal interface IXamlShape
    {
        UIElement Shape { get; }
    }
}
