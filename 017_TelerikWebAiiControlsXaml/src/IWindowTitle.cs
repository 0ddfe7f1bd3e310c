/*
 * Contract for a window title wrapper that exposes the title, divider and application name as
 * separate strings.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public interface IWindowTitle : ArtOfTest.WebAii.Controls.Xaml.IControl, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ArtOfTest.Common.ITargetElement
    {
        string Title { get; }

        string Divider { get; }

        string ApplicationName { get; }
    }
}
