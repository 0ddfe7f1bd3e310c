namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Win32;
    using System.Windows.Automation;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// Interface for any custom xaml control.
    /// </summary>
    public interface IPopup: IFrameworkElement
    {
        /// <summary>
        /// Settable, so the popup can be opened or closed directly.
        /// </summary>
        bool IsOpen { get; set; }
    }
}
