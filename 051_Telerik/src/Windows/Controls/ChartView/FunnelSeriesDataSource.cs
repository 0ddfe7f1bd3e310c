/*
 * Creates FunnelDataPoint instances and, as each binding is initialized, asks the owning
 * FunnelSeries to refresh legend titles.
 */
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    internal class FunnelSeriesDataSource : SingleValuePointDataSource
    {
        protected override IDataPoint CreateDataPoint()
        {
            return new FunnelDataPoint();
        }

        protected override void InitializeBinding(DataPointBindingEntry binding)
        {
            base.InitializeBinding(binding);
            // Either cast yields null when the owner is not a FunnelSeries, in which case nothing
            // happens, or when the point is not a FunnelDataPoint.
            FunnelSeriesDataSource.NotifyPieSeriesForLegendTitleBindingChanged(this.Owner as FunnelSeries, binding.DataPoint as FunnelDataPoint);
        }

        internal static void NotifyPieSeriesForLegendTitleBindingChanged(FunnelSeries ownerFunnelSeries, FunnelDataPoint funnelDataPoint)
        {
            if (ownerFunnelSeries != null)
            {
                // A given point refreshes only its own title, while a null point refreshes every
                // title.
                if (funnelDataPoint != null)
                {
                    ownerFunnelSeries.UpdateLegendTitle(funnelDataPoint);
                }
                else
                {
                    ownerFunnelSeries.UpdateLegendTitles();
                }
            }
        }
    }
}
