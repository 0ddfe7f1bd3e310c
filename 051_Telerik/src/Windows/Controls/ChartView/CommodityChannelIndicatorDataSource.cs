/*
 * Computes a commodity channel index series. Each item's typical price, the mean of its high, low
 * and close, goes into a queue sized to the owner's period. The index compares the newest typical
 * price with the queue's moving average, scaled by the mean absolute deviation and the 0.015
 * constant. Binding and refreshing both recompute every point from the start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    internal class CommodityChannelIndicatorDataSource : HighLowClosePeriodIndicatorDataSourceBase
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
            int period = (this.Owner as CommodityChannelIndexIndicator).Period;
            SizedQueue typPrices = new SizedQueue()
            {
                Size = period
            };
            int currentIndex = 0;

            foreach (object item in source)
            {
                double high = Convert.ToDouble(this.HighBinding.GetValue(item));
                double low = Convert.ToDouble(this.LowBinding.GetValue(item));
                double close = Convert.ToDouble(this.CloseBinding.GetValue(item));
                double typPrice = (high + low + close) / 3.0;

                typPrices.EnqueueItem(typPrice);
                double currentCCI = 0;
                // The first item keeps 0; the index is computed from the second item on.
                if (currentIndex > 0)
                {
                    double sma = MovingAverageIndicatorDataSource.CalculateCurrentValue(typPrices);
                    double meanDeviation = 0;
                    // Mean deviation is the average absolute distance of each queued typical price
                    // from the average; queue 10 and 12 with average 11 gives (1 + 1) / 2 = 1.
                    foreach (double d in typPrices)
                    {
                        meanDeviation += Math.Abs(sma - d);
                    }
                    meanDeviation /= typPrices.Count;

                    // Dividing by 0.015 and then by the deviation equals dividing by their
                    // product; typical price 12, average 11 and deviation 1 give 1 / 0.015 ≈
                    // 66.67.
                    currentCCI = (typPrice - sma) / 0.015 / meanDeviation;
                }

                if (this.Owner.Model.DataPoints.Count > currentIndex)
                {
                    CategoricalDataPoint dataPoint1 = this.Owner.Model.DataPoints[currentIndex] as CategoricalDataPoint;
                    dataPoint1.Value = currentCCI;
                }
                else
                {
                    CategoricalDataPoint dataPoint2 = this.GenerateDataPoint(item, -1) as CategoricalDataPoint;
                    dataPoint2.Value = currentCCI;
                    this.Owner.Model.DataPoints.Add(dataPoint2);
                }

                currentIndex++;
            }
        }
    }
}
