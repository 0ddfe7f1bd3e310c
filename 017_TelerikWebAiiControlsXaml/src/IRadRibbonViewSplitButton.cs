/*
 * Extends the split button contract with ribbon layout members and a large set of template visual
 * state. The visual state covers four borders of the button part (outer, mouse-over, pressed and
 * focus), the same four plus a checked border on the toggle part, and the background, checked and
 * disabled decorators. Each of these twelve parts is read through three parallel members, a color,
 * an opacity and a visibility, grouped by kind rather than by part, so adding a part means adding
 * all three.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
	public interface IRadRibbonViewSplitButton : IRadSplitButton
	{
		string CurrentSize { get; }
		/// <summary>
		/// SplitText, IsAutoSize and IsTextInMiddleButton are bool layout flags, while CurrentSize,
		/// alignment and the collapse settings below are strings.
		/// </summary>
		bool SplitText { get; }
		bool IsAutoSize { get; }
		bool IsTextInMiddleButton { get; }
		
		#region Visual properties

        string Text1 { get; }
        string Text2 { get; }
		/// <summary>
		/// The RadButton and RadToggleButton prefixes name the same two types that the base
		/// contract exposes as ButtonElement and DropDownElement.
		/// </summary>
		IColor RadButtonOuterBorderColor { get; }
        IColor RadButtonOuterMouseOverBorderColor { get; }
        IColor RadButtonOuterPressedBorderColor { get; }
        IColor RadButtonFocusVisualBorderColor { get; }
        IColor RadToggleButtonOuterBorderColor { get; }
        IColor RadToggleButtonOuterMouseOverBorderColor { get; }
        IColor RadToggleButtonOuterPressedBorderColor { get; }
        IColor RadToggleButtonFocusVisualBorderColor { get; }
        IColor RadToggleButtonCheckedVisualBorderColor { get; }
		IColor BackgroundDecoratorColor { get; }
		IColor CheckedDecoratorColor { get; }
		IColor DisabledDecoratorColor { get; }
		double BackgroundDecoratorOpacity { get; }
		double CheckedDecoratorOpacity { get; }
		double DisabledDecoratorOpacity { get; }
		double RadButtonOuterBorderOpacity { get; }
		double RadButtonOuterMouseOverBorderOpacity { get; }
		double RadButtonOuterPressedBorderOpacity { get; }
		double RadButtonFocusVisualBorderOpacity { get; }
		double RadToggleButtonOuterBorderOpacity { get; }
		double RadToggleButtonOuterMouseOverBorderOpacity { get; }
		double RadToggleButtonOuterPressedBorderOpacity { get; }
		double RadToggleButtonFocusVisualBorderOpacity { get; }
		double RadToggleButtonCheckedVisualBorderOpacity { get; }
		Visibility BackgroundDecoratorVisibility { get; }
		Visibility CheckedDecoratorVisibility { get; }
		Visibility DisabledDecoratorVisibility { get; }
		Visibility RadButtonOuterBorderVisibility { get; }
		Visibility RadButtonOuterMouseOverBorderVisibility { get; }
		Visibility RadButtonOuterPressedBorderVisibility { get; }
		Visibility RadButtonFocusVisualBorderVisibility { get; }
		Visibility RadToggleButtonOuterBorderVisibility { get; }
		Visibility RadToggleButtonOuterMouseOverBorderVisibility { get; }
		Visibility RadToggleButtonOuterPressedBorderVisibility { get; }
		Visibility RadToggleButtonFocusVisualBorderVisibility { get; }
		Visibility RadToggleButtonCheckedVisualBorderVisibility { get; }
		/// <summary>
		/// DropDownPopup is declared here in addition to DropDownPopupElement on the base split
		/// button contract.
		/// </summary>
		IPopup DropDownPopup { get; }
		string DropDownButtonPosition { get; }
		string HorizontalAlignment { get; }
		double MinHeight { get; }
		double MinWidth { get; }
		string CollapseToMedium { get; }
		string CollapseToSmall { get; }

		#endregion
	}
}
