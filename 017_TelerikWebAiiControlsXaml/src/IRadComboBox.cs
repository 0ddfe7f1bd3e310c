using System.Collections.Generic;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a RadComboBox.
    /// </summary>
    public interface IRadComboBox : ISelector, IFrameworkElement, ITargetElement
    {
        #region Properties

        /// <summary>
        /// Gets the current text in the ComboBox.
        /// </summary>
        string Text { get; }

        /// <summary>
        /// Gets whether the ComboBox is editable.
        /// </summary>
        bool IsEditable { get; }

        /// <summary>
        /// Gets whether the ComboBox is read only.
        /// </summary>
        bool IsReadOnly { get; }

        /// <summary>
        /// Gets whether the dropdown is open.
        /// </summary>
        bool IsDropDownOpen { get; }

        /// <summary>
        /// Gets the clear button of the ComboBox.
        /// </summary>
        IRadButton ClearButton { get; }

        /// <summary>
        /// Gets a collection of all ComboBoxItems.
        /// </summary>
        IList<IRadComboBoxItem> ItemElements { get; }

        /// <summary>
        /// Gets a reference to the inner TextBox used in editable ComboBoxes.
        /// </summary>
        FrameworkElement EditableTextBoxElement { get; }
        #endregion

        #region Methods

        /// <summary>
        /// Selects an item in the RadComboBox with the given index.
        /// </summary>
        /// <param name="openDropDown">True if to open the DropDown before selecting. 
        /// False otherwise.</param>
        /// <param name="itemIndex">The index of the item that will be selected.</param>
        void SelectItem(int itemIndex, bool openDropDown);

        /// <summary>
        /// Selects an item in the RadComboBox with the specified content (string).
        /// </summary>
        /// <param name="openDropDown">True if to open the DropDown before selecting.
        /// False otherwise.</param>
        /// <param name="itemText">The text of the item to be selected.</param>
        void SelectItem(string itemText, bool openDropDown);

        /// <summary>
        /// Opens or closes the dropdown.
        /// </summary>
        void ToggleDropDown();

        /// <summary>
        /// Types text inside the EditableTextBoxElement. This method will not work if
        /// the ComboBox is not editable.
        /// </summary>
        /// <param name="text">The text to type.</param>
        void TypeText(string text);
        #endregion
    }
}
