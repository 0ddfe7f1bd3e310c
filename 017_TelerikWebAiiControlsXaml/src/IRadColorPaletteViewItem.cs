using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents an item in RadColorPickerPaletteView.
    /// </summary>
    public interface IRadColorPaletteViewItem : IListBoxItem, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ITargetElement
    {
        /// <summary>
        /// Gets the color of the item.
        /// </summary>
        string ColorValue { get; }

        /// <summary>
        /// Gets whether this item is focused.
        /// </summary>
        bool IsFocused { get; }
    }
}
