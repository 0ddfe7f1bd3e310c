/*
 * Range series whose area and stroke geometries come from a RangeSplineRenderer instead of a
 * RangeRenderer.
 */
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
	public class RangeSplineSeries : RangeSeries
	{
		public RangeSplineSeries()
		{
		}

		internal override RangeRenderer CreateRenderer()
		{
			return new RangeSplineRenderer();
		}
	}
}
