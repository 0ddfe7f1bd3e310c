using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A tool tip that a control opens itself for one of its elements (the Owner).
    /// </summary>
    public class RadToolTip : ToolTip
    {
        public FrameworkElement Owner { get; set; }

        /// <summary>
        /// Where the mouse was, in screen-independent root coordinates, when the tool tip was asked for.
        /// </summary>
        public Point MousePosition { get; set; }
    }
}
