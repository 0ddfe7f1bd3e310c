namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Win32;
    using System.Windows.Automation;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// Interface for any custom xaml control.
    /// </summary>
    public interface ITabControl: IFrameworkElement
    {
        /// <summary>
        /// Declared here because ITabControl derives from IFrameworkElement, not ISelector.
        /// </summary>
        int SelectedIndex { get; set; }
    }
}
