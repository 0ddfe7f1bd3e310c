using System.Windows.Input;

namespace Telerik.Windows.Controls.LayoutControl
{
    /// <summary>
    /// Defines commands for <see cref="RadLayoutControl" />.
    /// </summary>
    public static class LayoutControlCommands
    {
        /// <summary>
        /// Both commands are created once in the static constructor and shared by every
        /// RadLayoutControl.
        /// </summary>
        private static RoutedUICommand deleteSelectedItem;
        private static RoutedUICommand selectParentItem;

        /// <summary>
        /// Initializes static members of the <see cref="LayoutControlCommands"/> class.
        /// </summary>
        static LayoutControlCommands()
        {
            // The owner type and the name give the commands their identity for routing and for
            // references from markup.
            LayoutControlCommands.deleteSelectedItem = new RoutedUICommand("Deletes the selected item.", "DeleteSelectedItem", typeof(LayoutControlCommands));
            LayoutControlCommands.selectParentItem = new RoutedUICommand("Selects the parent item of the selected item.", "SelectParentItem", typeof(LayoutControlCommands));
        }

        /// <summary>
        /// Gets the <see cref="RoutedUICommand" /> command that deletes the selected item.
        /// </summary>
        /// <value>The <see cref="RoutedUICommand" /> command that deletes the selected item.</value>
        public static RoutedUICommand DeleteSelectedItem
        {
            get
            {
                return LayoutControlCommands.deleteSelectedItem;
            }
        }

        /// <summary>
        /// Gets the <see cref="RoutedUICommand" /> command that selects the parent item of the selected item.
        /// </summary>
        /// <value>The <see cref="RoutedUICommand" /> command that selects the parent item of the selected item.</value>
        public static RoutedUICommand SelectParentItem
        {
            get
            {
                return LayoutControlCommands.selectParentItem;
            }
        }
    }
}
