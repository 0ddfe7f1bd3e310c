/*
 * Computes an average-true-range series. Each source item's true range is taken against the
 * previous item and goes into a queue sized to the owner indicator's period. The moving-average
 * helper's value over that queue becomes the point's Value. Binding and refreshing both rerun the
 * whole pass from the first item, whatever range a refresh names.
 */
using System.Collections;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    internal class AverageTrueRangeIndicatorDataSource : HighLowClosePeriodIndicatorDataSourceBase
    {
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
            AverageTrueRangeIndicator indicator = this.Owner as AverageTrueRangeIndicator;
            int period = indicator.Period;
            SizedQueue items = new SizedQueue()
            {
                Size = period
            };
            int currentIndex = 0;
            // Starts as null, so the first item's true range is computed with no previous item.
            object previousItem = null;
            foreach (object item in source)
            {
                double trueRange = TrueRangeIndicatorDataSource.CalculateValue(this.HighBinding, this.LowBinding, this.CloseBinding, previousItem, item);
                items.EnqueueItem(trueRange);

                double sma = MovingAverageIndicatorDataSource.CalculateCurrentValue(items);

                // Points already in the model are reused by index and only overwritten; new points
                // are generated only for items past the current count.
                if (this.Owner.Model.DataPoints.Count > currentIndex)
                {
                    CategoricalDataPoint dataPoint1 = this.Owner.Model.DataPoints[currentIndex] as CategoricalDataPoint;
                    dataPoint1.Value = sma;
                }
                else
                {
                    CategoricalDataPoint dataPoint2 = this.GenerateDataPoint(item, -1) as CategoricalDataPoint;
                    dataPoint2.Value = sma;
                    this.Owner.Model.DataPoints.Add(dataPoint2);
                }

                currentIndex++;
                previousItem = item;
            }
        }
    }
}
