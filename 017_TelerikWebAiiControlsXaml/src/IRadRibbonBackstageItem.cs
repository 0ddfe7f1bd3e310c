/*
 * Declares the read-only visual state of a ribbon backstage item for two parts, the selected-state
 * visual and the outer border, each read as an opacity, a visibility and a color.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
	public interface IRadRibbonBackstageItem : IFrameworkElement, ITargetElement
	{
        double SelectedVisualStateOpacity { get; }
        double OuterBorderOpacity { get; }
        Visibility SelectedVisualStateVisibility { get; }
        Visibility OuterBorderVisibility { get; }
        IColor SelectedVisualStateColor { get; }
        IColor OuterBorderColor { get; }
	}
}
