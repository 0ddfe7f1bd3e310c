using System.Collections.Generic;


namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Win32;
    using System.Windows.Automation;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// Interface for any custom xaml control.
    /// </summary>
    public interface IListBox: IFrameworkElement
    {
        /// <summary>
        /// Represents selected index in ListBox.
        /// </summary>
        int SelectedIndex { get; set; }

        /// <summary>
        /// Gets the collection that represents the items of all the types(e.g ListBoxItems, Strings ,Int) of the list box element.
        /// </summary>
        ItemCollection Items { get; }

        /// <summary>
        /// Gets the collection that represents the items of type ListBoxItem of the list box element.
        /// </summary>
        List<IListBoxItem> ListBoxItems { get; }
    }
}
