/*
 * Adds a Period setting to the value-indicator base; a new value is stored and, when ItemsSource
 * is set, applied at once through Refresh, while an unchanged value is ignored.
 */
namespace Telerik.Windows.Controls.ChartView
{
    internal abstract class ValuePeriodIndicatorDataSourceBase : ValueIndicatorDataSourceBase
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
