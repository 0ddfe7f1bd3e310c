using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a RadColorPickerPaletteView.
    /// </summary>
    public interface IRadColorPaletteView : ISelector, IFrameworkElement, ITargetElement
    {
        /// <summary>
        /// Gets the number of columns used to display the items.
        /// </summary>
        int ColumnCount { get; }

        /// <summary>
        /// Gets the items orientation.
        /// </summary>
        Orientation Orientation { get; }

        /// <summary>
        /// Gets the items displayed.
        /// </summary>
        IList<IRadColorPaletteViewItem> ItemElements { get; }

        /// <summary>
        /// Sets the selected item of the control.
        /// </summary>
        /// <param name="itemIndex">Index of the item to be selected.</param>
        void SelectItem(int itemIndex);
    }
}
