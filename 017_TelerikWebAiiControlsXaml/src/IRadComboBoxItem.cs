using System;
using ArtOfTest.WebAii.Core;

using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a RadComboBoxItem.
    /// </summary>
    public interface IRadComboBoxItem : IListBoxItem, IFrameworkElement, ITargetElement
    {
        /// <summary>
        /// Gets the index of the item.
        /// </summary>
        int Index { get; }

        /// <summary>
        /// Gets whether the item is focused.
        /// </summary>
        bool IsFocused { get; }

        /// <summary>
        /// Gets whether the item is enabled.
        /// </summary>
        bool IsEnabled { get; }

        /// <summary>
        /// Gets whether the item is highlighted.
        /// </summary>
        bool IsHighlighted { get; }

        /// <summary>
        /// Gets a reference to the highlight visual.
        /// </summary>
        FrameworkElement HighlightVisual { get; }

        /// <summary>
        /// Selects the item if it is in a RadComboBox.
        /// </summary>
        void Select();
    }
}
