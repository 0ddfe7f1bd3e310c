using System.Windows;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// What a chart's parts are laid out in for one pass: the chart's size, its zoom and pan, the plot area's clip and
    /// whether the chart has nothing to show.
    /// </summary>
    internal class ChartLayoutContext
    {
        public ChartLayoutContext(Size availableSize, Size scale, Point panOffset, RadRect clipRect)
        {
            this.AvailableSize = availableSize;
            this.Scale = scale;
            this.PanOffset = panOffset;
            this.ClipRect = clipRect;
        }

        public Size AvailableSize { get; private set; }

        public Size Scale { get; private set; }

        public Point PanOffset { get; private set; }

        public RadRect ClipRect { get; private set; }

        public bool IsEmpty { get; set; }
    }
}
