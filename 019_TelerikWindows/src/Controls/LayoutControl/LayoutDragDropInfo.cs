/*
 * Plain mutable holder that groups a dragged element, a drop target element and a
 * LayoutControlDock value so they can travel together; it does no validation.
 */
using System.Windows;

namespace Telerik.Windows.Controls.LayoutControl {

    internal class LayoutDragDropInfo {
        internal FrameworkElement DropLayoutElementTarget {
            get;
            set;
        }
        
        internal FrameworkElement DraggedLayoutElement {
            get;
            set;
        }
        
        internal LayoutControlDock Dock {
            get;
            set;
        }
    }
}
