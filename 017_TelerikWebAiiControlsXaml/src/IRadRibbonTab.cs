/*
 * Declares a ribbon tab: its selection flag, tab text, item index, text color and a Click action.
 * The selected and hovered borders each expose a color, an opacity and a visibility.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
	public interface IRadRibbonTab : IContentControl, IControl, IFrameworkElement, ITargetElement
	{
		bool IsSelected { get; }
		string TabText { get; }
		int ItemIndex { get; }
		IColor TextColor { get; }
		IColor SelectedBorderBrushColor { get; }
		IColor HoveredBorderBrushColor { get; }

		void Click();
		double SelectedBorderBrushOpacity { get; }
		Visibility SelectedBorderBrushVisibility { get; }
		double HoveredBorderBrushOpacity { get; }
		Visibility HoveredBorderBrushVisibility { get; }
	}
}
