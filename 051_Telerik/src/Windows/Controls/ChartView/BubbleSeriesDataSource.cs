using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Binds the items of a bubble series to bubble points: a category, a value and a bubble size each.
    /// </summary>
    internal class BubbleSeriesDataSource : CategoricalSeriesDataSource
    {
        private DataPointBinding bubbleSizeBinding;

        public DataPointBinding BubbleSizeBinding
        {
            get { return this.bubbleSizeBinding; }
            set { this.SetBinding(ref this.bubbleSizeBinding, value); }
        }

        protected override IDataPoint CreateDataPoint()
        {
            return new BubbleDataPoint();
        }

        protected override void InitializeBinding(DataPointBindingEntry binding)
        {
            if (this.bubbleSizeBinding != null)
            {
                double? bubbleSize;
                NumericConverter.TryConvertToNullableDouble(this.bubbleSizeBinding.GetValue(binding.DataItem), out bubbleSize);
                ((BubbleDataPoint)binding.DataPoint).BubbleSize = bubbleSize;
            }

            base.InitializeBinding(binding);
        }
    }
}
