using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows
{
    /// <summary>
    /// Data of the selection-changed events of the suite's selectors: the items that left and joined the selection.
    /// </summary>
    public class RadSelectionChangedEventArgs : SelectionChangedEventArgs
    {
        public RadSelectionChangedEventArgs(RoutedEvent routedEvent, IList removedItems, IList addedItems)
            : base(routedEvent, removedItems, addedItems)
        {
        }
    }
}
