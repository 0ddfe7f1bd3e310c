namespace ArtOfTest.WebAii.Silverlight
{
    /// <summary>
    /// Defines the type of the communication command sent
    /// by the agent or engine to the client agent.
    /// </summary>
    public enum SilverlightCommandType
    {
        /// <summary>
        /// Gets the value of a property in an object.
        /// </summary>
        PropGet,

        /// <summary>
        /// Sets the value of a property on an object.
        /// </summary>
        PropSet,

        /// <summary>
        /// Invokes a method on an object.
        /// </summary>
        Invoke,

        /// <summary>
        /// Gets the rectangle of an object.
        /// Returns Left,Top,Right,Bottom as ints.
        /// </summary>
        GetRectangle,

        /// <summary>
        /// Gets the rectangle, taking into account the
        /// maximum allowed blocking time.
        /// </summary>
        GetRectangleTimeout,

        /// <summary>
        /// Screen rectangles only.
        /// </summary>
        GetScreenRectangle,

        /// <summary>
        /// Gets the visual tree.
        /// </summary>
        VisualTree,

        /// <summary>
        /// Highlights an element.
        /// </summary>
        Highlight,

        /// <summary>
        /// Members carry no explicit values, so each one's number is its position: PropGet is 0,
        /// HitTest 8, LoadAssembliesFromFolder 18. If either side exchanges the number, add new
        /// commands only at the end and never reorder, or older peers read a different command.
        /// </summary>
        HitTest,

        GetHashCode,

        GetFocusedElementUid,

        GetPropList,

        PublishKnownControls,

        ScrollToVisible,

        /// <summary>
        /// Refreshes the tracking information on all the visual trees
        /// </summary>
        RefreshAllVisualTrees,

        GetVirtualizedViewportOffset,

        GetTextRecursive,

        GetVisibility,

        LoadAssembliesFromFolder
    }
}
