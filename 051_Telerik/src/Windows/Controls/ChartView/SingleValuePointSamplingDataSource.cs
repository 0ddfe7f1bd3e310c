using Telerik.Charting;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Sampling source for series whose points carry a single value. The value is taken through
    /// ValueBinding.
    /// </summary>
    internal abstract class SingleValuePointSamplingDataSource : ChartSeriesSamplingDataSource
    {
        private DataPointBinding valueBinding;

        /// <summary>
        /// Creats new instace of the <see cref="SingleValuePointSamplingDataSource"/> class.
        /// </summary>
        public SingleValuePointSamplingDataSource(ChartDataSource dataSource, ChartSeries series)
            : base(dataSource, series)
        {
        }

        /// <summary>
        /// Gets or sets the ValueBinding property that is needed for automatic sampling.
        /// Rebinds the calculator if the sampling is on and there is an items source.
        /// </summary>
        public DataPointBinding ValueBinding
        {
            get
            {
                return this.valueBinding;
            }
            set
            {
                // Assigning the current binding again returns early, so it does not trigger a
                // rebind.
                if (this.valueBinding == value)
                {
                    return;
                }

                this.valueBinding = value;
                // Without an items source there is nothing to sample yet, so the new binding waits
                // for the next bind.
                if (this.ItemsSource != null)
                {
                    this.Rebind();
                }
            }
        }
    }
}
