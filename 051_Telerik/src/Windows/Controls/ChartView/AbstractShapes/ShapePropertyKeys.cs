/*
 * Registers integer keys with PropertyKeys once, when the class is first used.
 * FastDependencyObject uses these keys to store values, StyleableShape maps WPF dependency
 * properties onto them, and each subclass's OnPropertyChanged compares incoming keys against them.
 */
namespace Telerik.Windows.Controls.ChartView.AbstractShapes
{
    using Telerik.Charting;

    internal static class ShapePropertyKeys
    {
        /// <summary>
        /// Common stroke, fill, dash, layering and visibility keys, all registered against IShape;
        /// StyleableShape caches some of them and reads the rest from the store.
        /// </summary>
        internal static readonly int StrokePropertyKey = PropertyKeys.Register(typeof(IShape), "Stroke");
        internal static readonly int FillPropertyKey = PropertyKeys.Register(typeof(IShape), "Fill");
        internal static readonly int StrokeDashArrayPropertyKey = PropertyKeys.Register(typeof(IShape), "StrokeDashArray");
        internal static readonly int StrokeDashCapPropertyKey = PropertyKeys.Register(typeof(IShape), "StrokeDashCap");
        internal static readonly int StrokeStartLineCapPropertyKey = PropertyKeys.Register(typeof(IShape), "StrokeStartLineCap");
        internal static readonly int StrokeEndLineCapPropertyKey = PropertyKeys.Register(typeof(IShape), "StrokeEndLineCap");
        internal static readonly int StrokeLineJoinPropertyKey = PropertyKeys.Register(typeof(IShape), "StrokeLineJoin");
        internal static readonly int StrokeDashOffsetPropertyKey = PropertyKeys.Register(typeof(IShape), "StrokeDashOffset");
        internal static readonly int StrokeMiterLimitPropertyKey = PropertyKeys.Register(typeof(IShape), "StrokeMiterLimit");
        internal static readonly int StrokeThicknessPropertyKey = PropertyKeys.Register(typeof(IShape), "StrokeThickness");
        internal static readonly int ZIndexPropertyKey = PropertyKeys.Register(typeof(IShape), "ZIndex");
        internal static readonly int VisibilityPropertyKey = PropertyKeys.Register(typeof(IShape), "Visibility");

        /// <summary>
        /// Rising and falling stroke keys, registered against IOhlc, used by StyleableOhlc and the
        /// bitmap OHLC and candlestick shapes.
        /// </summary>
        internal static readonly int UpStrokePropertyKey = PropertyKeys.Register(typeof(IOhlc), "UpStroke");
        internal static readonly int DownStrokePropertyKey = PropertyKeys.Register(typeof(IOhlc), "DownStroke");

        /// <summary>
        /// Rising and falling fill keys, registered against ICandlestick, used only by candlestick
        /// shapes.
        /// </summary>
        internal static readonly int UpFillPropertyKey = PropertyKeys.Register(typeof(ICandlestick), "UpFill");
        internal static readonly int DownFillPropertyKey = PropertyKeys.Register(typeof(ICandlestick), "DownFill");
    }
}
