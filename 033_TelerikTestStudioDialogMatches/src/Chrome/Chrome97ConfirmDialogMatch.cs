/*
 * Finds the OK and Cancel buttons of a confirm dialog in a UI Automation tree. The constructor
 * walks down a fixed chain of Pane elements from the given dialog element, checking control types
 * and child counts at each level. It returns at the first mismatch, so Success stays false and
 * both buttons stay null. The properties are set only after every check passes, so callers should
 * test Success before using the buttons.
 */
using System.Diagnostics.CodeAnalysis;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;

namespace Telerik.TestStudio.DialogMatches.Chrome
{
    /// <summary>
    /// Each instance is a one-shot match result: all work happens in the constructor, and the
    /// private setters keep the properties fixed afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class Chrome97ConfirmDialogMatch : IConfirmDialogMatch
    {

        #region Constructor
        public Chrome97ConfirmDialogMatch(AutomationElement dialog)
        {
            // A COMException from any automation call in this block ends construction without
            // propagating, and properties already assigned keep their values.
            try
            {
                // A null dialog gives an unmatched result instead of throwing.
                if (dialog == null)
                {
                    return;
                }

                AutomationElement dialogInnerContainer = null;

                // If the class name starts with Chrome_WidgetWin_, the window must have one or two
                // control children (zero or three are rejected) and its last Pane child is used.
                // For any other element, the first Pane child is used.
                if (dialog.Current.ClassName.StartsWith("Chrome_WidgetWin_"))
                {
                    if (dialog.GetControlChildrenCount() > 2 || dialog.GetControlChildrenCount() < 1)
                    {
                        return;
                    }

                    dialogInnerContainer = dialog.GetControlLastChild(ch => ch.Current.ControlType == ControlType.Pane);
                }
                else
                {
                    dialogInnerContainer = dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
                }

                if (dialogInnerContainer == null)
                {
                    return;
                }

                AutomationElement dialogInnerInnerContainer = dialogInnerContainer.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
                if(dialogInnerInnerContainer == null)
                {
                    return;
                }

                AutomationElement dialogInnerInnerContainerFirstChild = dialogInnerInnerContainer.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
                if (dialogInnerInnerContainerFirstChild == null)
                {
                    return;
                }

                AutomationElement dialogInnerInnerContainerFirstChildFirstChild = dialogInnerInnerContainerFirstChild.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
                if (dialogInnerInnerContainerFirstChildFirstChild == null)
                {
                    return;
                }

                // Unlike the levels above, this takes the first control child of any type and then
                // requires it to be a Pane, so a non-Pane first child fails the match instead of
                // being skipped.
                AutomationElement dialogPaneContainerLevel5subContainer = dialogInnerInnerContainerFirstChildFirstChild.GetControlFirstChild();
                if (dialogPaneContainerLevel5subContainer == null || dialogPaneContainerLevel5subContainer.Current.ControlType != ControlType.Pane)
                {
                    return;
                }

                // This only confirms the shape of the content area; the element found here is not
                // kept.
                AutomationElement dialogPaneContainerLevel5subContainerLastChild = dialogPaneContainerLevel5subContainer.GetControlLastChild();
                if (dialogPaneContainerLevel5subContainerLastChild == null || dialogPaneContainerLevel5subContainerLastChild.Current.ControlType != ControlType.Pane)
                {
                    return;
                }

                AutomationElement dialogInnerInnerContainerFirstChildSecondChild = dialogInnerInnerContainerFirstChild.GetControlLastChild();
                // The buttons pane is the last child of the same third-level pane whose first Pane
                // child led to the content area. It must hold exactly two control children, so one
                // or three fail.
                if(dialogInnerInnerContainerFirstChildSecondChild == null || dialogInnerInnerContainerFirstChildSecondChild.GetControlChildrenCount() != 2)
                {
                    return;
                }

                // The first child of the buttons pane is taken as OK, the last as Cancel.
                AutomationElement dialogContainerLastChildFirstChild = dialogInnerInnerContainerFirstChildSecondChild.GetControlFirstChild();
                if (dialogContainerLastChildFirstChild == null || dialogContainerLastChildFirstChild.Current.ControlType != ControlType.Button)
                {
                    return;
                }

                Success = true;
                OkButton = dialogContainerLastChildFirstChild;
                CancelButton = dialogInnerInnerContainerFirstChildSecondChild.GetControlLastChild();
            }
            catch (System.Runtime.InteropServices.COMException) { }
        }

        #endregion

        #region Properties

        public AutomationElement OkButton { get; private set; }
        public AutomationElement CancelButton { get; private set; }
        /// <summary>
        /// True only when every structural check passed; OkButton and CancelButton are null
        /// whenever this is false.
        /// </summary>
        public bool Success { get; private set; }

        #endregion
    }
}
