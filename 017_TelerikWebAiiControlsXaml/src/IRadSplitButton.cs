/*
 * Declares a split button with settable check, toggle, escape-closing and drop-down size members,
 * read-only button, toggle, popup and indicator parts, and a ToggleDropDown action.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
	public interface IRadSplitButton : IContentControl, IControl, IFrameworkElement, ITargetElement
	{
		bool IsChecked { get; set; }
		bool IsToggle { get; set; }
		bool CloseOnEscape { get; set; }
		double DropDownWidth { get; set; }
		double DropDownHeight { get; set; }
		IRadButton ButtonElement { get; }
		IRadToggleButton DropDownElement { get; }
		IPopup DropDownPopupElement { get; }
		FrameworkElement DropDownIndicatorElement { get; }

		void ToggleDropDown();
	}
}
