/*
 * Exposes a grid's virtualizing panel scroll position, reading VerticalOffset from the live
 * control and scrolling by invoking its SetVerticalOffset method by name.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	public class GridViewVirtualizingPanel : ArtOfTest.WebAii.Controls.Xaml.Wpf.Panel,
		Telerik.WebAii.Controls.Xaml.IGridViewVirtualizingPanel
	{
		/// <summary>
		/// Returns the vertical offset set for this panel.
		/// </summary>
		public static AutomationProperty VerticalOffsetProperty = new AutomationProperty("VerticalOffset", typeof(double));

		public int ViewportOffset
		{
			get
			{
				// The cast truncates toward zero, so 12.7 becomes 12.
				return (int)VerticalOffset;
			}
		}

		public double VerticalOffset
		{
			get
			{
				return (double)this.GetProperty(VerticalOffsetProperty);
			}
		}

		public void SetVerticalOffset(double offset)
		{
			this.InvokeMethod("SetVerticalOffset", offset);
		}
	}
}
