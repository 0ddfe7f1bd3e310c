/*
 * Recognises a confirm dialog in a Chromium-based window from its UI Automation tree and exposes
 * its two buttons. The constructor walks a fixed chain of children and checks control types at
 * each step. It returns at the first step that does not fit, which leaves Success false and both
 * buttons null. Only when the whole chain matches are Success, OkButton and CancelButton set
 * together, so callers should read the buttons only after Success is true.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System;
using System.Windows.Automation;

namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromium101ConfirmDialogMatch :
        IConfirmDialogMatch
    {
        public EdgeChromium101ConfirmDialogMatch(AutomationElement dialog)
        {
            if (dialog == null)
            {
                return;
            }
            var originDialogElement = dialog;
            // A top-level Chrome_WidgetWin_ window is accepted with one to three control children,
            // e.g. 3 passes while 0 or 4 ends the match. If its last child is a RootView, the walk
            // continues from that child instead of the window.
            if (originDialogElement.Current.ClassName.StartsWith("Chrome_WidgetWin_"))
            {
                var childrenCount = originDialogElement.GetControlChildrenCount();
                if (childrenCount < 1 || 3 < childrenCount)
                {
                    return;
                }
                if (originDialogElement.GetControlLastChild().Current.ClassName.Equals("RootView"))
                {
                    originDialogElement = originDialogElement.GetControlLastChild();
                }
            }
            // The next three steps descend Pane to Pane, taking the first Pane twice and then the
            // last Pane of rootView. That last Pane is the list view whose children hold both the
            // content and the buttons.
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

            // A content pane holding an Edit child is rejected, so a dialog with a text field does
            // not match here.
            if (spaceContainer.GetControlFirstChild(c => c.Current.ControlType == ControlType.Edit) != null)
            {
                return;
            }

            // The content must nest two more Panes, spacer and then its first child, for the
            // layout to match.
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

            // The list view's last child must be a Button and is taken as Cancel; the Button just
            // before it is taken as OK.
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
