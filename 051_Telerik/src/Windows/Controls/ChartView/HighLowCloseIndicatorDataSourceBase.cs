/*
 * Adds a close-value binding to the high/low base; assigning the same binding again does nothing,
 * and a new one triggers Refresh only once ItemsSource is set.
 */
namespace Telerik.Windows.Controls.ChartView
{
    internal abstract class HighLowCloseIndicatorDataSourceBase : HighLowIndicatorDataSourceBase
    {
        private DataPointBinding closeBinding;

        public DataPointBinding CloseBinding
        {
            get
            {
                return this.closeBinding;
            }
            set
            {
                if (this.closeBinding == value)
                {
                    return;
                }

                this.closeBinding = value;
                if (this.ItemsSource != null)
                {
                    this.Refresh();
                }
            }
        }
    }
}
