/*
 * Base for panel layout strategies: Measure records the children and returns a desired size, then
 * Arrange positions them from that recorded state.
 */
using System.Collections.Generic;
using System.Windows;

namespace Telerik.Windows.Controls.LayoutControl
{
    internal abstract class LayoutControlPanelStrategy
    {
        internal abstract Size Measure(IEnumerable<FrameworkElement> children, Size availableSize);

        internal abstract Size Arrange(System.Windows.Size finalSize);
    }
}
