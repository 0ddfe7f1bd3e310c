/*
 * Declares the read-only view of one radial menu item: its header text, visibility and enabled
 * flags, and the element that presents its icon.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
	public interface IRadRadialMenuItem : IContentControl, IControl, IFrameworkElement, ITargetElement
	{
		bool IsVisible { get; }
		string Header { get; }
		bool IsEnabled { get; }

		FrameworkElement IconPresenter { get; }
	}
}
