/*
 * Finds the OK button of an alert-style dialog by walking four levels of Pane elements down from
 * the dialog element. The last child of the fourth level must be a Button, and it becomes
 * OkButton. Its previous sibling must exist and must not be a Button. Any failed step returns
 * early, leaving Success false and OkButton null.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Automation;

namespace Telerik.TestStudio.DialogMatches.Chrome
{
    [ExcludeFromCodeCoverage]
    internal class Chrome99AlertDialogMatch : IAlertDialogMatch
    {

        #region Constructor

        public Chrome99AlertDialogMatch(AutomationElement dialog)
        {
            var dialogInnerPane = dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (dialogInnerPane == null)
            {
                return;
            }

            var paneLevel2 = dialogInnerPane.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (paneLevel2 == null)
            {
                return;
            }

            var paneLevel3 = paneLevel2.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (paneLevel3 == null)
            {
                return;
            }

            // Levels one to three take the first Pane child, but this level takes the last one.
            var paneLevel4 = paneLevel3.GetControlLastChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (paneLevel4 == null)
            {
                return;
            }

            var btnsContainer = paneLevel4.GetControlLastChild();
            if (btnsContainer == null || btnsContainer.Current.ControlType != ControlType.Button)
            {
                return;
            }

            // The element before the OK button must exist and be of another type, so a row where
            // it is also a Button is rejected here.
            var cancelBtn = btnsContainer.GetControlPreviousSibling();
            if (cancelBtn == null || cancelBtn.Current.ControlType == ControlType.Button)
            {
                return;
            }

            Success = true;
            OkButton = btnsContainer;
        }

        #endregion

        #region Properties

        public AutomationElement OkButton { get; private set; }
        public bool Success { get; private set; }

        #endregion
    }
}
