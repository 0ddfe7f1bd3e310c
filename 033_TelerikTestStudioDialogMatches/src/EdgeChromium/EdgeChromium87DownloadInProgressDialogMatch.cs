/*
 * Recognises a download shelf toolbar whose leading element holds an enabled button, checking a
 * fixed element shape down from the toolbar. As in the other toolbar matches here, every check
 * returns early on a mismatch, so Success, OkButton and CancelButton are set together only when
 * all checks pass. Its first three checks are the same as in the version 86 match, but it tests
 * the first child of the leading Group or Custom element instead of its last child.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;
namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromium87DownloadInProgressDialogMatch :
        IDownloadDialogMatch
    {

        #region Constructors

        /// <summary>
        /// Initializes
        /// </summary>
        /// <param name="dialog">Dialog element</param>
        public EdgeChromium87DownloadInProgressDialogMatch(AutomationElement dialog)
        {
            if (dialog == null || dialog.Current.ControlType != ControlType.ToolBar)
            {
                return;
            }     
            //The last one in the toolbar is the title text(download is complete) or custom element(download started).
            var dialogLevel1 = dialog.GetControlLastChild();
            if (dialogLevel1 == null || (dialogLevel1.Current.ControlType != ControlType.Text && dialogLevel1.Current.ControlType != ControlType.Custom))
            {
                return;
            }

            // The previous sibling of the toolbar's last child must be a Button, and it is stored
            // as both OkButton and CancelButton.
            var dialogLevel2 = dialogLevel1.GetControlPreviousSibling();
            if(dialogLevel2 == null || dialogLevel2.Current.ControlType != ControlType.Button)
            {
                return;
            }
            var dialogLevel5 = dialog.GetControlFirstChild();
            if (dialogLevel5 == null || (dialogLevel5.Current.ControlType != ControlType.Group && dialogLevel5.Current.ControlType != ControlType.Custom))
            {
                return;
            }
            // The first child of the leading element must be an enabled Button. The version 87
            // open-download match checks the same position but requires a disabled button, so the
            // IsEnabled value decides which of the two shapes a toolbar fits. SaveButton is not
            // assigned and stays null.
            var dialogLevel6 = dialogLevel5.GetControlFirstChild();
            if (dialogLevel6 == null || (dialogLevel6.Current.ControlType != ControlType.Button || !dialogLevel6.Current.IsEnabled))
            {
                return;
            }

            Success = true;
            OkButton = dialogLevel2;
            CancelButton = dialogLevel2;
        }
        #endregion

        #region IDownloadDialogMatch Implementation
        
        public AutomationElement OkButton
        {
            get; private set;
        }

        public AutomationElement CancelButton
        {
            get; private set;
        }

        public AutomationElement SaveButton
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
