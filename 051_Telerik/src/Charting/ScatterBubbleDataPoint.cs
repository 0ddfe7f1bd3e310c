using System;
using System.ComponentModel;
using Telerik.Windows.Controls.Charting;
using Telerik.Windows.Controls.Converters;

namespace Telerik.Charting
{
    /// <summary>
    /// Default data point used in <see cref="T:ScatterBubbleSeriesModel"/>
    /// </summary>
    public class ScatterBubbleDataPoint : ScatterDataPoint, IBubbleDataPoint
    {
        /// <summary>
        /// A change of bubble size invalidates the whole chart area.
        /// </summary>
        internal static readonly int BubbleSizePropertyKey = PropertyKeys.Register(typeof(ScatterBubbleDataPoint), "BubbleSize", ChartAreaInvalidateFlags.All);

        const string DefaultToolTipFormatString = "XValue: {0}{3}YValue: {1}{3}BubbleSize: {2}";

        private double? bubbleSize;

        /// <summary>
        /// Gets or sets the size of the bubble.
        /// </summary>
        [TypeConverter(typeof(StringToDoubleConverter))]
        public double? BubbleSize
        {
            get
            {
                return this.bubbleSize;
            }
            set
            {
                this.SetValue(BubbleSizePropertyKey, value);
            }
        }

        internal override void OnPropertyChanged(Windows.Controls.Charting.RadPropertyEventArgs e)
        {
            if (e.Key == BubbleSizePropertyKey)
            {
                // The field keeps the stored size so the getter returns it.
                this.bubbleSize = (double?)e.NewValue;
            }
            base.OnPropertyChanged(e);
            // Recomputed after the base handler; the point is empty when either the Y value or
            // the bubble size is empty.
            this.isEmpty = CheckIsEmpty(this.YValue) || CheckIsEmpty(this.bubbleSize);
        }

        internal override object GetTooltipValue()
        {
            // Before both axes are plotted there is no tooltip.
            if (this.xPlot == null || this.yPlot == null)
            {
                return null;
            }
            // {3} is the line break, giving three lines: X, Y, bubble size.
            return string.Format(DefaultToolTipFormatString, this.XValue, this.YValue, this.BubbleSize, System.Environment.NewLine);
        }

        internal override object GetDefaultLabel()
        {
            // The default label is the bubble size, and only once both axes are plotted.
            if (this.xPlot == null || this.yPlot == null)
            {
                return null;
            }
            return this.bubbleSize;
        }
    }
}
