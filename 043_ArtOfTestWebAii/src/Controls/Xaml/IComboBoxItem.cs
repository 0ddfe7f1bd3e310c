/*
 * List box item that also exposes the combo box owning it and its own text as a string.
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
    public interface IComboBoxItem: IListBoxItem
    {
        IComboBox ParentComboBox { get; }

        string ItemText { get; }
    }
}
