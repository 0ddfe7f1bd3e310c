/*
 * Extends the radio button contract for ribbon use with much the same members as the ribbon
 * drop-down button: current size, Text1 and Text2, minimum size, collapse settings and a drop-down
 * popup. The decorator, pressed, checked and hover backgrounds each expose a color, an opacity and
 * a visibility.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
	public interface IRadRibbonViewRadioButton : IRadRadioButton
	{
		string CurrentSize { get; }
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
