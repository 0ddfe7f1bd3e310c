/*
 * Base for XAML elements that adds a readable and settable IsEnabled flag to IFrameworkElement.
 */
namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Win32;
    using System.Windows.Automation;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Silverlight;

    public interface IControl: IFrameworkElement
    {
        bool IsEnabled { get; set; }
    }
}
