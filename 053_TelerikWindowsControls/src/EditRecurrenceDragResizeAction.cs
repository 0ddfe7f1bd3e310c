namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Defines the possible actions when editing a recurrence by drag and resize operations.
    /// </summary>
    public enum EditRecurrenceDragResizeAction
    {
        /// <summary>
        /// The recurrence rule will be reset. This is used if the Start Date or Day of Week is changed.
        /// </summary>
        ResetRecurrenceRule,

        /// <summary>
        /// An exception will be created for the specified drag/resize editing.
        /// </summary>
        CreateException,

        /// <summary>
        /// No modification will be executed.
        /// </summary>
        None
    }
}
