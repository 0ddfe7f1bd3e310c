/*
 * Recognises a download entry shown as a list item and exposes a single element for all three
 * download buttons. If the list item has no children, the list item itself is used. Otherwise its
 * last child must be a Hyperlink, and that child is used. When Success is true, OkButton,
 * SaveButton and CancelButton all refer to the same element; when it is false, all three stay
 * null.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;
namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromium91DownloadInProgressDialogMatch :
        IDownloadDialogMatch
    {

        #region Constructors

        /// <summary>
        /// Initializes
        /// </summary>
        /// <param name="dialog">Dialog element</param>
        public EdgeChromium91DownloadInProgressDialogMatch(AutomationElement dialog)
        {
            if (dialog == null || dialog.Current.ControlType != ControlType.ListItem)
            {
                return;
            }
            AutomationElement dialogLevel1;

            var childrenCount = dialog.GetControlChildrenCount();
            // A childless list item is accepted as it is, with no further type checks.
            if (childrenCount == 0)
            {
                dialogLevel1 = dialog;
            }
            else
            {
                dialogLevel1 = dialog.GetControlLastChild();
                if (dialogLevel1 == null || dialogLevel1.Current.ControlType != ControlType.Hyperlink)
                {
                    return;
                }
            }


            Success = true;
            OkButton = dialogLevel1;
            SaveButton = dialogLevel1;
            CancelButton = dialogLevel1;
        }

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
