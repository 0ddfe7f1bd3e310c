using System;
using System.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Whether a series takes one palette entry for all its points or one for each point.
    /// </summary>
    public enum SeriesPaletteMode
    {
        Series,
        DataPoint
    }

    /// <summary>
    /// How the default visuals of a series' points are drawn: batched into shared shapes.
    /// </summary>
    public enum DefaultVisualsRenderMode
    {
        Batch
    }

    /// <summary>
    /// How much of a series is drawn.
    /// </summary>
    public enum SeriesRenderMode
    {
        Full
    }

    /// <summary>
    /// The kind of WPF geometry a XAML render target builds.
    /// </summary>
    public enum XamlGeometryType
    {
        StreamGeometry
    }

    /// <summary>
    /// What a cartesian or polar chart does when the pointer is over a series' legend item.
    /// </summary>
    public enum ChartHoverMode
    {
        None,
        FadeOtherSeries
    }

    /// <summary>
    /// What a pie chart does when the pointer is over a slice's legend item.
    /// </summary>
    public enum PieChartHoverMode
    {
        None,
        FadeOtherItems
    }

    /// <summary>
    /// What a funnel chart does when the pointer is over a segment's legend item; Disabled also leaves the opacity as it is.
    /// </summary>
    public enum FunnelChartHoverMode
    {
        None,
        FadeOtherItems,
        Disabled
    }

    /// <summary>
    /// Where the labels of a pie chart stand.
    /// </summary>
    public enum PieChartLabelsDisplayMode
    {
        Default,
        Outside,
        Spider,
        SpiderAlignedOutwards,
        SpiderUnaligned
    }

    /// <summary>
    /// The directions in which a chart may be zoomed and panned.
    /// </summary>
    public enum ChartPanZoomMode
    {
        None,
        Horizontal,
        Vertical,
        Both
    }

    /// <summary>
    /// What dragging over a chart does.
    /// </summary>
    public enum ChartDragMode
    {
        None,
        Zoom,
        Pan
    }

    /// <summary>
    /// What the mouse wheel does over a chart.
    /// </summary>
    public enum ChartMouseWheelMode
    {
        Default,
        None,
        Zoom,
        ZoomHorizontally,
        ZoomVertically,
        PanHorizontally,
        PanVertically
    }

    /// <summary>
    /// Which points the track ball shows: the closest one or the closest of each series.
    /// </summary>
    public enum TrackBallSnapMode
    {
        ClosestPoint,
        AllClosePoints
    }

    /// <summary>
    /// Data of a chart's ZoomChanged event.
    /// </summary>
    public class ChartZoomChangedEventArgs : EventArgs
    {
        public ChartZoomChangedEventArgs(Size previousZoom, Size newZoom)
        {
            this.PreviousZoom = previousZoom;
            this.NewZoom = newZoom;
        }

        public Size PreviousZoom { get; private set; }

        public Size NewZoom { get; private set; }
    }

    /// <summary>
    /// Data of a chart's PanOffsetChanged event.
    /// </summary>
    public class ChartPanOffsetChangedEventArgs : EventArgs
    {
        public ChartPanOffsetChangedEventArgs(Point previousPanOffset, Point newPanOffset)
        {
            this.PreviousPanOffset = previousPanOffset;
            this.NewPanOffset = newPanOffset;
        }

        public Point PreviousPanOffset { get; private set; }

        public Point NewPanOffset { get; private set; }
    }
}
