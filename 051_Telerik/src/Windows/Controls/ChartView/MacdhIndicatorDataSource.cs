/*
 * Computes a MACD histogram series. For each item the bound value feeds a short and a long
 * exponential average, each seeded by the moving average of its queue until the index reaches that
 * period; their difference is the MACD line. MACD values then feed a signal average built the same
 * way, and each point's Value is MACD minus signal. Periods come from the owning indicator, and
 * binding and refreshing both recompute every point from the first item.
 */
using System;
using System.Collections;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    internal class MacdhIndicatorDataSource : CategoricalSeriesDataSource
    {
        private int longPeriod;

        public int LongPeriod
        {
            get
            {
                return this.longPeriod;
            }
            set
            {
                if (this.longPeriod == value)
                {
                    return;
                }

                // Each period setter ignores an unchanged value and refreshes only once
                // ItemsSource is set; ProcessData reads the periods from the owner, not from these
                // fields.
                this.longPeriod = value;
                if (this.ItemsSource != null)
                {
                    this.Refresh();
                }
            }
        }

        private int shortPeriod;

        public int ShortPeriod
        {
            get
            {
                return this.shortPeriod;
            }
            set
            {
                if (this.shortPeriod == value)
                {
                    return;
                }

                this.shortPeriod = value;
                if (this.ItemsSource != null)
                {
                    this.Refresh();
                }
            }
        }

        private int signalPeriod;

        public int SignalPeriod
        {
            get
            {
                return this.signalPeriod;
            }
            set
            {
                if (this.signalPeriod == value)
                {
                    return;
                }

                this.signalPeriod = value;
                if (this.ItemsSource != null)
                {
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Last long and short averages, carried between CalculateMacdValue calls as the previous
        /// value for the exponential step; index 0 overwrites them with a queue average whenever
        /// the period is above zero.
        /// </summary>
        private double currentLongEMA;
        private double currentShortEMA;

        protected static double CalculateSignal(
                int signalPeriod,
                SizedQueue signalPeriodItems,
                int currentIndex,
                double signalEMA,
                double macd)
        {
            // Below the signal period the signal is the average of the queued MACD values; after
            // that it advances exponentially from the signalEMA the caller passes in. With
            // SignalPeriod 9, indexes 0 to 8 average and index 9 takes the first exponential step.
            if (currentIndex < signalPeriod)
            {
                signalEMA = MovingAverageIndicatorDataSource.CalculateCurrentValue(signalPeriodItems);
            }
            else
            {
                signalEMA = ExponentialMovingAverageIndicatorDataSource.CalculateCurrentValue(false, signalPeriod, macd, signalEMA);
            }
            return signalEMA;
        }

        protected override void BindCore(IEnumerable source)
        {
            this.ProcessData(source);
        }

        protected override void RefreshCore(IEnumerable source, int startIndex, int count)
        {
            this.ProcessData(source);
        }

        protected double CalculateMacdValue(
                int indicatorLongPeriod,
                SizedQueue longPeriodItems,
                int indicatorShortPeriod,
                SizedQueue shortPeriodItems,
                int currentIndex,
                object item)
        {
            // The value goes into both queues before either average is taken, so the current item
            // is part of its own seed average.
            double itemValue = Convert.ToDouble(this.ValueBinding.GetValue(item));
            longPeriodItems.EnqueueItem(itemValue);
            shortPeriodItems.EnqueueItem(itemValue);

            // With LongPeriod 26 the long line is the queue average for indexes 0 to 25 and
            // switches to the exponential step at index 26, continuing from the value stored at
            // index 25.
            if (currentIndex < indicatorLongPeriod)
            {
                this.currentLongEMA = MovingAverageIndicatorDataSource.CalculateCurrentValue(longPeriodItems);
            }
            else
            {
                this.currentLongEMA = ExponentialMovingAverageIndicatorDataSource.CalculateCurrentValue(false, indicatorLongPeriod, itemValue, this.currentLongEMA);
            }

            if (currentIndex < indicatorShortPeriod)
            {
                this.currentShortEMA = MovingAverageIndicatorDataSource.CalculateCurrentValue(shortPeriodItems);
            }
            else
            {
                this.currentShortEMA = ExponentialMovingAverageIndicatorDataSource.CalculateCurrentValue(false, indicatorShortPeriod, itemValue, this.currentShortEMA);
            }

            return this.currentShortEMA - this.currentLongEMA;
        }

        private void ProcessData(IEnumerable source)
        {
            int indicatorLongPeriod = (this.Owner as MacdhIndicator).LongPeriod;
            SizedQueue longPeriodItems = new SizedQueue()
            {
                Size = indicatorLongPeriod
            };

            int indicatorShortPeriod = (this.Owner as MacdhIndicator).ShortPeriod;
            SizedQueue shortPeriodItems = new SizedQueue()
            {
                Size = indicatorShortPeriod
            };

            int indicatorSignalPeriod = (this.Owner as MacdhIndicator).SignalPeriod;
            SizedQueue signalPeriodItems = new SizedQueue()
            {
                Size = indicatorSignalPeriod
            };

            ISeriesModel model = this.Owner.Model;
            int currentIndex = 0;
            // Signal of the previous item; its starting 0 goes unused because index 0 takes the
            // averaging branch when the signal period is above zero.
            double signalEMA = 0;
            double macd = 0;

            foreach (object item in source)
            {
                macd = this.CalculateMacdValue(
                    indicatorLongPeriod,
                    longPeriodItems,
                    indicatorShortPeriod,
                    shortPeriodItems,
                    currentIndex,
                    item);
                // The MACD value is queued before CalculateSignal so the signal's seed average
                // includes the current item.
                signalPeriodItems.EnqueueItem(macd);
                signalEMA = CalculateSignal(
                    indicatorSignalPeriod,
                    signalPeriodItems,
                    currentIndex,
                    signalEMA,
                    macd);

                // Existing model points are reused by index and overwritten; new ones are
                // generated only past the current count.
                if (model.DataPoints.Count > currentIndex)
                {
                    CategoricalDataPoint dataPointToLoad = model.DataPoints[currentIndex] as CategoricalDataPoint;
                    dataPointToLoad.Value = macd - signalEMA;
                }
                else
                {
                    CategoricalDataPoint newDataPoint = this.GenerateDataPoint(item, -1) as CategoricalDataPoint;
                    newDataPoint.Value = macd - signalEMA;
                    model.DataPoints.Add(newDataPoint);
                }

                currentIndex++;
            }
        }
    }
}
