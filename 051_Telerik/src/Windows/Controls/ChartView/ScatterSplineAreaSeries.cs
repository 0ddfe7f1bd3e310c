/*
 * A scatter area series whose outline is drawn as a spline, because CreateRenderer supplies a
 * SplineAreaRenderer in place of the inherited renderer; the type also has its own default style
 * key and automation peer.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using Telerik.Charting;
using Telerik.Windows.Automation.Peers;
namespace Telerik.Windows.Controls.ChartView
{
	public class ScatterSplineAreaSeries : ScatterAreaSeries, IStrokedSeries
	{
		static ScatterSplineAreaSeries()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ScatterSplineAreaSeries), new FrameworkPropertyMetadata(typeof(ScatterSplineAreaSeries)));
		}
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
			return new ScatterSplineAreaSeriesAutomationPeer(this);
		}
	}
}
