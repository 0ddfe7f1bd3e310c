namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// Where a recorded drag-and-drop lets go: on an element (at an offset from it) or in the window (at an offset
    /// from the window, DragDropWindowData); the drag-and-drop menu's prompt switches between the two.
    /// </summary>
    public enum DropTarget
    {
        Element,
        Window
    }
}
