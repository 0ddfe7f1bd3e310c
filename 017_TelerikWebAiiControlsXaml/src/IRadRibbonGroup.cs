/*
 * Contract for a ribbon group wrapper, exposing its tray text and its dialog launcher element.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public interface IRadRibbonGroup : ArtOfTest.WebAii.Controls.Xaml.IControl, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ArtOfTest.Common.ITargetElement
    {
        string TrayText { get; }

        ArtOfTest.WebAii.Silverlight.FrameworkElement DialogLauncherElement { get; }
    }
}
