namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// Defines the unit of an action point
    /// </summary>
    public enum ActionPointUnitType
    {
        /// <summary>
        /// Pixel gives an offset in absolute pixels. Percentage gives it relative to the element
        /// size, so 50 means the middle of the element.
        /// </summary>
        Pixel,
        Percentage
    }

    /// <summary>
    /// Defines the code generation mode
    /// </summary>
    enum CodeGenMode
    {
        /// <summary>
        /// OneWay generates code from the steps. CodedStep marks code that belongs to a coded step.
        /// </summary>
        OneWay,
        CodedStep
    }

    /// <summary>
    /// Defines the category of a command
    /// </summary>
    public enum CommandCategoryType
    {
        BrowserCommand,
        DesktopCommand,
        UICue,
        Verification
    }

    /// <summary>
    /// Defines the desktop command types
    /// </summary>
    public enum DesktopCommandType
    {
        LeftClick,
        LeftDoubleClick,
        LeftMouseDown,
        LeftMouseUp,
        RightClick,
        RightMouseDown,
        RightMouseUp,
        DragStart,
        DragStop,
        DragDrop,
        Move,
        HoverOver,
        Wheel,
        KeyPress,
        KeyDown,
        KeyUp,
        /// <summary>
        /// NotSet is the last member, so its value is 16 and not 0. A default-initialized field
        /// therefore reads as LeftClick.
        /// </summary>
        NotSet
    }

    // ExecutionType (the execution types) and ResultType (the result types) are built from their fuller
    // copies in ArtOfTest.Common.Design, which callers in this namespace use.

    /// <summary>
    /// Defines the log entry types
    /// </summary>
    public enum LogEntryType
    {
        Error,
        Info,
        Trace
    }

    /// <summary>
    /// Defines the actions on the overlay surface
    /// </summary>
    enum OverlaySurfaceAction
    {
        MouseMove,
        LeftMouseDown,
        LeftMouseUp,
        RightMouseDown,
        RightMouseUp,
        RightMouseClick,
        LeftMouseClick,
        HighlightElement
    }

    /// <summary>
    /// Defines the initialization state
    /// </summary>
    enum State
    {
        /// <summary>
        /// PreInitialized is the default value until initialization is recorded.
        /// </summary>
        PreInitialized,
        Initialized
    }

    /// <summary>
    /// win32 window activation constants
    /// </summary>
    enum WindowsActivationsConstants
    {
        /// <summary>
        /// The values are 0, 1 and 2 in this order. Reordering the members would change them.
        /// </summary>
        WM_INACTIVE,
        WM_ACTIVE,
        WM_CLICKACTIVE
    }
}
