/*
 * Recognises a browser log-on dialog for the element-based path of the shared log-on base class,
 * which receives the dialog element through the constructor. The override walks four levels of
 * first children and requires the fourth to have at least five children. It takes that element's
 * first Edit as the user field and the next Edit sibling as the password field. The log-on button
 * is the child at index 1 of the third level. Success and the three element properties inherited
 * from the base are set only after all checks pass.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;
namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromium92LogOnDialogMatch :
        EdgeChromiumLogOnDialogMatchBase,
        ILogOnDialogMatch
    {

        #region Constructors

        /// <summary>
        /// Initializes
        /// </summary>
        /// <param name="dialog">Dialog element</param>
        public EdgeChromium92LogOnDialogMatch(AutomationElement dialog) : base(dialog)
        {
        }
        #endregion

        protected override void TryCreateElementBasedLogonDialogMatch(AutomationElement dialog)
        {
            var dialogLevel1 = dialog.GetControlFirstChild();
            if (dialogLevel1 == null)
            {
                return;
            }
            var dialogLevel2 = dialogLevel1.GetControlFirstChild();
            if(dialogLevel2 == null)
            {
                return;
            }
            var dialogLevel3 = dialogLevel2.GetControlFirstChild();
            if (dialogLevel3 == null)
            {
                return;
            }
            var dialogLevel4 = dialogLevel3.GetControlFirstChild();
            if (dialogLevel4 == null || dialogLevel4.GetControlChildrenCount() < 5)
            {
                return;
            }

            var userEdit = dialogLevel4.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Edit);
            if(userEdit == null)
            {
                return;
            }
            var passEdit = userEdit.GetControlNextSibling(ch => ch.Current.ControlType == ControlType.Edit);
            if(passEdit == null)
            {
                return;
            }
            // The log-on button sits beside the field container, not inside it: it is looked up on
            // dialogLevel3, the parent of dialogLevel4.
            var logonButton = dialogLevel3.GetControlChild(1);
            if(logonButton == null || logonButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            Success = true;
            UserEdit = userEdit;
            PassEdit = passEdit;
            LogInButton = logonButton;
        }
    }
}
