using Telerik.Windows.Controls.Charting;

namespace Telerik.Charting
{
    /// <summary>
    /// A point of a financial series: the open, high, low and close values of a category.
    /// </summary>
    public class OhlcDataPoint : CategoricalDataPointBase
    {
        internal static readonly int HighPropertyKey = PropertyKeys.Register(typeof(OhlcDataPoint), "High", ChartAreaInvalidateFlags.All);
        internal static readonly int LowPropertyKey = PropertyKeys.Register(typeof(OhlcDataPoint), "Low", ChartAreaInvalidateFlags.All);
        internal static readonly int OpenPropertyKey = PropertyKeys.Register(typeof(OhlcDataPoint), "Open", ChartAreaInvalidateFlags.All);
        internal static readonly int ClosePropertyKey = PropertyKeys.Register(typeof(OhlcDataPoint), "Close", ChartAreaInvalidateFlags.All);

        internal NumericalAxisOhlcPlotInfo numericalPlot;

        private double high;
        private double low;
        private double open;
        private double close;

        public double High
        {
            get { return this.high; }
            set { this.SetValue(HighPropertyKey, value); }
        }

        public double Low
        {
            get { return this.low; }
            set { this.SetValue(LowPropertyKey, value); }
        }

        public double Open
        {
            get { return this.open; }
            set { this.SetValue(OpenPropertyKey, value); }
        }

        public double Close
        {
            get { return this.close; }
            set { this.SetValue(ClosePropertyKey, value); }
        }

        /// <summary>
        /// True when the price closed below its opening.
        /// </summary>
        public bool IsFalling
        {
            get { return this.close < this.open; }
        }

        internal override void OnPropertyChanged(RadPropertyEventArgs e)
        {
            if (e.Key == HighPropertyKey)
            {
                this.high = (double)e.NewValue;
            }
            else if (e.Key == LowPropertyKey)
            {
                this.low = (double)e.NewValue;
            }
            else if (e.Key == OpenPropertyKey)
            {
                this.open = (double)e.NewValue;
            }
            else if (e.Key == ClosePropertyKey)
            {
                this.close = (double)e.NewValue;
            }

            base.OnPropertyChanged(e);
        }
    }

    /// <summary>
    /// Where the open and the close of a financial point lie within the point's slot, in pixels from its top.
    /// </summary>
    internal class NumericalAxisOhlcPlotInfo
    {
        internal double PhysicalOpen;
        internal double PhysicalClose;
    }
}
