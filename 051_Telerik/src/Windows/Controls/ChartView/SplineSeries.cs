/*
 * A line series variant that returns a SplineRenderer from CreateRenderer so its line is drawn as
 * a spline. The static constructor registers its own default style key, and its automation peer
 * follows the same disabled and embedded rules as the other series.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using Telerik.Charting;
using Telerik.Windows.Automation.Peers;
namespace Telerik.Windows.Controls.ChartView
{
	public class SplineSeries : LineSeries
	{
		static SplineSeries()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SplineSeries), new FrameworkPropertyMetadata(typeof(SplineSeries)));
		}
		internal override StrokedSeriesRenderer CreateRenderer()
		{
			return new SplineRenderer();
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
			return new SplineSeriesAutomationPeer(this);
		}
	}
}
