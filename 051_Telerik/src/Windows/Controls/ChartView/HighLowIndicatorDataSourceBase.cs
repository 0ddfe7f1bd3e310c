/*
 * Holds the high and low bindings that indicator data sources read from each item. Each setter
 * ignores an unchanged value and otherwise stores it, calling Refresh only when ItemsSource is
 * set.
 */
namespace Telerik.Windows.Controls.ChartView
{
    internal abstract class HighLowIndicatorDataSourceBase : CategoricalSeriesDataSource
    {
        private DataPointBinding highBinding;
        private DataPointBinding lowBinding;

        public DataPointBinding HighBinding
        {
            get
            {
                return this.highBinding;
            }
            set
            {
                if (this.highBinding == value)
                {
                    return;
                }

                this.highBinding = value;
                // Before an items source exists the binding is only stored; it takes effect at the
                // next bind.
                if (this.ItemsSource != null)
                {
                    this.Refresh();
                }
            }
        }

        public DataPointBinding LowBinding
        {
            get
            {
                return this.lowBinding;
            }
            set
            {
                if (this.lowBinding == value)
                {
                    return;
                }

                this.lowBinding = value;
                if (this.ItemsSource != null)
                {
                    this.Refresh();
                }
            }
        }
    }
}
