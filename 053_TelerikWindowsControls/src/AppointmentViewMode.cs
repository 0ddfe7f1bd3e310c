namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Defines the possible modes for an AppointmentDialog.
    /// </summary>
    public enum AppointmentViewMode
    {
        /// <summary>
        /// Defines that the <see cref="AppointmentDialog"/> window mode should be set to new.
        /// </summary>
        Add,

        /// <summary>
        /// Defines that the <see cref="AppointmentDialog"/> window mode should be set to edit.
        /// </summary>
        Edit,

        /// <summary>
        /// Defines that the <see cref="AppointmentDialog"/> window mode should be set to read only.
        /// </summary>
        ReadOnly
    }
}
