using System;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Tells the listeners of a control's SelectionChanged (the grids, the property grid) that its selection changed;
    /// the control itself holds the new selection.
    /// </summary>
    public partial class SelectionChangeEventArgs : EventArgs
    {
    }
}
