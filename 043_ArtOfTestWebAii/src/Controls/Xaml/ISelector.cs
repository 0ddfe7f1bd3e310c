namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Win32;
    using System.Windows.Automation;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// Interface for any custom xaml control.
    /// </summary>
    public interface ISelector: IFrameworkElement
    {
        /// <summary>
        /// Base for selectors such as IComboBox; the index is the selected item's position.
        /// </summary>
        int SelectedIndex { get; set; }
    }
}
