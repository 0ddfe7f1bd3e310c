/*
 * Extends the toggle button contract for ribbon use with current size, Text1 and Text2, minimum
 * size and collapse settings. Five visual parts, the decorator, pressed, checked and hover
 * backgrounds plus the disabled decorator, each expose a color, an opacity and a visibility.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
	public interface IRadRibbonViewToggleButton : IRadToggleButton
	{
		string CurrentSize { get; }
		string Text1 { get; }
		string Text2 { get;	}
		IColor BackgroundDecoratorColor { get; }
		IColor BackgroundPressedColor { get; }
		IColor BackgroundCheckedColor { get; }
		IColor BackgroundHoverColor { get; }
		IColor DisabledDecoratorColor { get; }
		double MinHeight { get; }
		double MinWidth { get; }
		string CollapseToMedium { get; }
		string CollapseToSmall { get; }
		double BackgroundDecoratorOpacity { get; }
		Visibility BackgroundDecoratorVisibility { get; }
		double BackgroundPressedOpacity { get; }
		Visibility BackgroundPressedVisibility { get; }
		double BackgroundCheckedOpacity { get; }
		Visibility BackgroundCheckedVisibility { get; }
		double BackgroundHoverOpacity { get; }
		Visibility BackgroundHoverVisibility { get; }
		double DisabledDecoratorOpacity { get; }
		Visibility DisabledDecoratorVisibility { get; }
	}
}
