/*
 * Extends the scatter data source so that each point it creates is a ScatterBubbleDataPoint with a
 * bubble size. The size comes either from the bubble size binding, read for each data item, or
 * from the third element of a nullable double array. After a bound point gets its size, the owner
 * series' legend title for that point is updated, and only then does the base binding run.
 * Changing the binding re-reads the data only when an ItemsSource is set.
 */
using Telerik.Charting;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.ChartView
{
    internal class ScatterBubbleSeriesDataSource : ScatterSeriesDataSource
    {
        DataPointBinding bubbleSizeBinding;

        public DataPointBinding BubbleSizeBinding
        {
            get
            {
                return this.bubbleSizeBinding;
            }
            set
            {
                // Assigning the same binding instance again returns early, so no refresh happens.
                if (this.bubbleSizeBinding == value)
                {
                    return;
                }
                this.bubbleSizeBinding = value;

                // With no ItemsSource the new binding is only stored.
                if (this.ItemsSource != null)
                {
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// A null series does nothing; a null point updates every legend title, and a given point
        /// updates just its own.
        /// </summary>
        internal static void NotifySeriesForLegendTitleBindingChanged(ScatterBubbleSeries ownerSeries, ScatterBubbleDataPoint dataPoint)
        {
            if (ownerSeries != null)
            {
                if (dataPoint != null)
                {
                    ownerSeries.legendHelper.UpdateLegendTitle(dataPoint);
                }
                else
                {
                    ownerSeries.legendHelper.UpdateLegendTitles();
                }
            }
        }

        protected override IDataPoint CreateDataPoint()
        { 
            return new ScatterBubbleDataPoint();
        }

        protected override void InitializeBinding(DataPointBindingEntry binding)
        { 
            double? bubbleSize;
            // The size stays null when no bubble size binding is set; otherwise it is whatever the
            // conversion writes out.
            bubbleSize = null;
            if (this.bubbleSizeBinding != null)
            {
                object itemValue = this.bubbleSizeBinding.GetValue(binding.DataItem);
                NumericConverter.TryConvertToNullableDouble(itemValue, out bubbleSize);
            }
            
            ((ScatterBubbleDataPoint)binding.DataPoint).BubbleSize = bubbleSize;
            // The casts expect the owner to be a ScatterBubbleSeries and the point to come from
            // CreateDataPoint; a null Owner casts to null, so the legend update is skipped.
            ScatterBubbleSeriesDataSource.NotifySeriesForLegendTitleBindingChanged((ScatterBubbleSeries)this.Owner, (ScatterBubbleDataPoint)binding.DataPoint);

            base.InitializeBinding(binding);
        }

        protected override void ProcessNullableDoubleArray(IDataPoint point, double?[] values)
        {
            base.ProcessNullableDoubleArray(point, values);

            ScatterBubbleDataPoint p = (ScatterBubbleDataPoint)point;
            // Arrays of length two or less leave BubbleSize untouched; for {1, 2, 5} the base
            // handles the array first and then BubbleSize becomes 5.
            if (values.Length > 2)
            {
                p.BubbleSize = values[2];
            }
        }
    }
}
