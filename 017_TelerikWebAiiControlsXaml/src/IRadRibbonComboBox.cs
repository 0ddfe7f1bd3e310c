/*
 * Extends the combo box contract for a combo box hosted in a ribbon, adding its text, minimum
 * height and a list typed to ribbon combo box items. It also exposes template visual state for
 * five parts: the toggle button's background and checked visuals, and the text box part's
 * disabled, focus and validation-error visuals. Each of the five parts is read through three
 * parallel members, a color, an opacity and a visibility, grouped by kind rather than by part.
 */
using System.Collections;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
	public interface IRadRibbonComboBox : IRadComboBox, ISelector, IFrameworkElement, ITargetElement
	{
		double MinHeight { get; }
		string Text { get; }
		IColor ToggleButtonBackgroundColor { get; }
		IColor ToggleButtonCheckedColor { get; }
		IColor TextBoxPartDisabledVisualElementColor { get; }
		IColor TextBoxPartFocusVisualElementColor { get; }
		IColor TextBoxPartValidationErrorElementColor { get; }
		double ToggleButtonBackgroundOpacity { get; }
		Visibility ToggleButtonBackgroundVisibility { get; }
		double ToggleButtonCheckedOpacity { get; }
		Visibility ToggleButtonCheckedVisibility { get; }
		double TextBoxPartDisabledVisualElementOpacity { get; }
		Visibility TextBoxPartDisabledVisualElementVisibility { get; }
		double TextBoxPartFocusVisualElementOpacity { get; }
		Visibility TextBoxPartFocusVisualElementVisibility { get; }
		double TextBoxPartValidationErrorElementOpacity { get; }
		Visibility TextBoxPartValidationErrorElementVisibility { get; }
		IList<IRadRibbonComboBoxItem> RadRibbonComboBoxItems { get; }
	}
}
