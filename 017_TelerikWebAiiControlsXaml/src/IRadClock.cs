using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a Silverlight RadClock.
    /// </summary>
    public interface IRadClock : ArtOfTest.WebAii.Controls.Xaml.IControl, IFrameworkElement, ITargetElement
    {
        /// <summary>
        /// Sets the selected item in the clock values collection with the defined text.
        /// </summary>
        /// <param name="itemText">The text of the item. Please write the text in the following format: hh:mm tt.</param>
        void SelectTime(string itemText);

        /// <summary>
        /// Gets all items inside the clock control.
        /// </summary>
        IList<IRadClockItem> ItemElements
        {
            // Items are read-only here. Change the selection with SelectTime, passing text in
            // hh:mm tt form such as 09:30 PM.
            get;
        }

        /// <summary>
        /// Gets the item with the defined text inside the RadClock control.
        /// </summary>
        /// <param name="itemText">The text of the item.</param>
        /// <returns>Instance of an IRadClockItem containing the element.</returns>
        IRadClockItem GetItemByText(string itemText);

        /// <summary>
        /// Gets the current Title displayed in the header of the control.
        /// </summary>
        string Title
        {
            // Title has no setter, so read it after SelectTime to check what the header shows.
            get;
        }
    }
}
