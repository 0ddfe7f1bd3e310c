/*
 * Fixed-length window of doubles that keeps a running sum of what it holds, evicting the oldest
 * value when a new one arrives at capacity.
 */
using System.Collections.Generic;

namespace Telerik.Windows.Controls.ChartView
{
    internal class SizedQueue : Queue<double>
    {
        public double RunningSum
        {
            get;
            set;
        }

        public int Size
        {
            get;
            set;
        }

        /// <summary>
        /// Kept in step only by EnqueueItem and DequeueItem, not by the base Queue methods.
        /// </summary>
        public int CurrentItemsCount
        {
            get;
            set;
        }


        public double EnqueueItem(double item)
        {
            double result = 0;
            // With Size 3 holding 1, 2, 3 (sum 6), adding 4 evicts 1, leaves sum 9 and returns 1.
            // A Size of 0 or less stores nothing and returns 0.
            if (this.Size <= this.CurrentItemsCount && this.Size > 0)
            {
                result = this.Dequeue();
                this.RunningSum -= result;
                this.CurrentItemsCount--;
            }
            if (this.Size > this.CurrentItemsCount)
            {
                this.Enqueue(item);
                this.RunningSum += item;
                this.CurrentItemsCount++;
            }

            return result;
        }

        public double DequeueItem()
        {
            double result = this.Dequeue();
            this.RunningSum -= result;
            this.CurrentItemsCount--;

            return result;
        }
    }
}
