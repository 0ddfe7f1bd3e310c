/*
 * Adds a Period setting on top of the high/low/close bindings; a changed value recalculates
 * through Refresh only when ItemsSource is set, and an unchanged value is ignored.
 */
namespace Telerik.Windows.Controls.ChartView
{
    internal abstract class HighLowClosePeriodIndicatorDataSourceBase : HighLowCloseIndicatorDataSourceBase
    {
        private int period;

        public int Period
        {
            get
            {
                return this.period;
            }
            set
            {
                if (this.period == value)
                {
                    return;
                }

                this.period = value;
                if (this.ItemsSource != null)
                {
                    this.Refresh();
                }
            }
        }
    }
}
