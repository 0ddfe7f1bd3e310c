namespace Telerik.TestStudio.BaseUI.UI
{
    /// <summary>
    /// The button that closed a dialog shown by ModalWindow (Cancel when the window was closed
    /// otherwise); the values are those of System.Windows.Forms.DialogResult.
    /// </summary>
    public enum ModalWindowResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Abort = 3,
        Retry = 4,
        Ignore = 5,
        Yes = 6,
        No = 7
    }
}
