/*
 * Recognises a download list item that offers an Open action and returns its buttons. The list
 * item's last child must be a Group. The Group's first child becomes OpenButton, and its last
 * child is used for both SaveAsButton and OptionsButton; each must be a Button. Any failed check
 * returns early with Success false and all buttons null.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;
namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromium91OpenDownloadDialogMatch :
        IEdgeChromiumDownloadOpenDialogMatch
    {

        #region Constructors

        /// <summary>
        /// Initializes
        /// </summary>
        /// <param name="dialog">Dialog element</param>
        public EdgeChromium91OpenDownloadDialogMatch(AutomationElement dialog)
        {
            // Only ListItem elements are considered, and a null input also ends the match.
            if (dialog == null || dialog.Current.ControlType != ControlType.ListItem)
            {
                return;
            }
            var dialogLevel1 = dialog.GetControlLastChild();
            if (dialogLevel1 == null || dialogLevel1.Current.ControlType != ControlType.Group)
            {
                return;
            }
            var openButton = dialogLevel1.GetControlFirstChild();
            if (openButton == null || openButton.Current.ControlType != ControlType.Button)
            {
                return;
            }
            // The same last button serves as both Save As and options, so callers get one element
            // for both roles.
            var otherButton = dialogLevel1.GetControlLastChild();
            if (otherButton == null || otherButton.Current.ControlType != ControlType.Button)
            {
                return;
            }
            Success = true;
            SaveAsButton = otherButton;
            OpenButton = openButton;
            OptionsButton = otherButton;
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
