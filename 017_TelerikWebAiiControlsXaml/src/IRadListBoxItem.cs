using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a RadListBoxItem.
    /// </summary>
    public interface IRadListBoxItem : ArtOfTest.WebAii.Controls.Xaml.IControl, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ITargetElement
    {
        #region Properties

        /// <summary>
        /// Gets the Index of the item in the owning RadlListBox. This can be invoked
        /// on a string within a DataTemplate where each item is created at runtime.
        /// </summary>
        int Index { get; }

        /// <summary>
        /// Gets whether the mouse is hovering over the current RadListBoxItem.
        /// </summary>
        bool IsMouseOver { get; }

        /// <summary>
        /// Gets whether this item is focused. The focused item is the last item
        /// that was selected in a single, Ctrl or Shift selection.
        /// </summary>
        bool IsFocused { get; }
        #endregion
        
        #region Methods

        /// <summary>
        /// Makes a single, non multi, selection of the current item in its owner RadListBox.
        /// </summary>
        void Select();

        /// <summary>
        /// Makes a selection on this item and adds the selection to any other already selected items
        /// in its owner RadListBox.
        /// </summary>
        void CtrlSelect();

        /// <summary>
        /// This will select a contiguous range of items from the current selection inclusive of the current
        /// item.
        /// </summary>
        void ShiftSelect();

        /// <summary>
        /// Gets whether this item is selected.
        /// </summary>
        bool IsSelected { get; }
        #endregion
    }
}
