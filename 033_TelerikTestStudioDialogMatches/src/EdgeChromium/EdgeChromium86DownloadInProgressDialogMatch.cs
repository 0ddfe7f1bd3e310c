/*
 * Recognises a download shelf in a UI Automation tree by walking a fixed shape outward from a
 * toolbar element, and exposes the button it finds through the download dialog contract. The
 * constructor does all the work. Each check either passes or returns early, so Success, OkButton
 * and CancelButton are set together only after every check passes; otherwise they stay false and
 * null. SaveButton is never assigned here and stays null.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;
namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromium86DownloadInProgressDialogMatch :
        IDownloadDialogMatch
    {

        #region Constructors

        /// <summary>
        /// Initializes
        /// </summary>
        /// <param name="dialog">Dialog element</param>
        public EdgeChromium86DownloadInProgressDialogMatch(AutomationElement dialog)
        {
            // A null element, or any control type other than ToolBar, ends the match at once.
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

            // The element just before that last child must be a Button, and it becomes both
            // OkButton and CancelButton below.
            var dialogLevel2 = dialogLevel1.GetControlPreviousSibling();
            if(dialogLevel2 == null || dialogLevel2.Current.ControlType != ControlType.Button)
            {
                return;
            }
            // The other end of the toolbar is checked as well. Its first child must be a Group or
            // Custom element whose last child is a Hyperlink, and both ends have to match before
            // Success is set.
            var dialogLevel3 = dialog.GetControlFirstChild();
            if (dialogLevel3 == null || (dialogLevel3.Current.ControlType != ControlType.Group && dialogLevel3.Current.ControlType != ControlType.Custom))
            {
                return;
            }
            var dialogLevel4 = dialogLevel3.GetControlLastChild();
            if (dialogLevel4 == null || dialogLevel4.Current.ControlType != ControlType.Hyperlink)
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
