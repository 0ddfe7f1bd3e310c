/*
 * Carries the ListStyle being added, edited or removed to handlers of the list-style events.
 */
using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Lists
{
    class ListStyleAffectedEventArgs : EventArgs
    {
        public ListStyle ListStyle { get; set; }

        public ListStyleAffectedEventArgs(ListStyle listStyle)
        {
            this.ListStyle = listStyle;
        }
    }
}
