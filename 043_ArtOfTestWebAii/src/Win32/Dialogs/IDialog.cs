using System;
using ArtOfTest.Common.Win32;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    /// <summary>
    /// A custom handler that takes over from a dialog's own handling.
    /// </summary>
    public delegate void DialogHandlerDelegate(IDialog dialog);

    /// <summary>
    /// A dialog the DialogMonitor watches for and handles.
    /// </summary>
    public interface IDialog
    {
        /// <summary>
        /// The dialog's window, once the monitor has found it.
        /// </summary>
        Window Window { get; set; }

        DialogHandlerDelegate HandlerDelegate { get; set; }

        DialogCurrentState CurrentState { get; set; }

        /// <summary>
        /// How many times the dialog was handled.
        /// </summary>
        int HandleCount { get; set; }

        string ErrorText { get; set; }

        bool IsDialogActive(WindowCollection dialogs);

        void Handle();
    }

    /// <summary>
    /// Does the clicking or keying that dismisses one found dialog.
    /// </summary>
    internal interface IDialogHandlePerformer
    {
        void Perform();
    }

    /// <summary>
    /// Answers a prompt dialog with a text.
    /// </summary>
    internal interface IPromptHandlePerformer
    {
        void Perform(string text);
    }

    /// <summary>
    /// Answers a logon dialog with a user name and password.
    /// </summary>
    internal interface ILogOnHandlePerformer
    {
        void Perform(string userName, string password);
    }
}
