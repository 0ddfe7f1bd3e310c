/*
 * Recognises a confirm dialog in a Chromium-based window from its UI Automation tree and exposes
 * the OK and Cancel buttons. The constructor follows a fixed chain of children, checks control
 * types along the way, and returns at the first mismatch, which leaves Success false and both
 * buttons null. Success, OkButton and CancelButton are assigned together only after every step
 * passes, so the buttons are meaningful only when Success is true.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System;
using System.Windows.Automation;

namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromium98ConfirmDialogMatch :
        IConfirmDialogMatch
    {
        public EdgeChromium98ConfirmDialogMatch(AutomationElement dialog)
        {
            if (dialog == null)
            {
                return;
            }
            var originDialogElement = dialog;
            // Chrome_WidgetWin_ windows are accepted only with one or two control children, e.g. 3
            // ends the match. A RootView last child replaces the window as the start of the walk.
            if (originDialogElement.Current.ClassName.StartsWith("Chrome_WidgetWin_"))
            {
                var childrenCount = originDialogElement.GetControlChildrenCount();
                if (childrenCount != 1 && childrenCount != 2)
                {
                    return;
                }
                if (originDialogElement.GetControlLastChild().Current.ClassName.Equals("RootView"))
                {
                    originDialogElement = originDialogElement.GetControlLastChild();
                }
            }
            var parentRootView = originDialogElement
                .GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (parentRootView == null) {
                return;
            }

            var rootView = parentRootView
                .GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (rootView == null)
            {
                return;
            }

            // Unlike the two steps above, the list view is the last Pane child of rootView. Its
            // first child leads to the content and its last child to the buttons.
            var researchListView = rootView
                .GetControlLastChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (researchListView == null)
            {
                return;
            }

            var nativeViewHost = researchListView.GetControlFirstChild();
            if (nativeViewHost == null) 
            {
                return;
            }

            var spaceContainer = nativeViewHost.GetControlFirstChild();
            if (spaceContainer == null || spaceContainer.Current.ControlType != ControlType.Pane) 
            {
                return;
            }

            // An Edit directly under the content pane rejects the dialog, so a dialog with a text
            // field is not taken as a confirm dialog.
            if (spaceContainer.GetControlFirstChild(c => c.Current.ControlType == ControlType.Edit) != null)
            {
                return;
            }

            // Two further Panes must follow under the content: the spacer, and its first child.
            var spacer = spaceContainer.GetControlFirstChild();
            if (spacer == null || spacer.Current.ControlType != ControlType.Pane) 
            {
                return;
            }

            var logDialogRoot = spacer.GetControlFirstChild();
            if (logDialogRoot == null || logDialogRoot.Current.ControlType != ControlType.Pane)
            {
                return;
            }

            // The last child of the list view must be a Button and becomes Cancel; its previous
            // sibling must also be a Button and becomes OK.
            var buttonsHost = researchListView.GetControlLastChild();
            if (buttonsHost == null || buttonsHost.Current.ControlType != ControlType.Button)
            {
                return;
            }

            var okBottomn = buttonsHost.GetControlPreviousSibling();
            if (okBottomn == null || okBottomn.Current.ControlType != ControlType.Button) 
            {
                return;
            }
            
            Success = true;
            OkButton = okBottomn;
            CancelButton = buttonsHost;
            return;
            

        }

        public AutomationElement OkButton { get; private set; }

        public AutomationElement CancelButton { get; private set; }

        public bool Success { get; private set; }
    }

}
