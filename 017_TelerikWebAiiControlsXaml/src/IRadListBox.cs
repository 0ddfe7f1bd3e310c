using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a ListBox.
    /// </summary>
    public interface IRadListBox : ISelector, IFrameworkElement, ITargetElement
    {
        #region Properties

        /// <summary>
        /// Gets a rudimentary string representation of the RadListBox based on typed input to the ListBox and subsequent
        /// sort. 
        ///
        /// The TypedText features is a fairly simplistic implementation where any input to the box is tracked and 
        /// compiled into string with a maximum length of 50 characters.  The FIFO mechanism ensures that the most 
        /// recently typed words are used as the TypedText, but not exceeding the 50 character limit.
        ///
        /// Note: This method will track both key and mouse down events.
        /// 
        /// Wildcard tests will be applied to the content of the RadlListBoxItem.
        /// </summary>
        string TypedText { get; }

        /// <summary>
        /// Gets a collection with all the listbox items.
        /// </summary>
        IList<IRadListBoxItem> Items { get; }

        /// <summary>
        /// Gets the accumulated textual content of the SelectedItems sorted by order of selection if multiple items are selected.
        /// 
        /// Note: By default, this property sorts the SelectedItem content based on the collection order and returns
        /// a concatenation of the SelectedItems' contents.
        /// </summary>
        new string Text { get; }
        #endregion
        
        #region Methods

        /// <summary>
        /// Selects an item in the RadListBox by index.
        /// </summary>
        /// <param name="itemIndex">The index of the ListBox item.</param>
        void SelectItem(int itemIndex);

        /// <summary>
        /// Selects an item in the RadListBox by text.
        /// <param name="itemText">The text of the items that will be selected.</param>
        /// </summary>
        void SelectItem(string itemText);

        /// <summary>
        /// Selects an item in the RadListBox by Text. This method can
        /// be used if different key is used for multi-selection (i.e., ctrl+click)
        /// </summary>
        /// <param name="itemText">Text of the item to select.</param>
        /// <param name="modifier">Key to hold when selecting (Alt, Ctrl, or Shift).</param>
        void SelectItem(string itemText, ListBoxSelectionModifierKey modifier);

        /// <summary>
        /// Selects an item in the RadListBox by index utilizing the specified key modifier.
        /// This method can be used if different key is used for multi-selection (i.e., ctrl+click)
        /// </summary>
        /// <param name="itemIndex">Index of the item to select.</param>
        /// <param name="modifier">Key to hold when selecting (Alt, Ctrl, or Shift).</param>
        void SelectItem(int itemIndex, ListBoxSelectionModifierKey modifier);
        #endregion
    }
}
