namespace Telerik.Windows.Controls.LayoutControl
{
    using System;

    /// <summary>
    /// Where a dragged element goes relative to the element it is dropped on: beside it on a side, or into it.
    /// </summary>
    public enum LayoutControlDock
    {
        None,
        Left,
        Top,
        Right,
        Bottom,
        Center
    }

    /// <summary>
    /// What the user may do with the selected element in edit mode.
    /// </summary>
    [Flags]
    public enum LayoutControlAllowedActions
    {
        None = 0,
        Resize = 1,
        Drag = 2,
        ManipulationPaneActions = 4
    }

    /// <summary>
    /// Which sizes of an element the user has set by resizing it.
    /// </summary>
    [Flags]
    public enum ContextItemResizedFlags
    {
        None = 0,
        Width = 1,
        Height = 2
    }
}
