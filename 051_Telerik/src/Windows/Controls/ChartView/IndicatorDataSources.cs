using System;
using System.Collections;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// The simple moving average of the items' values: each point is the average of the values of its item and the
    /// items before it, at most Period of them.
    /// </summary>
    internal class MovingAverageIndicatorDataSource : ValuePeriodIndicatorDataSourceBase
    {
        /// <summary>
        /// The average of the values in the queue; 0 for an empty queue.
        /// </summary>
        internal static double CalculateCurrentValue(SizedQueue items)
        {
            return items.CurrentItemsCount == 0 ? 0 : items.RunningSum / items.CurrentItemsCount;
        }

        protected override void BindCore(IEnumerable source)
        {
            this.ProcessData(source);
        }

        protected override void RefreshCore(IEnumerable source, int startIndex, int count)
        {
            this.ProcessData(source);
        }

        private void ProcessData(IEnumerable source)
        {
            SizedQueue items = new SizedQueue { Size = this.Period };
            int currentIndex = 0;
            foreach (object item in source)
            {
                items.EnqueueItem(Convert.ToDouble(this.ValueBinding.GetValue(item)));
                double value = CalculateCurrentValue(items);

                this.SetValueAt(currentIndex, item, value);

                currentIndex++;
            }
        }
    }

    /// <summary>
    /// The exponential moving average of the items' values: the simple average over the first Period items, then each
    /// value moves the average by the smoothing factor (2 / (Period + 1), or 1 / Period when modified).
    /// </summary>
    internal class ExponentialMovingAverageIndicatorDataSource : ValuePeriodIndicatorDataSourceBase
    {
        private bool isModified;

        public bool IsModified
        {
            get
            {
                return this.isModified;
            }
            set
            {
                if (this.isModified == value)
                {
                    return;
                }

                this.isModified = value;
                if (this.ItemsSource != null)
                {
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// The average moved from the previous one towards the value by the smoothing factor of the period.
        /// </summary>
        internal static double CalculateCurrentValue(bool isModified, int period, double value, double previousAverage)
        {
            double alpha = isModified ? 1.0 / period : 2.0 / (period + 1);
            return previousAverage + alpha * (value - previousAverage);
        }

        protected override void BindCore(IEnumerable source)
        {
            this.ProcessData(source);
        }

        protected override void RefreshCore(IEnumerable source, int startIndex, int count)
        {
            this.ProcessData(source);
        }

        private void ProcessData(IEnumerable source)
        {
            SizedQueue items = new SizedQueue { Size = this.Period };
            int currentIndex = 0;
            double average = 0;
            foreach (object item in source)
            {
                double itemValue = Convert.ToDouble(this.ValueBinding.GetValue(item));
                items.EnqueueItem(itemValue);
                average = currentIndex < this.Period
                    ? MovingAverageIndicatorDataSource.CalculateCurrentValue(items)
                    : CalculateCurrentValue(this.isModified, this.Period, itemValue, average);

                this.SetValueAt(currentIndex, item, average);

                currentIndex++;
            }
        }
    }

    /// <summary>
    /// The true range of each item: from the lower of its low and the previous close to the higher of its high and
    /// the previous close (the first item's high less its low).
    /// </summary>
    internal class TrueRangeIndicatorDataSource : HighLowCloseIndicatorDataSourceBase
    {
        internal static double CalculateValue(DataPointBinding highBinding, DataPointBinding lowBinding, DataPointBinding closeBinding, object previousItem, object item)
        {
            double high = Convert.ToDouble(highBinding.GetValue(item));
            double low = Convert.ToDouble(lowBinding.GetValue(item));
            if (previousItem == null)
            {
                return high - low;
            }

            double previousClose = Convert.ToDouble(closeBinding.GetValue(previousItem));
            return Math.Max(high, previousClose) - Math.Min(low, previousClose);
        }

        protected override void BindCore(IEnumerable source)
        {
            this.ProcessData(source);
        }

        protected override void RefreshCore(IEnumerable source, int startIndex, int count)
        {
            this.ProcessData(source);
        }

        private void ProcessData(IEnumerable source)
        {
            int currentIndex = 0;
            object previousItem = null;
            foreach (object item in source)
            {
                double value = CalculateValue(this.HighBinding, this.LowBinding, this.CloseBinding, previousItem, item);

                this.SetValueAt(currentIndex, item, value);

                currentIndex++;
                previousItem = item;
            }
        }
    }
}
