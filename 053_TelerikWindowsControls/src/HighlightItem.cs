using System;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// HighlightItem represents item that is used in <see cref="HighlightPanel"/> for visualizing decoration.
    /// </summary>
    public class HighlightItem : Control
    {
        static HighlightItem()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(HighlightItem), new FrameworkPropertyMetadata(typeof(HighlightItem)));
        }

        /// <summary>
        /// Gets the type of the item.
        /// </summary>
        public HighlightItemType Type { get; internal set; }
        /// <summary>
        /// The rectangle is computed when the item is prepared and is then used by the recycle
        /// helper for layout.
        /// </summary>
        internal Rect CalculatedRect { get; set; }
    }
}
