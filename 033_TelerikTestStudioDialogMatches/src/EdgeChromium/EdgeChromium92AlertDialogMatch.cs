/*
 * Recognises a browser alert dialog by going down three nested panes, each the first Pane child of
 * the one before. The third pane must have exactly two children. The last of those must be a
 * Button, and it becomes OkButton. Success and OkButton are set together only after every check
 * passes; otherwise they stay false and null.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;
namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromium92AlertDialogMatch :
        IAlertDialogMatch
    {

        #region Constructors

        /// <summary>
        /// Initializes
        /// </summary>
        /// <param name="dialog">Dialog element</param>
        public EdgeChromium92AlertDialogMatch(AutomationElement dialog)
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
            // Only a count of exactly two passes; a pane with one or three children ends the
            // match.
            if (dialogLevel3 == null || dialogLevel3.GetControlChildrenCount() != 2)
            {
                return;
            }
            // Only the last child is taken; the first of the two is not inspected.
            var okButton = dialogLevel3.GetControlLastChild();
            if (okButton == null || okButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            Success = true;
            OkButton = okButton;         
        }
        #endregion

        #region IAlertDialogMatch Implementation
        
        public AutomationElement OkButton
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
