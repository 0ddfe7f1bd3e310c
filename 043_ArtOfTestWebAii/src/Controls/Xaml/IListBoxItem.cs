/*
 * List box item that adds a read-write selection flag; IComboBoxItem builds on it for combo box
 * entries.
 */
namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Win32;
    using System.Windows.Automation;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    /// <summary>
    /// Interface for any custom xaml control.
    /// </summary>
    public interface IListBoxItem: IFrameworkElement
    {
        bool IsSelected
        {
            get;
            set;
        }
    }
}
