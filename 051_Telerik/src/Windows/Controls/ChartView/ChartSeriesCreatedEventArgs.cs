using System;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// <see cref="EventArgs"/> class returned in the SeriesCreated event.
    /// Contains information about the context and the generated series.
    /// </summary>
    public class ChartSeriesCreatedEventArgs : EventArgs
    {
        /// <summary>
        /// Internal, so instances are only created inside this assembly.
        /// </summary>
        internal ChartSeriesCreatedEventArgs(object context, ChartSeries series)
        {
            this.Context = context;
            this.Series = series;
        }

        /// <summary>
        /// Gets the context of the created ChartSeries.
        /// </summary>
        public object Context
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the ChartSeries that was generated automatically.
        /// </summary>
        public ChartSeries Series
        {
            get;
            set;
        }
    }
}
