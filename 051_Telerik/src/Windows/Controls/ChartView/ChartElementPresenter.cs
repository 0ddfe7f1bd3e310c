using System.Windows;
using System.Windows.Controls;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// A visual part of a chart that shows an element of the chart's model (a series, an axis, an annotation):
    /// attached to its chart, it is the presenter of its model element and stands at its own z-index.
    /// </summary>
    public abstract class ChartElementPresenter : PresenterBase, IChartElementPresenter
    {
        internal RadChartBase chart;

        /// <summary>
        /// The chart the presenter is on.
        /// </summary>
        public RadChartBase Chart
        {
            get
            {
                return this.chart;
            }
        }

        /// <summary>
        /// The z-index of the presenter on the chart's render surface.
        /// </summary>
        public int ZIndex
        {
            get
            {
                return Panel.GetZIndex(this);
            }
            set
            {
                Panel.SetZIndex(this, value);
            }
        }

        /// <summary>
        /// The model element the presenter shows.
        /// </summary>
        internal abstract ChartElement Element { get; }

        /// <summary>
        /// The z-index of the presenter on the chart's render surface, unless one is set on it.
        /// </summary>
        internal virtual int DefaultZIndex
        {
            get
            {
                return 0;
            }
        }

        internal void Attach(RadChartBase chart)
        {
            this.chart = chart;
            this.Element.presenter = this;
            this.UpdateZIndex();
            this.OnAttached();
        }

        internal void Detach()
        {
            RadChartBase oldChart = this.chart;
            this.chart = null;
            this.OnDetached(oldChart);
        }

        /// <summary>
        /// Takes the default z-index, unless a z-index is set on the presenter.
        /// </summary>
        internal void UpdateZIndex()
        {
            if (DependencyPropertyHelper.GetValueSource(this, Panel.ZIndexProperty).BaseValueSource != BaseValueSource.Local)
            {
                this.SetCurrentValue(Panel.ZIndexProperty, this.DefaultZIndex);
            }
        }

        /// <summary>
        /// A change of the presenter is a change of its chart.
        /// </summary>
        internal override void Invalidate()
        {
            base.Invalidate();

            if (this.chart != null)
            {
                this.chart.Invalidate();
            }
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetached(RadChartBase oldChart)
        {
        }
    }
}
