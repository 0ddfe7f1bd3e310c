namespace Telerik.TestingFramework.Interop.Win32
{
    public enum SC_ACTION_TYPE
    {
        /// <summary>
        /// Each action is paired with a delay in its own SC_ACTION, so the delay applies per entry.
        /// </summary>
        SC_ACTION_NONE =        0, // No Action

        SC_ACTION_RESTART =     1, // Restart the service after the delay specified by the delay member of the SERVICE_FAILURE_ACTIONS structure.

        SC_ACTION_REBOOT =      2, // Reboot the computer after the delay specified by the delay member of this structure.

        SC_ACTION_RUN_COMMAND = 3, // Run the command specified by the corresponding lpCommand member of the SERVICE_FAILURE_ACTIONS structure after the delay specified by the delay member of this structure.
    }
}
