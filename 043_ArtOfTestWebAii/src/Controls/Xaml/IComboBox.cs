/*
 * Extends ISelector with drop-down state and the popup element that holds the items. It adds
 * opening the drop-down and selecting by index or by text, each with a real-user flag.
 */
namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Win32;
    using System.Windows.Automation;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// Interface for any custom xaml control.
    /// </summary>
    public interface IComboBox: ISelector
    {
        bool IsDropDownOpen { get; set; }
        FrameworkElement ItemsPopup { get; }

        void OpenDropDown(bool simulateRealUser);

        void SelectItemByIndex(bool simulateRealUser, int index);

        /// <summary>
        /// This overload adds a flag for opening the drop-down before selecting; the shorter one
        /// leaves that choice to the implementation.
        /// </summary>
        void SelectItemByIndex(bool simulateRealUser, int index, bool openDropDownBeforeSelection);

        void SelectItemByText(bool simulateRealUser, string text);

        void SelectItemByText(bool simulateRealUser, string text, bool openDropDownBeforeSelection);
    }
}
