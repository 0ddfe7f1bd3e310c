/*
 * Recognises a browser prompt dialog and finds its text input, OK button and Cancel button. The
 * constructor goes down through three nested first-Pane children to a container that holds both
 * the input area and the buttons. The input is found under the container's first child, and the
 * buttons are taken from the end of the container. Each step returns early on a mismatch, so
 * TextEdit, OkButton and CancelButton are set together with Success only when all checks pass.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;
namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromium92PromptDialogMatch :
        IPromptDialogMatch
    {

        #region Constructors

        /// <summary>
        /// Initializes
        /// </summary>
        /// <param name="dialog">Dialog element</param>
        public EdgeChromium92PromptDialogMatch(AutomationElement dialog)
        {
            //First part is matching the matches chain
            var dialogLevel1 = dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            //If the match fails at this point, we move on to the next dialog match call
            if (dialogLevel1 == null)
            {
                return;
            }
            var dialogLevel2 = dialogLevel1.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (dialogLevel2 == null)
            {
                
                return;
            }
            var dialogLevel3 = dialogLevel2.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (dialogLevel3 == null)
            {
                
                return;
            }

            // The input area is two levels further down: the first child of dialogLevel3, then
            // that element's first child. That second element must be a Pane containing an Edit
            // control.
            var dialogLevel4 = dialogLevel3.GetControlFirstChild();
            if (dialogLevel4 == null)
            {
                return;
            }
            var dialogLevel5 = dialogLevel4.GetControlFirstChild();
            if(dialogLevel5 == null || dialogLevel5.Current.ControlType != ControlType.Pane)
            {
                return;
            }
            var inputTextControl = dialogLevel5.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Edit);
            if (inputTextControl == null)
            {
                return;
            }

            // The buttons are found from the end of dialogLevel3. The last child must be a Button
            // and becomes Cancel, and the element just before it must also be a Button and becomes
            // OK. If the element before the last one is not a Button, the match ends there.
            var cancelButton = dialogLevel3.GetControlLastChild();
            if(cancelButton == null || cancelButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            var okButton = cancelButton.GetControlPreviousSibling();
            if(okButton == null || okButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            Success = true;
            TextEdit = inputTextControl;
            OkButton = okButton;
            CancelButton = cancelButton;
        }
        #endregion

        #region IPromptDialogMatch Implementation
        
        public AutomationElement OkButton
        {
            get; private set;
        }

        public AutomationElement CancelButton
        {
            get; private set;
        }

        public AutomationElement TextEdit
        {
            get; private set;
        }
        
        #endregion

        #region IAutomationElementDialogMatch Implementation

        public bool Success
        {
            get; private set;
        }
        #endregion

    }
}
