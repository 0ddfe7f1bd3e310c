/*
 * An area series variant whose renderer is a SplineAreaRenderer, so the area outline is drawn as a
 * spline; it supplies its own automation peer unless automation is disabled or embedded.
 */
using System.Windows.Automation.Peers;
using Telerik.Charting;
using Telerik.Windows.Automation.Peers;
namespace Telerik.Windows.Controls.ChartView
{
	public class SplineAreaSeries : AreaSeries
	{
		internal override StrokedSeriesRenderer CreateRenderer()
		{
			return new SplineAreaRenderer();
		}
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			switch (AutomationManager.AutomationMode)
			{
			case AutomationMode.Disabled:
				return null;
			case AutomationMode.Embedded:
				return base.OnCreateAutomationPeer();
			}
			return new SplineAreaSeriesAutomationPeer(this);
		}
	}
}
