using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.Firefox
{
    /// <summary>
    /// Prompt dialog match for Firefox
    /// </summary>
    internal class FirefoxPromptDialogMatch : IPromptDialogMatch
    {
        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dialog"></param>
        public FirefoxPromptDialogMatch(AutomationElement dialog)
        {
            // Only a dialog with four or five control children is treated as a prompt; any other
            // shape leaves Success false and every element property null.
            int childrenCount = dialog.GetControlChildrenCount();
            if (childrenCount < 4 || childrenCount > 5)
                return;

            // the first child holds the prompt text
            AutomationElement textElement = dialog.GetControlFirstChild();
            // The prompt text must come first and be a Text control, otherwise this is taken as
            // some other dialog.
            if (textElement == null || textElement.Current.ControlType != ControlType.Text)
                return;

            // the next sibling contains the edit box
            AutomationElement editContainer = textElement.GetControlNextSibling();
            if (editContainer == null)
                return;

            // The edit box sits inside a container rather than directly under the dialog, so its
            // first child is checked.
            AutomationElement textEdit = editContainer.GetControlFirstChild();
            if (textEdit == null || textEdit.Current.ControlType != ControlType.Edit)
                return;

            // The first Button sibling after the edit container is taken as OK, so non-button
            // elements between them are skipped.
            AutomationElement okButton = editContainer.GetControlNextSibling((AutomationElement sibling) => sibling.Current.ControlType == ControlType.Button);
            if (okButton == null)
                return;

            // Cancel must be the control directly after OK; this order is all that tells the two
            // buttons apart.
            AutomationElement cancelButton = okButton.GetControlNextSibling();
            if (cancelButton == null || cancelButton.Current.ControlType != ControlType.Button)
                return;

            // Success is set only after every element was found, so callers can rely on the
            // buttons and edit being non-null when it is true.
            this.Success = true;
            this.OkButton = okButton;
            this.CancelButton = cancelButton;
            this.TextEdit = textEdit;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the OK button
        /// </summary>
        public AutomationElement OkButton { get; private set; }

        /// <summary>
        /// Gets the Cancel button
        /// </summary>
        public AutomationElement CancelButton { get; private set; }

        /// <summary>
        /// Gets the text edit
        /// </summary>
        public AutomationElement TextEdit { get; private set; }

        /// <summary>
        /// Is Dialog match successful
        /// </summary>
        public bool Success { get; private set; }

        #endregion
    }
}
