/*
 * Recognises a Chrome prompt dialog purely by the shape of its UI Automation tree: a Pane wrapper
 * with two children, whose last child holds a content pane and a two-child button row. Each check
 * returns early and leaves Success false. Only when every check passes are Success, TextEdit,
 * OkButton and CancelButton assigned together.
 */
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.Chrome
{
    /// <summary>
    /// This class represents a match against the native promt dialog displayed in Chrome 78
    /// </summary>
    internal class Chrome78PromptDialogMatch:IPromptDialogMatch
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dialog"></param>
        public Chrome78PromptDialogMatch(AutomationElement dialog)
        {
            // There is a known issue when defining a native confirm dialog match with this class
            // if there are multiple matches for it, only the first one is used to click the OK button

            var wrapper1 = dialog.GetControlFirstChild(c => c.Current.ControlType == ControlType.Pane);
            // This is the first Pane-typed child of the dialog; it needs exactly two children, and
            // the last one is wrapper2.
            if (wrapper1 == null || wrapper1.GetControlChildrenCount() != 2)
            {
                return;
            }

            var wrapper2 = wrapper1.GetControlLastChild();

            if (wrapper2 == null || wrapper2.GetControlChildrenCount() != 2)
            {
                return;
            }

            var pane1 = wrapper2.GetControlFirstChild();

            if (pane1 == null || pane1.GetControlChildrenCount() != 1)
            {
                return;
            }

            var pane2 = pane1.GetControlFirstChild();

            if (pane2 == null || pane2.GetControlChildrenCount() != 2)
            {
                return;
            }

            // Index 1 of pane2 must be an Edit when present; Chrome78ConfirmDialogMatch rejects
            // exactly this Edit at the same path, so the two matches do not overlap.
            var textEdit = pane2.GetControlChild(1u);
            // A null child is not rejected here, so the match can succeed with TextEdit assigned
            // null.
            if (textEdit != null)
            {
                if (textEdit.Current.ControlType != ControlType.Edit)
                {
                    return;
                }
            }
            
            var okCancelButtonsWrapper = wrapper2.GetControlLastChild();

            if (okCancelButtonsWrapper == null || okCancelButtonsWrapper.GetControlChildrenCount() != 2)
            {
                return;
            }

            // The first child of the two-child row is taken as OK and its next sibling as Cancel;
            // both must be Buttons.
            var okButton = okCancelButtonsWrapper.GetControlFirstChild();
            if (okButton == null || okButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            var cancelButton = okButton.GetControlNextSibling();
            if (cancelButton == null || cancelButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            Success = true;
            TextEdit = textEdit;
            OkButton = okButton;
            CancelButton = cancelButton;
        }

        #region IPromptDialogMatch

        public AutomationElement OkButton { get; private set; }

        public AutomationElement CancelButton { get; private set; }

        public AutomationElement TextEdit { get; private set; }

        public bool Success { get; private set; }

        #endregion
    }
}
