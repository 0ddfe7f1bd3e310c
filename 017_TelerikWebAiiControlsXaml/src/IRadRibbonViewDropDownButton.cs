/*
 * Extends the drop-down button contract for ribbon use with current size, Text1 and Text2, an
 * IsOpen flag, minimum size, collapse settings, the drop-down popup and the drop-down button
 * position. The decorator, pressed, checked and hover backgrounds each expose a color, an opacity
 * and a visibility. Size, position and collapse values are strings rather than enums.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
	public interface IRadRibbonViewDropDownButton : IRadDropDownButton
	{
		string CurrentSize { get; }
		bool IsOpen { get; }
		string Text1 { get; }
		string Text2 { get;	}
		IColor BackgroundDecoratorColor { get; }
		IColor BackgroundPressedColor { get; }
		IColor BackgroundCheckedColor { get; }
		IColor BackgroundHoverColor { get; }
		double MinHeight { get; }
		double MinWidth { get; }
		string CollapseToMedium { get; }
		string CollapseToSmall { get; }
		IPopup DropDownPopup { get; }
		string DropDownButtonPosition { get; }
		double BackgroundDecoratorOpacity { get; }
		Visibility BackgroundDecoratorVisibility { get; }
		double BackgroundPressedOpacity { get; }
		Visibility BackgroundPressedVisibility { get; }
		double BackgroundCheckedOpacity { get; }
		Visibility BackgroundCheckedVisibility { get; }
		double BackgroundHoverOpacity { get; }
		Visibility BackgroundHoverVisibility { get; }
	}
}
