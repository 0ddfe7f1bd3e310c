namespace ArtOfTest.WebAii.Win32.Dialogs
{
    /// <summary>
    /// The button a dialog handler presses to dismiss the dialog it handles.
    /// </summary>
    public enum DialogButton
    {
        OK,
        CANCEL,
        CLOSE,
        OPEN,
        SAVE,
        RUN,

        // The names other callers write for the same buttons.
        Cancel = CANCEL,
        Close = CLOSE,
        Open = OPEN,
        Save = SAVE,
        Run = RUN,
    }

    /// <summary>
    /// Where a dialog handler stands: not yet handled, handled, or failed while handling.
    /// </summary>
    public enum DialogCurrentState
    {
        NotActive,
        Handled,
        InError,
    }
}
