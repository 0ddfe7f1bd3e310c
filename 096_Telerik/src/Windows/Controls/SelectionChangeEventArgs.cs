using System;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Tells the listeners of a control's SelectionChanged (the grids, the property grid) that its selection changed;
    /// the control itself holds the new selection, AddedItems the items the change selected (none when the raiser names
    /// none).
    /// </summary>
    public partial class SelectionChangeEventArgs : EventArgs
    {
        public SelectionChangeEventArgs()
        {
            this.AddedItems = new System.Collections.Generic.List<object>();
        }

        public System.Collections.Generic.IList<object> AddedItems { get; private set; }
    }
}
