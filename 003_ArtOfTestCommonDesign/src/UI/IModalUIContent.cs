using System.Windows.Forms;

namespace ArtOfTest.Common.Design.UI
{
    /// <summary>
    /// The common interface that allows derived controls to provide additional
    /// information to the OmniBox.
    /// </summary>
    public interface IModalUIContent
    {
        /// <summary>
        /// Invoked just before the dialog exits
        /// </summary>
        /// <param name="prompt">The button that was clicked</param>
        /// <returns>Whether or not the dialog should exit(false means don't exit)</returns>
        bool OnPrePrompt(DialogResult prompt);

        /// <summary>
        /// Invoked after the dialog exits
        /// </summary>
        /// <param name="prompt">The button that was clicked</param>
        /// <param name="closeCancelled">Indicates whether or not the exit was cancelled</param>
        void OnPostPrompt(DialogResult prompt, bool closeCancelled);

        /// <summary>
        /// The Title of the Dialog
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Whether the Modal GUI can be resized.
        /// </summary>
        bool CanResize { get; }

        /// <summary>
        /// Returns an array containing the possible buttons for the dialog
        /// </summary>
        /// <returns>The buttons for the dialog</returns>
        DialogResult[] GetButtons();

        /// <summary>
        /// Provides an opportunity to change the text of the button based on
        /// the controls state.
        /// </summary>
        /// <param name="button">the specific button</param>
        /// <returns>The text to use</returns>
        /// <remarks>This can be useful to provide context to the user with respect to the action
        /// that will be performed on an OK, the control can dynamically adjust teh title of the OK based
        /// on what is selected, etc..</remarks>
        string OverrideButtonText(DialogResult button);

        /// <summary>
        /// Informs the IModalUIContent that the button state needs to be updated
        /// </summary>
        event ButtonStateChangedEventHandler ButtonStateChanged;

        /// <summary>
        /// Called to set the enabled state of the buttons from GetButtons before the user acts, so
        /// the dialog starts consistent with the control's state. After that, the
        /// ButtonStateChanged event reports any later change, so the buttons are set once here and
        /// then kept current by that event. OnPrePrompt can still veto an exit by returning false,
        /// and OnPostPrompt then receives closeCancelled to tell whether the close went ahead or
        /// was stopped.
        /// </summary>
        void InitializeButtonStates();
    }
}
