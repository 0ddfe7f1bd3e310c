/*
 * Carries the point where a context menu should be placed; Location is set once, in the
 * constructor.
 */
using System;
using System.Windows;

namespace Telerik.Windows.Documents.UI.Extensibility
{
    public class ContextMenuPlacementEventArgs : EventArgs
    {
        public ContextMenuPlacementEventArgs(Point location)
        {
            this.Location = location;
        }

        public Point Location
        {
            get;
            private set;
        }
    }
}
