/*
 * Finds the element inside a browser window that hosts a dialog. A download-in-progress layout is
 * tried first, and the last Custom child of the window is the fallback. A null container, or a
 * window with fewer than two Custom children when the first attempt fails, leaves Success false
 * and DialogElement null. Otherwise DialogElement is set to the element found and Success becomes
 * true.
 */
using System;
using System.Linq;
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.Chrome
{
    internal class ChromeMainElementDialogMatch : IMainElementDialogMatch
    {
        #region Constructor

        public ChromeMainElementDialogMatch(AutomationElement containerElement)
        {
            if (containerElement == null)
            {
                return;
            }

            var automationElement = this.GetDownloadInProgressElement(containerElement);
            if (automationElement == null)
            {
                // The fallback applies only when at least two direct children are Custom controls.
                // With one or none, the constructor returns without a match.
                var findChildren = containerElement.FindAll(TreeScope.Children,
                    new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Custom));

                if (findChildren.Count < 2)
                {
                    return;
                }

                // The last Custom child is picked as the dialog element.
                automationElement = containerElement.GetControlLastChild(el => el.Current.ControlType == ControlType.Custom);
                if (automationElement == null)
                {
                    return;
                }
            }

            this.DialogElement = automationElement;
            this.Success = true;
        }

        #endregion //Constructor

        #region Properties

        public bool Success { get; private set; }

        public AutomationElement DialogElement { get; private set; }

        #endregion //Properties

        #region Private

        /// <summary>
        /// Walks from the window's child named "Google Chrome" to that child's last child, then to
        /// its last child, which must be Custom. That Custom element's last child must be a Button
        /// or a Custom control. Null is returned at the first failed step.
        /// </summary>
        private AutomationElement GetDownloadInProgressElement(AutomationElement mainWindow)
        {
            var chromeElement = mainWindow.GetControlFirstChild(ch => ch.Current.Name == "Google Chrome");
            if (chromeElement == null)
            {
                return null;
            }

            var first = chromeElement.GetControlLastChild();
            if (first == null)
            {
                return null;
            }

            var last = first.GetControlLastChild();
            if (last == null || last.Current.ControlType != ControlType.Custom)
            {
                return null;
            }

            var first1 = last.GetControlLastChild();
            if (first1 == null)
            {
                return null;
            }

            if (first1.Current.ControlType != ControlType.Button && first1.Current.ControlType != ControlType.Custom)
            {
                return null;
            }

            // The Custom element is returned, not its last child, which is only used as a check.
            return last;
        }

        #endregion //Private
    }
}
