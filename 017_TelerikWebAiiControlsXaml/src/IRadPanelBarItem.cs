using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a RadPanelBarItem.
    /// </summary>
    public interface IRadPanelBarItem : ArtOfTest.WebAii.Controls.Xaml.IControl, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ITargetElement
    {
        /// <summary>
        /// Gets the text of the item's header.
        /// </summary>
        string HeaderText { get; }

        /// <summary>
        /// Gets the index of the item.
        /// </summary>
        int Index { get; }

        /// <summary>
        /// Gets the nesting level of the item.
        /// </summary>
        int Level { get; }

        /// <summary>
        /// Gets whether the item is expanded.
        /// </summary>
        bool IsExpanded { get; }

        /// <summary>
        /// Gets or sets whether the item is selected.
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Gets or sets whether the mouse is over the item.
        /// </summary>
        bool IsMouseOver { get; set; }

        /// <summary>
        /// Gets a collection with all the child items.
        /// </summary>
        IList<IRadPanelBarItem> ItemElements { get; }

        /// <summary>
        /// Clicks the item.
        /// </summary>
        void Click();
    }
}
