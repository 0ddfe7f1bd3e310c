/*
 * Adds short and long period settings to the value-indicator base. Each setter returns early on an
 * unchanged value; otherwise it stores the value and calls Refresh only when ItemsSource is set.
 */
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    internal abstract class ShortLongPeriodIndicatorDataSourceBase : ValueIndicatorDataSourceBase
    {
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
                // Without an items source there is nothing to recompute, so the new period is kept
                // for the next bind.
                if (this.ItemsSource != null)
                {
                    this.Refresh();
                }
            }
        }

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

                this.longPeriod = value;
                if (this.ItemsSource != null)
                {
                    this.Refresh();
                }
            }
        }
    }
}
