/*
 * Recognises the toolbar shape in which a finished download can be opened, and returns its Open,
 * Save As and options buttons. The constructor walks the toolbar, its last child and the button
 * before that child. It then goes to the first child, which must be a Group or Custom element,
 * whose first child must be a disabled button followed by three more buttons in a row. Any failed
 * step returns with Success false and all three buttons null.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;
namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromium87OpenDownloadDialogMatch :
        IEdgeChromiumDownloadOpenDialogMatch
    {

        #region Constructors

        /// <summary>
        /// Initializes
        /// </summary>
        /// <param name="dialog">Dialog element</param>
        public EdgeChromium87OpenDownloadDialogMatch(AutomationElement dialog)
        {
            if (dialog == null || dialog.Current.ControlType != ControlType.ToolBar)
            {
                return;
            }
            var dialogLevel1 = dialog.GetControlLastChild();
            if (dialogLevel1 == null || (dialogLevel1.Current.ControlType != ControlType.Text && dialogLevel1.Current.ControlType != ControlType.Custom))
            {
                return;
            }

            // This button is only checked for shape and is not stored.
            var dialogLevel2 = dialogLevel1.GetControlPreviousSibling();
            if (dialogLevel2 == null || dialogLevel2.Current.ControlType != ControlType.Button)
            {
                return;
            }

            var dialogLevel3 = dialog.GetControlFirstChild();

            if(dialogLevel3 == null || (dialogLevel3.Current.ControlType != ControlType.Group && dialogLevel3.Current.ControlType != ControlType.Custom))
            {
                return;
            }

            var dialogLevel4 = dialogLevel3.GetControlFirstChild();
            // The test is inverted here: the match fails when this button is enabled. The version
            // 87 in-progress match requires the same button to be enabled, so a toolbar in one
            // state can pass at most one of the two matches.
            if(dialogLevel4 == null || (dialogLevel4.Current.ControlType != ControlType.Button || dialogLevel4.Current.IsEnabled))
            {
                return;
            }

            // The three buttons after the disabled one are taken by position. The first becomes
            // OpenButton, the second SaveAsButton and the third OptionsButton, and each must be a
            // Button.
            var openInProgressButton = dialogLevel4.GetControlNextSibling();
            if(openInProgressButton == null || openInProgressButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            var saveButton = openInProgressButton.GetControlNextSibling();
            if (saveButton == null || saveButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            var optionsButton = saveButton.GetControlNextSibling();
            if (optionsButton == null || optionsButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            Success = true;
            SaveAsButton = saveButton;
            OpenButton = openInProgressButton;
            OptionsButton = optionsButton;
        }

        public AutomationElement OpenButton
        {
            get; private set;
        }

        public AutomationElement SaveAsButton
        {
            get; private set;
        }

        public AutomationElement OptionsButton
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
