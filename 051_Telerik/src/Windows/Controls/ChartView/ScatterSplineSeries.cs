/*
 * A scatter line series whose line is drawn as a spline: CreateRenderer returns a SplineRenderer,
 * which the ScatterLineSeries constructor uses to build the line geometry, and the static
 * constructor gives the type its own default style key.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using Telerik.Charting;
using Telerik.Windows.Automation.Peers;
namespace Telerik.Windows.Controls.ChartView
{
	public class ScatterSplineSeries : ScatterLineSeries, IStrokedSeries
	{
		static ScatterSplineSeries()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ScatterSplineSeries), new FrameworkPropertyMetadata(typeof(ScatterSplineSeries)));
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
			return new ScatterSplineSeriesAutomationPeer(this);
		}
	}
}
