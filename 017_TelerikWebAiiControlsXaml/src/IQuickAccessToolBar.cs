/*
 * Contract for a quick access toolbar, a toolbar that also exposes a ribbon drop-down button.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public interface IQuickAccessToolBar : IRadToolBar, ArtOfTest.WebAii.Controls.Xaml.IControl, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ArtOfTest.Common.ITargetElement
    {
        IRadRibbonDropDownButton DropDownButtonElement { get; }
    }
}
