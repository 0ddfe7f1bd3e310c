/*
 * Locates the element that hosts a dialog or download bar inside the main browser element's UI
 * Automation tree and exposes it as DialogElement. There are two layouts. When a BrowserRootView
 * child exists, the search runs under it; otherwise it runs under the main element. In both cases
 * a matching download toolbar is preferred. Otherwise the fallback is the last RootView child or
 * the last Custom child. Success is true only when an element is found.
 */
using System.Windows.Automation;

using System.Linq;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromiumMainElementDialogMatch : IMainElementDialogMatch
    {
        public EdgeChromiumMainElementDialogMatch(AutomationElement mainBrowserElement)
        {
            if (mainBrowserElement == null)
            {
                return;
            }

            AutomationElement dialogElement;

            // A first child whose class name is BrowserRootView selects the first layout.
            var windowsRootView = mainBrowserElement.GetControlFirstChild(ch => ch.Current.ClassName == "BrowserRootView");

            if (windowsRootView != null)
            {
                dialogElement = GetDownloadToolbarElement(windowsRootView);

                if (dialogElement == null)
                {
                    dialogElement = windowsRootView.GetControlLastChild(el => el.Current.ClassName == "RootView");

                    if (dialogElement == null)
                    {
                        return;
                    }
                }
            }
            else
            {
                dialogElement = GetDownloadToolbarElement(mainBrowserElement);

                if (dialogElement == null)
                {
                    // The FindAll over direct children makes the method return early when no
                    // Custom child exists. The last Custom child is then fetched through the
                    // control-view helper, which can still yield null.
                    var ccondition = new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Custom);
                    var cc = mainBrowserElement.FindAll(TreeScope.Children, ccondition);

                    if (cc.Count < 1)
                    {
                        return;
                    }

                    dialogElement = mainBrowserElement.GetControlLastChild(el => el.Current.ControlType == ControlType.Custom);

                    if (dialogElement == null)
                    {
                        return;
                    }
                }
            }

            DialogElement = dialogElement;
            Success = true;
        }

        public bool Success { get; private set; }
        public AutomationElement DialogElement { get; private set; }


        /// <summary>
        /// Follows a fixed path: the first child named "Microsoft Edge", then that element's last
        /// child, then its last ToolBar child. The toolbar is returned only if its last child is
        /// Text or Custom and the control before that is a Button; otherwise the result is null.
        /// </summary>
        private AutomationElement GetDownloadToolbarElement(AutomationElement browserRoot)
        {
            var mainWindowPane = browserRoot.GetControlFirstChild(ch => ch.Current.Name == "Microsoft Edge");

            if (mainWindowPane == null)
            {
                return null;
            }

            // Despite the variable name, this holds the pane's last child.
            var mainWindowPaneFirstChild = mainWindowPane.GetControlLastChild();

            if (mainWindowPaneFirstChild == null)
            {
                return null;
            }

            var downloadToolbar = mainWindowPaneFirstChild.GetControlLastChild(el => el.Current.ControlType == ControlType.ToolBar);

            if (downloadToolbar == null)
            {
                return null;
            }

            var instructionsLabel = downloadToolbar.GetControlLastChild();

            if (instructionsLabel == null ||
                (instructionsLabel.Current.ControlType != ControlType.Text &&
                instructionsLabel.Current.ControlType != ControlType.Custom))
            {
                return null;
            }

            // A missing sibling means the toolbar does not match.
            var instructionLabelPrevious = instructionsLabel.GetControlPreviousSibling();

            if (instructionLabelPrevious == null ||
                instructionLabelPrevious.Current.ControlType != ControlType.Button)
            {
                return null;
            }

            return downloadToolbar;
        }
    }
}
