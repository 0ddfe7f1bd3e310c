/*
 * Recognises a confirm dialog in a Chromium-based window by walking its UI Automation tree, and
 * exposes the OK and Cancel buttons. The whole walk runs inside a try block, and a COMException
 * raised by any element query is caught and ignored. In that case the object is still built and
 * Success stays false. Any step whose element is missing or has the wrong control type returns
 * early with the same result. The three properties are set together only at the end.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System;
using System.Windows.Automation;

namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromium92ConfirmDialogMatch :
        IConfirmDialogMatch
    {
        public EdgeChromium92ConfirmDialogMatch(AutomationElement dialog)
        {
            try {
                if (dialog == null)
                {
                    return;
                }
                var originDialogElement = dialog;
                // A Chrome_WidgetWin_ window must have exactly one or two control children. If its
                // last child is a RootView, the walk restarts from that RootView.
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
                // Three nested Pane steps follow, each taking the first Pane child, so the list
                // view here is the first Pane of rootView.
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
                    .GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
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

                // An Edit inside the content pane means the dialog carries a text field, and it is
                // not accepted as a confirm dialog.
                if (spaceContainer.GetControlFirstChild(c => c.Current.ControlType == ControlType.Edit) != null)
                {
                    return;
                }

                // The list view's last child must be a Button, and its previous sibling must be
                // another Button; any other layout leaves Success false.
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
                // The last list-view child is reported as Cancel.
                OkButton = okBottomn;
                CancelButton = buttonsHost;
            }
            catch(System.Runtime.InteropServices.COMException) {

            }
        }

        public AutomationElement OkButton { get; private set; }

        public AutomationElement CancelButton { get; private set; }

        public bool Success { get; private set; }
    }

}
